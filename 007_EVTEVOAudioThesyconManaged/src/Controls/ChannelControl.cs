/*
 * Shows one audio channel as a vertical gain slider, a gain readout and a mute button, tied to a
 * device handle and a channel description. init reads the channel's translated volume range,
 * current volume and mute state through the SDK wrapper, and turns controls on only where those
 * reads succeed. The slider and button handlers then write changes back through the same wrapper.
 * The isLoading flag keeps the slider updates made during init from being sent to the device.
 */
using System;
using System.Windows.Forms;
using EVTEVO.Audio.ThesyconManaged;
using EVTEVO.Audio.ThesyconManaged.Controls;
namespace EVTEVO.Audio.ThesyconManaged.Controls
{
    public partial class ChannelControl : UserControl
    {
        /// <summary>
        /// The handle and channel are stored so the event handlers address the same channel that
        /// init loaded.
        /// </summary>
        private int deviceHandle;
        private ThesyconSDKWrapper wrapper = new ThesyconSDKWrapper();

        private TUsbAudioChannelProperty chan = new TUsbAudioChannelProperty();

        private int gain;
        private bool isMuted = true, isLoading = false;

        /// <summary>
        /// With this constructor nothing is loaded, and the slider and button stay disabled until
        /// init is called.
        /// </summary>
        public ChannelControl()
        {
            InitializeComponent();
        }

        public ChannelControl(int handle, TUsbAudioChannelProperty channel)
        {
            InitializeComponent();
            deviceHandle = handle;
            chan = channel;
            init(deviceHandle, chan);
        }

        public void init(int handle, TUsbAudioChannelProperty channel)
        {
            this.isLoading = true;
            this.lblChannelLabel.Text = (String.IsNullOrEmpty(channel.channelNameString)) ? "Unnamed Channel" : channel.channelNameString;
            // If the minimum and maximum volume are equal, the channel has no adjustable range.
            // Only the name label is set, and the slider and mute button keep their disabled
            // designer state.
            if (channel.volumeRangeMax != channel.volumeRangeMin)
            {
                this.tbGain.Maximum = wrapper.GetTranslatedVolumeMax(channel);
                this.tbGain.Minimum = wrapper.GetTranslatedVolumeMinimum(channel);
                this.tbGain.SmallChange = 1;
                this.tbGain.LargeChange = tbGain.SmallChange * 3;
                try
                {
                    this.gain = wrapper.GetTranslatedVolume(handle, channel);
                    // Setting Value raises ValueChanged. isLoading is still true here, so the
                    // handler does not write the value back to the device.
                    this.tbGain.Value = this.gain;
                    this.lblGain.Text = this.gain.ToString();
                    this.tbGain.Enabled = true;
                }
                catch (TSTATUS_Exception tStat)
                {
                    MessageBox.Show(new Form { TopMost = true }, "There was an error querying the volume for channel " + lblChannelLabel.Text + ". The exception was " + tStat.StatusCode + ": " + tStat.Message);
                }
                try
                {
                    this.isMuted = wrapper.GetChannelMute(handle, channel);
                    this.btnMute.Text = isMuted ? "Unmute" : "Mute";
                    this.btnMute.Enabled = true;
                    // A muted channel gets a disabled slider, so gain can only be moved while the
                    // channel is unmuted.
                    this.tbGain.Enabled = !isMuted;
                }
                catch (TSTATUS_Exception tStat)
                {
                    MessageBox.Show("There was an error querying the mute for channel " + lblChannelLabel.Text + ". The exception was " + tStat.StatusCode + ": " + tStat.Message);
                }
                this.isLoading = false;
            }
        }

        private void tbGain_ValueChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                try
                {
                    // The device is written first. The cached gain and the label change only if
                    // that call does not throw, so after a failed write the label keeps the last
                    // accepted value.
                    wrapper.SetTranslatedVolume(deviceHandle, chan, tbGain.Value);
                    gain = tbGain.Value;
                    lblGain.Text = gain.ToString();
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
                // A return of 0 counts as success. Only then do the flag, the caption and the
                // slider state flip; any other return leaves the display unchanged.
                if (wrapper.SetChannelMute(deviceHandle, chan, !isMuted) == 0)
                {
                    isMuted = !isMuted;
                    btnMute.Text = isMuted ? "Unmute" : "Mute";
                    this.tbGain.Enabled = !isMuted;
                }
            }
            catch (TSTATUS_Exception tStat)
            {
                MessageBox.Show(new Form { TopMost = true }, "There was an error setting mute for channel " + lblChannelLabel.Text + ". The exception was " + tStat.StatusCode + ": " + tStat.Message);
            }
        }
    }
}
