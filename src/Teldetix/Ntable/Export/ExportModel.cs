/*
 * Builds the export dialog's state from the engine's saved settings string, hands that state to
 * the engine on export, and serializes it back on save. On load, ExportParameters must exist
 * before the header drop-down options are filled from its project info. The cross-break selection
 * is restored only when saved sheets exist.
 */
using System.Linq;
using System.Windows.Threading;
using static Teldetix.Constants;
using Teldetix.Ntable.CrossBreakManager;
using Teldetix.Utils;

namespace Teldetix.Ntable.Export {
	public class ExportModel : NotifyPropertyChangedClass {
		private readonly IExportEngine _exportEngine;

		public ExportModel(IExportEngine exportEngine) {
			_exportEngine = exportEngine;
			var data = _exportEngine.ReadDataFromSettings();
			ExportStoredStruct savedDataContract = null;
			if (!data.IsNullOrWhiteSpace()) {
				try {
					savedDataContract = UtilSerialization.DeserializeDataContract<ExportStoredStruct>(data);
				}
				catch {
				}
			}
			ExportParameters = new ExportParameters(_exportEngine.LangResource, savedDataContract);
			TablesAndQuestions = new TablesAndQuestions(savedDataContract);
			PrintOptions = new PrintOptions();
			if (savedDataContract != null) {
				// This runs only when saved data exists, so a saved file without print options
				// gets the null-skeleton defaults, which include landscape orientation.
				PrintOptions.Skeleton = savedDataContract.PrintOptions;
			}
			RefreshHeadersDropDownOptions();

			var item = _exportEngine.GetCrossBreakStructure();
			CrossBreakSelection = savedDataContract?.Registries == null 
				? new CrossBreakSelection(item) 
				: new CrossBreakSelection(item, savedDataContract.SourceCrossBreaks, savedDataContract.Registries);
		}

		public void SaveSettings() {
			// Each part contributes a skeleton or flags that the constructor above reads back, so
			// the two methods must keep the same fields.
			var data = new ExportStoredStruct {
				PercentSheet = TablesAndQuestions.PercentSheet,
				ChartingData = TablesAndQuestions.ChartingData,
				RegularTable = TablesAndQuestions.RegularTable,
				ProjectInfoItems = ExportParameters.InvariantProjectInfoItems,
				SourceCrossBreaks = CrossBreakSelection.SourceItem.Skeleton,
				Registries = CrossBreakSelection.Registries.Select(r => r.Skeleton).ToArray(),
				PrintOptions = PrintOptions.Skeleton
			};
			_exportEngine.WriteDataToSettings(UtilSerialization.SerializeDataContract(data));
		}

		public ExportParameters ExportParameters { get; }

		public TablesAndQuestions TablesAndQuestions { get; }

		public CrossBreakSelection CrossBreakSelection { get; }

		public PrintOptions PrintOptions { get; }

		public void DoExport() {
			_exportEngine.DoExport(ExportParameters, TablesAndQuestions, CrossBreakSelection.Registries.ToArray(), PrintOptions.Skeleton);
		}

		public void RefreshHeadersDropDownOptions() {
			// Offers every non-blank project info value plus the page-number symbol. For example,
			// values "Pilot study" and "" give two options: "Pilot study" and the page-number
			// string.
			PrintOptions.HeadersDropDownOptions = ExportParameters.InvariantProjectInfoItems.Select(i => i.Value).Where(i => !i.IsNullOrWhiteSpace())
				.Concat(new[] {Constants.Symbols.ExportPageNumberString}).ToArray();
		}
	}
}
