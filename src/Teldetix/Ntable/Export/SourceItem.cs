/*
 * Tree node for the source structure, with a CanBeAddedToExport flag that setting pushes down to
 * the whole subtree. Its Skeleton property records each node's path as names plus indices among
 * same-named siblings. RegistryItem uses these paths to find saved registry nodes again when it
 * restores them.
 */
using System.Collections.Generic;
using System.Linq;
using Teldetix.Ntable.CrossBreakManager;

namespace Teldetix.Ntable.Export {
    public class SourceItem : StandardItem
    {
        private bool _canBeAddedToExport;

        public SourceItem(string name, bool isGroup)
            : base(name, isGroup)
        {
        }

        public SourceItem(BaseItem otherItem)
            : base(otherItem)
        {
            if (otherItem is SourceItem sourceItem)
            {
                CanBeAddedToExport = sourceItem.CanBeAddedToExport;
            }
        }

        protected SourceItem(BaseItem otherItem, Dictionary<BaseItem, BaseItem> oldNewItemsDict)
            : base(otherItem, oldNewItemsDict)
        {
            if (otherItem is SourceItem sourceItem)
            {
                CanBeAddedToExport = sourceItem.CanBeAddedToExport;
            }
        }

        protected override BaseItem CreateNew(BaseItem otherItem, Dictionary<BaseItem, BaseItem> oldNewItemsDict)
        {
            return new SourceItem(otherItem, oldNewItemsDict);
        }

        /// <summary>
        /// The setter has no equality check: it notifies on every set and assigns the value to
        /// every descendant, each of which notifies in turn.
        /// </summary>
        public bool CanBeAddedToExport
        {
            get { return _canBeAddedToExport; }
            set
            {
                _canBeAddedToExport = value;
                NotifyPropertyChanged("CanBeAddedToExport");
                foreach (SourceItem child in Items)
                {
                    child.CanBeAddedToExport = value;
                }
            }
        }

        /// <summary>
        /// Same path encoding as RegistryItem.Skeleton, root first, with index 0 for the root, but
        /// without visibility or missing flags.
        /// </summary>
        internal ItemSkeleton Skeleton
        {
            get
            {
                Stack<string> nameChain = new Stack<string>();
                Stack<int> idxChain = new Stack<int>();
                BaseItem current = this;
                BaseItem parent;
                while ((parent = current.Parent) != null)
                {
                    var name = current.Name;
                    nameChain.Push(name);
                    var foundItems = parent.Items.Where(x => x.Name == name);
                    idxChain.Push(foundItems.IndexOfFirst(x => x == current));
                    current = parent;
                }
                nameChain.Push(current.Name);
                idxChain.Push(0);
                var result = new ItemSkeleton { Name = Name, Uid = Uid, IsGroup = IsGroup, NameChain = nameChain.ToArray(), NameIdxChain = idxChain.ToArray() };
                if (Items.Count > 0)
                {
                    result.Items = Items.Cast<SourceItem>().Select(i => i.Skeleton).ToArray();
                }
                return result;
            }
        }
    }
}
