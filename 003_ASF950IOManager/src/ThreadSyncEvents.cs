using System;
using System.Threading;

namespace ASF950IOManager
{
    /// <summary>
    /// Events shared by a worker thread and its owner. EventArray[0] is the new-item event and
    /// EventArray[1] the exit event. Exit stays set once set (manual reset), so every wait after
    /// it still sees it; a new item wakes one wait (auto reset).
    /// </summary>
    public class ThreadSyncEvents : IDisposable
    {
        public EventWaitHandle InitializedThreadEvent { get; } = new ManualResetEvent(false);
        public EventWaitHandle NewItemEvent { get; } = new AutoResetEvent(false);
        public EventWaitHandle ExitThreadEvent { get; } = new ManualResetEvent(false);
        public WaitHandle[] EventArray { get; }

        public ThreadSyncEvents()
        {
            EventArray = new WaitHandle[] { NewItemEvent, ExitThreadEvent };
        }

        public void Dispose()
        {
            InitializedThreadEvent.Dispose();
            NewItemEvent.Dispose();
            ExitThreadEvent.Dispose();
        }
    }
}
