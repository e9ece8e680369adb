/*
 * Carries one numbered chunk of profile bytes in the message built with the fixed pair 19, 29. The
 * body is the chunk number as a short, then the chunk length as a short, then that many bytes.
 * ParseData reads the same sequence into a fresh list. The ChunkNumber setter and any change to
 * the DataChunk list set dirty.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ProfileChunkDownloadMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public ProfileChunkDownloadMessage(Classes messageClass) : base(messageClass, 19, 29)
		{
			// Created here so callers can add bytes to DataChunk before building. The data
			// constructor does not create the list; ParseData does.
			dataChunk = new BindingList<Byte>();
			dataChunk.ListChanged += new ListChangedEventHandler(dataChunk_ListChanged);
		}

		public ProfileChunkDownloadMessage(IList<Byte> data) : base(data)
		{
		}

		#endregion

		#region Public Members

		#region ChunkNumber

		public short ChunkNumber
		{
			get
			{
				return chunkNumber;
			}
			set
			{
				if (chunkNumber != value)
				{
					chunkNumber = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region DataChunk

		/// <summary>
		/// Returns the live list, so bytes added or removed through it fire dataChunk_ListChanged
		/// and mark the message dirty.
		/// </summary>
		public IList<Byte> DataChunk
		{
			get
			{
				return dataChunk;
			}
		}
		#endregion


		#endregion

		#region Protected Members

		protected override void BuildData()
		{
			List<Byte> dataBuffer = new List<Byte>();
			ProtocolStream stream = new ProtocolStream(dataBuffer);

			stream.Write(chunkNumber);

			// Example: chunk 4 holding two bytes is written as the short 4, the short 2, and then
			// the two bytes in list order.
			short length = (short)dataChunk.Count;
			stream.Write(length);

			for (int count = 0; count < length; ++count)
			{
				stream.Write(dataChunk[count]);
			}

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			// A new list with its handler attached replaces the old one. Because the handler is
			// attached first, the Clear and Add calls below also set dirty.
			dataChunk = new BindingList<Byte>();
			dataChunk.ListChanged += new ListChangedEventHandler(dataChunk_ListChanged);
			ProtocolStream stream = new ProtocolStream(data);

			// The chunk number is read before the length, matching BuildData. Reading it into the
			// field directly does not set dirty by itself.
			stream.Read(out chunkNumber);
			short length = 0;
			stream.Read(out length);

		    DataChunk.Clear();

			for (int count = 0; count < length; ++count)
			{
				// This local has the same name as the field and hides it in the loop.
				// DataChunk.Add still reaches the list created at the top of the method.
				Byte dataChunk;
				stream.Read(out dataChunk);
				DataChunk.Add(dataChunk);
			}
		}
		#endregion

		#region Private Members

		#region Event Handlers

		private void dataChunk_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}
		#endregion

		#region Member Variables

		private short chunkNumber;
		private BindingList<Byte> dataChunk;
		#endregion
		#endregion
	}
}
