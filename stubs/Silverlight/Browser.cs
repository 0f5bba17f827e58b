// Plain stand-in for Silverlight's browser bridge (System.Windows.Browser) so the project's code
// runs on .NET without a hosting web page: script objects hold the properties and functions the
// host sets on them (the host plays the CRM page), instead of calling into JavaScript.
using System;
using System.Collections.Concurrent;

namespace System.Windows.Browser
{
    public class ScriptObject
    {
        private readonly ConcurrentDictionary<string, object> members = new ConcurrentDictionary<string, object>(StringComparer.Ordinal);

        public ScriptObject()
        {
        }

        // The value set under that name (a nested ScriptObject, a string ...), or null as for
        // an undefined JavaScript property.
        public object GetProperty(string name)
        {
            object value;
            return members.TryGetValue(name, out value) ? value : null;
        }

        public void SetProperty(string name, object value)
        {
            members[name] = value;
        }

        // For the host: a function of this object that Invoke calls with the script arguments.
        public void SetFunction(string name, Func<object[], object> function)
        {
            members[name] = function;
        }

        // Calls the function set under that name; like Silverlight, fails when there is none.
        public object Invoke(string name, params object[] args)
        {
            object value;
            var function = members.TryGetValue(name, out value) ? value as Func<object[], object> : null;
            if (function == null) throw new InvalidOperationException("Failed to Invoke: " + name + ".");
            return function(args ?? new object[0]);
        }
    }

    public sealed class HtmlWindow : ScriptObject
    {
        // No script engine: the script (an error report, say) is written to standard error.
        public object Eval(string code)
        {
            Console.Error.WriteLine("HtmlPage.Window.Eval: " + code);
            return null;
        }
    }

    public sealed class HtmlDocument : ScriptObject
    {
        // Set by the host: the address of the page the application is hosted in.
        public Uri DocumentUri { get; set; }
    }

    public static class HtmlPage
    {
        public static HtmlWindow Window { get; private set; } = new HtmlWindow();

        public static HtmlDocument Document { get; private set; } = new HtmlDocument();

        // For the host and tests: a fresh, empty page.
        public static void Reset()
        {
            Window = new HtmlWindow();
            Document = new HtmlDocument();
        }
    }
}
