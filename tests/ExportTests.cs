using System.Collections.Generic;
using System.Linq;
using Teldetix.Ntable.Export;
using Xunit;

namespace Teldetix.Tests
{
    public class ExportTests
    {
        private class Labels : ILangResource
        {
            private readonly string _language;

            public Labels(string language)
            {
                _language = language;
            }

            public string ProjectName => "Project name " + _language;
            public string Client => "Client " + _language;
            public string ProducedBy => "Produced by " + _language;
            public string Contact => "Contact " + _language;
            public string DateOfDelivery => "Date of delivery " + _language;
        }

        private class Engine : IExportEngine
        {
            private readonly SourceItem _source;
            public string Settings;
            public object[] Exported;

            public Engine(SourceItem source, string language = "en", string settings = null)
            {
                _source = source;
                LangResource = new Labels(language);
                Settings = settings;
            }

            public ILangResource LangResource { get; }
            public SourceItem GetCrossBreakStructure() => _source;
            public string ReadDataFromSettings() => Settings;
            public void WriteDataToSettings(string data) => Settings = data;

            public void DoExport(ExportParameters parameters, TablesAndQuestions tablesAndQuestions, Registry[] registries, PrintOptionsSkeleton printOptions)
            {
                Exported = new object[] { parameters, tablesAndQuestions, registries, printOptions };
            }
        }

        /// <summary>
        /// Root with the groups "Gender" (Male, Female) and "Age" (Young, Old), or only Gender.
        /// </summary>
        private static SourceItem Source(bool withAge = true)
        {
            var root = new SourceItem("Root", true);
            foreach (var group in withAge ? new[] { "Gender:Male,Female", "Age:Young,Old" } : new[] { "Gender:Male,Female" })
            {
                var item = new SourceItem(group.Split(':')[0], true);
                foreach (var name in group.Split(':')[1].Split(','))
                    item.Items.Add(new SourceItem(name, false));
                root.Items.Add(item);
            }
            return root;
        }

        private static RegistryItem Find(Registry registry, string name)
        {
            return registry.Tree.AllItems.Cast<RegistryItem>().Single(i => i.Name == name);
        }

        [Fact]
        public void FirstOpeningStartsFromDefaults()
        {
            var model = new ExportModel(new Engine(Source()));

            Assert.Equal(new[] { "Project name en", "Client en", "Produced by en", "Contact en", "Date of delivery en" },
                model.ExportParameters.ProjectInfoItems.Select(i => i.Field));
            Assert.True(model.TablesAndQuestions.RegularTable);
            Assert.False(model.TablesAndQuestions.PercentSheet || model.TablesAndQuestions.ChartingData);
            Assert.True(model.PrintOptions.PortraitOrientation);
            Assert.False(model.PrintOptions.LandscapeOrientation);
            var sheet = Assert.Single(model.CrossBreakSelection.Registries);
            Assert.Equal("Sheet1", sheet.Title);
            Assert.Same(sheet, model.CrossBreakSelection.CurrentRegistry);
            Assert.Equal(6, sheet.Tree.AllItems.Count());
            Assert.All(sheet.Tree.AllItems, i => Assert.True(((RegistryItem)i).Visible));
            Assert.True(model.CrossBreakSelection.CanBeExported);
        }

        [Fact]
        public void AddingItemsAndSheetsAndRemovingASheet()
        {
            var source = Source();
            var selection = new ExportModel(new Engine(source)).CrossBreakSelection;

            selection.AddNewRegistry();
            var sheet2 = selection.Registries[1];
            Assert.Equal("Sheet2", sheet2.Title);
            Assert.Same(sheet2, selection.CurrentRegistry);
            Assert.False(selection.Registries[0].IsCurrent);
            Assert.False(Find(sheet2, "Female").Visible);

            var female = source.Items[0].Items[1];
            selection.AddNewItemToCurrentRegistry((SourceItem)source.Items[1]);
            selection.AddNewItemToCurrentRegistry((SourceItem)female);
            Assert.Equal(new[] { "Gender", "Age", "Female" }, sheet2.Tree.Items.Select(i => i.Name));
            Assert.True(Find(sheet2, "Age").Visible && Find(sheet2, "Old").Visible && Find(sheet2, "Female").Visible);
            Assert.False(Find(sheet2, "Gender").Visible);
            Assert.Same(sheet2.Tree, Find(sheet2, "Female").Parent);

            selection.AddNewRegistry();
            selection.Registries[2].Title = "Totals";
            selection.AddNewRegistry();
            sheet2.Remove();
            Assert.Equal(new[] { "Sheet1", "Totals", "Sheet3" }, selection.Registries.Select(r => r.Title));
            Assert.False(selection.Registries[2].TitleWasChanged);
            Assert.True(selection.Registries[1].TitleWasChanged);

            selection.CurrentRegistry.Remove();
            Assert.Null(selection.CurrentRegistry);
            Assert.False(source.CanBeAddedToExport);
        }

