/*
 * Keeps the export sheets built from one source cross-break tree, with at most one of them
 * current. A handler attached to each sheet as it joins the list sends its current flag, remove
 * requests and missing-item changes back here. CurrentRegistry decides whether the source tree may
 * add items. CanBeExported is false while any sheet holds missing items.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JetBrains.Annotations;
using Teldetix.Ntable.CrossBreakManager;

namespace Teldetix.Ntable.Export {
	public class CrossBreakSelection : NotifyPropertyChangedClass {
		[NotNull]
		public ObservableCollection<Registry> Registries { get; }

		[NotNull]
		public SourceItem SourceItem { get; }

		private Registry _currentRegistry;

		public CrossBreakSelection([NotNull] SourceItem sourceItem) {
			SourceItem = sourceItem;
			Registries = new ObservableCollection<Registry>();
			Registries.CollectionChanged += Registries_CollectionChanged;
			// The sheet is added before it is marked current. Its handlers are attached on Add, so
			// setting IsCurrent to true then reaches Item_IsCurrentChanged and sets
			// CurrentRegistry.
			AddNewRegistry();
			Registries[0].MakeAllItemsVisible();
			Item_ContainsMissingItemsChanged();
		}

		internal CrossBreakSelection([NotNull] SourceItem sourceItem, [NotNull]ItemSkeleton savedSource,
			[NotNull]RegistrySkeleton[] savedRegistries) {
			SourceItem = sourceItem;
			Registries = new ObservableCollection<Registry>();
			Registries.CollectionChanged += Registries_CollectionChanged;
			foreach (var registry in savedRegistries) {
				Registries.Add(new Registry(SourceItem, savedSource, registry));
			}
			// Restored sheets set IsCurrent before any handler is attached, so the current sheet
			// is picked here. It is the last one saved as current, or null if there is none, which
			// also turns off CanBeAddedToExport.
			CurrentRegistry = Registries.LastOrDefault(r => r.IsCurrent);
			Item_ContainsMissingItemsChanged();
		}

		[CanBeNull]
		public Registry CurrentRegistry {
			get => _currentRegistry;
			private set {
				AddIn.ExecIfPossibleSafeNoMessages(() => {
					_currentRegistry = value;
					SourceItem.CanBeAddedToExport = value != null;
				});
			}
		}

		public void AddNewItemToCurrentRegistry([NotNull]SourceItem item) {
			CurrentRegistry?.AddNewItem(item);
		}

		public void AddNewRegistry() {
			var registry = new Registry("Sheet" + (Registries.Count + 1), SourceItem);
			Registries.Add(registry);
			registry.IsCurrent = true;
		}

		private void Registries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			AddIn.ExecIfPossibleSafeNoMessages(() => {
				if (e.NewItems != null) {
					foreach (Registry r in e.NewItems) {
						// A sheet whose title is not the default for its position is flagged as
						// renamed. For example, a restored third sheet named "Sheet3" stays
						// unflagged, while one named "Totals" is flagged.
						if (r.Title != ("Sheet" + (Registries.IndexOf(r) + 1))) {
							r.TitleWasChanged = true;
						}
						r.IsCurrentChanged += Item_IsCurrentChanged; 
						r.RemoveRequest += Item_RemoveRequest;
						r.ContainsMissingItemsChanged += Item_ContainsMissingItemsChanged;
					}
				}
				if (e.OldItems != null) {
					foreach (Registry r in e.OldItems) {
						r.IsCurrentChanged -= Item_IsCurrentChanged;
						r.RemoveRequest -= Item_RemoveRequest;
						r.ContainsMissingItemsChanged -= Item_ContainsMissingItemsChanged;
					}
				}
			});
		}

		private void Item_IsCurrentChanged(Registry item, bool isCurrent) {
			if (isCurrent) {
				foreach (var i in Registries) {
					if (i != item) {
						i.IsCurrent = false;
					}
				}
				CurrentRegistry = item;
			} else {
				// Clearing the other sheets in the loop above also lands here with false, but the
				// chosen sheet is still current, so CurrentRegistry is kept.
				if (Registries.All(r => !r.IsCurrent)) {
					CurrentRegistry = null;
				}
			}
		}

		private void Item_RemoveRequest(Registry item) {
			var index = Registries.IndexOf(item);
			Registries.Remove(item);
			// A removed current sheet leaves no sheet current, and the export flag is worked out
			// again without the removed sheet.
			if (CurrentRegistry == item) {
				CurrentRegistry = null;
			}
			Item_ContainsMissingItemsChanged();
			// Sheets after the removed one shift down by one place, and a sheet still holding its
			// old default title is renumbered. For example, removing "Sheet2" from Sheet1 to
			// Sheet3 renames "Sheet3" to "Sheet2". The flag is cleared after the rename because
			// the Title setter sets it.
			for (var i = index; i < Registries.Count; i++) {
				var registry = Registries[i];
				if (registry.Title == "Sheet" + (i + 2)) {
					registry.Title = "Sheet" + (i + 1);
					registry.TitleWasChanged = false;
				}
				else {
					registry.TitleWasChanged = true;
				}
			}
		}

		private void Item_ContainsMissingItemsChanged() {
			CanBeExported = !Registries.Any(r => r.ContainsMissingItems);
		}

		private bool _canBeExported;

		public bool CanBeExported {
			get => _canBeExported;
			set {
				_canBeExported = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// True when at least one sheet has a visible item directly under its root. Deeper items
		/// are not checked.
		/// </summary>
		public bool HasSomethingToExport =>
			AddIn.ExecSafe(() => Registries.Count > 0
				&& Registries.Any(r => r.Tree.Items.Any(i => ((RegistryItem) i).Visible)));
	}
}
