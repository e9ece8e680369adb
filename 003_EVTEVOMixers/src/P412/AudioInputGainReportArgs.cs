/*
 * Builds a list of gains from a conference gain message. A one-byte message is read as a single
 * gain with number 0, but only for the ConferenceAudioInputGain and ConferenceAudioOutputGain
 * message types. Longer messages are read as number and gain pairs. Any exception marks the args
 * invalid.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class AudioInputGainReportArgs : MessageArgs
    {
        public List<InputGain> AudioInputGains { get; }

        public AudioInputGainReportArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.AudioInputGains = new List<InputGain>();
                // A lone byte carries no number, so Number 0 is used; for example, data {40} of
                // type ConferenceAudioInputGain gives one entry (0, 40).
                if (msg.Length == 1)
                {
                    try
                    {
                        var type = (ConferenceMessageType) msg.MessageType;
                        if (ConferenceMessageType.ConferenceAudioInputGain == type ||
                            ConferenceMessageType.ConferenceAudioOutputGain == type)
                        {
                            this.AudioInputGains.Add(new InputGain()
                            {
                                Number = 0,
                                Gain = msg.Data[0]
                            });
                        }
                    }
                    catch
                    {
                        this.Valid = false;
                    }
                }
                else
                {
                    // Odd lengths above one cannot form pairs and leave the list empty.
                    if (msg.Length%2 != 0)
                    {
                        return;
                    }
                    for (int i = 0; i < msg.Length; i += 2)
                    {
                        this.AudioInputGains.Add(new InputGain()
                        {
                            Number = msg.Data[i],
                            Gain = msg.Data[i + 1]
                        });
                    }
                }
            }
            catch (Exception e)
            {
                this.Valid = false;
            }
        }
    }
}