        [Fact]
        public void SavedSettingsComeBackInTheCurrentLanguage()
        {
            var source = Source();
            var engine = new Engine(source);
            var model = new ExportModel(engine);
            model.ExportParameters.ProjectInfoItems[1].Value = "ACME";
            model.ExportParameters.ProjectInfoItems.Add(new ProjectInfoItem { Field = "Wave", Value = "2" });
            model.TablesAndQuestions.RegularTable = false;
            model.TablesAndQuestions.ChartingData = true;
            model.PrintOptions.LandscapeOrientation = true;
            model.PrintOptions.LeftFooter = "  ";
            model.PrintOptions.RightHeader = "[page number]";
            model.CrossBreakSelection.AddNewRegistry();
            model.CrossBreakSelection.Registries[1].Title = "Ages";
            model.CrossBreakSelection.AddNewItemToCurrentRegistry((SourceItem)source.Items[1]);
            model.SaveSettings();

            var reopened = new ExportModel(new Engine(Source(), "de", engine.Settings));

            Assert.Equal(new[] { "Client de", "ACME" }, new[] { reopened.ExportParameters.ProjectInfoItems[1].Field, reopened.ExportParameters.ProjectInfoItems[1].Value });
            Assert.Equal("Wave", reopened.ExportParameters.ProjectInfoItems[5].Field);
            Assert.False(reopened.TablesAndQuestions.RegularTable);
            Assert.True(reopened.TablesAndQuestions.ChartingData);
            Assert.True(reopened.PrintOptions.LandscapeOrientation);
            Assert.False(reopened.PrintOptions.PortraitOrientation);
            Assert.Null(reopened.PrintOptions.LeftFooter);
            Assert.Equal("[page number]", reopened.PrintOptions.RightHeader);
            var sheets = reopened.CrossBreakSelection.Registries;
            Assert.Equal(new[] { "Sheet1", "Ages" }, sheets.Select(r => r.Title));
            Assert.Same(sheets[1], reopened.CrossBreakSelection.CurrentRegistry);
            Assert.Equal(new[] { "Gender", "Age" }, sheets[1].Tree.Items.Select(i => i.Name));
            Assert.True(Find(sheets[1], "Young").Visible);
            Assert.False(Find(sheets[1], "Male").Visible);
            Assert.All(sheets[0].Tree.AllItems, i => Assert.True(((RegistryItem)i).Visible));
            Assert.True(reopened.CrossBreakSelection.CanBeExported);
        }

        [Fact]
        public void SavedItemTheSourceLacksComesBackMissingAndBlocksTheExport()
        {
            var engine = new Engine(Source());
            new ExportModel(engine).SaveSettings();

            var reopened = new ExportModel(new Engine(Source(withAge: false), "en", engine.Settings));

            var age = Find(reopened.CrossBreakSelection.Registries[0], "Age");
            Assert.True(age.IsMissing);
            Assert.True(age.Visible);
            Assert.False(reopened.CrossBreakSelection.CanBeExported);

            reopened.CrossBreakSelection.AddNewRegistry();
            reopened.CrossBreakSelection.Registries[0].Remove();
            Assert.True(reopened.CrossBreakSelection.CanBeExported);
        }

        [Fact]
        public void PasteFillsRowsAndAddsRowsPastTheEnd()
        {
            var model = new ExportModel(new Engine(Source()));
            var parameters = model.ExportParameters;

            parameters.Paste(new List<string[]> { new[] { "Wave", "2" }, new[] { "Country" } }, 4, 0);
            parameters.Paste(new List<string[]> { new[] { "Study" }, new[] { "  " } }, 0, 1);
            model.RefreshHeadersDropDownOptions();

            Assert.Equal(6, parameters.ProjectInfoItems.Count);
            Assert.Equal(new[] { "Wave", "2" }, new[] { parameters.ProjectInfoItems[4].Field, parameters.ProjectInfoItems[4].Value });
            Assert.Equal("Country", parameters.ProjectInfoItems[5].Field);
            Assert.Equal("Project name en", parameters.ProjectInfoItems[0].Field);
            Assert.Equal(new[] { "Study", "2", "[page number]" }, model.PrintOptions.HeadersDropDownOptions);
        }

        [Fact]
        public void DoExportHandsTheChoicesToTheEngine()
        {
            var engine = new Engine(Source());
            var model = new ExportModel(engine);
            model.PrintOptions.ShowGridlines = false;

            model.DoExport();

            Assert.Same(model.ExportParameters, engine.Exported[0]);
            Assert.Same(model.TablesAndQuestions, engine.Exported[1]);
            Assert.Equal(model.CrossBreakSelection.Registries, (Registry[])engine.Exported[2]);
            Assert.False(((PrintOptionsSkeleton)engine.Exported[3]).ShowGridlines);
        }
    }
}
