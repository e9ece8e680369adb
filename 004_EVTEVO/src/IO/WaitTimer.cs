/*
 * A one-shot wait that ends either by timeout or by Cancel. Start arms a Timer that sets
 * timeoutEvent after Timeout milliseconds. Wait blocks until that event or Cancel's
 * discoveredEvent is set. Start must run before Wait or Cancel, since both dispose the timer it
 * creates.
 */
using System.Threading;

namespace EVTEVO.IO
{
public class WaitTimer
{
    public enum WaitStatus { Timeout, Cancelled };
    AutoResetEvent discoveredEvent = new AutoResetEvent(false);
    AutoResetEvent timeoutEvent = new AutoResetEvent(false);
    int timeout = 1000;

    public int Timeout
    {
        get { return timeout; }
        set { timeout = value; }
    }

    public void Cancel()
    {
        discoveredEvent.Set();
        timer.Dispose();
    }

    public WaitStatus Wait()
    {
        return Wait(int.MaxValue);
    }

    public WaitStatus Wait(int milliseconds)
    {
        // If the wait's own limit elapses first, WaitAny returns WaitHandle.WaitTimeout, which is
        // not 0 and is also reported as Timeout. For example, Timeout 1000 with Wait(300) returns
        // Timeout after 300 ms.
        int index = WaitHandle.WaitAny(new WaitHandle[] { discoveredEvent, timeoutEvent }, milliseconds, true);

        timer.Dispose();
        if (index == 0)
        {
            return WaitStatus.Cancelled;
        }
        else
        {
            return WaitStatus.Timeout;
        }
    }

    public void Start()
    {
        Start(null);
    }

    private class TimerState
    {
        public object tag;
        public Timer timer;
        public AutoResetEvent setMe;
    }

    private void TimerCallback(object state)
    {
        TimerState timerState = state as TimerState;
        timerState.timer.Dispose();
        timerState.setMe.Set();
    }

    public void Start(object tag)
    {
        discoveredEvent.Reset();
        timeoutEvent.Reset();
        TimerState timerState = new TimerState { tag = tag, setMe = timeoutEvent};
        // A period of 0 makes the callback run only once.
        timer = new Timer(new TimerCallback(TimerCallback), timerState, timeout, 0);
        timerState.timer = timer;
    }
    private Timer timer;
}
}
