// Stand-in for the CRM 2011 page that hosts the Silverlight apps: sets the page address and the Xrm
// object the apps read through System.Windows.Browser (Xrm.Page.context, Xrm.Page.data.entity,
// Xrm.Page.getAttribute), pointing at the organization given as a setting.
using System;
using System.Windows.Browser;

namespace SilverlightHost
{
    public static class CrmPage
    {
        /// <summary>
        /// A fresh page at {organization}/WebResources/{webResource}, as CRM serves a web resource.
        /// A null record id leaves the page without a record (getId returns an empty string, as on
        /// a new form).
        /// </summary>
        public static void Set(Uri organization, string webResource, Guid userId, Guid? recordId = null)
        {
            string org = organization.AbsolutePath.Trim('/');
            string server = organization.GetLeftPart(UriPartial.Authority) + "/" + org;
            HtmlPage.Reset();
            HtmlPage.Document.DocumentUri = new Uri(server + "/WebResources/" + webResource);

            ScriptObject context = new ScriptObject();
            context.SetFunction("getServerUrl", a => server);
            context.SetFunction("getClientUrl", a => server);
            context.SetFunction("getOrgUniqueName", a => org);
            context.SetFunction("getUserId", a => "{" + userId.ToString().ToUpperInvariant() + "}");

            ScriptObject entity = new ScriptObject();
            entity.SetFunction("getId", a => recordId.HasValue ? "{" + recordId.Value.ToString().ToUpperInvariant() + "}" : "");
            ScriptObject data = new ScriptObject();
            data.SetProperty("entity", entity);

            ScriptObject page = new ScriptObject();
            page.SetProperty("context", context);
            page.SetProperty("data", data);
            page.SetFunction("getAttribute", a => null);

            ScriptObject xrm = new ScriptObject();
            xrm.SetProperty("Page", page);
            HtmlPage.Window.SetProperty("Xrm", xrm);
            HtmlPage.Window.SetFunction("GetGlobalContext", a => context);
            HtmlPage.Window.SetFunction("open", a => { Console.WriteLine("window.open " + a[0]); return null; });
        }
    }
}
