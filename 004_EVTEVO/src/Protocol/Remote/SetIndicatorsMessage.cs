/*
 * Sends indicator states to the remote as a 16-bit count followed by one IndicatorStatus record
 * per entry, each written and read by ProtocolStream. Changes to the Indicators list set dirty
 * through its ListChanged handler. ParseData rebuilds that list from data, reading exactly as many
 * records as the count gives.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Remote
{
	public class SetIndicatorsMessage : MessageTypeBase
	{
		private BindingList<IndicatorStatus> indicators;
		public IList<IndicatorStatus> Indicators
		{
			get { return indicators;}
		}

		public SetIndicatorsMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Remote.Service.Number, Remote.MessageTypes.SetIndicators) 
		{
			indicators = new BindingList<IndicatorStatus>();
			indicators.ListChanged += new ListChangedEventHandler(indicators_ListChanged);
		}

		public SetIndicatorsMessage(IList<byte> data) : base(data) {}

		protected override void BuildData()
		{
			List<byte> data = new List<byte>();
			ProtocolStream ps = new ProtocolStream(data);

			short indicatorsCount = (short)Indicators.Count;
			// With three entries the payload starts with the short 3, followed by three
			// IndicatorStatus records.
			ps.Write(indicatorsCount);

			for (int i = 0; i < indicatorsCount; i++)
			{
				ps.Write(Indicators[i]);
			}

			SetData(data);
		}

		protected override void ParseData()
		{
			// The byte-list constructor leaves the list unset, so it is created and hooked here;
			// the Clear and each Add below raise ListChanged and set dirty.
			indicators = new BindingList<IndicatorStatus>();
			indicators.ListChanged += new ListChangedEventHandler(indicators_ListChanged);


			ProtocolStream ps = new ProtocolStream(data);

			short indicatorsCount = 0;
			ps.Read(out indicatorsCount);

			Indicators.Clear();
			for (int i = 0; i < indicatorsCount; i++)
			{
				IndicatorStatus indicator = new IndicatorStatus();
				ps.Read(indicator);

				Indicators.Add(indicator);
			}
		}

		void indicators_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}
	}
}
