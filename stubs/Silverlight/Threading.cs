// Plain stand-in for Silverlight's System.Windows.Threading so the project's code runs on .NET.
// The Dispatcher owns one background thread (the plug-in's UI thread) that runs queued work one
// item at a time, with a SynchronizationContext that posts back to it: WCF and
// AsyncOperationManager completions started there come back there, one at a time, as in Silverlight.
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace System.Windows.Threading
{
    public sealed class DispatcherOperation
    {
        internal DispatcherOperation()
        {
        }
    }

    public sealed class Dispatcher
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Thread thread;
        private readonly DispatcherSynchronizationContext context;

        internal Dispatcher()
        {
            context = new DispatcherSynchronizationContext(this);
            thread = new Thread(Run) { IsBackground = true, Name = "Silverlight dispatcher" };
            thread.Start();
        }

        public bool CheckAccess()
        {
            return Thread.CurrentThread == thread;
        }

        public DispatcherOperation BeginInvoke(Action a)
        {
            if (a == null) throw new ArgumentNullException(nameof(a));
            queue.Add(a);
            return new DispatcherOperation();
        }

        // For the host and tests: runs the work on the dispatcher thread and waits for it;
        // its exception is rethrown here. Runs inline when called on the dispatcher thread.
        public void Invoke(Action work)
        {
            Invoke<object>(() => { work(); return null; });
        }

        public T Invoke<T>(Func<T> work)
        {
            if (work == null) throw new ArgumentNullException(nameof(work));
            if (CheckAccess()) return work();

            T result = default(T);
            ExceptionDispatchInfo error = null;
            var done = new ManualResetEventSlim();
            queue.Add(() =>
            {
                try { result = work(); }
                catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
                finally { done.Set(); }
            });
            done.Wait();
            error?.Throw();
            return result;
        }

        private void Run()
        {
            foreach (Action work in queue.GetConsumingEnumerable())
            {
                SynchronizationContext.SetSynchronizationContext(context);
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    Report(ex);
                }
            }
        }

        // An exception from queued work goes to Application.UnhandledException, as in Silverlight;
        // the loop goes on. Without an application, or when no handler marks it handled, it is
        // written to standard error.
        private static void Report(Exception ex)
        {
            bool handled = false;
            Application app = Application.Current;
            if (app != null)
            {
                try
                {
                    handled = app.RaiseUnhandledException(ex);
                }
                catch (Exception inner)
                {
                    Console.Error.WriteLine("Application.UnhandledException handler failed: " + inner);
                }
            }
            if (!handled) Console.Error.WriteLine("Unhandled exception on the dispatcher thread: " + ex);
        }
    }

    public sealed class DispatcherSynchronizationContext : SynchronizationContext
    {
        private readonly Dispatcher dispatcher;

        public DispatcherSynchronizationContext(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            dispatcher.BeginInvoke(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            dispatcher.Invoke(() => d(state));
        }

        public override SynchronizationContext CreateCopy()
        {
            return new DispatcherSynchronizationContext(dispatcher);
        }
    }
}
