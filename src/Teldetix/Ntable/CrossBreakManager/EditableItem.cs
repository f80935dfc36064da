/*
 * Adds nothing over StandardItem: its three constructors pass straight through. Creating an item,
 * or copying one through CreateNew while keeping its Uid, works exactly as in BaseItem.
 */
using System.Collections.Generic;

namespace Teldetix.Ntable.CrossBreakManager
{
    public abstract class EditableItem : StandardItem
    {
        protected EditableItem(string name, bool isGroup)
            : base(name, isGroup)
        {
        }

        protected EditableItem(BaseItem otherItem)
            : base(otherItem)
        {
        }

        protected EditableItem(BaseItem otherItem, Dictionary<BaseItem, BaseItem> oldNewItemsDict)
            : base(otherItem, oldNewItemsDict)
        {
        }
    }
}
