using System;

namespace EVTEVO.Networking.Services
{
    /// <summary>
    /// Session control as a client offers it: the session's state, its events, and the commands
    /// that start, stop, pause, resume and load sessions.
    /// </summary>
    public interface ISessionControl
    {
        event EventHandler SessionStarted;
        event EventHandler SessionEnded;
        event EventHandler SessionChanged;
        event EventHandler SessionLoaded;
        event EventHandler RecordingChanged;
        event EventHandler PrivateChanged;
        event EventHandler AvailableChanged;
        event EventHandler<SessionRecordingErrorEventArgs> SessionStartError;
        event EventHandler<SessionRecordingErrorEventArgs> SessionStopError;
        event EventHandler<SessionErrorEventArgs> SessionError;

        void StartSession();
        void EndSession();
        void PauseSession();
        void ResumeSession();
        void SetPrivateMode(bool isPrivate);
        void LoadSession(Guid SessionId, bool start);
        void LoadSession(String masterIdentifier, String title, bool start);
        void NewFile();

        Session CurrentSession { get; }
        bool IsPrivate { get; }
        bool IsRecording { get; }
        bool Available { get; }
        bool Loaded { get; }
        bool Started { get; }
        bool StatusPending { get; }
    }
}
