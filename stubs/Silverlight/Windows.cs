// Plain stand-in for the Silverlight runtime (System.Windows, System.Windows.Data) so the
// project's code runs on .NET: no rendering, layout, data-binding engine or XAML parser.
// Only the types and members the project's code and XAML use are here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Threading;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public sealed class StartupEventArgs : EventArgs
    {
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        // The last Application constructed, as Silverlight's single running application.
        public static Application Current { get; private set; }

        public event StartupEventHandler Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        // For the host: raises Startup on the dispatcher thread, as the plug-in does once the
        // application is loaded. An exception from a handler is rethrown to the caller.
        public void RaiseStartup()
        {
            Deployment.Current.Dispatcher.Invoke(() => Startup?.Invoke(this, new StartupEventArgs()));
        }

        // For the host: raises Exit on the dispatcher thread, as when the page is left.
        public void RaiseExit()
        {
            Deployment.Current.Dispatcher.Invoke(() => Exit?.Invoke(this, EventArgs.Empty));
        }

        // Raises UnhandledException for an exception that escaped queued work; returns Handled.
        public bool RaiseUnhandledException(Exception ex)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(ex, false);
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public abstract class DependencyObject
    {
        public Dispatcher Dispatcher
        {
            get { return Deployment.MainDispatcher; }
        }
    }

    public sealed class Deployment : DependencyObject
    {
        private static readonly Lazy<Dispatcher> dispatcher = new Lazy<Dispatcher>(() => new Dispatcher());
        private static readonly Lazy<Deployment> current = new Lazy<Deployment>(() => new Deployment());

        private Deployment()
        {
        }

        public static Deployment Current
        {
            get { return current.Value; }
        }

        // The one process-wide dispatcher (the plug-in's UI thread), created on first use.
        internal static Dispatcher MainDispatcher
        {
            get { return dispatcher.Value; }
        }
    }

    public enum Visibility
    {
        Visible = 0,
        Collapsed = 1,
    }

    public abstract class UIElement : DependencyObject
    {
    }

    public abstract class FrameworkElement : UIElement
    {
        public object DataContext { get; set; }

        public string Name { get; set; }
    }

    public enum MessageBoxResult
    {
        OK = 1,
    }

    public static class MessageBox
    {
        private static readonly List<string> texts = new List<string>();

        // Every text shown so far, oldest first (a copy).
        public static string[] Texts
        {
            get { lock (texts) return texts.ToArray(); }
        }

        public static void ClearTexts()
        {
            lock (texts) texts.Clear();
        }

        // The user reads the text and presses OK: the text goes to standard output as one line.
        public static MessageBoxResult Show(string messageText)
        {
            string text = messageText ?? "";
            lock (texts) texts.Add(text);
            Console.Out.WriteLine(text.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' '));
            return MessageBoxResult.OK;
        }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
