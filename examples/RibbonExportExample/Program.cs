// Example of LANTEBEX.RibbonEditor: Export builds the ribbon solution for two entities (main grid
// button on both); the zip is written to a file and its entries, UniqueName and RootComponents listed.
// Usage: RibbonExportExample [zip file]   (runs with its output folder as current directory, where the
// library's Resources are copied)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using LANTEBEX.RibbonEditor;

namespace RibbonExportExample
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The path is made absolute before the current directory changes, so a relative
            // argument still resolves against the caller's directory.
            string file = Path.GetFullPath(args.Length > 0 ? args[0] : "SGRibbonSolution.zip");
            // Export is called after this line, so it runs with the output folder as the current
            // directory.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            // Two ribbons are built from the same three XML templates, for account and contact,
            // both with Maingrid set and an empty DisplayRule list. The {0} placeholders are
            // passed to Export as literal text.
            var ribbons = new[] { "account", "contact" }.Select(name => new EntityRibbon
            {
                EntityName = name,
                LogicalName = name,
                Maingrid = true,
                CustomAction = new List<XElement> { XElement.Parse("<CustomAction Id=\"sg.{0}.Button\" Sequence=\"10\" Location=\"Mscrm.HomepageGrid.{0}.MainTab.Management.Controls._children\"><CommandUIDefinition><Button Id=\"{0}supergridbtn\" Command=\"sg.Grid.Command\" LabelText=\"Super Grid\" TemplateAlias=\"o1\" /></CommandUIDefinition></CustomAction>") },
                CommandDefinition = new List<XElement> { XElement.Parse("<CommandDefinition Id=\"sg.Grid.Command\"><EnableRules><EnableRule Id=\"sg.Enable\" /></EnableRules><DisplayRules /><Actions><JavaScriptFunction Library=\"$webresource:lantebex_ButtonScript.js\" FunctionName=\"ShowSilverlightObject\" /></Actions></CommandDefinition>") },
                EnableRule = new List<XElement> { XElement.Parse("<EnableRule Id=\"sg.Enable\"><CustomRule Default=\"false\" FunctionName=\"EnableAddRowBtn\" Library=\"$webresource:lantebex_ButtonScript.js\" /></EnableRule>") },
                DisplayRule = new List<XElement>()
            }).ToList();

            // The bytes Export returns are written to the file unchanged and are also read back
            // below.
            byte[] zip = new RibbonEditor().Export("SGRibbonSolution", ribbons, null, false);
            File.WriteAllBytes(file, zip);

            Console.WriteLine(file + " (" + zip.Length + " bytes)");
            // The archive is opened from the in-memory bytes, not from the written file.
            using (ZipArchive archive = new ZipArchive(new MemoryStream(zip)))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                    Console.WriteLine("  " + entry.FullName);
                // Single throws unless solution.xml holds exactly one SolutionManifest. GetEntry
                // returns null for a missing entry, so Open would then throw.
                XElement manifest = XDocument.Load(archive.GetEntry("solution.xml").Open()).Descendants("SolutionManifest").Single();
                Console.WriteLine("UniqueName: " + (string)manifest.Element("UniqueName"));
                // Reading Value throws if a root component has no schemaName attribute.
                foreach (XElement component in manifest.Element("RootComponents").Elements())
                    Console.WriteLine("RootComponent: " + component.Attribute("schemaName").Value);
                // Lists each Entity in customizations.xml with its Name and the Ids of the
                // CustomAction elements beneath it.
                foreach (XElement entity in XDocument.Load(archive.GetEntry("customizations.xml").Open()).Descendants("Entity"))
                    Console.WriteLine("Entity " + (string)entity.Element("Name") + ": " + string.Join(", ", entity.Descendants("CustomAction").Select(a => (string)a.Attribute("Id"))));
            }
            return 0;
        }
    }
}
