/*
 * Passes its three constructors straight to BaseItem: a new item gets a fresh Uid, while a copy
 * keeps the Uid and copies its whole subtree.
 */
using System.Collections.Generic;

namespace Teldetix.Ntable.CrossBreakManager
{
    public abstract class StandardItem : BaseItem
    {
        protected StandardItem(string name, bool isGroup)
            : base(name, isGroup)
        {
        }

        protected StandardItem(BaseItem otherItem)
            : base(otherItem)
        {
        }

        protected StandardItem(BaseItem otherItem, Dictionary<BaseItem, BaseItem> oldNewItemsDict)
            : base(otherItem, oldNewItemsDict)
        {
        }
    }
}
