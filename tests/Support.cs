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

        protected readonly OrganizationServer Server;
        protected readonly Uri Url;
        readonly bool own;

        /// <param name="shared">a running server to start over from its data file; null starts a new one</param>
        protected CrmTest(OrganizationServer shared = null)
        {
            own = shared == null;
            Server = shared ?? new OrganizationServer();
            if (own)
                Server.Start();
            else
                Server.Reset();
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
            if (own)
                Server.Dispose();
        }
    }
}

namespace LANTEBEX.Tests
{
    using System.Linq;
    using System.Reflection;
    using System.Windows.Controls;
    using SilverlightHost;

    /// <summary>
    /// Starts a Silverlight app in a fresh CRM page for one test. The page, and so the server
    /// address that each app's ServerUtility reads once, is the same for every app test; the
    /// organization starts over from its data file. A page load in Silverlight starts a new
    /// application, so the view model locators and the EntityContext kept in static fields are
    /// dropped first.
    /// </summary>
    public abstract class AppTest : CrmTest
    {
        static readonly OrganizationServer page = StartPageServer();

        protected Application App;
        protected static readonly Guid UserId = Guid.NewGuid();

        protected AppTest() : base(page)
        {
        }

        static OrganizationServer StartPageServer()
        {
            OrganizationServer server = new OrganizationServer();
            server.Start();
            return server;
        }

        protected void Launch(string part)
        {
            SaveFileDialog.FileToPick = null;
            MessageBox.ClearTexts();
            foreach (ChildWindow window in ChildWindow.OpenWindows)
                Ui(() => window.Close());
            CrmPage.Set(Url, "lantebex_/page.html", UserId);
            Ui(() =>
            {
                foreach (Type type in new[] { typeof(SuperGridSettings.ViewModel.ViewModelLocator), typeof(SuperGridSettingsDownload.ViewModel.ViewModelLocator), typeof(LANTEBEX.CRM.EntityContext) })
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => f.FieldType != typeof(List<LANTEBEX.CRM.OrionService.EntityMetadata>)))
                        field.SetValue(null, null);
            });
            App = Program.Launch(part);
            Hook();
        }

        protected static List<string> Messages()
        {
            return MessageBox.Texts.ToList();
        }

        /// <summary>What a user's click on the button does.</summary>
        protected static void Click(Button button)
        {
            Ui(() => button.RaiseClick());
        }

        /// <summary>The last open dialog of that type.</summary>
        protected static T Shown<T>() where T : ChildWindow
        {
            return (T)ChildWindow.OpenWindows.Last(w => w is T);
        }
    }
}
