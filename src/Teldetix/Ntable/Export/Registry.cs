/*
 * Represents one export sheet: a title, a current flag, and its own RegistryItem copy of the
 * source cross-break tree. Changes to the current flag, remove requests and missing-item state are
 * reported through events. CrossBreakSelection subscribes to them when the sheet joins its list.
 */
using System.Linq;
using JetBrains.Annotations;
using Teldetix.Ntable.CrossBreakManager;

namespace Teldetix.Ntable.Export {
	public class Registry : NotifyPropertyChangedClass {
		private string _title;

		[NotNull]
		public RegistryItem Tree { get; }

		private bool _titleWasChanged;
		private bool _isCurrent;
		private bool _containsMissingItems;

		public Registry(string title, [NotNull] StandardItem tree) {
			// A new sheet starts with its root visible. Subscribing after construction means the
			// initial missing-items value is set directly below.
			Tree = new RegistryItem(tree) {Visible = true};
			_title = title;
			Tree.VisibleChanged += Tree_VisibleChanged;
			ContainsMissingItems = Tree.ContainsMissingItems;
		}

		internal Registry([NotNull] StandardItem tree, [NotNull] ItemSkeleton savedSource,
			[NotNull] RegistrySkeleton savedRegistry) {
			_title = savedRegistry.Name;
			// No handler is attached yet, so this restored flag raises its event to nobody.
			// CrossBreakSelection picks the current sheet itself.
			IsCurrent = savedRegistry.IsCurrent;
			Tree = new RegistryItem(tree, savedSource, savedRegistry.Tree);
			Tree.VisibleChanged += Tree_VisibleChanged;
			ContainsMissingItems = Tree.ContainsMissingItems;
		}

		public string Title {
			get => _title;
			set {
				if (_title == value) return;
				_title = value;
				NotifyPropertyChanged();
				// Any real rename marks the title as user-changed. Setting the same value changes
				// nothing.
				TitleWasChanged = true;
			}
		}

		public bool TitleWasChanged {
			get => _titleWasChanged;
			set {
				if (_titleWasChanged == value) return;
				_titleWasChanged = value;
				NotifyPropertyChanged();
			}
		}

		public void AddNewItem(SourceItem item) {
			// Finds the matching tree item by Uid; First throws if no item matches. The item and
			// all its descendants are made visible, then moved from their parent to the end of the
			// root's top-level items.
			var regItem = Tree.AllItems.Cast<RegistryItem>().First(i => i.Uid == item.Uid);
			regItem.Visible = true;
			foreach (RegistryItem child in regItem.AllItems) {
				child.Visible = true;
			}
			regItem.Parent.Items.Remove(regItem);
			Tree.Items.Add(regItem);
		}

		public bool IsCurrent {
			get => _isCurrent;
			set {
				if (_isCurrent == value) return;
				_isCurrent = value;
				NotifyPropertyChanged();
				AddIn.ExecIfPossibleSafeNoMessages(() => { IsCurrentChanged?.Invoke(this, value); });
			}
		}

		public event System.Action<Registry, bool> IsCurrentChanged;

		/// <summary>
		/// Removal is only requested here. The owning selection removes the sheet and renumbers the
		/// rest.
		/// </summary>
		public void Remove() {
			RemoveRequest?.Invoke(this);
		}

		public event System.Action<Registry> RemoveRequest;

		public void MakeAllItemsVisible() {
			Tree.Visible = true;
			foreach (RegistryItem child in Tree.AllItems) {
				child.Visible = true;
			}
		}

		internal RegistrySkeleton Skeleton =>
			new RegistrySkeleton {
				Name = Title, IsCurrent = IsCurrent, Tree = Tree.Skeleton
			};

		public event System.Action ContainsMissingItemsChanged;

		public bool ContainsMissingItems {
			get => _containsMissingItems;
			set {
				if (_containsMissingItems == value) return;
				_containsMissingItems = value;
				NotifyPropertyChanged();
				// Raised only when the value actually changes, which re-evaluates the owner's
				// CanBeExported.
				ContainsMissingItemsChanged?.Invoke();
			}
		}

		/// <summary>
		/// Every visibility change in the tree recomputes the missing-items state from the tree.
		/// </summary>
		private void Tree_VisibleChanged(BaseItem item) {
			ContainsMissingItems = Tree.ContainsMissingItems;
		}
	}
}
