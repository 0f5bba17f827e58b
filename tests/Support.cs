using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using CrmServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LANTEBEX.Tests
{
    /// <summary>
    /// Starts the CRM stand-in in-process on a free port for one test and runs code on the
    /// Silverlight dispatcher thread, as the page does. Exceptions that escape queued work on that
    /// thread are collected and fail the waits.
    /// </summary>
    public abstract class CrmTest : IDisposable
    {
        static readonly List<Exception> errors = new List<Exception>();
        static Application hooked;

        protected readonly OrganizationServer Server = new OrganizationServer();
        protected readonly Uri Url;

        protected CrmTest()
        {
            Server.Start();
            Url = Server.OrganizationUrl("Test");
            Hook();
            lock (errors)
                errors.Clear();
        }

        /// <summary>Collects unhandled dispatcher exceptions of the current application.</summary>
        protected static void Hook()
        {
            Application app = Application.Current ?? new Application();
            if (hooked == app)
                return;
            hooked = app;
            app.UnhandledException += (s, e) => { lock (errors) errors.Add(e.ExceptionObject); };
        }

        static void ThrowCollected()
        {
            lock (errors)
                if (errors.Count > 0)
                    throw new AggregateException("unhandled on the dispatcher", errors);
        }

        /// <summary>Runs the action on the dispatcher thread and waits for it.</summary>
        protected static void Ui(Action action)
        {
            Deployment.Current.Dispatcher.Invoke(action);
        }

        protected static T Ui<T>(Func<T> func)
        {
            return Deployment.Current.Dispatcher.Invoke(func);
        }

        /// <summary>
        /// Starts an async chain on the dispatcher thread and waits (bounded) until it hands its
        /// result to the callback it was given.
        /// </summary>
        protected static T Wait<T>(Action<Action<T>> start)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Ui(() => start(v => done.TrySetResult(v)));
            for (int i = 0; i < 200 && !done.Task.IsCompleted; i++)
            {
                ThrowCollected();
                Thread.Sleep(50);
            }
            ThrowCollected();
            Assert.True(done.Task.IsCompleted, "the async chain did not finish");
            return done.Task.Result;
        }

        /// <summary>Waits (bounded) until the condition, read on the dispatcher thread, holds.</summary>
        protected static void WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 200; i++)
            {
                ThrowCollected();
                if (Ui(condition))
                    return;
                Thread.Sleep(50);
            }
            ThrowCollected();
            Assert.True(Ui(condition), "the condition did not come true");
        }

        public virtual void Dispose()
        {
            Server.Dispose();
        }
    }
}
