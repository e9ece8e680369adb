/*
 * Decodes a button action event into per-button pressed flags, reading the data as number and
 * state pairs; odd lengths give an empty list and exceptions mark the args invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class ButtonActionEventArgs : MessageArgs
    {
        public List<ButtonAction> ButtonActions { get; }


        public ButtonActionEventArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.ButtonActions = new List<ButtonAction>();
                if (msg.Length%2 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 2)
                {
                    // A state of 1 means pressed; every other byte value reads as not pressed.
                    this.ButtonActions.Add(new ButtonAction()
                    {
                        Number = msg.Data[i],
                        Pressed = msg.Data[i + 1] == 1
                    });
                }
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
