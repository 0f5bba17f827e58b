/*
 * Drives RibbonEditor's Export and both Import overloads against the server the CrmTest base
 * exposes through Url and Server, then reads the results back. Export returns a zip byte array
 * whose solution.xml, [Content_Types].xml and customizations.xml entries are parsed with Entry.
 * Import reports through a callback, which Wait turns into a returned ExecuteCompletedEventArgs,
 * and it leaves its result in Server.Store. Ribbon builds a template whose button Id holds a {0}
 * that the tests expect back filled with the entity name, as in accountsupergridbtn, and Actions
 * collects those button ids per entity. The last test reads ServerUtility's view of the host page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using LANTEBEX.CRM.OrionService;
using LANTEBEX.RibbonEditor;
using SilverlightHost;
using Xunit;

namespace LANTEBEX.Tests
{
    /// <summary>
    /// Each test builds its own RibbonEditor. The state the import tests share is the server store,
    /// which they inspect by the solution unique name SGRibbonSolution.
    /// </summary>
    public class RibbonEditorTests : CrmTest
    {
        /// <summary>
        /// Parses one XML fragment. A malformed string throws here, so a broken fixture fails
        /// before it reaches the editor.
        /// </summary>
        static XElement X(string xml)
        {
            return XElement.Parse(xml);
        }

        /// <summary>
        /// Builds a ribbon with one part of each of the four kinds, linked by id: the button calls
        /// btnExport.Grid.Command, and that command's enable rule is enablebtngrid. The {0} in the
        /// location and in the button Id is where the entity name goes. The faulting import test
        /// passes maingrid as false.
        /// </summary>
        static EntityRibbon Ribbon(string name, bool maingrid = true)
        {
            return new EntityRibbon
            {
                EntityName = name,
                LogicalName = name,
                Maingrid = maingrid,
                CustomAction = new List<XElement> { X("<CustomAction Id=\"ProjectTemplateExport\" Location=\"Mscrm.HomepageGrid.{0}.MainTab.Collaborate.Controls._children\"><CommandUIDefinition><Button Id=\"{0}supergridbtn\" Command=\"btnExport.Grid.Command\" /></CommandUIDefinition></CustomAction>") },
                CommandDefinition = new List<XElement> { X("<CommandDefinition Id=\"btnExport.Grid.Command\"><EnableRules><EnableRule Id=\"enablebtngrid\" /></EnableRules><DisplayRules /><Actions /></CommandDefinition>") },
                EnableRule = new List<XElement> { X("<EnableRule Id=\"enablebtngrid\"><CustomRule Default=\"false\" FunctionName=\"EnableAddRowBtn\" Library=\"$webresource:lantebex_ButtonScript.js\" /></EnableRule>") },
                DisplayRule = new List<XElement> { X("<DisplayRule Id=\"SGridDisableGridbtnDR\"><CrmClientTypeRule Type=\"Web\" /></DisplayRule>") }
            };
        }

        /// <summary>
        /// Opens the zip from memory and loads one entry by its exact name. GetEntry returns null
        /// for a missing name, so a package without that entry fails with an exception rather than
        /// an assertion. The document is fully loaded before the archive is disposed.
        /// </summary>
        static XDocument Entry(byte[] zip, string name)
        {
            using (ZipArchive archive = new ZipArchive(new MemoryStream(zip)))
                return XDocument.Load(archive.GetEntry(name).Open());
        }

        /// <summary>
        /// Finds the one Entity element whose Name matches and returns the Id of the single Button
        /// in each of its CustomAction elements, in document order. Single throws if the entity
        /// appears in no Entity element or in several, which is how the repeated-entity test checks
        /// that each entity gets one Entity.
        /// </summary>
        static List<string> Actions(XDocument customizations, string entity)
        {
            return customizations.Descendants("Entity").Single(e => (string)e.Element("Name") == entity)
                .Descendants("CustomAction").Select(a => (string)a.Descendants("Button").Single().Attribute("Id")).ToList();
        }

        /// <summary>
        /// Wait turns the callback-based Import into a return value, so a test reads Error and
        /// Result directly.
        /// </summary>
        ExecuteCompletedEventArgs Import(List<EntityRibbon> ribbons)
        {
            return Wait<ExecuteCompletedEventArgs>(done => new RibbonEditor.RibbonEditor().Import("SGRibbonSolution", ribbons, (s, e) => done(e), Url, false));
        }

        /// <summary>
        /// The import tests expect exactly one row with this unique name after a successful import
        /// and none after a faulted one.
        /// </summary>
        List<Entity> Solutions()
        {
            return Server.Store.Rows("solution").Where(s => (string)s["uniquename"] == "SGRibbonSolution").ToList();
        }

        [Fact]
        public void ExportBuildsASolutionPackageWithTheRibbonOfEachEntity()
        {
            // The final true selects the layout checked below: SolutionPackageVersion 6.0 and no
            // minimumversion. The false call in the next test gives the reverse.
            byte[] zip = new RibbonEditor.RibbonEditor().Export("SGRibbonSolution", new List<EntityRibbon> { Ribbon("account"), Ribbon("contact") }, Url, true);

            XDocument solution = Entry(zip, "solution.xml");
            XElement manifest = solution.Descendants("SolutionManifest").Single();
            Assert.Equal("SGRibbonSolution", (string)manifest.Element("UniqueName"));
            Assert.Equal("SGRibbonSolution", (string)manifest.Element("LocalizedNames").Element("LocalizedName").Attribute("description"));
            // The root components are sorted before comparing, so the test does not depend on the
            // order in which the entities were written.
            Assert.Equal(new[] { "account", "contact" }, manifest.Element("RootComponents").Elements().Select(c => (string)c.Attribute("schemaName")).OrderBy(n => n));
            Assert.Equal("6.0.0002.0051", (string)solution.Root.Attribute("version"));
            Assert.Equal("6.0", (string)solution.Root.Attribute("SolutionPackageVersion"));
            Assert.Null(solution.Root.Attribute("minimumversion"));
            Assert.NotNull(Entry(zip, "[Content_Types].xml").Root);

            XDocument customizations = Entry(zip, "customizations.xml");
            // Both ribbons come from the same template, yet each button Id carries its own entity
            // name in place of {0}.
            Assert.Equal(new[] { "accountsupergridbtn" }, Actions(customizations, "account"));
            Assert.Equal(new[] { "contactsupergridbtn" }, Actions(customizations, "contact"));
            // The entity's RibbonDiffXml holds the command under CommandDefinitions and the enable
            // and display rules under RuleDefinitions.
            XElement diff = customizations.Descendants("Entity").Single(e => (string)e.Element("Name") == "contact").Element("RibbonDiffXml");
            Assert.Equal("btnExport.Grid.Command", (string)diff.Element("CommandDefinitions").Element("CommandDefinition").Attribute("Id"));
            Assert.Equal("enablebtngrid", (string)diff.Element("RuleDefinitions").Element("EnableRules").Element("EnableRule").Attribute("Id"));
            Assert.Equal("SGridDisableGridbtnDR", (string)diff.Element("RuleDefinitions").Element("DisplayRules").Element("DisplayRule").Attribute("Id"));
        }

        [Fact]
        public void ExportForTheOlderServerKeepsTheTemplateVersion()
        {
            XDocument solution = Entry(new RibbonEditor.RibbonEditor().Export("SGRibbonSolution", new List<EntityRibbon> { Ribbon("account") }, Url, false), "solution.xml");

            Assert.NotNull(solution.Root.Attribute("minimumversion"));
            Assert.Null(solution.Root.Attribute("SolutionPackageVersion"));
        }

        [Fact]
        public void ImportReplacesTheExistingRibbonSolutionAndAnswersTheCaller()
        {
            // The first import must succeed and leave exactly one solution. Its id is kept for the
            // comparison below.
            Assert.Null(Import(new List<EntityRibbon> { Ribbon("account") }).Error);
            Guid first = Solutions().Single().Id;

            ExecuteCompletedEventArgs reply = Import(new List<EntityRibbon> { Ribbon("contact") });

            Assert.Null(reply.Error);
            Assert.Equal("ImportSolution", reply.Result.ResponseName);
            // The id differs while there is still only one row, so the earlier solution was
            // replaced by a new one rather than updated in place.
            Assert.NotEqual(first, Solutions().Single().Id);
            XDocument held = Server.Store.Customizations("SGRibbonSolution");
            // Only contact remains, so the account ribbon from the first import went away with the
            // old solution.
            Assert.Equal(new[] { "contact" }, held.Descendants("Entity").Select(e => (string)e.Element("Name")));
        }

        [Fact]
        public void AFaultedImportReachesTheCallersError()
        {
            // The server refuses an entity it does not have. The error must name that entity, and
            // no solution row may be left behind.
            ExecuteCompletedEventArgs reply = Import(new List<EntityRibbon> { Ribbon("nosuchentity", maingrid: false) });

            Assert.Contains("nosuchentity", reply.Error.Message);
            Assert.Empty(Solutions());
        }

        [Fact]
        public void TheArrayImportKeepsEachEntitysPartsByIdAndGrid()
        {
            // The array overload receives shared pools of parts rather than one ribbon per entity.
            // The Unrelated action matches neither entity's expected ids and must not appear in
            // either one.
            XElement[] actions =
            {
                X("<CustomAction Id=\"ProjectTemplateExport\"><Button Id=\"{0}supergridbtn\" /></CustomAction>"),
                X("<CustomAction Id=\"sgProjectTemplateExport\"><Button Id=\"{0}sgsupergridbtn\" /></CustomAction>"),
                X("<CustomAction Id=\"Unrelated\"><Button Id=\"{0}other\" /></CustomAction>")
            };
            XElement[] commands = { X("<CommandDefinition Id=\"btnExport.Grid.Command\" />"), X("<CommandDefinition Id=\"sgbtnExport.Grid.Command\" />") };
            XElement[] enable = { X("<EnableRule Id=\"enablebtngrid\" />"), X("<EnableRule Id=\"sgenablebtngrid\" />") };
            XElement[] display = { X("<DisplayRule Id=\"SGridDisableGridbtnDR\" />"), X("<DisplayRule Id=\"SGridsgDisableGridbtnDR\" />") };

            // The two bool arrays are matched to the entities by index: account gets true and
            // false, contact gets false and true. These flags are the only per-entity inputs that
            // differ, and account keeps the parts without the sg prefix while contact keeps those
            // with it.
            ExecuteCompletedEventArgs reply = Wait<ExecuteCompletedEventArgs>(done => new RibbonEditor.RibbonEditor().Import("SGRibbonSolution",
                new[] { "account", "contact" }, new[] { "account", "contact" }, actions, commands, enable, display,
                new[] { true, false }, new[] { false, true }, (s, e) => done(e), Url));

            Assert.Null(reply.Error);
            XDocument held = Server.Store.Customizations("SGRibbonSolution");
            Assert.Equal(new[] { "accountsupergridbtn" }, Actions(held, "account"));
            Assert.Equal(new[] { "contactsgsupergridbtn" }, Actions(held, "contact"));
            XElement contact = held.Descendants("Entity").Single(e => (string)e.Element("Name") == "contact");
            Assert.Equal(new[] { "sgbtnExport.Grid.Command" }, contact.Descendants("CommandDefinition").Select(c => (string)c.Attribute("Id")));
            Assert.Equal(new[] { "sgenablebtngrid" }, contact.Descendants("EnableRule").Select(c => (string)c.Attribute("Id")));
            XElement account = held.Descendants("Entity").Single(e => (string)e.Element("Name") == "account");
            Assert.Equal(new[] { "enablebtngrid" }, account.Descendants("EnableRule").Select(c => (string)c.Attribute("Id")));
            Assert.Equal(new[] { "SGridDisableGridbtnDR" }, account.Descendants("DisplayRule").Select(c => (string)c.Attribute("Id")));
            Assert.Equal(new[] { "SGridsgDisableGridbtnDR" }, contact.Descendants("DisplayRule").Select(c => (string)c.Attribute("Id")));
        }

        // An entity met again after another one keeps its ribbon in its own Entity
        [Fact]
        public void AnEntityListedAgainGetsItsRibbonInItsOwnEntity()
        {
            // Account is listed twice with contact in between. The export must go back to
            // account's Entity rather than open a second one, so both account buttons sit
            // together, as the Single in Actions requires.
            List<EntityRibbon> ribbons = new List<EntityRibbon> { Ribbon("account"), Ribbon("contact"), Ribbon("account") };
            XDocument exported = Entry(new RibbonEditor.RibbonEditor().Export("SGRibbonSolution", ribbons, Url, false), "customizations.xml");
            Assert.Equal(new[] { "contactsupergridbtn" }, Actions(exported, "contact"));
            Assert.Equal(new[] { "accountsupergridbtn", "accountsupergridbtn" }, Actions(exported, "account"));

            // The same list through the list overload of Import must not let account parts leak
            // into contact.
            Assert.Null(Import(new List<EntityRibbon> { Ribbon("account"), Ribbon("contact"), Ribbon("account") }).Error);
            Assert.Equal(new[] { "contactsupergridbtn" }, Actions(Server.Store.Customizations("SGRibbonSolution"), "contact"));

            // The array overload gets one action and empty command and rule arrays. The empty
            // arrays are accepted, and contact still holds only its own button.
            XElement[] actions = { X("<CustomAction Id=\"ProjectTemplateExport\"><Button Id=\"{0}supergridbtn\" /></CustomAction>") };
            Assert.Null(Wait<ExecuteCompletedEventArgs>(done => new RibbonEditor.RibbonEditor().Import("SGRibbonSolution",
                new[] { "account", "contact", "account" }, new[] { "account", "contact", "account" }, actions, new XElement[0], new XElement[0], new XElement[0],
                new[] { true, true, true }, new[] { false, false, false }, (s, e) => done(e), Url)).Error);
            Assert.Equal(new[] { "contactsupergridbtn" }, Actions(Server.Store.Customizations("SGRibbonSolution"), "contact"));
        }

        // An online (IFD) page, whose host starts with the organization name
        [Fact]
        public void ServerUtilityReadsTheHostPageAndOpensRecords()
        {
            // Puts the organization URL, page path, user and record into the host page, and
            // ServerUtility reads them from there.
            Guid user = Guid.NewGuid(), record = Guid.NewGuid();
            CrmPage.Set(Server.OrganizationUrl("contoso"), "lantebex_/SuperGridSettings.html", user, record);
            // The document address starts with the organization name. ServiceUrl must still come
            // out as the server base followed by /contoso.
            System.Windows.Browser.HtmlPage.Document.DocumentUri = new Uri("https://contoso.crm.example.com/WebResources/lantebex_/SuperGridSettings.html");
            string opened = null;
            // Replacing window.open captures the address that OpenCrmPage navigates to, instead of
            // opening a window.
            System.Windows.Browser.HtmlPage.Window.SetFunction("open", a => opened = (string)a[0]);

            Assert.Equal(Server.BaseUrl + "/contoso", RibbonEditor.ServerUtility.ServiceUrl);
            Assert.Equal(record, RibbonEditor.ServerUtility.EntityId);
            Assert.Equal(user, RibbonEditor.ServerUtility.UserId);
            RibbonEditor.ServerUtility.OpenCrmPage("1", record);
            Assert.StartsWith(Server.BaseUrl + "/contoso/main.aspx?etc=1&", opened);
            // The record id must sit between %257b and %257d, that is, braces percent-encoded and
            // then the percent sign encoded again.
            Assert.Contains("%257b" + record + "%257d", opened);

            // A page whose user id is empty (read as the static constructor reads it), then one without Xrm
            ((System.Windows.Browser.ScriptObject)System.Windows.Browser.HtmlPage.Window.Invoke("GetGlobalContext")).SetFunction("getUserId", a => "");
            // GetUserId is private and static, so it is called through reflection. An empty
            // getUserId result must give Guid.Empty rather than throw.
            Assert.Equal(Guid.Empty, typeof(RibbonEditor.ServerUtility).GetMethod("GetUserId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null));
            System.Windows.Browser.HtmlPage.Window.SetProperty("Xrm", null);
            // With Xrm set to null, GetCrmFormElement returns null instead of failing.
            Assert.Null(RibbonEditor.ServerUtility.GetCrmFormElement("name"));
        }
    }
}
