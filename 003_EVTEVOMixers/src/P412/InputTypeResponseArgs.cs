/*
 * Decodes input type responses into number and AudioInputType pairs, two bytes each; odd lengths
 * leave the list empty and exceptions mark the args invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{

    public class InputTypeResponseArgs : MessageArgs
    {

        public List<InputType> InputTypes { get; }

        public InputTypeResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.InputTypes = new List<InputType>();
                if (msg.Length%2 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 2)
                {
                    // Example: data {4, 2} gives number 4 of type Line; the cast is unchecked, so
                    // bytes above 2 become unnamed values.
                    this.InputTypes.Add(new InputType()
                    {
                        Number = msg.Data[i],
                        Type = (AudioInputType) msg.Data[i + 1]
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
