/*
 * Reads context from the hosting browser page through the HTML bridge and caches it in static
 * properties: the service URL, the current record id and the current user id. The static
 * constructor fills all three on first use of the class, and GetCrmFormElement depends on
 * ServiceUrl having been set by then. The script context comes from Xrm.Page or, failing that,
 * from a global GetGlobalContext function. Most lookups fall back to an empty string or Guid.Empty
 * on failure.
 */
using System;
using System.Collections.Generic;
using System.Windows.Browser;
using System.Collections.ObjectModel;

namespace SGridApp
{
    public static class ServerUtility
    {
        private static string _serviceUrl;

        private static Guid _entityId;
        private static Guid _userId;

        public static string ServiceUrl
        {
            get { return _serviceUrl; }
            set { _serviceUrl = value; }
        }

        public static Guid EntityId
        {
            get { return _entityId; }
            set { _entityId = value; }
        }

        public static Guid UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// All three values can still be replaced through the public setters after this runs.
        /// </summary>
        static ServerUtility()
        {
            ServiceUrl = GetServerUrl();
            EntityId = GetID();
            UserId = GetUserId();
        }

        private static string GetServerUrl()
        {
            String serverUrl = String.Empty;

            Uri documentUri = HtmlPage.Document.DocumentUri;
            if (!documentUri.ToString().Contains("localhost:49701"))
            {
                serverUrl = GetServerUrlFromContext();

                string orgname = GetOrganization();
                if (!isIFDOROnline(orgname))
                {
                    return string.Format("{0}://{1}:{2}/{3}", documentUri.Scheme, documentUri.Host, documentUri.Port, orgname);
                }
                else
                    return serverUrl;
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
                string url;

                // Tries getServerUrl first and falls back to getClientUrl if that call throws.
                try
                {
                    url = (string)GetContext().Invoke("getServerUrl");
                }
                catch (Exception)
                {
                    url = (string)GetContext().Invoke("getClientUrl");
                }

                if (url.EndsWith("/"))
                    url = url.Substring(0, url.Length - 1);

                return url;
            }
            catch
            {
                return String.Empty;
            }
        }
        private static ScriptObject GetContext()
        {
            ScriptObject context;

            // Prefers Xrm.Page.context when the Xrm object exists; otherwise it calls a page-level
            // GetGlobalContext function.
            ScriptObject xrm = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
            if (xrm != null)
            {
                ScriptObject page = (ScriptObject)xrm.GetProperty("Page");
                context = (ScriptObject)page.GetProperty("context");

            }
            else
            {
                context = (ScriptObject)HtmlPage.Window.Invoke("GetGlobalContext");
            }

            return context;
        }
        /// <summary>
        /// Returns bool indicating whether org is IFD or OnlINE, where false is OnPrem_Direct
        /// </summary>
        /// <param name="strOrgname"></param>
        public static bool isIFDOROnline(string strOrgname)
        {
            try
            {
                Uri documentURL = HtmlPage.Document.DocumentUri;
                // Example: host org1.example.com with org org1 matches the first host label, so
                // the result is true. Host srv with path /org1/ fails the host test, finds org1 in
                // the URI and returns false. The IndexOf checks are case-sensitive, but the label
                // comparison is not.
                if (documentURL.Host.IndexOf(strOrgname) >= 0)
                {
                    int index = documentURL.Host.IndexOf('.');
                    if (index > 0 && documentURL.Host.Substring(0, index).ToLower() == strOrgname.ToLower())
                    {
                        return true;
                    }
                }
                // An org name that is absent from the whole URI is also treated as IFD or online.
                if (documentURL.AbsoluteUri.IndexOf(strOrgname) == -1)
                {
                    return true;
                }

                // onprem_direct
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Walks Xrm.Page.data.entity and calls getId. A missing step, an id that does not parse,
        /// or an empty id all give Guid.Empty.
        /// </summary>
        private static Guid GetID()
        {
            try
            {
                ScriptObject _xrm = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
                ScriptObject _page = (ScriptObject)_xrm.GetProperty("Page");
                if (null == _page)
                {
                    throw new InvalidOperationException(
                        "IsParent \"Xrm.Page\" is null");
                }

                ScriptObject _data = (ScriptObject)_page.GetProperty("data");
                if (null == _data)
                {
                    throw new InvalidOperationException(
                        "IsParent \"Xrm.Page.context\" is null");
                }

                ScriptObject _entity = (ScriptObject)_data.GetProperty("entity");
                if (null == _entity)
                {
                    throw new InvalidOperationException(
                        "IsParent \"Xrm.Page.context\" is null");
                }

                String recordId = (string)_entity.Invoke("getId");
                if (!string.IsNullOrEmpty(recordId))
                    return new Guid(recordId);
                else
                    return Guid.Empty;
            }
            catch
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Method used to get User Id
        /// </summary>
        /// <returns></returns>
        private static Guid GetUserId()
        {
            // Reads getUserId from Xrm.Page.context and returns Guid.Empty when Xrm is absent or
            // the id is empty. Unlike GetID, it lets other exceptions propagate.
            ScriptObject _xrm = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
            if (_xrm != null)
            {
                ScriptObject _page = (ScriptObject)_xrm.GetProperty("Page");
                ScriptObject _context = (ScriptObject)_page.GetProperty("context");
                String userid = (string)_context.Invoke("getUserId");

                if (!string.IsNullOrEmpty(userid))
                    return new Guid(userid);
            }

            return Guid.Empty;
        }

        public static ScriptObject GetCrmFormElement(string ElementName)
        {
            // Returns null unless ServiceUrl is non-empty and Xrm.Page exists; otherwise it
            // returns whatever getAttribute gives for the name.
            if (!String.IsNullOrEmpty(ServiceUrl))
            {
                ScriptObject xrm = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
                ScriptObject page = xrm == null ? null : (ScriptObject)xrm.GetProperty("Page");
                if (page != null)
                {
                    return (ScriptObject)page.Invoke("getAttribute", ElementName);
                }
            }

            return null;
        }

        public static void OpenCrmPage(string objectTypeCode,Guid Id)
        {
            // The braces around the id are double-encoded as %257b and %257d because they sit
            // inside the already-encoded extraqs value. The page opens in a window named Project,
            // so later calls reuse that window.
            string url = ServiceUrl + "/main.aspx?etc=" + objectTypeCode + "&extraqs=%3f_gridType%3d" +
                       objectTypeCode + "%26etc%3d" + objectTypeCode + "%26id%3d%257b" + Id +
                       "%257d%26rskey%3d462148977&pagetype=entityrecord";
            HtmlPage.Window.Invoke("open", url, "Project", "height=600px,width=1000px,directories=no,resizable=1,scrollbars=1,location=0,status=0,menubar=0,toolbar=0", "");
        }

        /// <summary>
        /// An extension method that copies items, in enumeration order, into a new
        /// ObservableCollection; an empty source gives an empty collection.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> Collection)
        {
            var newCollection = new ObservableCollection<T>();
            foreach (var item in Collection)
            {
                newCollection.Add(item);
            }
            return newCollection;
        }
    }
}
