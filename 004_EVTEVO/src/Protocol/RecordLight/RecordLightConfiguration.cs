/*
 * Holds the record light settings (an output name and three flags) and serializes them through an
 * IBasicTypeStream. Write emits the name and then the three flags, and Read fills the fields back
 * in that same order, so the two methods must be changed together. Unlike the session messages,
 * its setters set no dirty flag.
 */
namespace EVTEVO.Protocol.RecordLight
{
	public class RecordLightConfiguration : ICustomType
	{
		private string outputName = "";
		private bool privateFlash = false;
		private bool playSound = false;
		private bool showError = false;

		public string OutputName
		{
			get { return outputName; }
			set
			{
				if (outputName != value)
				{
					outputName = value;
				}
			}
		}

		public bool PrivateFlash
		{
			get { return privateFlash; }
			set
			{
				if (privateFlash != value)
				{
					privateFlash = value;
				}
			}
		}

		public bool PlaySound
		{
			get { return playSound; }
			set
			{
				if (playSound != value)
				{
					playSound = value;
				}
			}
		}

		public bool ShowError
		{
			get { return showError; }
			set
			{
				if (showError != value)
				{
					showError = value;
				}
			}
		}

		public RecordLightConfiguration()
		{
		}

		public void Write(IBasicTypeStream stream)
		{
			stream.Write(outputName);
			stream.Write(privateFlash);
			stream.Write(playSound);
			stream.Write(showError);
		}

		/// <summary>
		/// The reads are positional, so reading in any order other than Write's would shift every
		/// later value.
		/// </summary>
		public void Read(IBasicTypeStream stream)
		{
			stream.Read(out outputName);
			stream.Read(out privateFlash);
			stream.Read(out playSound);
			stream.Read(out showError);
		}
	}
}
