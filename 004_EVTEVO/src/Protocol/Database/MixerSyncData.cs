/*
 * Combines four flags, named for mode names, mode privacy, camera names and microphone names, with
 * a name and the same five lists a mixer configuration holds. Write sends the flags, the name,
 * then each list as a short count and its entries; Read takes the same sequence back, clearing
 * each list before refilling it with new objects. The header differs from the mixer
 * configuration's, four flags and then the name instead of the name and one flag, so a record
 * written by one type is not laid out as the other expects.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.Database
{
    public class MixerSyncData : ICustomType
    {

        public bool UseModeNames
        {
            get
            {
                return useModeNames;
            }
            set
            {
                if (useModeNames != value)
                {
                    useModeNames = value;
                    
                }
            }
        }
        /// <summary>
        /// All four flags start false and stay so until set or read.
        /// </summary>
        private bool useModeNames = false;
        public bool UseModePrivacy
        {
            get
            {
                return useModePrivacy;
            }
            set
            {
                if (useModePrivacy != value)
                {
                    useModePrivacy = value;
                    
                }
            }
        }
        private bool useModePrivacy = false;
        public bool UseCameraNames
        {
            get
            {
                return useCameraNames;
            }
            set
            {
                if (useCameraNames != value)
                {
                    useCameraNames = value;
                    
                }
            }
        }
        private bool useCameraNames = false;
        public bool UseMicrophoneNames
        {
            get
            {
                return useMicrophoneNames;
            }
            set
            {
                if (useMicrophoneNames != value)
                {
                    useMicrophoneNames = value;
                    
                }
            }
        }
        private bool useMicrophoneNames = false;
        /// <summary>
        /// Empty by default, so an unnamed record still writes a string.
        /// </summary>
        private string name = "";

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
        /// <summary>
        /// Each list is a BindingList built once in the constructor; the IList property returns
        /// that instance, so callers edit it in place.
        /// </summary>
        private BindingList<MixerMode> modes;
        public IList<MixerMode> Modes
        {
            get
            {
                return modes;
            }
        }
        private BindingList<MixerMode> auxiliaryModes;

        public IList<MixerMode> AuxiliaryModes
        {
            get
            {
                return auxiliaryModes;
            }
        }

        private BindingList<Camera> camera;

        public IList<Camera> Camera
        {
            get
            {
                return camera;
            }
        }
        private BindingList<Microphone> microphones;

        public IList<Microphone> Microphones
        {
            get
            {
                return microphones;
            }
        }

        private BindingList<OnScreenTitle> titles;
        public IList<OnScreenTitle> Titles
        {
            get
            {
                return titles;
            }
        }

        /// <summary>
        /// Creates every list empty so Write sends a zero count for any list never filled.
        /// </summary>
        public MixerSyncData()
        {
            modes = new BindingList<MixerMode>();
            auxiliaryModes = new BindingList<MixerMode>();
            camera = new BindingList<Camera>();
            microphones = new BindingList<Microphone>();
            titles = new BindingList<OnScreenTitle>();

       
        }



        #region ICustomType Members

        /// <summary>
        /// Header order: the four flags as declared, then the name; the lists follow.
        /// </summary>
        public void Write(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Write(useModeNames);
            stream.Write(useModePrivacy);
            stream.Write(useCameraNames);
            stream.Write(useMicrophoneNames);
            stream.Write(name);

            // Count is cast to short before being written and the loop then uses that same value,
            // so the number of entries sent always equals the count sent.
            short count = (short)modes.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(Modes[i]);
            }
            count = (short)auxiliaryModes.Count;
            stream.Write(count);
            for (int i = 0; i < count; i++)
            {
                stream.Write(AuxiliaryModes[i]);
            }
            // Cameras come third, after both mode lists, in Write and Read alike.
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
            stream.Read(out useModeNames);
            stream.Read(out useModePrivacy);
            stream.Read(out useCameraNames);
            stream.Read(out useMicrophoneNames);
            stream.Read(out name);
            // Each list is preceded by its count; a zero or negative count leaves that list empty
            // after the clear.
            short count = 0;
            stream.Read(out count);
            // Clear comes after reading the count but before any entries, so an earlier list's
            // items never mix with the new ones.
            Modes.Clear();
            for (int i = 0; i < count; i++)
            {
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
                // The local hides the camera field; Camera below refers to the property, which
                // returns that field's list.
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
                // A new title is made for each entry and filled by the stream before being added.
                OnScreenTitle title = new OnScreenTitle();
                stream.Read(title);
                Titles.Add(title);
            }
        }

        #endregion
    }
}
