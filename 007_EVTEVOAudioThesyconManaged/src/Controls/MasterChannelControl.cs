/*
 * Shows a feature unit's master channel as a vertical slider, a gain readout and a mute button.
 * The slider works in step units. init builds a one-entry range block from the channel's raw
 * volume range and step, and translateRange divides raw values by that step for display. The
 * slider handler multiplies back to a raw value before calling SetMasterVolume. Mute is read and
 * written through the Master property, and isLoading stops the slider setup in init from writing
 * to the device.
 */
using System;
using System.Windows.Forms;
using EVTEVO.Audio.ThesyconManaged;

namespace EVTEVO.Audio.ThesyconManaged.Controls
{
    public partial class MasterChannelControl : UserControl
    {
        private int deviceHandle;
        private ThesyconSDKWrapper wrapper = new ThesyconSDKWrapper();
        private T_UsbClsAudio20_AC_RangeBlock2ByteS ranges_raw = new T_UsbClsAudio20_AC_RangeBlock2ByteS();
        /// <summary>
        /// Channel description from the constructor. init and Master read its range and
        /// identifiers, so it must be assigned before init runs, as the constructor does.
        /// </summary>
        private TUsbAudioChannelProperty x = new TUsbAudioChannelProperty();
        private byte chan;

        private short gain;
        private bool isMuted = true, isLoading = false;
    
        public MasterChannelControl()
        {
            InitializeComponent();
        }

        public MasterChannelControl(int handle, TUsbAudioChannelProperty channel)
        {
            InitializeComponent();
            deviceHandle = handle;
            chan = channel.featureUnitId;
            x = channel;
            init(deviceHandle, chan);
        }

        public void init(int handle, byte featureUnitId)
        {
            this.isLoading = true;

            // This local shadows the field x; its values come from the field through this.x.
            T_UsbClsAudio20_AC_Range2ByteS x = new T_UsbClsAudio20_AC_Range2ByteS();
            x.wMax = this.x.volumeRangeMax;
            x.wMin = this.x.volumeRangeMin;
            // The step becomes the divisor in every translateRange call and the multiplier in
            // tbGain_ValueChanged.
            x.wRes = (short)this.x.volumeRangeStep;
            ranges_raw.Range = new T_UsbClsAudio20_AC_Range2ByteS[] {x};
            this.tbGain.Maximum = translateRange(ranges_raw.Range[0].wMax);
            this.tbGain.Minimum = translateRange(ranges_raw.Range[0].wMin);
            this.tbGain.SmallChange = 1;
            this.tbGain.LargeChange = tbGain.SmallChange * 3;
            try
            {
                // The raw volume is cached in gain and shown translated. For example, -5120 with a
                // step of 256 is shown as -20.
                this.gain = wrapper.GetMasterVolume(handle, featureUnitId);
                this.tbGain.Value = translateRange(gain);
                this.lblGain.Text = translateRange(gain).ToString();
                this.tbGain.Enabled = true;
            }
            catch (TSTATUS_Exception tStat)
            {
                MessageBox.Show(new Form { TopMost = true }, "There was an error querying the Master volume. The exception was " + tStat.StatusCode + ": " + tStat.Message);
            }
            try
            {
                this.isMuted = wrapper.GetChannelMute(handle, Master);
                this.btnMute.Text = isMuted ? "Unmute" : "Mute";
                // Unlike the per-channel control, mute here changes only the button caption; the
                // slider stays enabled whether muted or not.
                this.btnMute.Enabled = true;
            }
            catch (TSTATUS_Exception tStat)
            {
                MessageBox.Show(new Form { TopMost = true }, "There was an error querying the Master mute. The exception was " + tStat.StatusCode + ": " + tStat.Message);
            }
            this.isLoading = false;
        }

        /// <summary>
        /// The master channel is logical channel 0 of the feature unit.
        /// </summary>
        private TUsbAudioChannelProperty Master
        {
            get
            {
                TUsbAudioChannelProperty master = x;
                // Mute calls use this description with the logical channel set to 0, while volume
                // calls pass the feature unit id directly.
                master.featureUnitLogicalChannel = 0;
                return master;
            }
        }

        private void tbGain_ValueChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                try
                {
                    // A slider position of -20 with a step of 256 gives a raw value of -5120. The
                    // product is cast to short before it is sent and cached.
                    wrapper.SetMasterVolume(deviceHandle, chan, (short)(tbGain.Value * ranges_raw.Range[0].wRes));
                    gain = (short)(tbGain.Value * ranges_raw.Range[0].wRes);
                    lblGain.Text = translateRange(gain).ToString();
                }
                catch (TSTATUS_Exception tStat)
                {
                    MessageBox.Show(new Form { TopMost = true }, "There was an error setting the volume for channel " + lblChannelLabel.Text + ". The exception was " + tStat.StatusCode + ": " + tStat.Message);
                }
            }
        }

        private void btnMute_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a 0 return flips isMuted and the caption.
                if (wrapper.SetChannelMute(deviceHandle, Master, !isMuted) == 0)
                {
                    isMuted = !isMuted;
                    btnMute.Text = isMuted ? "Unmute" : "Mute";
                }
            }
            catch (TSTATUS_Exception tStat)
            {
                MessageBox.Show(new Form { TopMost = true }, "There was an error setting the Master mute. The exception was " + tStat.StatusCode + ": " + tStat.Message);
            }
        }

        /// <summary>
        /// Integer division truncates toward zero, so a raw value that is not a multiple of the
        /// step lands on the position nearer zero. For example, -5200 / 256 gives -20. A raw value
        /// of 0 returns 0 without dividing.
        /// </summary>
        private int translateRange(Int16 val)
        {
            if (val != 0)
                return val / ranges_raw.Range[0].wRes;
            else
                return 0;
        }
    }
}
