// The export library's one short example: an export engine that keeps its settings in a file and
// prints what it is asked to export. The example chooses, saves, opens again from the saved
// settings over a fresh source tree, and exports.
using System;
using System.IO;
using System.Linq;
using Teldetix.Ntable.Export;

namespace ExportExample
{
    public static class Program
    {
        /// <summary>
        /// Supplies the project info labels in English; the engine hands out one shared instance
        /// through LangResource.
        /// </summary>
        private class EnglishLabels : ILangResource
        {
            public string ProjectName => "Project name";
            public string Client => "Client";
            public string ProducedBy => "Produced by";
            public string Contact => "Contact";
            public string DateOfDelivery => "Date of delivery";
        }

        /// <summary>
        /// Stands in for a real exporter: settings go to one file on disk, and DoExport prints what
        /// it was given instead of writing a workbook.
        /// </summary>
        private class PrintingExportEngine : IExportEngine
        {
            private readonly string _settingsFile;
            private readonly SourceItem _source;

            public PrintingExportEngine(string settingsFile, SourceItem source)
            {
                _settingsFile = settingsFile;
                _source = source;
            }

            public ILangResource LangResource { get; } = new EnglishLabels();

            public SourceItem GetCrossBreakStructure() => _source;

            /// <summary>
            /// A missing file gives null, meaning no saved settings, as on the first run after the
            /// delete in Main.
            /// </summary>
            public string ReadDataFromSettings() => File.Exists(_settingsFile) ? File.ReadAllText(_settingsFile) : null;

            /// <summary>
            /// Rewrites the whole file on each call, so only the latest settings string is kept.
            /// </summary>
            public void WriteDataToSettings(string data) => File.WriteAllText(_settingsFile, data);

            public void DoExport(ExportParameters parameters, TablesAndQuestions tablesAndQuestions, Registry[] registries, PrintOptionsSkeleton printOptions)
            {
                // Rows whose value was never set are skipped, so only filled-in project info is
                // printed.
                foreach (var item in parameters.ProjectInfoItems.Where(i => i.Value != null))
                    Console.WriteLine($"{item.Field}: {item.Value}");
                Console.WriteLine($"Tables: regular {tablesAndQuestions.RegularTable}, percent sheet {tablesAndQuestions.PercentSheet}, charting data {tablesAndQuestions.ChartingData}");
                Console.WriteLine($"Print: landscape {printOptions.LandscapeOrientation}, gridlines {printOptions.ShowGridlines}, center header {printOptions.CenterHeader}");
                // One block per sheet; the current sheet is marked so the saved choice of current
                // sheet can be checked after reopening.
                foreach (var registry in registries)
                {
                    Console.WriteLine($"Sheet {registry.Title}{(registry.IsCurrent ? " (current)" : "")}:");
                    PrintVisible(registry.Tree, "  ");
                }
            }

            /// <summary>
            /// Recurses depth first and adds two spaces per level; a hidden item is skipped
            /// together with its whole subtree. Every child is cast to RegistryItem.
            /// </summary>
            private static void PrintVisible(RegistryItem item, string indent)
            {
                foreach (RegistryItem child in item.Items.Where(i => ((RegistryItem)i).Visible))
                {
                    Console.WriteLine(indent + child.Name);
                    PrintVisible(child, indent + "  ");
                }
            }
        }

        /// <summary>
        /// Builds a root group with three groups of two leaves each. For example,
        /// "Gender:Male,Female" splits at ':' into the group Gender and at ',' into the leaves Male
        /// and Female. The groups end up as Items[0] Gender, Items[1] Age and Items[2] Region.
        /// </summary>
        private static SourceItem BuildSource()
        {
            var root = new SourceItem("Root", true);
            foreach (var group in new[] { "Gender:Male,Female", "Age:18-34,35+", "Region:North,South" })
            {
                var parts = group.Split(':');
                var item = new SourceItem(parts[0], true);
                foreach (var name in parts[1].Split(','))
                    item.Items.Add(new SourceItem(name, false));
                root.Items.Add(item);
            }
            return root;
        }

        public static void Main()
        {
            var settingsFile = Path.Combine(Path.GetTempPath(), "export-example-settings.xml");
            // File.Delete does nothing when the file is absent; deleting makes the first model
            // start without saved settings.
            File.Delete(settingsFile);

            var source = BuildSource();
            var model = new ExportModel(new PrintingExportEngine(settingsFile, source));
            model.ExportParameters.ProjectInfoItems[0].Value = "Brand study";
            model.ExportParameters.ProjectInfoItems[1].Value = "ACME";
            model.TablesAndQuestions.PercentSheet = true;
            model.PrintOptions.LandscapeOrientation = true;
            model.PrintOptions.CenterHeader = "[page number]";
            // A new sheet is added first, so the next two items go into it: Region (Items[2]) and
            // then Gender (Items[0]), in that order.
            model.CrossBreakSelection.AddNewRegistry();
            model.CrossBreakSelection.AddNewItemToCurrentRegistry((SourceItem)source.Items[2]);
            model.CrossBreakSelection.AddNewItemToCurrentRegistry((SourceItem)source.Items[0]);
            Console.WriteLine("Chosen:");
            model.DoExport();
            // Saving must come before the second model is built, because that model's engine reads
            // the same file.
            model.SaveSettings();

            Console.WriteLine();
            Console.WriteLine("Opened again from the saved settings:");
            // A second BuildSource call gives a new tree with the same names and shape, so the
            // saved choice has to be found again in different objects.
            new ExportModel(new PrintingExportEngine(settingsFile, BuildSource())).DoExport();
        }
    }
}
