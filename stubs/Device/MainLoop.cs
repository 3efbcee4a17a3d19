// Stand-in for the phone's main thread: work posted to it runs one item at a time on the thread that pumps it;
// it has settled when nothing is queued and no async handler (async void) is still running, or the app waits for the user.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Xamarin.Forms;

namespace Device
{
    public class MainLoop : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private int _operations;

        public override void Post(SendOrPostCallback d, object state)
        {
            _queue.Add(() => d(state));
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref _operations);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref _operations);
        }

        public void Run(Action action, TimeSpan timeout)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                Post(_ => action(), null);
                var deadline = DateTime.UtcNow + timeout;
                while (DateTime.UtcNow < deadline)
                {
                    if (_queue.TryTake(out var work, 50))
                        Execute(work);
                    else if (_operations == 0 || Prompt.IsAsking)
                        return;
                }
                Console.WriteLine("(still busy)");
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }

        private static void Execute(Action work)
        {
            try
            {
                work();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"error: {ex.Message}");
            }
        }
    }
}
