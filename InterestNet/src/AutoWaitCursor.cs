using System;
using System.Threading;
using System.Windows.Forms;

namespace InterestNet
{
    /// <summary>
    /// Shows the wait cursor on its own whenever the UI thread has been busy with one message for
    /// longer than Delay, and puts the default cursor back once the message queue is idle again.
    /// A background thread watches the time the current message started; the UI thread records
    /// that time (message filter) and the idle time (Application.Idle).
    /// </summary>
    public static class AutoWaitCursor
    {
        private static TimeSpan _delay = new TimeSpan(0, 0, 0, 0, 25);
        private static IntPtr _mainWindowHandle = IntPtr.Zero;
        private static Thread _monitor;
        private static long _busySince;        // ticks when the message being handled arrived, 0 when idle
        private static bool _waitShown;

        /// <summary>How long the UI thread must be busy before the wait cursor appears.</summary>
        public static TimeSpan Delay
        {
            get { return _delay; }
            set { _delay = value; }
        }

        /// <summary>Handle of the main window whose thread is watched.</summary>
        public static IntPtr MainWindowHandle
        {
            get { return _mainWindowHandle; }
            set { _mainWindowHandle = value; }
        }

        /// <summary>
        /// Starts watching the calling (UI) thread. Further calls, one per main window, do nothing.
        /// </summary>
        public static void Start()
        {
            if (_monitor != null)
            {
                return;
            }
            Application.AddMessageFilter(new BusyFilter());
            Application.Idle += Application_Idle;
            _monitor = new Thread(Monitor);
            _monitor.IsBackground = true;
            _monitor.Name = "AutoWaitCursor";
            _monitor.Start();
        }

        private static void Application_Idle(object sender, EventArgs e)
        {
            Interlocked.Exchange(ref _busySince, 0);
            if (_waitShown)
            {
                _waitShown = false;
                Cursor.Current = Cursors.Default;
            }
        }

        private static void Monitor()
        {
            while (true)
            {
                // The delay is at least one millisecond, so the watcher never spins.
                Thread.Sleep(Math.Max(1, (int)_delay.TotalMilliseconds));
                long since = Interlocked.Read(ref _busySince);
                if (since != 0 && !_waitShown && DateTime.UtcNow.Ticks - since > _delay.Ticks)
                {
                    _waitShown = true;
                    Cursor.Current = Cursors.WaitCursor;
                }
            }
        }

        /// <summary>
        /// Sees every message the UI thread takes from its queue; the first one after an idle
        /// period marks the start of the busy time.
        /// </summary>
        private sealed class BusyFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                Interlocked.CompareExchange(ref _busySince, DateTime.UtcNow.Ticks, 0);
                return false;
            }
        }
    }
}
