/*
 * Event data carrying a selected item and its index, fixed at construction.
 */
using System;

public class ItemSelectedEventArgs : EventArgs
{
    public readonly object Item;
    public readonly int ItemIndex;

    public ItemSelectedEventArgs(object item, int itemIndex)
    {
        Item = item;
        ItemIndex = itemIndex;
    }
}
