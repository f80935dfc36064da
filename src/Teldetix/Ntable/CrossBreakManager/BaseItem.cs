using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading;

namespace Teldetix.Ntable.CrossBreakManager
{
    /// <summary>
    /// Item of a cross-break tree. A copy keeps Name, Uid and IsGroup of the item it copies, so an
    /// item of a sheet is matched to its source item by Uid.
    /// </summary>
    public abstract class BaseItem : NotifyPropertyChangedClass
    {
        private static int _lastUid;
        private bool _isSelected;

        protected BaseItem(string name, bool isGroup)
        {
            Name = name;
            IsGroup = isGroup;
            Uid = Interlocked.Increment(ref _lastUid);
            Items = new ObservableCollection<BaseItem>();
            Items.CollectionChanged += Items_CollectionChanged;
        }

        /// <summary>
        /// Copies the whole subtree through CreateNew.
        /// </summary>
        protected BaseItem(BaseItem otherItem)
            : this(otherItem, new Dictionary<BaseItem, BaseItem>())
        {
        }

        /// <summary>
        /// Records each copied item against its copy in oldNewItemsDict.
        /// </summary>
        protected BaseItem(BaseItem otherItem, Dictionary<BaseItem, BaseItem> oldNewItemsDict)
            : this(otherItem.Name, otherItem.IsGroup)
        {
            Uid = otherItem.Uid;
            oldNewItemsDict[otherItem] = this;
            foreach (var item in otherItem.Items)
            {
                Items.Add(CreateNew(item, oldNewItemsDict));
            }
        }

        protected abstract BaseItem CreateNew(BaseItem otherItem, Dictionary<BaseItem, BaseItem> oldNewItemsDict);

        public string Name { get; }

        public int Uid { get; }

        public bool IsGroup { get; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        public BaseItem Parent { get; private set; }

        public ObservableCollection<BaseItem> Items { get; }

        /// <summary>
        /// Every descendant, depth first; not the item itself.
        /// </summary>
        public IEnumerable<BaseItem> AllItems
        {
            get
            {
                var result = new List<BaseItem>();
                foreach (var item in Items)
                {
                    result.Add(item);
                    result.AddRange(item.AllItems);
                }
                return result;
            }
        }

        /// <summary>
        /// The topmost item above this one, or this item when it has no parent.
        /// </summary>
        public BaseItem Tree => Parent == null ? this : Parent.Tree;

        public void Remove()
        {
            Parent?.Items.Remove(this);
        }

        protected virtual void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (BaseItem item in e.OldItems)
                {
                    item.Parent = null;
                }
            }
            if (e.NewItems != null)
            {
                foreach (BaseItem item in e.NewItems)
                {
                    item.Parent = this;
                }
            }
        }
    }
}
