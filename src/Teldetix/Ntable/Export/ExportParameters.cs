/*
 * Holds the editable project info rows (field label and value) shown in the export dialog.
 * InvariantProjectInfoItems converts between the labels in the current language and fixed keys, so
 * saved settings keep their meaning after a language change. Paste fills rows from clipboard
 * cells.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;

namespace Teldetix.Ntable.Export {
	public class ExportParameters : NotifyPropertyChangedClass {
		private readonly ILangResource _langResource;

		public ObservableCollection<ProjectInfoItem> ProjectInfoItems { get; private set; }

		public ProjectInfoItem[] InvariantProjectInfoItems {
			get {
				// Maps each localized default label to its fixed key. Index initializers overwrite
				// on a repeated key instead of throwing.
				var mapToInvariant = new Dictionary<string, string> {
					[_langResource.ProjectName] = "ProjectName",
					[_langResource.Client] = "Client",
					[_langResource.ProducedBy] = "ProducedBy",
					[_langResource.Contact] = "Contact",
					[_langResource.DateOfDelivery] = "DateOfDelivery"
				};
				var retVal = new List<ProjectInfoItem>();
				foreach (var item in ProjectInfoItems) {
					// Rows with a null label are left out of the result. User-defined labels pass
					// through unchanged.
					if (item.Field != null) {
						var field = mapToInvariant.ContainsKey(item.Field) ? mapToInvariant[item.Field] : item.Field;
						retVal.Add(new ProjectInfoItem {Field = field, Value = item.Value});
					}
				}
				return retVal.ToArray();
			}
			private set {
				var mapToCurrent = new Dictionary<string, string> {
					["ProjectName"] = _langResource.ProjectName,
					["Client"] = _langResource.Client,
					["ProducedBy"] = _langResource.ProducedBy,
					["Contact"] = _langResource.Contact,
					["DateOfDelivery"] = _langResource.DateOfDelivery
				};
				// The whole collection is replaced here rather than edited in place.
				ProjectInfoItems = new ObservableCollection<ProjectInfoItem>();
				foreach (var item in value) {
					var field = mapToCurrent.ContainsKey(item.Field) ? mapToCurrent[item.Field] : item.Field;
					ProjectInfoItems.Add(new ProjectInfoItem {Field = field, Value = item.Value});
				}
			}
		}

		internal ExportParameters([NotNull] ILangResource langResource, ExportStoredStruct savedOptions) {
			_langResource = langResource;
			if (savedOptions == null) {
				ProjectInfoItems = new ObservableCollection<ProjectInfoItem> {
					new ProjectInfoItem {Field = langResource.ProjectName},
					new ProjectInfoItem {Field = langResource.Client},
					new ProjectInfoItem {Field = langResource.ProducedBy},
					new ProjectInfoItem {Field = langResource.Contact},
					new ProjectInfoItem {Field = langResource.DateOfDelivery}
				};
			}
			else {
				InvariantProjectInfoItems = savedOptions.ProjectInfoItems;
			}
		}

		internal void Paste(List<string[]> cells, int rowIndex, int columnIndex) {
		    // If any pasted row has two or more cells, every row fills both label and value.
		    // Otherwise the single column goes to the label when pasted in column 0, and to the
		    // value in any other column.
		    var hasTwoColumns = cells.Any(row => row.Length > 1);
			for (var i = 0; i < cells.Count; i++) {
				// Pasting past the end grows the list one row at a time. For example, pasting 3
				// rows at index 4 of 5 rows reuses index 4 and adds rows 5 and 6, ending with 7
				// rows.
				if (rowIndex + i == ProjectInfoItems.Count) {
					ProjectInfoItems.Add(new ProjectInfoItem());
				}
				var item = ProjectInfoItems[rowIndex + i];
			    if (hasTwoColumns) {
			        item.Field = cells[i][0];
			        if (cells[i].Length > 1) {
			            item.Value = cells[i][1];
			        }
			    }
			    else if (columnIndex == 0) {
			        item.Field = cells[i][0];
			    }
			    else {
			        item.Value = cells[i][0];
			    }
			}
		}
	}
}
