/*
 * Tests the download app ("004"). Each test launches the app and then reads its view model from
 * the root page's DataContext: the zipped ribbon solution it builds from the stored
 * lantebex_supergridsetting rows, the file its Save button writes, and the alert it raises when
 * there are no rows. The tests that depend on the stored settings first delete every setting row,
 * so only the rows they seed count. The last test reads the page through ServerUtility directly,
 * without launching the app.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using LANTEBEX.CRM.OrionService;
using SuperGridSettingsDownload;
using SuperGridSettingsDownload.ViewModel;
using Xunit;

namespace LANTEBEX.Tests
{
    public class DownloadTests : AppTest
    {
        /// <summary>
        /// Read anew on each access from the MainPage set as App.RootVisual, so it is only usable
        /// after Launch has run.
        /// </summary>
        SuperGridSettingsDownloadViewModel Model
        {
            get { return (SuperGridSettingsDownloadViewModel)((MainPage)App.RootVisual).DataContext; }
        }

        /// <summary>
        /// Writes one setting row straight into the server store: the entity name goes to
        /// lantebex_name and the two flags go to the main grid and sub grid booleans.
        /// </summary>
        void SeedSetting(string entity, bool maingrid, bool subgrid)
        {
            Entity setting = new Entity { LogicalName = "lantebex_supergridsetting", Attributes = new AttributeCollection() };
            setting["lantebex_name"] = entity;
            setting["lantebex_maingrid"] = maingrid;
            setting["lantebex_subgrid"] = subgrid;
            Server.Store.Create(setting);
        }

        [Fact]
        public void AtStartTheRibbonSolutionIsBuiltForEveryStoredSetting()
        {
            // Clears the store first, so the expected entity list below is exactly the three rows
            // seeded here.
            foreach (Entity seeded in Server.Store.Rows("lantebex_supergridsetting"))
                Server.Store.Delete("lantebex_supergridsetting", seeded.Id);
            SeedSetting("lead", false, false);
            SeedSetting("account", true, false);
            SeedSetting("contact", false, true);

            Launch("004");
            // A non-null ByteArray marks the exported solution as built.
            WaitUntil(() => Model.ByteArray != null);

            using (ZipArchive zip = new ZipArchive(new MemoryStream(Model.ByteArray)))
            {
                XDocument customizations = XDocument.Load(zip.GetEntry("customizations.xml").Open());
                // Every stored setting gets an Entity element, even lead with neither grid ticked.
                // The names are sorted because the order in the XML isn't asserted.
                Assert.Equal(new[] { "account", "contact", "lead" }, customizations.Descendants("Entity").Select(e => (string)e.Element("Name")).OrderBy(n => n));
                var buttons = customizations.Descendants("CommandUIDefinition").SelectMany(c => c.Elements()).Select(b => (string)b.Attribute("Id")).ToList();
                // Account (main grid only) gets the plain "supergridbtn" id. Contact (sub grid
                // only) gets the "sg" form and not the plain one. Lead gets no button id at all.
                Assert.Contains("accountsupergridbtn", buttons);
                Assert.Contains("contactsgsupergridbtn", buttons);
                Assert.DoesNotContain("contactsupergridbtn", buttons);
                Assert.DoesNotContain(buttons, b => b.StartsWith("lead"));
            }
            Assert.True(Model.ShowDataSettingCompletedIndicatort);
        }

        [Fact]
        public void SaveWritesTheSolutionToThePickedFileAndACancelWritesNothing()
        {
            Launch("004");
            WaitUntil(() => Model.ByteArray != null);
            Button save = ((MainPage)App.RootVisual).Savebtn;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");

            // No file to pick has been set yet, so this click must write nothing, which the next
            // assert checks.
            Ui(() => save.RaiseClick());
            Assert.False(File.Exists(file));

            // With a picked path, the bytes on disk must equal the built solution byte for byte,
            // and the busy flag must be cleared afterwards.
            SaveFileDialog.FileToPick = file;
            Ui(() => save.RaiseClick());
            try
            {
                Assert.Equal(Model.ByteArray, File.ReadAllBytes(file));
                Assert.True(Model.ShowDataSettingCompletedIndicatort);
                Assert.False(Model.ShowBusyIndicator);
            }
            finally
            {
                // The name is a fresh Guid, and deleting it in finally leaves no file behind even
                // when an assert fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void WithNoSettingsTheAlertIsShownAndNothingIsExported()
        {
            foreach (Entity seeded in Server.Store.Rows("lantebex_supergridsetting"))
                Server.Store.Delete("lantebex_supergridsetting", seeded.Id);

            Launch("004");

            // With no setting rows the alert flag is raised instead, and no solution is built.
            WaitUntil(() => Model.ShowAlertMessagIndicatort);
            Assert.Null(Model.ByteArray);
        }

        // The page's ServerUtility: a page whose user id is empty (read as the static constructor
        // reads it) gives no fixed user; a page without Xrm has no form element
        [Fact]
        public void AnEmptyUserIdGivesNoUserAndAPageWithoutXrmNoFormElement()
        {
            // CrmPage.Set hands one context object to both Xrm.Page.context and GetGlobalContext,
            // so replacing getUserId on it makes every reader get an empty string.
            SilverlightHost.CrmPage.Set(Url, "lantebex_/page.html", UserId);
            ((System.Windows.Browser.ScriptObject)System.Windows.Browser.HtmlPage.Window.Invoke("GetGlobalContext")).SetFunction("getUserId", a => "");
            // GetUserId is private and static, so it is called through reflection. An empty id
            // must come back as Guid.Empty.
            Assert.Equal(Guid.Empty, typeof(SuperGridSettingsDownload.ServerUtility).GetMethod("GetUserId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null));
            // With Xrm removed from the window, asking for a form element yields null.
            System.Windows.Browser.HtmlPage.Window.SetProperty("Xrm", null);
            Assert.Null(SuperGridSettingsDownload.ServerUtility.GetCrmFormElement("lantebex_name"));
        }
    }
}
