using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Numbered, key-driven list split into pages. On every page except the last, the final line is a
/// "More..." entry that moves to the next page. Items whose text is "-" are drawn as separators and
/// skipped during key navigation.
/// </summary>
public class PagedItemList : Control
{
    public const int LAST_ITEM = -1;
    /// <summary>
    /// Pairs with LAST_ITEM as markers, set to extremes that cannot be real indexes.
    /// </summary>
    public const int FIRST_ITEM = int.MaxValue;

    private System.EventHandler SelectedIndexChanged;
    private NavigationEventHandler ItemSelected;
    private int page = 0;
    private int skipDepth = 0;

    public ArrayList Items = new ArrayList();
    private int lastSelectedIndex = -1;
    private Dictionary<int, object> disabledMap = new Dictionary<int, object>();
    private int selectedIndex = -1;
    private Brush selectedText = new SolidBrush(SystemColors.Window);
    private Brush selectedBack = new SolidBrush(SystemColors.Highlight);
    private Brush unselectedText = new SolidBrush(SystemColors.WindowText);
    private Brush unselectedBack = new SolidBrush(SystemColors.Window);
    private Brush disabledText = new SolidBrush(SystemColors.InactiveBorder);

    public PagedItemList()
    {
        this.Font = new Font ("Nina", 11, FontStyle.Bold);
    }

    #region Events
    public void AddSelectedIndexChangedHandler(System.EventHandler handler)
    {
        SelectedIndexChanged += handler;
    }

    public void RemoveSelectedIndexChangedHandler(System.EventHandler handler)
    {
        SelectedIndexChanged -= handler;
    }

    public void AddItemSelectedHandler(NavigationEventHandler handler)
    {
        ItemSelected += handler;
    }

