using System;

namespace EVTEVO.Protocol.Mixer
{
    /// <summary>
    /// Defines the different types of messages that are used.
    /// </summary>
    public class MessageTypes
    {
        /// <summary>
        /// Server to Mixer:
        /// Server requests the current mixer status 
        /// </summary>
        public const byte MixerStatusRequest = 1;

        /// <summary>
        /// Mixer to Server:
        /// Current mixer status
        /// </summary>
        public const byte MixerStatus = 2;

        /// <summary>
        /// Mixer to Server:
        /// Mixer disconnection notification
        /// </summary>
        public const byte MixerDisconnected = 3;

        /// <summary>
        /// Mixer to Server:
        /// Gives information about a system mode change
        /// </summary>
        public const byte SystemMode = 4;

        /// <summary>
        /// Mixer to Server:
        /// Gives information about a camera lock change
        /// </summary>
        public const byte CameraLock = 5;

        /// <summary>
        /// Mixer to Server:
        /// Gives information about a switch change
        /// </summary>
        public const byte Switch = 6;

        /// <summary>
        /// Server to Mixer:
        /// Request for the mixer's current system title information
        /// </summary>
        public const byte SystemTitlesRequest = 7;

        /// <summary>
        /// Mixer to Server:
        /// Gives information about the mixer's current system titles, this is a response to SystemTitlesRequest
        /// </summary>
        public const byte SystemTitles = 8;

        /// <summary>
        /// Server to Mixer:
        /// Request for the mixer's current input title information
        /// </summary>
        public const byte InputTitlesRequest = 9;

        /// <summary>
        /// Mixer to Server:
        /// Gives information about the mixer's current input titles, this is a response to InputTitlesRequest
        /// </summary>
        public const byte InputTitles = 10;

        /// <summary>
        /// Server to Mixer:
        /// Request for the mixer's current time
        /// </summary>
        public const byte DateTimeRequest = 11;

        /// <summary>
        /// Mixer to Server:
        /// Gives the mixer's current time, this is also used to give a system time change
        /// </summary>
        public const byte DateTime = 12;

        /// <summary>
        /// Server to Mixer:
        /// Request for the a report of the mixer system modes
        /// </summary>
        public const byte SystemModesRequest = 13;

        /// <summary>
        /// Mixer to Server:
        /// Gives a report of the mixer's definition of system modes, this is a response to SystemModesRequest
        /// </summary>
        public const byte SystemModes = 14;

        /// <summary>
        /// Server to Mixer:
        /// Request for the a report of the mixer's cameras
        /// </summary>
        public const byte CamerasRequest = 15;

        /// <summary>
        /// Mixer to Server:
        /// Gives a report of the mixer's cameras, this is a response to CamerasRequest
        /// </summary>
        public const byte Cameras = 16;

        /// <summary>
        /// Server to Mixer:
        /// Request for the mixer's current audio input mute information
        /// </summary>
        public const byte InputMutesRequest = 17;

        /// <summary>
        /// Mixer to Server:
        /// Gives information about the mixer's currently muted audio input channels, this is a response to InputMutesRequest
        /// </summary>
        public const byte InputMutes = 18;

        /// <summary>
        /// Server to Mixer:
        /// Request for the mixer's current audio input failure information
        /// </summary>
        public const byte InputFailuresRequest = 19;

        /// <summary>
        /// Mixer to Server:
        /// Gives information about the mixer's current failing audio input channels, this is a response to InputFailuresRequest
        /// </summary>
        public const byte InputFailures = 20;

        /// <summary>
        /// Server to Mixer:
        /// Request for the mixer's current camera failure information
        /// </summary>
        public const byte CameraFailuresRequest = 21;

        /// <summary>
        /// Mixer to Server:
        /// Gives information about the mixer's current failing cameras, this is a response to CameraFailuresRequest
        /// </summary>
        public const byte CameraFailures = 22;

        /// <summary>
        /// Mixer to Server:
        /// Gives information about an auxiliary mode change
        /// </summary>
        public const byte AuxiliaryMode = 23;

        /// <summary>
        /// Server to Mixer:
        /// Request for the a report of the mixer auxiliary modes
        /// </summary>
        public const byte AuxiliaryModesRequest = 24;

        /// <summary>
        /// Mixer to Server:
        /// Gives a report of the mixer's definition of auxiliary modes, this is a response to AuxiliaryModesRequest
        /// </summary>
        public const byte AuxiliaryModes = 25;

        /// <summary>
        /// Server to Mixer:
        /// Requests mixer's current features
        /// </summary>
        public const byte MixerInfoRequest = 30;

        /// <summary>
        /// Mixer to Server:
        /// Describes the mixer's features, response to MixerInfoRequest
        /// </summary>
        public const byte MixerInfo = 31;

        /// <summary>
        /// Server to Mixer:
        /// Requests a reboot of the mixer
        /// </summary>
        public const byte MixerRebootRequest = 32;

        /// <summary>
        /// Mixer to Server:
        /// Gives the status of the reboot, response to MixerRebootRequest
        /// </summary>
        public const byte MixerRebootResponse = 33;

        /// <summary>
        /// Mixer to Server:
        /// Contains mixer dependent data blob
        /// </summary>
        public const byte DataBlob = 34;

        /// <summary>
        /// Server to Mixer:
        /// Requests mixer's current ip address
        /// </summary>
        public const byte MixerConnectionRequest = 35;

        /// <summary>
        /// Mixer to Server:
        /// Describes the mixer's ip address, response to MixerConnectionRequest
        /// </summary>
        public const byte MixerConnectionResponse = 36;
    }
}
