/*
 * Holds a named mixer setup: a reset-to-normal-mode flag plus lists of modes, auxiliary modes,
 * cameras, microphones and on-screen titles. Write sends the name and flag, then each list as a
 * short count followed by its entries; Read reverses this, replacing each list's contents with
 * freshly built objects. The lists are created once in the constructor and only exposed for
 * reading, so callers change their contents but never swap the list instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EVTEVO.Protocol.Database;

namespace EVTEVO.Protocol.Database
{
    public class MixerConfiguration : ICustomType
    {
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name != value)
                {
                    name = value;
                    
                }
            }
        }
        private String name = "";
        private bool resetToNormalMode;

        public bool ResetToNormalMode
        {
            get
            {
                return resetToNormalMode;
            }
            set
            {
                if (resetToNormalMode != value)
                {
                    resetToNormalMode = value;
                    
                }
            }
        }
        /// <summary>
        /// Backed by BindingList so the same instance can be bound and raise list change
        /// notifications; the property hands it out as IList.
        /// </summary>
        BindingList<MixerMode> modes;
        public IList<MixerMode> Modes
        {
            get
            {
                return modes;
            }
        }
        BindingList<MixerMode> auxiliaryModes;

        public IList<MixerMode> AuxiliaryModes
        {
            get
            {
                return auxiliaryModes;
            }
        }

        BindingList<Camera> camera;

        public IList<Camera> Camera
        {
            get
            {
                return camera;
            }
        }
        BindingList<Microphone> microphones;

        public IList<Microphone> Microphones
        {
            get
            {
                return microphones;
            }
        }

        BindingList<OnScreenTitle> titles;
        public IList<OnScreenTitle> Titles
        {
            get
            {
                return titles;
            }
        }

        /// <summary>
        /// Creates all five lists empty, so Write and Read can use them without null checks.
        /// </summary>
        public MixerConfiguration()
        {
            modes = new BindingList<MixerMode>();
            auxiliaryModes = new BindingList<MixerMode>();
            camera = new BindingList<Camera>();
            microphones = new BindingList<Microphone>();
            titles = new BindingList<OnScreenTitle>();

        }



        #region ICustomType Members

        public void Write(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Write(name);
            stream.Write(resetToNormalMode);

            // Each list goes out as a short count then its entries; for example two modes and no
            // cameras give 2, mode, mode for the modes and a lone 0 for the cameras.
            short count = (short)modes.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(Modes[i]);
            }
            // Lists follow in a fixed order, modes, auxiliary modes, cameras, microphones, titles,
            // and Read expects that same order.
            count = (short)auxiliaryModes.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(AuxiliaryModes[i]);
            }
            count = (short)camera.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(Camera[i]);
            }
            count = (short)microphones.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(Microphones[i]);
            }
            count = (short)titles.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(Titles[i]);
            }
        }

        public void Read(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Read(out name);
            stream.Read(out resetToNormalMode);
            
            // The count is read before the list is cleared; a count of zero or less runs no
            // iterations and leaves the list empty.
            short count = 0;
            stream.Read(out count);
            // Clearing first means Read replaces, not appends to, whatever the list held; on a
            // BindingList this raises a reset notification to any bound view.
            Modes.Clear();
            for (int i = 0; i < count; i++)
            {
                // A fresh mode per entry, so no instance is shared between list slots.
                MixerMode mode = new MixerMode();
                stream.Read(mode);
                Modes.Add(mode);
                
            }
            count = 0;
            stream.Read(out count);
            AuxiliaryModes.Clear();
            for (int i = 0; i < count; i++)
            {
                MixerMode auxiliaryMode = new MixerMode();
                stream.Read(auxiliaryMode);
                AuxiliaryModes.Add(auxiliaryMode);
            }
            count = 0;
            stream.Read(out count);
            Camera.Clear();
            for (int i = 0; i < count; i++)
            {
                // This local hides the field of the same name; Camera on the next lines is still
                // the property, so entries reach the field's list.
                Camera camera = new Camera();
                stream.Read(camera);
                Camera.Add(camera);
            }
            count = 0;
            stream.Read(out count);
            Microphones.Clear();
            for (int i = 0; i < count; i++)
            {
                Microphone microphone = new Microphone();
                stream.Read(microphone);
                Microphones.Add(microphone);
            }
            count = 0;
            stream.Read(out count);
            Titles.Clear();
            for (int i = 0; i < count; i++)
            {
                OnScreenTitle title = new OnScreenTitle();
                stream.Read(title);
                Titles.Add(title);
            }
        }

        #endregion
    }
}