    public void RemoveItemSelectedHandler(NavigationEventHandler handler)
    {
        ItemSelected -= handler;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the page number displayed
    /// </summary>
    public int CurrentPage
    {
        set
        {
            // Out-of-range pages are ignored. The selection is then clamped into the page, where
            // the extra slot is the "More..." line on pages that are not the last.
            if (value >= 0 && value < this.PageCount)
            {
                page = value;
                if (SelectedIndex < 0)
                {
                    SelectIndex(0);
                }
                int extra = (page == PageCount - 1) ? 0 : 1;
                if (SelectedIndex > LastItemOnPage + extra)
                {
                    SelectIndex(LastItemOnPage + extra);
                }
                Refresh();
            }
        }
        get
        {
            return page;
        }
    }

    /// <summary>
    /// Returns the total number of pages needed
    /// to list all items
    /// </summary>
    public int PageCount
    {
        get
        {
            if (Items.Count > this.ItemsPerPage && this.ItemsPerPage > 1)
            {
                // Non-last pages show ItemsPerPage-1 real items. For example, 25 items at 10 per
                // page gives 1 + 24/9 = 3 pages.
                return 1 + Math.Max(Items.Count - 1, 0) / (this.ItemsPerPage - 1);
            }
            else
            {
                return 1;
            }
        }
    }

    /// <summary>
    /// Returns the number of menu items allowed per
    /// page given this base font
    /// </summary>
    public int ItemsPerPage
    {
        get
        {
            // Integer division happens before Floor, so Floor has no effect. A height of 0, or a
            // height smaller than ItemHeight, gives 0 items per page.
            return (int) Math.Floor((double)(this.Height / ItemHeight));
        }
    }

    public int ItemHeight
    {
        get
        {
            // An 11 pt font gives ceil(11*131/65) = ceil(22.17) = 23 pixels per row.
            return (int) Math.Ceiling(Font.Size * InterlineSpacing / 65);
        }
    }

    /// <summary>
    /// Spacing between menu items
    /// </summary>
    private int InterlineSpacing
    {
        get
        {
            return 131;
        }
    }

    /// <summary>
    /// Returns index of the first item on the page
    /// </summary>
    private int FirstItemOnPage
    {
        get
        {
            // Pages step by ItemsPerPage-1 because one slot is taken by "More...". At 10 per page,
            // page 2 starts at index 18.
            return (this.ItemsPerPage - 1) * CurrentPage;
        }
    }

    /// <summary>
    /// Returns index of the last item on the page
    /// </summary>
    private int LastItemOnPage
    {
        get
        {
            int extra = 0;
            if (CurrentPage < PageCount - 1)
            {
                extra = -1;
            }
            // On non-last pages the last item comes one slot earlier to leave room for "More...";
            // on all pages it is capped at the final index.
            return Math.Min(Items.Count - 1, FirstItemOnPage + ItemsPerPage - 1 + extra);
        }
    }

    /// <summary>
    /// Gets the index of the selected menu item
    /// </summary>
    public int SelectedIndex
    {
        get
        {
            return selectedIndex;
        }
    }

    /// <summary>
    /// Sets the index of the selected menu item, wrapping around within the current page
    /// </summary>
    /// <param name="index">Index of the item to select</param>
    public void SelectIndex(int index)
    {
        int extra = 0;
        if (CurrentPage < PageCount - 1)
        {
            extra = 1;
        }
        if (index < FirstItemOnPage)
        {
            // Moving up past the top wraps to the bottom slot, which on non-last pages is the
            // "More..." index.
            index = LastItemOnPage + extra;
        }
        else if (index > LastItemOnPage + extra)
        {
            index = FirstItemOnPage;
        }
        selectedIndex = index;
        // An index outside Items, for example on an empty list, or landing on a separator
        // changes the index but neither repaints nor raises the event.
        if (SelectedIndex >= 0 && SelectedIndex < Items.Count && Items[SelectedIndex].ToString() != "-")
        {
            Refresh();
            OnSelectedIndexChanged();
        }
    }

    public void EnableItem(int index)
    {
        disabledMap.Remove(index);
    }

    public void DisableItem(int index)
    {
        // Dictionary.Add throws if the index is already disabled.
        disabledMap.Add(index, null);
    }

    #endregion

    #region overridden and events

    protected virtual void OnSelectedIndexChanged()
    {
        if (SelectedIndexChanged != null)
        {
            SelectedIndexChanged(this, EventArgs.Empty);
        }
    }

    protected virtual void OnItemSelected()
    {
        // An index past the last real item means "More..." was chosen, so the list turns the page
        // instead of raising ItemSelected.
        if (SelectedIndex > LastItemOnPage)
        {
            // Moves the selection forward so that, after the page change clamps it, it lands on
            // the next page.
            selectedIndex += ItemsPerPage;
            CurrentPage = CurrentPage + 1;
        }
        else
        {
            if (ItemSelected != null)
            {
                ItemSelected(this, new ItemSelectedEventArgs(Items[SelectedIndex], SelectedIndex));
            }
        }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        switch ((Keys)e.KeyValue)
        {
            case Keys.Down:
                int extra = 0;
                if (CurrentPage < PageCount - 1)
                {
                    extra = 1;
                }
                if (SelectedIndex < LastItemOnPage + extra)
                {
                    SelectIndex(SelectedIndex + 1);
                }
                else if (!Parent.SelectNextControl(this, true, true, true, true))
                {
                    SelectIndex(SelectedIndex + 1);
                }
                // Skips separators and disabled items by repeating the key. If every item is
                // skipped the repeats stop after one page of slots.
                if (SelectedIndex >= 0 && SelectedIndex <= LastItemOnPage && skipDepth < ItemsPerPage && (Items[SelectedIndex].ToString() == "-" || disabledMap.ContainsKey(SelectedIndex)))
                {
                    skipDepth++;
                    OnKeyDown(e);
                    skipDepth--;
                    break;
                }
                e.Handled = true;
                break;
            case Keys.Up:
                if (SelectedIndex > FirstItemOnPage)
                {
                    SelectIndex(SelectedIndex - 1);
                }
                else if (!Parent.SelectNextControl(this, false, true, true, true))
                {
                    SelectIndex(SelectedIndex - 1);
                }
                if (SelectedIndex >= 0 && (Items[SelectedIndex].ToString() == "-" || disabledMap.ContainsKey(SelectedIndex)))
                {
                    OnKeyDown(e);
                    break;
                }
                e.Handled = true;
                break;
            case Keys.Return:
                OnItemSelected();
                e.Handled = true;
                break;
        }
        base.OnKeyDown(e);
    }

    /// <summary>
    /// Simulates a key press on the list
    /// </summary>
    /// <param name="key">The character of the pressed key</param>
    public void SendKey(char key)
    {
        OnKeyPress(new KeyPressEventArgs(key));
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        if (e.KeyChar == 27 && CurrentPage > 0)
        {
            // Escape goes back one page and shifts the selection back by the page stride.
            selectedIndex -= ItemsPerPage - 1;
            CurrentPage = CurrentPage - 1;
            e.Handled = true;
        }
        base.OnKeyPress(e);

        int number = 0;
        try
        {
            number = PhoneKeyMapper.GetInstance().ToInt(e.KeyChar);
        }
        catch (FormatException)
        {
            return;
        }
        // Key 0 stands for the last numbered slot, matching the 1..9,0 labels.
        if (number == 0)
        {
            number = ItemsPerPage;
        }

        int index = FirstItemOnPage;
        int count = 0;
        // Counts only non-separator items, so the number typed matches the drawn label. If the
        // count runs past the end of Items or of the page the key is ignored.
        while (count < number - 1)
        {
            index++;
            if (index >= Items.Count || index > LastItemOnPage + (CurrentPage < PageCount - 1 ? 1 : 0))
            {
                return;
            }
            if (Items[index].ToString() != "-")
            {
                count++;
            }
        }
        SelectIndex(index);
        Focus();
        OnItemSelected();
    }

    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        // The selection is cleared on blur and restored on focus, so only the focused list shows a
        // highlight.
        if (selectedIndex == -1)
        {
            if (lastSelectedIndex != -1)
            {
                selectedIndex = lastSelectedIndex;
            }
            else
            {
                selectedIndex = FirstItemOnPage;
            }
        }
        Refresh();
    }

    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        lastSelectedIndex = selectedIndex;
        selectedIndex = -1;
        Refresh();
    }

    private void PaintItem(Graphics g, int y, int height, string item, int num, bool selected, bool disabled)
    {
        Brush tBrush = null;
        Brush bBrush = null;
        if (disabled)
        {
            tBrush = disabledText;
            bBrush = unselectedBack;
        }
        else if (selected)
        {
            tBrush = selectedText;
            bBrush = selectedBack;
        }
        else
        {
            tBrush = unselectedText;
            // A new brush is created on each paint and disposed after use.
            bBrush = new SolidBrush(BackColor);
        }
        g.FillRectangle(bBrush, new Rectangle(0, y, Width, height));
        if (!disabled && !selected)
        {
            bBrush.Dispose();
        }

        Font sfFont = new Font(this.Font.Name, this.Font.Size, FontStyle.Bold);

		// Labels above 9 are not drawn, since only single keys can select them.
		if(num <= 9)
		{
        	g.DrawString(num.ToString(), sfFont, tBrush, 6, y);
		}

        g.DrawString(item, Font, tBrush, 24, y);
        sfFont.Dispose();
    }
    #endregion

    #region painting

    /// <summary>
    /// Draws a line as a separator between menu items
    /// </summary>
    private void PaintLine(Graphics g, int y, int height)
    {
        Pen pen = new Pen(SystemColors.WindowText);
        g.DrawLine(pen, 10, y + (height / 2), Width / 2, y + (height / 2));
        pen.Dispose();
    }

    /// <summary>
    /// Override to do nothing; all painting in OnPaint to preventing flashing and scrolling problems
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {

    }

    /// <summary>
    /// Paints the menu items with support for selection and lines
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        // Drawn off-screen and copied in one step; together with the empty OnPaintBackground this
        // avoids flicker.
        Bitmap image = new Bitmap(Width, Height);
        Graphics g2 = Graphics.FromImage(image);

        using (Brush back = new SolidBrush(BackColor))
        {
            g2.FillRectangle(back, e.ClipRectangle);
        }

        int i = FirstItemOnPage;
        int y = 0;

        //Reserve the last line for the "More..." item if not the last page
        int lastPageLine = 1;
        if (CurrentPage < PageCount - 1)
        {
            lastPageLine = 0;
        }

        int iLine = 1;

        for (; y < ItemsPerPage - 1 + lastPageLine && i < Items.Count; y++, i++)
        {
            if (Items[i].ToString() == "-")
            {
                PaintLine(g2, y * ItemHeight, ItemHeight);
            }
            else
            {
                if (ItemsPerPage > 10)
                {
                    PaintItem(g2, y * ItemHeight, ItemHeight, Items[i].ToString(), iLine++, i == SelectedIndex, disabledMap.ContainsKey(i));
                }
				//Handling legacy code of 10 items/page and 9 is followed by 0.
				else
				{
					// With 10 or fewer rows the labels run 1..9 and then 0, matching the phone
					// keypad.
					PaintItem(g2, y * ItemHeight, ItemHeight, Items[i].ToString(), iLine++  % 10, i == SelectedIndex, disabledMap.ContainsKey(i));
				}
            }
            
        }

        if (CurrentPage < PageCount - 1)
        {
            if (iLine > 9) iLine = 0;
            // On non-last pages "More..." takes the final row, numbered after the last item, with
            // 10 shown as 0.
            PaintItem(g2, y * ItemHeight, ItemHeight, "More...", iLine, i == SelectedIndex, false);
        }

        e.Graphics.DrawImage(image, 0, 0);

        g2.Dispose();
        image.Dispose();
    }

    #endregion
}
