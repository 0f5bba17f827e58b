/*
 * Reads the hosting CRM page's script objects once, on first use of the class, to get a server
 * base URL, the current record id and the current user id. It also offers helpers to read a form
 * attribute, open a record in a popup, and copy a sequence into an ObservableCollection. The
 * static constructor calls GetServerUrl, GetID and GetUserId, which reach the page through
 * window.Xrm or through GetContext. Most lookups catch their failures and return an empty string
 * or Guid.Empty, so callers see empty values rather than errors. An empty ServiceUrl turns
 * GetCrmFormElement into a no-op that returns null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Browser;
namespace SuperGridSettingsDownload
{
    public static class ServerUtility
    {
        /// <summary>
        /// The backing fields are filled by the static constructor, but the public setters let
        /// other code replace them later.
        /// </summary>
        private static String _serviceUrl;
        public static String ServiceUrl
        {
            get
            {
                return _serviceUrl;
            }
            set
            {
                _serviceUrl = value;
            }
        }
        private static Guid _entityId;
        public static Guid EntityId
        {
            get
            {
                return _entityId;
            }
            set
            {
                _entityId = value;
            }
        }
        private static Guid _userId;
        public static Guid UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }

        /// <summary>
        /// Runs once before the class is first used, resolving ServiceUrl, then EntityId, then
        /// UserId; an exception from any of them surfaces as a TypeInitializationException.
        /// </summary>
        static ServerUtility()
        {
            ServiceUrl = GetServerUrl();
            EntityId = GetID();
            UserId = GetUserId();
        }

        private static string GetServerUrl()
        {
            String url = String.Empty;
            var documentUri = System.Windows.Browser.HtmlPage.Document.DocumentUri;
            // When the document address contains this localhost host and port, the URL is empty,
            // so GetCrmFormElement will return null.
            if (!documentUri.ToString().Contains("localhost:49701"))
            {
                url = GetServerUrlFromContext();
                string org = GetOrganization();
                if (!isIFDOROnline(org))
                {
                    return documentUri.Scheme + "://" + documentUri.Host + ":" + documentUri.Port + "/" + org;
                }
                else
                    return url;
            }
            else
                return "";
        }
        public static string GetOrganization()
        {
            try
            {
                return (string)GetContext().Invoke("getOrgUniqueName");
            }
            catch
            {
                return String.Empty;
            }
        }
        private static string GetServerUrlFromContext()
        {
            try
            {
                String Val = (string)GetContext().Invoke("getServerUrl");
                if (Val.EndsWith("/"))
                    Val = Val.Substring(0, Val.Length - 1);
                return Val;
            }
            catch
            {
                try
                {
                    String Val = (string)GetContext().Invoke("getClientUrl");
                    if (Val.EndsWith("/"))
                        Val = Val.Substring(0, Val.Length - 1);
                    return Val;
                }
                catch
                {
                    return String.Empty;
                }
            }
        }
        private static ScriptObject GetContext()
        {
            ScriptObject Val;
            // Prefers Xrm.Page.context and otherwise calls a global GetGlobalContext function;
            // nothing is caught here, so failures reach the callers' catch blocks.
            ScriptObject Xrm = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
            if (Xrm != null)
            {
                ScriptObject oPage = (ScriptObject)Xrm.GetProperty("Page");
                Val = (ScriptObject)oPage.GetProperty("context");
            }
            else
            {
                Val = (ScriptObject)HtmlPage.Window.Invoke("GetGlobalContext");
            }

            return Val;
        }
        /// <summary>
        /// True when the first host label equals the org name ignoring case (host org1.example.com
        /// with "org1"), or when the name appears nowhere in the address. False when it appears
        /// only elsewhere, such as in the path. An empty name gives false, because IndexOf("") is 0
        /// in both checks and no label can equal "".
        /// </summary>
        public static bool isIFDOROnline(string strOrgname)
        {
            try
            {
                var documentUri = HtmlPage.Document.DocumentUri;
                if (documentUri.Host.IndexOf(strOrgname) >= 0)
                {
                    int dotIndex = documentUri.Host.IndexOf('.');
                    if (dotIndex > 0 && documentUri.Host.Substring(0, dotIndex).ToLower() == strOrgname.ToLower())
                        return true;//root
                }

                if (documentUri.AbsoluteUri.IndexOf(strOrgname) == -1)
                    return true;

                return false;
            }
            catch
            {
                return false;
            }
        }
        private static Guid GetID()
        {
            // A missing Xrm object, a null step or an id that is not a valid GUID string all end
            // in Guid.Empty; the data object is checked for null but not used.
            try
            {
                // Get Xrm page
                ScriptObject oXrm = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
                ScriptObject oPage = (ScriptObject)oXrm.GetProperty("Page");
                if (null == oPage)
                    throw new InvalidOperationException("IsParent \"Xrm.Page\" is null");

                // Get page data.
                ScriptObject oData = (ScriptObject)oPage.GetProperty("data");
                if (null == oData)
                    throw new InvalidOperationException("IsParent \"Xrm.Page.context\" is null");

                // Get entity object
                ScriptObject entity = (ScriptObject)oPage.GetProperty("entity");
                if (null == entity)
                    throw new InvalidOperationException("IsParent \"Xrm.Page.context\" is null");

                // Get the id of the current record.
                String sId = (string)entity.Invoke("getid");

                if (!string.IsNullOrEmpty(sId))
                    return new Guid(sId);
                else
                    return Guid.Empty;
            }
            catch
            {
                return Guid.Empty;
            }
        }
        private static Guid GetUserId()
        {
            ScriptObject oXrm = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
            if (oXrm != null)
            {
                ScriptObject oPage = (ScriptObject)oXrm.GetProperty("Page");
                ScriptObject oContext = (ScriptObject)oPage.GetProperty("context");

                String sUserID = (string)oContext.Invoke("getUserId");

                if (!string.IsNullOrEmpty(sUserID))
                    return new Guid(sUserID);
            }
            // Without Xrm, or with an empty user id, Guid.Empty is returned. Nothing here is
            // caught, so a failure throws out of the static constructor and the class cannot be
            // used.
            return Guid.Empty;
        }
        /// <summary>
        /// Returns null when ServiceUrl is empty or Xrm.Page is absent; otherwise returns whatever
        /// Xrm.Page.getAttribute gives for the name.
        /// </summary>
        public static ScriptObject GetCrmFormElement(string ElementName)
        {
            if (!string.IsNullOrEmpty(ServiceUrl))
            {
                ScriptObject oXrm = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
                ScriptObject oPage = oXrm == null ? null : (ScriptObject)oXrm.GetProperty("Page");
                if (oPage != null)
                {
                    return (ScriptObject)oPage.Invoke("getAttribute", ElementName);
                }
            }
            return null;
        }
        public static void OpenCrmPage(string objectTypeCode, Guid Id)
        {
            // The extraqs value is URL-encoded once, and the braces around the id are encoded
            // twice (%257b decodes to %7b, then to "{"); Guid's default format adds no braces of
            // its own.
            string url = ServiceUrl + "/main.aspx?etc=" + objectTypeCode + "&extraqs=%3f_gridType%3d" + objectTypeCode + "%26etc%3d" + objectTypeCode + "%26id%3d%257b" + Id + "%257d%26rskey%3d462148977&pagetype=entityrecord";

            // Opens a fixed-size popup with the window name Project, so later calls load into that
            // same browser window.
            HtmlPage.Window.Invoke("open", url, "Project", "height=600px,width=1000px,directories=no,resizable=1,scrollbars=1,location=0,status=0,menubar=0,toolbar=0", "");
        }
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> Collection)
        {
            ObservableCollection<T> NewOc = new ObservableCollection<T>();
            // Items are copied in enumeration order; a null Collection throws when enumerated.
            foreach (var item in Collection)
                NewOc.Add(item);
            return NewOc;
        }
    }
}
