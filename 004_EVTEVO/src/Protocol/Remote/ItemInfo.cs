using System;

namespace EVTEVO.Protocol.Remote
{
	/// <summary>
	/// One button, buzzer or sound of a remote: its number and its name.
	/// </summary>
	public class ItemInfo : ICustomType
	{
		private byte number;
		private string name = "";

		public byte Number { get { return number; } set { number = value; } }
		public string Name { get { return name; } set { name = value; } }

		public void Write(IBasicTypeStream stream)
		{
			stream.Write(number);
			stream.Write(name);
		}

		public void Read(IBasicTypeStream stream)
		{
			stream.Read(out number);
			stream.Read(out name);
		}
	}

	/// <summary>
	/// One indicator of a remote: its number and its name.
	/// </summary>
	public class IndicatorInfo : ItemInfo
	{
	}

	/// <summary>
	/// The state to set on one indicator: colour, cycle time and duration, within the limits the
	/// remote's capabilities give.
	/// </summary>
	public class IndicatorStatus : ICustomType
	{
		private byte number;
		private byte color;
		private byte cycleTime;
		private byte durationTime;

		public byte Number { get { return number; } set { number = value; } }
		public byte Color { get { return color; } set { color = value; } }
		public byte CycleTime { get { return cycleTime; } set { cycleTime = value; } }
		public byte DurationTime { get { return durationTime; } set { durationTime = value; } }

		public void Write(IBasicTypeStream stream)
		{
			stream.Write(number);
			stream.Write(color);
			stream.Write(cycleTime);
			stream.Write(durationTime);
		}

		public void Read(IBasicTypeStream stream)
		{
			stream.Read(out number);
			stream.Read(out color);
			stream.Read(out cycleTime);
			stream.Read(out durationTime);
		}
	}
}
