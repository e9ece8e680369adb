/*
 * Describes the remote's buttons, the button event types it reports, its indicators and colors,
 * indicator cycle and duration limits, buzzers and sounds. Six BindingList collections each have a
 * ListChanged handler that sets dirty, and the four limit setters also set dirty when their value
 * changes. BuildData and ParseData walk the same fixed sequence: four counted lists, four limit
 * bytes, then two more counted lists. The read order must therefore stay in step with the write
 * order.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Remote
{
	public class RemoteCapabilitiesMessage : MessageTypeBase
	{
		/// <summary>
		/// The collections are exposed as IList but kept as BindingList so their ListChanged events
		/// can drive dirty; the properties are get-only, so callers fill these lists rather than
		/// replace them.
		/// </summary>
		private BindingList<ItemInfo> buttons;
		public IList<ItemInfo> Buttons { get { return buttons; } }

		private BindingList<byte> buttonEventsTypes;
		public IList<byte> ButtonEventsTypes { get { return buttonEventsTypes; } }

		private BindingList<IndicatorInfo> indicators;
		public IList<IndicatorInfo> Indicators { get { return indicators; } }

		private BindingList<byte> colors;
		public IList<byte> Colors { get { return colors; } }

		private byte minimumIndicatorCycleTime;
		public byte MinimumIndicatorCycleTime
		{
			get { return minimumIndicatorCycleTime; }
			set
			{
				if (minimumIndicatorCycleTime != value)
				{
					minimumIndicatorCycleTime = value;

					dirty = true;
				}
			}
		}

		private byte maximumIndicatorCycleTime;
		public byte MaximumIndicatorCycleTime
		{
			get { return maximumIndicatorCycleTime; }
			set
			{
				if (maximumIndicatorCycleTime != value)
				{
					maximumIndicatorCycleTime = value;

					dirty = true;
				}
			}
		}

		private byte minimumIndicatordDurationTime;
		public byte MinimumIndicatordDurationTime
		{
			get { return minimumIndicatordDurationTime; }
			set
			{
				if (minimumIndicatordDurationTime != value)
				{
					minimumIndicatordDurationTime = value;

					dirty = true;
				}
			}
		}

		private byte maximumIndicatorDurationTime;
		public byte MaximumIndicatorDurationTime
		{
			get { return maximumIndicatorDurationTime; }
			set
			{
				if (maximumIndicatorDurationTime != value)
				{
					maximumIndicatorDurationTime = value;
	
					dirty = true;
				}
			}
		}

		private BindingList<ItemInfo> buzzers;
		public IList<ItemInfo> Buzzers { get { return buzzers; } }

		private BindingList<ItemInfo> sounds;
		public IList<ItemInfo> Sounds { get { return sounds; } }

		public RemoteCapabilitiesMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Remote.Service.Number, Remote.MessageTypes.RemoteCapabilities) 
		{
			// Each list is created and hooked to its own handler; without the hook, edits to that
			// list would leave dirty unset.
			buttons = new BindingList<ItemInfo>();
			buttons.ListChanged += new ListChangedEventHandler(buttons_ListChanged);

			buttonEventsTypes = new BindingList<byte>();
			buttonEventsTypes.ListChanged += new ListChangedEventHandler(buttonEventsTypes_ListChanged);

			indicators = new BindingList<IndicatorInfo>();
			indicators.ListChanged += new ListChangedEventHandler(indicators_ListChanged);

			colors = new BindingList<byte>();
			colors.ListChanged += new ListChangedEventHandler(colors_ListChanged);

			buzzers = new BindingList<ItemInfo>();
			buzzers.ListChanged += new ListChangedEventHandler(buzzers_ListChanged);

			sounds = new BindingList<ItemInfo>();
			sounds.ListChanged += new ListChangedEventHandler(sounds_ListChanged);
		}

		/// <summary>
		/// This constructor creates none of the lists, which is why ParseData builds them itself.
		/// </summary>
		public RemoteCapabilitiesMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{
			List<byte> data = new List<byte>();
			ProtocolStream ps = new ProtocolStream(data);

			// Each list goes out as a 16-bit count followed by its items; two buttons give a short
			// 2 followed by two ItemInfo records.
			short buttonsCount = (short)Buttons.Count;
			ps.Write(buttonsCount);

			for (int i = 0; i < buttonsCount; i++)
			{
				ps.Write(Buttons[i]);
			}

			short buttonsTypesCount = (short)ButtonEventsTypes.Count;
			ps.Write(buttonsTypesCount);

			for (int i = 0; i < buttonsTypesCount; i++)
			{
				ps.Write(ButtonEventsTypes[i]);
			}

			short indicatorsCount = (short)Indicators.Count;
			ps.Write(indicatorsCount);

			for (int i = 0; i < indicatorsCount; i++)
			{
				ps.Write(Indicators[i]);
			}

			short colorsCount = (short)Colors.Count;
			ps.Write(colorsCount);

			for (int i = 0; i < colorsCount; i++)
			{
				ps.Write(Colors[i]);
			}

			// The four limit bytes sit between the colors list and the buzzers list, so moving
			// them here means moving them in ParseData as well.
			ps.Write(minimumIndicatorCycleTime);
			ps.Write(maximumIndicatorCycleTime);
			ps.Write(minimumIndicatordDurationTime);
			ps.Write(maximumIndicatorDurationTime);

			short buzzersCount = (short)Buzzers.Count;
			ps.Write(buzzersCount);

			for (int i = 0; i < buzzersCount; i++)
			{
				ps.Write(Buzzers[i]);
			}

			short soundsCount = (short)Sounds.Count;
			ps.Write(soundsCount);

			for (int i = 0; i < soundsCount; i++)
			{
				ps.Write(Sounds[i]);
			}

			SetData(data);
		}

		protected override void ParseData()
		{
			// Fresh lists with their handlers hooked again; every Clear and Add that follows
			// raises ListChanged, so dirty ends up set after parsing.
			buttons = new BindingList<ItemInfo>();
			buttons.ListChanged += new ListChangedEventHandler(buttons_ListChanged);

			buttonEventsTypes = new BindingList<byte>();
			buttonEventsTypes.ListChanged += new ListChangedEventHandler(buttonEventsTypes_ListChanged);

			indicators = new BindingList<IndicatorInfo>();
			indicators.ListChanged += new ListChangedEventHandler(indicators_ListChanged);

			colors = new BindingList<byte>();
			colors.ListChanged += new ListChangedEventHandler(colors_ListChanged);

			buzzers = new BindingList<ItemInfo>();
			buzzers.ListChanged += new ListChangedEventHandler(buzzers_ListChanged);

			sounds = new BindingList<ItemInfo>();
			sounds.ListChanged += new ListChangedEventHandler(sounds_ListChanged);


			ProtocolStream ps = new ProtocolStream(data);

			// Reads follow BuildData's write order exactly: a count, then that many records. A
			// count of zero or less skips the loop and leaves the list empty.
			short buttonsCount = 0;
			ps.Read(out buttonsCount);

			Buttons.Clear();
			for (int i = 0; i < buttonsCount; i++)
			{
				ItemInfo item = new ItemInfo();
				ps.Read(item);

				Buttons.Add(item);
			}

			short buttonsTypesCount = 0;
			ps.Read(out buttonsTypesCount);

			ButtonEventsTypes.Clear();
			for (int i = 0; i < buttonsTypesCount; i++)
			{
				byte type;
				ps.Read(out type);

				ButtonEventsTypes.Add(type);
			}


			short indicatorsCount = 0;
			ps.Read(out indicatorsCount);

			Indicators.Clear();
			for (int i = 0; i < indicatorsCount; i++)
			{
				IndicatorInfo item = new IndicatorInfo();
				ps.Read(item);

				Indicators.Add(item);
			}


			short colorsCount = 0;
			ps.Read(out colorsCount);

			Colors.Clear();
			for (int i = 0; i < colorsCount; i++)
			{
				byte color;
				ps.Read(out color);

				Colors.Add(color);
			}


			// These read straight into the fields, so the four limits bypass the setters' change
			// check.
			ps.Read(out minimumIndicatorCycleTime);
			ps.Read(out maximumIndicatorCycleTime);
			ps.Read(out minimumIndicatordDurationTime);
			ps.Read(out maximumIndicatorDurationTime);


			short buzzersCount = 0;
			ps.Read(out buzzersCount);

			Buzzers.Clear();
			for (int i = 0; i < buzzersCount; i++)
			{
				ItemInfo item = new ItemInfo();
				ps.Read(item);

				Buzzers.Add(item);
			}


			// Sounds are the last section; any bytes in data after them are not read.
			short soundsCount = 0;
			ps.Read(out soundsCount);

			Sounds.Clear();
			for (int i = 0; i < soundsCount; i++)
			{
				ItemInfo item = new ItemInfo();
				ps.Read(item);

				Sounds.Add(item);
			}
		}

		/// <summary>
		/// One handler per list, each doing the same thing: any add, remove, item change or reset
		/// on that list sets dirty.
		/// </summary>
		void buttons_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}

		void buttonEventsTypes_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}

		void indicators_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}

		void colors_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}

		void buzzers_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}

		void sounds_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}
	}
}
