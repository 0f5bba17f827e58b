/*
 * Reads connection details from the CRM page hosting this Silverlight control through the browser
 * script bridge, and opens CRM records in new windows. The static constructor fills ServiceUrl,
 * EntityId and UserId once, before any member is first used, by querying Xrm.Page or the page's
 * GetGlobalContext function. Several lookups catch script failures and return an empty string or
 * Guid.Empty instead, and GetCrmFormElement and OpenCrmPage both depend on ServiceUrl.
 */
using System;
using System.Windows;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Windows.Browser;

namespace LANTEBEX.RibbonEditor
{
    public static class ServerUtility
    {
        static ServerUtility()
        {
            ServiceUrl = GetServerUrl();
            EntityId = GetID();
            UserId = GetUserId();
        }

        private static string GetServerUrl()
        {
            string strServerUrl = string.Empty;
            Uri myUri = HtmlPage.Document.DocumentUri;
            if (!myUri.ToString().Contains("localhost:49701"))
            {
                strServerUrl = GetServerUrlFromContext();
                string strOrg = GetOrganization();
                if (!isIFDOROnline())
                    return myUri.Scheme + "://" + myUri.Host + ":" + myUri.Port + "/" + strOrg;
                else
                    return strServerUrl;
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
                return string.Empty;
            }

        }
        private static string GetServerUrlFromContext()
        {
            try
            {
                string url = (string)GetContext().Invoke("getServerUrl");
                if (url.EndsWith("/"))
                    url = url.Substring(0, url.Length - 1);
                return url;
            }
            catch { return string.Empty; }
        }

        private static ScriptObject GetContext()
        {
            ScriptObject scrContext;
            // Inside a form Xrm.Page.context is used; without Xrm the page must define
            // GetGlobalContext, and failures reach the callers' catch blocks.
            ScriptObject xrmvalues = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
            if (xrmvalues != null)
            {
                ScriptObject page = (ScriptObject)xrmvalues.GetProperty("Page");
                scrContext = (ScriptObject)page.GetProperty("context");
            }
            else
            {
                scrContext = (ScriptObject)HtmlPage.Window.Invoke("GetGlobalContext");
            }

            return scrContext;
        }

        public static bool isIFDOROnline()
        {
            string Organization = GetOrganization();
            Uri myUri = HtmlPage.Document.DocumentUri;
            if (myUri.Host.IndexOf(Organization) >= 0)
            {
                int intPos = myUri.Host.IndexOf('.');
                if (intPos > 0 && myUri.Host.Substring(0, intPos).ToLower() == Organization.ToLower())
                {
                    return true;
                }
            }


            if (myUri.AbsoluteUri.IndexOf(Organization) == -1)
            {
                return true;
            }
            return false;
        }

        private static Guid GetID()
        {
            try
            {
                // Walks Xrm.Page.data.entity; a missing object or an id not in GUID form ends in
                // the catch and yields Guid.Empty.
                ScriptObject xrmvalues = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
                ScriptObject page = (ScriptObject)xrmvalues.GetProperty("Page");
                if (null == page)
                {
                    throw new InvalidOperationException("IsParent \"Xrm.Page\" is null");
                }
                ScriptObject data = (ScriptObject)page.GetProperty("data");
                if (null == data)
                {
                    throw new InvalidOperationException("IsParent \"Xrm.Page.context\" is null");
                }
                ScriptObject ent = (ScriptObject)data.GetProperty("entity");
                if (null == ent)
                {
                    throw new InvalidOperationException("IsParent \"Xrm.Page.context\" is null");
                }
                string id = (string)ent.Invoke("getId");
                if (!string.IsNullOrEmpty(id))
                    return new Guid(id);
                else
                    return Guid.Empty;
            }
            catch { return Guid.Empty; }

        }

        private static Guid GetUserId()
        {
            // This method has no try block, unlike GetID: a missing Page or context, or a
            // malformed user id, throws, and from the static constructor it surfaces as a
            // TypeInitializationException.
            ScriptObject xrmvalues = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
            if (xrmvalues != null)
            {
                ScriptObject page = (ScriptObject)xrmvalues.GetProperty("Page");
                ScriptObject context = (ScriptObject)page.GetProperty("context");
                string userID = (string)context.Invoke("getUserId");
                // With Xrm present, an empty user id falls through to Guid.Empty below.
                if (!string.IsNullOrEmpty(userID))
                    return new Guid(userID);
            }

            return Guid.Empty;




        }

        public static ScriptObject GetCrmFormElement(string ElementName)
        {
            // Returns null unless ServiceUrl is non-empty and Xrm.Page exists, so callers must
            // check the result for null.
            if (!string.IsNullOrEmpty(ServiceUrl))
            {
                ScriptObject xrmvalues = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
                ScriptObject page = xrmvalues == null ? null : (ScriptObject)xrmvalues.GetProperty("Page");
                if (page != null)
                {
                    return (ScriptObject)page.Invoke("getAttribute", ElementName);
                }
            }
            return null;
        }

        public static void OpenCrmPage(string objectTypeCode, Guid Id)
        {
            // The type code and Id are concatenated unencoded into the already-encoded extraqs
            // value; reusing the window name Project makes later calls load into the same window.
            string url = ServiceUrl + "/main.aspx?etc=" + objectTypeCode + "&extraqs=%3f_gridType%3d" + objectTypeCode + "%26etc%3d" + objectTypeCode + "%26id%3d%257b" + Id + "%257d%26rskey%3d462148977&pagetype=entityrecord";
            HtmlPage.Window.Invoke("open", url, "Project", "height=600px,width=1000px,directories=no,resizable=1,scrollbars=1,location=0,status=0,menubar=0,toolbar=0", "");
        }

        public static string ServiceUrl { get; set; }
        public static Guid EntityId { get; set; }
        public static Guid UserId { get; set; }

    }
}
