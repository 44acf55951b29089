/*
 * Searches hazard materials by ID number, name or guide number, shows one page of matches at a
 * time in a list view and raises a navigation event for a chosen material. The combo box picks the
 * key, which sets the color, prompt, input mode and column order; the text box feeds the filter
 * and shows an "<Enter ...>" prompt when empty. Changes from either control wait on a one-second
 * timer while delayedSelect is true, and losing focus applies a pending one at once. No list is
 * built until the first panel paint measures listSize; paging steps currentIndex by listSize-1 to
 * leave room for a "More" row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LORVIRA.Wiser.DataAccess.Data;
using Microsoft.WindowsCE.Forms;
using OpenNETCF.Windows.Forms;
namespace LORVIRA.Wiser.GuiCore.ERG.Controls
{
	public class MaterialSearchControl : ErgBaseControl
	{
		private const string SEARCH_BY_ID = "ID Number";
		private const string SEARCH_BY_NAME = "Material Name";
		private const string SEARCH_BY_GUIDE = "Guide Number";
		private const string PROMPT_PREFIX = "<Enter ";
		private const string PROMPT_SUFFIX = ">";
		private const string PROMPT_UNNA = "<Enter ID Number>";
		private const string PROMPT_NAME = "<Enter Material Name>";
		private const string PROMPT_GUIDE = "<Enter Guide Number>";
		/// <summary>
		/// Shown in place of the UN number for materials whose GetUnNumber returns -1.
		/// </summary>
		private const string NO_UN_NUMBER_TEXT = "  ----";
		/// <summary>
		/// Single row shown when the search finds nothing; the row holds no material.
		/// </summary>
		private const string NO_SUBSTANCES_ITEM = "No substances match your criteria";
        /// <summary>
        /// Width given to column 0 for the no-match message, and to column 3 whenever UpdateColumns
        /// reorders the headers.
        /// </summary>
        private const int NO_SUBSTANCES_ITEM_COLUMN_WIDTH = 335;
        private const int ID_ITEM_COLUMN_WIDTH_SORT_ID = 50;
        private const int GUIDE_ITEM_COLUMN_WIDTH_SORT_ID = 50;
        private const int NAME_ITEM_COLUMN_WIDTH_SORT_NAME = 130;
		/// <summary>
		/// Materials on the current page, in the same order as the list rows, so a selected row
		/// index maps straight to a material; null when nothing matched.
		/// </summary>
		private System.Collections.Generic.List<HazardMaterial> materialListErgMaterials;
        /// <summary>
        /// Holds the search text and sort order and serves pages of matches through GetMaterials.
        /// </summary>
        private ErgMaterialList materialSearchList = new ErgMaterialList();
		
		/// <summary>
		/// Offset of the first shown material within all matches; paging moves it by listSize-1.
		/// </summary>
		private int currentIndex;
		/// <summary>
		/// Number of rows that fit in the list; -1 until the first panel paint computes it, and
		/// rebuilds from a search-type change wait for a positive value.
		/// </summary>
		private int listSize = -1;
		/// <summary>
		/// When true, text and search-type changes are deferred through the timers; SearchType and
		/// the Return key in the combo box set it to false so a change applies at once.
		/// </summary>
		private bool delayedSelect = true;
		/// <summary>
		/// Static, so the last text box value is shared by every instance; HandleTextChange uses it
		/// to tell a cleared prompt from a cleared search.
		/// </summary>
		private static string lastSearchValue = "";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView lstViewGuidelines;
		private System.Windows.Forms.ColumnHeader unNumberHeader;
		private System.Windows.Forms.ColumnHeader guidePageHeader;
		private System.Windows.Forms.ColumnHeader materialHeader;
		private System.Windows.Forms.Label lblSearchBy;
		private System.Windows.Forms.TextBox txtSearch;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ComboBox cbSearchBy;
		private System.Windows.Forms.ColumnHeader rowNumberHeader;
		private System.Windows.Forms.Timer tmrUpdateText;
		private System.Windows.Forms.Timer tmrUpdateFindBy;

		/// <summary>
		/// Update search type
		/// </summary>
		public MaterialSortOrder SearchType
		{
			// Turning delayedSelect off first makes the SelectedIndexChanged raised by the
			// assignment below run SearchByChanged at once instead of starting the timer; it is
			// turned back on at the end.
			set
			{
				delayedSelect = false;
				switch(value)
				{
					case MaterialSortOrder.UN_NUMBER:
						cbSearchBy.SelectedItem = SEARCH_BY_ID;
						txtSearch.Text = PROMPT_UNNA;
						break;
					case MaterialSortOrder.NAME:
						cbSearchBy.SelectedItem = SEARCH_BY_NAME;
						txtSearch.Text = PROMPT_NAME;
						break;
					case MaterialSortOrder.GUIDE_NUMBER:
					default:
						cbSearchBy.SelectedItem = SEARCH_BY_GUIDE;
						txtSearch.Text = PROMPT_GUIDE;
						break;
				}
				// Skipped before the first paint, while listSize is still -1 and no page size is
				// known.
				if(listSize > 0)
				{
					UpdateListFromScratch();
				}
				delayedSelect = true;
			}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public MaterialSearchControl()
		{
			InitializeComponent();

			// Init type for search by
			cbSearchBy.Items.Add(SEARCH_BY_ID);
			cbSearchBy.Items.Add(SEARCH_BY_NAME);
			cbSearchBy.Items.Add(SEARCH_BY_GUIDE);

		}

		/// <summary>
		/// Called when control is loaded
		/// </summary>
		public override void ControlLoaded()
		{
			base.ControlLoaded();

			// An empty box or one still showing a prompt gets the prompt for the current key, so a
			// prompt left over from another key is replaced.
			if ((txtSearch.Text == "") ||
				(txtSearch.Text.StartsWith(PROMPT_PREFIX)))
			{
				if ((string)cbSearchBy.SelectedItem == SEARCH_BY_ID)
				{
					txtSearch.Text = PROMPT_UNNA;
				}
				else if ((string)cbSearchBy.SelectedItem == SEARCH_BY_NAME)
				{
					txtSearch.Text = PROMPT_NAME;
				}
				else
				{
					txtSearch.Text = PROMPT_GUIDE;
				}
			}


			// Set default selection based on where we are (if not changed by search)
			if(lstViewGuidelines.SelectedIndices.Count > 0)
			{
				lstViewGuidelines.Focus();
			}
			else
			{
				cbSearchBy.Focus();
			}
		}
		

		/// <summary>
		/// Handle HW BACK button press
		/// return false if default handeling is desired.
		/// </summary>
		/// <returns>false if default handling is desired; otherwise return true</returns>
		public override bool HandleBack()
		{
			// On the first page Back is left to the default handling; otherwise it steps back one
			// page.
			if(currentIndex != 0)
			{
				// Each full page shows listSize-1 materials plus the "More" row, so stepping back
				// by that amount returns to the previous page; e.g. with listSize 10 an index of
				// 18 becomes 9 and then 0.
				currentIndex -= (listSize-1);
				if(currentIndex < 0)
				{
					currentIndex = 0;
				}

				// See if we had focus
				bool hadFocus = lstViewGuidelines.Focused;
				UpdateList();
				
				// Was updated and had focus
				if(hadFocus == true)
				{
					// Only when the list had focus, so Back while typing in the text box leaves
					// the selection alone.
					lstViewGuidelines.Items[0].Selected = true;
					lstViewGuidelines.Items[0].Focused = true;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reference document shown for this view.
		/// </summary>
		public override string ViewReferenceDocument
		{
			get
			{
				return "p3-5_Contents.html";
			}
		}

		#region Methods
		/// <summary>
		/// Update list from current argument
		/// </summary>
		private void UpdateList()
		{
			lstViewGuidelines.BeginUpdate();
			// With no search key selected no search runs and the list keeps its items.
			if ((string)cbSearchBy.SelectedItem == SEARCH_BY_ID)
			{
				PerformSearch(MaterialSortOrder.UN_NUMBER);
			}
			else if ((string)cbSearchBy.SelectedItem == SEARCH_BY_NAME)
			{
				PerformSearch(MaterialSortOrder.NAME);
			}
			else if ((string)cbSearchBy.SelectedItem == SEARCH_BY_GUIDE)
			{
				PerformSearch(MaterialSortOrder.GUIDE_NUMBER);
			}
			// Headers are reordered after the rows are filled, to match the column order
			// PerformSearch used for the key.
			UpdateColumns();
			lstViewGuidelines.Refresh();
			lstViewGuidelines.EndUpdate();
		}
		/// <summary>
		/// Perform search and populate the list view
		/// </summary>
		/// <param name="searchType"></param>
		private void PerformSearch(MaterialSortOrder searchType)
		{
			materialSearchList.SortOrder = searchType;

            // A "More" row is added only if a full page still fits within the matches; e.g.
            // listSize 10 and 25 matches: index 0 gives 10 <= 25, so 9 materials and "More"; index
            // 18 gives 28 > 25, so up to 10 materials and no "More" row.
            bool isMoreTitle = currentIndex + listSize <= materialSearchList.NumDisplayMaterials;

			lstViewGuidelines.Items.Clear();
			if(materialSearchList.NumDisplayMaterials > 0)
			{
				// Determine if Title exists or is Last
				if(isMoreTitle == true)
				{
					// One row is kept back for "More".
					materialSearchList.NumMaterialsVisible = (listSize-1);
				}
				else
				{
					materialSearchList.NumMaterialsVisible = listSize;
				}
				
				// Fetches up to NumMaterialsVisible materials starting at currentIndex.
				materialListErgMaterials = materialSearchList.GetMaterials(currentIndex);
				// Column 0 holds the one-based row number, which is also the digit key SelectItem
				// maps to that row.
				lstViewGuidelines.Columns[0].Width = 15;

				// Load items
				int rowNumber = 1;
				foreach (HazardMaterial loMat in materialListErgMaterials)
				{
                    string id = loMat.GetUnNumber().ToString();
                    // Guide numbers get a "P" suffix for materials whose guide page MayPolymerize.
                    string guide = loMat.GetGuidePage().GuidePageNumber.ToString() + (loMat.GetGuidePage().MayPolymerize ? "P" : "");
					if (loMat.GetUnNumber() == -1)
					{
						id = NO_UN_NUMBER_TEXT;
					}

					Color itemBackColor = lstViewGuidelines.BackColor;
					string [] itemText;

					// The text order must match the header order UpdateColumns sets for the same
					// key: the key value comes right after the row number.
					if (searchType.Equals(MaterialSortOrder.NAME))
					{
						itemText = new string[]{rowNumber.ToString(), loMat.GetName(), guide, id};
					}
					else if (searchType.Equals(MaterialSortOrder.UN_NUMBER))
					{
						itemText = new string[]{rowNumber.ToString(), id, guide, loMat.GetName()};
					}
					else
					{
						itemText = new string[]{rowNumber.ToString(), guide, id, loMat.GetName()};
					}

					// Materials flagged as chemical weapon, TIH or water reactive get a green
					// background.
					if (loMat.IsChemWeapon() || loMat.IsTih() || loMat.IsWaterReactive())
					{
						itemBackColor = ColorPalette.GREEN;
					}

					ListViewItem item = new ListViewItem(itemText);
					item.BackColor = itemBackColor;

					lstViewGuidelines.Items.Add(item);
					rowNumber++;
				}

				// Determine if Title exists or is Last
				if (isMoreTitle == true)
				{
					// Its index equals materialListErgMaterials.Count, which ItemSelected reads as
					// a request for the next page.
					lstViewGuidelines.Items.Add(new ListViewItem(new string[]{rowNumber.ToString(), "More", "", ""}));
				}
				lstViewGuidelines.TabStop = true;
			}
			else
			{
				// Column 0 is widened because the message sits in that column.
				lstViewGuidelines.Columns[0].Width = NO_SUBSTANCES_ITEM_COLUMN_WIDTH;
				lstViewGuidelines.Items.Add(new ListViewItem(NO_SUBSTANCES_ITEM));
				// No materials are listed, so selecting the message row opens nothing.
				materialListErgMaterials = null;
				// Keeps tab navigation off the list while it holds only the message.
				lstViewGuidelines.TabStop = false;
			}

		}

		/// <summary>
		/// Puts the header of the search key in column 1 and resets the widths of columns 1 and 3;
		/// nothing changes when column 1 already holds the key header at a width other than
		/// NO_SUBSTANCES_ITEM_COLUMN_WIDTH.
		/// </summary>
		private void UpdateColumns()
		{
			if((string)cbSearchBy.SelectedItem == SEARCH_BY_NAME)
			{
				// Update headers
				if (!lstViewGuidelines.Columns[1].Equals(materialHeader) || lstViewGuidelines.Columns[1].Width == NO_SUBSTANCES_ITEM_COLUMN_WIDTH)
				{
					// In each branch the three remove-and-insert moves leave the headers at
					// indices 1, 2 and 3 in the target order, whatever order they were in before.
					lstViewGuidelines.Columns.Remove(materialHeader);
					lstViewGuidelines.Columns.Insert(1,materialHeader);

					lstViewGuidelines.Columns.Remove(guidePageHeader);
					lstViewGuidelines.Columns.Insert(2, guidePageHeader);

					lstViewGuidelines.Columns.Remove(unNumberHeader);
					lstViewGuidelines.Columns.Insert(3, unNumberHeader);

					lstViewGuidelines.Columns[1].Width = NAME_ITEM_COLUMN_WIDTH_SORT_NAME;
					lstViewGuidelines.Columns[3].Width = NO_SUBSTANCES_ITEM_COLUMN_WIDTH;
				}
			}
			else if((string)cbSearchBy.SelectedItem == SEARCH_BY_ID)
			{
				if (!lstViewGuidelines.Columns[1].Equals(unNumberHeader) || lstViewGuidelines.Columns[1].Width == NO_SUBSTANCES_ITEM_COLUMN_WIDTH)
				{
					lstViewGuidelines.Columns.Remove(materialHeader);
					lstViewGuidelines.Columns.Insert(3, materialHeader);

					lstViewGuidelines.Columns.Remove(guidePageHeader);
					lstViewGuidelines.Columns.Insert(2, guidePageHeader);

					lstViewGuidelines.Columns.Remove(unNumberHeader);
					lstViewGuidelines.Columns.Insert(1, unNumberHeader);

					lstViewGuidelines.Columns[1].Width = 50;
					lstViewGuidelines.Columns[3].Width = NO_SUBSTANCES_ITEM_COLUMN_WIDTH;
				}
			}
			else if((string)cbSearchBy.SelectedItem == SEARCH_BY_GUIDE)
			{
				if (!lstViewGuidelines.Columns[1].Equals(guidePageHeader) || lstViewGuidelines.Columns[1].Width == NO_SUBSTANCES_ITEM_COLUMN_WIDTH)
				{
					lstViewGuidelines.Columns.Remove(materialHeader);
					lstViewGuidelines.Columns.Insert(3, materialHeader);

					lstViewGuidelines.Columns.Remove(guidePageHeader);
					lstViewGuidelines.Columns.Insert(1, guidePageHeader);

					lstViewGuidelines.Columns.Remove(unNumberHeader);
					lstViewGuidelines.Columns.Insert(2, unNumberHeader);

					lstViewGuidelines.Columns[1].Width = 50;
					lstViewGuidelines.Columns[3].Width = NO_SUBSTANCES_ITEM_COLUMN_WIDTH;
				}
			}
		}
		/// <summary>
		/// Reset List from scratch 
		/// </summary>
		private void UpdateListFromScratch()
		{
			// Drops the search text and returns to the first page before rebuilding.
			materialSearchList.SearchText = null;
			currentIndex = 0;
			UpdateList();
		}
		/// <summary>
		/// Called when item selected (via touch or wheel)
		/// </summary>
		private void ItemSelected()
		{
			// Get selected index
			if (lstViewGuidelines.SelectedIndices.Count > 0 && materialListErgMaterials != null)
			{
				int loGuideIdx = lstViewGuidelines.SelectedIndices[0];
				
				// Rows below Count are materials; the only row at or past it is the "More" row.
				if (loGuideIdx < materialListErgMaterials.Count)
				{
					OnNavigationEvent(new NavigationEventArgs(NavigationViewEnums.GUIDE_LINE, materialListErgMaterials[loGuideIdx]));
				}
				else
				{
					// Load rest of list
					currentIndex += (listSize-1);
					UpdateList();

					// Focus on last item
					lstViewGuidelines.Items[lstViewGuidelines.Items.Count - 1].Selected = true;
					lstViewGuidelines.Items[lstViewGuidelines.Items.Count - 1].Focused = true;
					lstViewGuidelines.Focus();
				}
			}
		}
		/// <summary>
		/// Select An Item based on Character
		/// 
		/// </summary>
		/// <param name="keyChar">character being searched for</param>
		/// <returns>true if matching item was found; otherwise false</returns>
		private bool SelectItem(char keyChar)
		{
			try
			{
				// Digit keys map to row numbers; a FormatException from the mapping means no row
				// is chosen.
				int selectIdx = PhoneKeyMapper.GetInstance().ToInt(keyChar);
				// Key 0 stands for row 10, so keys 1 to 9 and 0 reach the first ten rows.
				if (selectIdx == 0)
				{
					selectIdx = 10;
				}
				// Keys past the last row are left unhandled; picking the "More" row this way pages
				// forward through ItemSelected.
				if (lstViewGuidelines.Items.Count >= selectIdx)
				{
					lstViewGuidelines.Items[selectIdx-1].Selected = true;
					lstViewGuidelines.Items[selectIdx-1].Focused = true;
					ItemSelected();
					return true;
				}
			} 
			catch (FormatException)
			{
				// Not a number key
			}
			return false;
		}

		/// <summary>
		/// Change Search By
		/// </summary>
		private void SearchByChanged()
		{
			Cursor.Current = Cursors.WaitCursor;

			// Each key sets its own panel color, sort order, prompt and input mode: numeric for ID
			// and guide numbers, letters for names.
			if ((string)cbSearchBy.SelectedItem == SEARCH_BY_ID)
			{
				panel1.BackColor = ColorPalette.YELLOW;
				materialSearchList.SortOrder = MaterialSortOrder.UN_NUMBER;
				// Setting the prompt raises HandleTextChange, which ignores prompt text apart from
				// recording it in lastSearchValue.
				txtSearch.Text = PROMPT_UNNA;
				InputModeEditor.SetInputMode(txtSearch, InputMode.Numeric);
			}
			else if ((string)cbSearchBy.SelectedItem == SEARCH_BY_NAME)
			{
				panel1.BackColor = ColorPalette.BLUE;
				materialSearchList.SortOrder = MaterialSortOrder.NAME;
				txtSearch.Text = PROMPT_NAME;
				InputModeEditor.SetInputMode(txtSearch, InputMode.AlphaABC);
			}
			else
			{
				panel1.BackColor = ColorPalette.ORANGE;
				materialSearchList.SortOrder = MaterialSortOrder.GUIDE_NUMBER;
				txtSearch.Text = PROMPT_GUIDE;
				InputModeEditor.SetInputMode(txtSearch, InputMode.Numeric);
			}
			// Before the first paint only the settings change; the list is built once
			// CalculateListSize runs.
			if(listSize > 0)
			{
				UpdateListFromScratch();
			}


			Cursor.Current = Cursors.Default;
			// Re-enables deferral after the Return key in the combo box turned it off.
			delayedSelect = true;
		}

		/// <summary>
		/// Sets the search string to reflect the changes in the
		/// textbox :txtSearch
		/// </summary>
		/// <param name="sender">txtSearch</param>
		/// <param name="ea">null</param>
		private void HandleTextChange(object sender, EventArgs ea)
		{
			Cursor.Current = Cursors.WaitCursor;
			string newSearchValue = txtSearch.Text;

			// An empty box right after a prompt, as when ReceivedFocusSearchText clears it, starts
			// no search; an empty box after real text clears the filter.
			if (newSearchValue.Length == 0 && !lastSearchValue.StartsWith(PROMPT_PREFIX))
			{
				if (!lastSearchValue.StartsWith(PROMPT_PREFIX))
				{
					this.materialSearchList.SearchText = "";
					if (this.delayedSelect)
					{
						StartUpdateTextTimer();
					}
					else
					{
						this.currentIndex = 0;
						this.UpdateList();
					}
				}
			}
			else if(newSearchValue.Length > 0 && !newSearchValue.StartsWith(PROMPT_PREFIX))
			{
				// Non-prompt text becomes the filter; prompt text changes nothing but
				// lastSearchValue.
				this.materialSearchList.SearchText = newSearchValue;
				// With deferral on, each keystroke restarts the one-second timer, so the list is
				// rebuilt only after typing pauses.
				if (this.delayedSelect)
				{
					StartUpdateTextTimer();
				}
				else
				{
					this.currentIndex = 0;
					this.UpdateList();
				}
			}
			
			lastSearchValue = newSearchValue;
			Cursor.Current = Cursors.Default;
		}

		#endregion

		#region Events
		/// <summary>
		/// Remove prompt when focused.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ea">not used</param>
		private void ReceivedFocusSearchText(object sender, EventArgs ea)
		{
			if(txtSearch.Text.StartsWith(PROMPT_PREFIX))
			{
				txtSearch.Text = "";
			}
		}

		/// <summary>
		/// Update with prompt when focus leaves.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ea"></param>
		private void LoseFocusSearchText(object sender, EventArgs ea)
		{
			// Restores the prompt for the current key when the box is left empty.
			if(txtSearch.Text == "")
			{
				if ((string)cbSearchBy.SelectedItem == SEARCH_BY_ID)
				{
					txtSearch.Text = PROMPT_UNNA;
				}
				else if ((string)cbSearchBy.SelectedItem == SEARCH_BY_NAME)
				{
					txtSearch.Text = PROMPT_NAME;
				}
				else
				{
					txtSearch.Text = PROMPT_GUIDE;
				}
			}
			// A pending deferred update is applied now rather than when the timer fires.
			if (this.tmrUpdateText.Enabled)
			{
				StopUpdateTextTimer();
				this.currentIndex = 0;
				this.UpdateList();
			}
			
			// Default to first item
			if (lstViewGuidelines.Focused)
			{
				// Focus that moved to the list lands on its first row.
				lstViewGuidelines.Items[0].Selected = true;
				lstViewGuidelines.Items[0].Focused = true;
			}
		}

		/// <summary>
		/// Recalculate visible items when shown.
		/// Painting must be done first.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CalculateListSize(object sender, System.Windows.Forms.PaintEventArgs e)
		{
            // Runs only on the first paint; later paints do nothing because listSize is no longer
            // -1.
            if (listSize == -1)
            {
                // Measures "Xg" to get one line's height in the list font.
                SizeF textSize = e.Graphics.MeasureString("Xg" , lstViewGuidelines.Font);
                int rowHeight = (int)textSize.Height;

                int borderSize = SystemInformation2.HorizontalScrollBarHeight;
                // Rows that fit after the scroll bar height and two row heights are taken off;
                // e.g. a 300-pixel list, 20-pixel scroll bar and 20-pixel rows give
                // floor((300-20-40)/20) = 12.
                listSize = (int) Math.Floor((double)(lstViewGuidelines.Bounds.Height - borderSize - 2 * rowHeight) / (double)rowHeight);

                UpdateListFromScratch();
            }
		}


		/// <summary>
		/// Update list when search type changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ea"></param>
		private void SearchByChanged(object sender, System.EventArgs ea)
		{
			// With deferral on, each selection change restarts the one-second timer and
			// UpdateFindBy applies it.
			if (delayedSelect)
			{
				StartUpdateFindByTimer();
			}
			else
			{
				SearchByChanged();
			}
		}



		/// <summary>
		/// Change selection via touch
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleKeyStroke(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Return opens the selected material, or pages forward on "More".
			if (e.KeyCode == Keys.Return)
			{
				ItemSelected();
			}
			else if (e.KeyCode == Keys.Up && (lstViewGuidelines.SelectedIndices.Count > 0) && (lstViewGuidelines.SelectedIndices[0] == 0))
			{
				// Up from the first row moves focus to the text box, and Down from the last row to
				// the combo box, clearing that row's selection.
				txtSearch.Focus();
				lstViewGuidelines.Items[0].Selected = false;
			}
			else if (e.KeyCode == Keys.Down && (lstViewGuidelines.SelectedIndices.Count > 0) && (lstViewGuidelines.SelectedIndices[0] == lstViewGuidelines.Items.Count - 1))
			{
				cbSearchBy.Focus();
				lstViewGuidelines.Items[lstViewGuidelines.Items.Count -1].Selected = false;
			}
		}

		/// <summary>
		/// Change selection via keystroke
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PressKeyStroke(object sender, KeyPressEventArgs e)
		{
			// Digit keys in the combo box select a list row directly; Handled is set only when a
			// row was chosen.
			e.Handled = SelectItem(e.KeyChar);
		}

		/// <summary>
		/// Change selection via Keystroke
		/// This may be a small issue if you pick the same
		/// item twice.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PressKeyStrokeSearchText(object sender, KeyPressEventArgs e)
		{
            // Wired to the list's KeyPress, so digit keys pick rows there too.
            e.Handled = SelectItem(e.KeyChar);
		}

		/// <summary>
		/// Lost Focus of combo box
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LoseFocusFindBy(object sender, EventArgs e)
		{
			// A pending search-type change is applied at once.
			if (this.tmrUpdateFindBy.Enabled)
			{
				StopUpdateFindByTimer();
				SearchByChanged();
			}

			// Default to last item
			if (lstViewGuidelines.Focused)
			{
				// Focus that moved to the list lands on its last row.
				lstViewGuidelines.Items[lstViewGuidelines.Items.Count - 1].Selected = true;
				lstViewGuidelines.Items[lstViewGuidelines.Items.Count - 1].Focused = true;
			}

		}
		/// <summary>
		/// Return applies the next search-type change at once; any other key, such as an arrow
		/// moving through the choices, defers it through the timer.
		/// </summary>
		private void HandleKeyPressSearchBy(object sender, KeyEventArgs e)
		{
			// Delay when selecting from mouse to enable
			// change of index before updating list
			if (e.KeyCode == Keys.Return)
			{
				delayedSelect = false;
			}
			else
			{
				delayedSelect = true;
			}
		}

		/// <summary>
		/// Update list per Delay for text change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UpdateText(object sender, System.EventArgs e)
		{
			// Stopping the timer first makes each tick a single update.
			StopUpdateTextTimer();
			currentIndex = 0;
			UpdateList();
		}
		/// <summary>
		/// Update SearchByChanged per delayed update
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UpdateFindBy(object sender, EventArgs e)
		{
			StopUpdateFindByTimer();
			SearchByChanged();
		}
		#endregion

		#region Utilities
		/// <summary>
		/// Disabling before enabling restarts the interval, so repeated calls keep pushing the tick
		/// back.
		/// </summary>
		private void StartUpdateTextTimer()
		{
			this.tmrUpdateText.Enabled = false;
			this.tmrUpdateText.Enabled = true;
		}
		private void StopUpdateTextTimer()
		{
			this.tmrUpdateText.Enabled = false;
		}
		private void StartUpdateFindByTimer()
		{
			this.tmrUpdateFindBy.Enabled = false;
			this.tmrUpdateFindBy.Enabled = true;
		}
		private void StopUpdateFindByTimer()
		{
			this.tmrUpdateFindBy.Enabled = false;
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the list with row number, UN, guide and material columns in that order and wires
		/// the events: list keys for paging and digit selection, text box focus and text changes,
		/// panel Paint for sizing, combo box selection, keys and focus loss, and both timers at
		/// 1000 ms.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterialSearchControl));
			this.lstViewGuidelines = new System.Windows.Forms.ListView();
			this.rowNumberHeader = new System.Windows.Forms.ColumnHeader();
			this.unNumberHeader = new System.Windows.Forms.ColumnHeader();
			this.guidePageHeader = new System.Windows.Forms.ColumnHeader();
			this.materialHeader = new System.Windows.Forms.ColumnHeader();
			this.lblSearchBy = new System.Windows.Forms.Label();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cbSearchBy = new System.Windows.Forms.ComboBox();
			this.tmrUpdateText = new System.Windows.Forms.Timer();
			this.tmrUpdateFindBy = new System.Windows.Forms.Timer();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lstViewGuidelines
			// 
			resources.ApplyResources(this.lstViewGuidelines, "lstViewGuidelines");
			this.lstViewGuidelines.Columns.Add(this.rowNumberHeader);
			this.lstViewGuidelines.Columns.Add(this.unNumberHeader);
			this.lstViewGuidelines.Columns.Add(this.guidePageHeader);
			this.lstViewGuidelines.Columns.Add(this.materialHeader);
			this.lstViewGuidelines.FullRowSelect = true;
			this.lstViewGuidelines.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lstViewGuidelines.Name = "lstViewGuidelines";
			this.lstViewGuidelines.View = System.Windows.Forms.View.Details;
			this.lstViewGuidelines.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleKeyStroke);
			this.lstViewGuidelines.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PressKeyStrokeSearchText);
			// 
			// rowNumberHeader
			// 
			resources.ApplyResources(this.rowNumberHeader, "rowNumberHeader");
			// 
			// unNumberHeader
			// 
			resources.ApplyResources(this.unNumberHeader, "unNumberHeader");
			// 
			// guidePageHeader
			// 
			resources.ApplyResources(this.guidePageHeader, "guidePageHeader");
			// 
			// materialHeader
			// 
			resources.ApplyResources(this.materialHeader, "materialHeader");
			// 
			// lblSearchBy
			// 
			resources.ApplyResources(this.lblSearchBy, "lblSearchBy");
			this.lblSearchBy.Name = "lblSearchBy";
			// 
			// txtSearch
			// 
			resources.ApplyResources(this.txtSearch, "txtSearch");
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.LostFocus += new System.EventHandler(this.LoseFocusSearchText);
			this.txtSearch.GotFocus += new System.EventHandler(this.ReceivedFocusSearchText);
			this.txtSearch.TextChanged += new System.EventHandler(this.HandleTextChange);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
			this.panel1.Controls.Add(this.cbSearchBy);
			this.panel1.Controls.Add(this.lstViewGuidelines);
			this.panel1.Controls.Add(this.txtSearch);
			this.panel1.Controls.Add(this.lblSearchBy);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.CalculateListSize);
			// 
			// cbSearchBy
			// 
			resources.ApplyResources(this.cbSearchBy, "cbSearchBy");
			this.cbSearchBy.Name = "cbSearchBy";
			this.cbSearchBy.SelectedIndexChanged += new System.EventHandler(this.SearchByChanged);
			this.cbSearchBy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PressKeyStroke);
			this.cbSearchBy.LostFocus += new System.EventHandler(this.LoseFocusFindBy);
			this.cbSearchBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleKeyPressSearchBy);
			// 
			// tmrUpdateText
			// 
			this.tmrUpdateText.Interval = 1000;
			this.tmrUpdateText.Tick += new System.EventHandler(this.UpdateText);
			// 
			// tmrUpdateFindBy
			// 
			this.tmrUpdateFindBy.Interval = 1000;
			this.tmrUpdateFindBy.Tick += new System.EventHandler(this.UpdateFindBy);
			// 
			// MaterialSearchControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.panel1);
			this.Name = "MaterialSearchControl";
			this.SetOrientationAware(true);
			resources.ApplyResources(this, "$this");
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
