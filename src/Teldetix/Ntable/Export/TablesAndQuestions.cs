/*
 * Holds the three export content choices: regular table, percent sheet and charting data.
 */
namespace Teldetix.Ntable.Export {
	public class TablesAndQuestions : NotifyPropertyChangedClass {
		/// <summary>
		/// Without saved options, only the regular table is selected.
		/// </summary>
		private bool _regularTable = true;
		private bool _percentSheet;
		private bool _chartingData;

		internal TablesAndQuestions(ExportStoredStruct savedOptions) {
			if (savedOptions == null)
				return;
			// Saved options overwrite all three flags, including the regular table default.
			RegularTable = savedOptions.RegularTable;
			PercentSheet = savedOptions.PercentSheet;
			ChartingData = savedOptions.ChartingData;
		}

		public bool RegularTable {
			get => _regularTable;
			set {
				_regularTable = value;
				NotifyPropertyChanged();
			}
		}

		public bool PercentSheet {
			get => _percentSheet;
			set {
				_percentSheet = value;
				NotifyPropertyChanged();
			}
		}

		public bool ChartingData {
			get => _chartingData;
			set {
				_chartingData = value;
				NotifyPropertyChanged();
			}
		}
	}
}
