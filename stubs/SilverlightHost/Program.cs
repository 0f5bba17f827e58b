// Stand-in for the CRM 2011 page that hosts a Silverlight app (003 SuperGridSettings, 004
// SuperGridSettingsDownload): sets the page and its Xrm context pointing at the organization given,
// creates the app's App on the dispatcher, raises Startup and keeps the dispatcher running until
// standard input ends. MessageBox texts are printed as they come (by the Silverlight stand-in).
// Each input line stands for a user's click: the x:Name of a button on the page or in an open dialog.
// Usage: SilverlightHost <003|004> <organization url> [file the user picks in a save dialog]
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace SilverlightHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2 || (args[0] != "003" && args[0] != "004"))
            {
                Console.Error.WriteLine("usage: SilverlightHost <003|004> <organization url> [file the user picks in a save dialog]");
                return 2;
            }
            if (args.Length > 2)
                SaveFileDialog.FileToPick = Path.GetFullPath(args[2]);
            // Silverlight reads the app's resources from its package; here they lie beside the host.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Application app = Start(args[0], new Uri(args[1]), Guid.NewGuid());
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string name = line.Trim();
                if (name.Length > 0)
                    Deployment.Current.Dispatcher.BeginInvoke(() => Click(app, name));
            }
            app.RaiseExit();
            // Lets what the last click queued (an error report, say) run before the page closes.
            Deployment.Current.Dispatcher.Invoke(() => { });
            return 0;
        }

        /// <summary>Sets the page for the app and starts it.</summary>
        public static Application Start(string part, Uri organization, Guid userId)
        {
            CrmPage.Set(organization, part == "003" ? "lantebex_/SuperGridSettings.html" : "lantebex_/SuperGridSettingsDownload.html", userId);
            return Launch(part);
        }

        /// <summary>Starts the app as the plug-in does: App on the dispatcher, then Startup.</summary>
        public static Application Launch(string part)
        {
            Application app = Deployment.Current.Dispatcher.Invoke<Application>(() => part == "003" ? (Application)new SuperGridSettings.App() : new SuperGridSettingsDownload.App());
            app.RaiseStartup();
            return app;
        }

        static void Click(Application app, string name)
        {
            object[] places = ChildWindow.OpenWindows.Reverse().Cast<object>().Concat(new object[] { app.RootVisual }).ToArray();
            foreach (object place in places)
            {
                FieldInfo field = place.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null && field.GetValue(place) is Button button)
                {
                    button.RaiseClick();
                    return;
                }
            }
            Console.WriteLine("no button " + name + " on the page or in an open dialog");
        }
    }
}
