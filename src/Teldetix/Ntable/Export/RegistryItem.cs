/*
 * Tree node for a registry, with a per-node Visible flag and an IsMissing mark. Its Skeleton
 * property saves each node with its path as names plus same-name indices. The restoring
 * constructor starts from a given tree and finds each saved node in it by that path. It rebuilds
 * unfound visible nodes as missing placeholders, hides everything else and reassembles the saved
 * hierarchy. Visibility changes bubble up through VisibleChanged so each ancestor can report a
 * change to HaveVisibleItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Teldetix.Ntable.CrossBreakManager;

namespace Teldetix.Ntable.Export {
    public class RegistryItem : EditableItem
    {
        private bool _visible;
        public RegistryItem(string name, bool isGroup)
            : base(name, isGroup)
        {
        }

        /// <summary>
        /// Visible is copied only when the source is itself a RegistryItem; otherwise it keeps its
        /// default of false.
        /// </summary>
        public RegistryItem(BaseItem otherItem)
            : base(otherItem)
        {
            if (otherItem is RegistryItem registryItem)
            {
                Visible = registryItem.Visible;
            }
        }

        /// <summary>
        /// Used by CreateNew during deep copies; oldNewItemsDict goes to the base, and visibility
        /// is copied the same way as above.
        /// </summary>
        protected RegistryItem(BaseItem otherItem, Dictionary<BaseItem, BaseItem> oldNewItemsDict)
            : base(otherItem, oldNewItemsDict)
        {
            if (otherItem is RegistryItem registryItem)
            {
                Visible = registryItem.Visible;
            }
        }

        protected override BaseItem CreateNew(BaseItem otherItem, Dictionary<BaseItem, BaseItem> oldNewItemsDict)
        {
            return new RegistryItem(otherItem, oldNewItemsDict);
        }

        /// <summary>
        /// Placeholder for a saved node that has no counterpart in the current tree: it is flagged
        /// missing, keeps its saved visibility and starts with no children.
        /// </summary>
        internal RegistryItem(ItemSkeleton savedRegistryItem)
            : base(savedRegistryItem.Name, savedRegistryItem.IsGroup)
        {
            IsMissing = true;
            Visible = savedRegistryItem.Visible;
        }

        /// <summary>
        /// savedSource is the saved source skeleton; its stored paths are what locate each saved
        /// registry node inside Tree.
        /// </summary>
        internal RegistryItem(StandardItem tree, ItemSkeleton savedSource, ItemSkeleton savedRegistryItem)
            : base(tree)
        {
            IsMissing = savedRegistryItem.IsMissing;
            var restoredItems = new Dictionary<ItemSkeleton, RegistryItem>();
            // Pairs every saved descendant with a live node: a match found by path or, failing
            // that for a visible node, a new missing placeholder. Hidden unmatched nodes are
            // dropped, and nodes saved as missing are never searched for.
            foreach (ItemSkeleton child in savedRegistryItem.AllChildItems)
            {
                RegistryItem current = null;
                if (!child.IsMissing)
                {
                    current = FindItem((RegistryItem)Tree, savedSource, child.Uid);
                }
                if (current == null && child.Visible)
                {
                    current = new RegistryItem(child);
                }
                if (current != null)
                {
                    restoredItems.Add(child, current);
                }
            }

            // Matched nodes are detached from their current place so they can be re-parented in
            // the saved layout; placeholders are not attached anywhere yet, so they are skipped.
            foreach (var kvp in restoredItems)
            {
                if (!kvp.Value.IsMissing)
                {
                    kvp.Value.Remove();
                }
                kvp.Value.Visible = kvp.Key.Visible;
            }

            // Hides every node still reached through Tree. This follows the detach pass, so the
            // restored nodes, no longer in the tree, keep the visibility just set; the root itself
            // is then made visible.
            foreach (BaseItem i in Tree.AllItems)
            {
                ((RegistryItem)i).Visible = false;
            }
            Visible = true;

            // Rebuilds the saved layout top down. A saved node without a pair is skipped together
            // with its saved subtree, because recursion continues only through SetItem calls on
            // paired nodes.
            if (savedRegistryItem.Items != null)
            {
                foreach (ItemSkeleton savedItem in savedRegistryItem.Items)
                {
                    if (restoredItems.ContainsKey(savedItem))
                    {
                        Tree.Items.Add(restoredItems[savedItem]);
                        SetItem(restoredItems[savedItem], savedItem, restoredItems);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the saved path from the root, whose name at index 0 is matched by tree itself. At
        /// each level it picks, among children with the next name, the one at the stored same-name
        /// index, defaulting to 0 when no index exists. Example: names [Root, A, B] with indices
        /// [0, 1, 0] give the second child named A, then its first child named B. Returns null as
        /// soon as a level has no such child.
        /// </summary>
        private static RegistryItem FindItem(RegistryItem tree, ItemSkeleton savedSource, int uid)
        {
            var itemToShow = savedSource.FindByUid(uid);
            var nameChain = itemToShow.NameChain;
            var idxChain = itemToShow.NameIdxChain;

            RegistryItem current = tree;
            for (int i = 1; i < nameChain.Length; i++)
            {
                var foundItems = current.Items.Cast<RegistryItem>().Where(itm => itm.Name == nameChain[i]).ToArray();
                int idx = 0;
                if (idxChain != null)
                {
                    if (idxChain.Length > i)
                    {
                        idx = idxChain[i];
                    }
                }
                current = foundItems.ElementAtOrDefault(idx);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        /// <summary>
        /// Attaches the paired children of savedItem in saved order and recurses into each, so the
        /// live subtree mirrors the saved one minus unpaired nodes.
        /// </summary>
        private static void SetItem(RegistryItem item, ItemSkeleton savedItem, Dictionary<ItemSkeleton, RegistryItem> dictionary)
        {
            if (savedItem.Items != null)
            {
                foreach (ItemSkeleton childSaved in savedItem.Items)
                {
                    if (dictionary.ContainsKey(childSaved))
                    {
                        item.Items.Add(dictionary[childSaved]);
                        SetItem(dictionary[childSaved], childSaved, dictionary);
                    }
                }
            }
        }

        /// <summary>
        /// Setting the current value does nothing; a real change raises the property notification
        /// and then VisibleChanged with this item as the argument.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value)
                {
                    return;
                }
                _visible = value;
                NotifyPropertyChanged("Visible");
                AddIn.ExecIfPossibleSafeNoMessages(
                    () =>
                    {
                        if (VisibleChanged != null)
                        {
                            VisibleChanged(this);
                        }
                    });
            }
        }

        public event Action<BaseItem> VisibleChanged;

        /// <summary>
        /// Handler attached to each child: it re-raises VisibleChanged with the original item, so a
        /// change at any depth reaches every ancestor, and each of them raises HaveVisibleItems.
        /// </summary>
        private void OnVisibleChanged(BaseItem item)
        {
            AddIn.ExecIfPossibleSafeNoMessages(
                () =>
                {
                    if (VisibleChanged != null)
                    {
                        VisibleChanged(item);
                    }
                });
            NotifyPropertyChanged("HaveVisibleItems");
        }

        /// <summary>
        /// Keeps the child subscriptions in step with Items; the casts assume every child is a
        /// RegistryItem.
        /// </summary>
        protected override void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            AddIn.ExecIfPossibleSafeNoMessages(
                () =>
                {
                    base.Items_CollectionChanged(sender, e);
                    if (e.NewItems != null)
                    {
                        foreach (var item in e.NewItems)
                        {
                            ((RegistryItem)item).VisibleChanged += OnVisibleChanged;
                        }
                    }
                    if (e.OldItems != null)
                    {
                        foreach (var item in e.OldItems)
                        {
                            ((RegistryItem)item).VisibleChanged -= OnVisibleChanged;
                        }
                    }
                });
        }

        /// <summary>
        /// True when any descendant, not this node itself, is visible. Example: a hidden child with
        /// a visible grandchild makes this true.
        /// </summary>
        public bool HaveVisibleItems
        {
            get
            {
                return AddIn.ExecSafe(() => Items.Any(i => ((RegistryItem)i).HaveVisibleItems) || Items.Any(i => ((RegistryItem)i).Visible));
            }
        }

        /// <summary>
        /// Climbs to the root pushing each name and its index among same-named siblings, so the
        /// arrays come out root first. Example: the second child named B under A under Root gives
        /// names [Root, A, B] and indices [0, 0, 1].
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
                var result = new ItemSkeleton
                                 {
                                     Name = Name,
                                     Uid = Uid,
                                     IsGroup = IsGroup,
                                     Visible = Visible,
                                     IsMissing = IsMissing,
                                     NameChain = nameChain.ToArray(),
                                     NameIdxChain = idxChain.ToArray()
                                 };
                if (Items.Count > 0)
                {
                    result.Items = Items.Cast<RegistryItem>().Select(i => i.Skeleton).ToArray();
                }
                return result;
            }
        }

        public bool IsMissing { get; }

        /// <summary>
        /// A hidden node reports false whatever lies below it, so missing nodes under a hidden
        /// parent are not counted.
        /// </summary>
        public bool ContainsMissingItems
        {
            get
            {
                if (!Visible)
                {
                    return false;
                }
                if (IsMissing)
                {
                    return true;
                }
                return Items.Cast<RegistryItem>().Any(i => i.ContainsMissingItems);
            }
        }
    }
}
