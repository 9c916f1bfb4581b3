// Stand-in for Microsoft.Maui.Dispatching (MAUI Core): work runs inline on the calling thread; timers are real timers.
namespace Microsoft.Maui.Dispatching
{
    public interface IDispatcher
    {
        bool IsDispatchRequired { get; }
        bool Dispatch(Action action);
        bool DispatchDelayed(TimeSpan delay, Action action);
        IDispatcherTimer CreateTimer();

        /// <summary>Calls back every interval on a real timer until the callback returns false (an extension in MAUI, reachable without its namespace here).</summary>
        void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            ArgumentNullException.ThrowIfNull(callback);
            var timer = CreateTimer();
            timer.Interval = interval;
            timer.Tick += (_, _) => { if (!callback()) timer.Stop(); };
            timer.Start();
        }
    }

    public interface IDispatcherTimer
    {
        TimeSpan Interval { get; set; }
        bool IsRepeating { get; set; }
        bool IsRunning { get; }
        event EventHandler Tick;
        void Start();
        void Stop();
    }

    public sealed class Dispatcher : IDispatcher
    {
        static readonly Dispatcher main = new();
        Dispatcher() { }

        /// <summary>
        /// Every thread gets the same instance here, while MAUI gives null on a thread that has no
        /// dispatcher.
        /// </summary>
        public static IDispatcher GetForCurrentThread() => main;

        public bool IsDispatchRequired => false;
        /// <summary>
        /// Runs the action at once on the caller's thread, while MAUI queues it to the UI thread.
        /// </summary>
        public bool Dispatch(Action action) { action(); return true; }
        public bool DispatchDelayed(TimeSpan delay, Action action) { _ = Task.Delay(delay).ContinueWith(_ => action()); return true; }
        public IDispatcherTimer CreateTimer() => new DispatcherTimer();
    }

    /// <summary>A System.Threading.Timer raising Tick each interval until stopped.</summary>
    internal sealed class DispatcherTimer : IDispatcherTimer
    {
        Timer timer;
        public TimeSpan Interval { get; set; } = TimeSpan.FromMilliseconds(1000);
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            Timer t = null;
            t = new Timer(_ =>
            {
                if (timer != t) return;
                if (!IsRepeating) Stop();
                Tick?.Invoke(this, EventArgs.Empty);
                if (timer == t) t.Change(Interval, Timeout.InfiniteTimeSpan);
            });
            timer = t;
            t.Change(Interval, Timeout.InfiniteTimeSpan);
        }

        public void Stop() { Interlocked.Exchange(ref timer, null)?.Dispose(); }
    }
}
