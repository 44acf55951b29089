/*
 * A Windows Forms control that shows one page of guide materials in a ListView, driven by a
 * separate scrollbar rather than the list's own scrolling. Two radio buttons choose ID-number or
 * name order, and each choice swaps the column layout, the panel color and the row highlight
 * color. Typing in the search box sets the search text on a MaterialList and reloads from the
 * first row. The panel's Paint handler measures how many rows fit and stores that as the page
 * size, so the scrollbar position becomes the start index of the page. Activating a row raises a
 * navigation event carrying that material.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.ERG.Logic;
using LORVIRA.Wiser.GUI.Util;

namespace LORVIRA.Wiser.GUI.ERG.Controls
{
    /// <summary>
    /// Lets the user search the guidebook materials by ID number or by name
    /// and open the guide page of a selected material.
    /// </summary>
    public class MaterialSearchControl : ErgBaseControl
    {
        /// <summary>
        /// The prompt written into the search box begins with this prefix. TextChanged and GotFocus
        /// use the prefix to tell the prompt apart from text the user typed.
        /// </summary>
        private const string SEARCH_TEXT_PROMPT_PREFIX = "<Enter ";
        private const string SEARCH_TEXT_PROMPT_SUFFIX_UNNA = "ID Number>";
        private const string SEARCH_TEXT_PROMPT_SUFFIX_MATERIAL = "Material Name>";
        private const string NO_UN_NUMBER_TEXT = "  ----";
        private const string NO_SUBSTANCES_ITEM = "No substances match your criteria";
        /// <summary>
        /// Width at standard resolution; NoSubstancesColumnWidth doubles it on VGA screens.
        /// </summary>
        private const int NO_SUBSTANCES_ITEM_COLUMN_WIDTH = 335;
        private const int ID_ITEM_COLUMN_WIDTH_SORT_ID = 40;
        private const int NAME_ITEM_COLUMN_WIDTH_SORT_NAME = 135;
        /// <summary>
        /// Pixels added to the measured text height to get one row height on non-VGA screens.
        /// </summary>
        private const int ROW_PADDING = 4;

        /// <summary>
        /// Static, so all instances of the control share it. It holds the previous text of the
        /// search box, which lets TextChanged tell an empty box left by clearing the prompt apart
        /// from one the user emptied.
        /// </summary>
        private static string lastSearchValue = "";

        private List<ErgMaterial> materialListErgMaterials;
        private IContainer components;
        private ListView lstViewGuidelines;
        private ColumnHeader unNumberHeader;
        private ColumnHeader guidePageHeader;
        private ColumnHeader materialHeader;
        private Label lblSearchBy;
        private TextBox txtSearch;
        private RadioButton rdioBtnUnNumSearch;
        private RadioButton rdioBtnMaterialSearch;
        private Panel panel1;
        private VScrollBar vscrMaterial;
        private InputPanel inputPanel1;
        /// <summary>
        /// Holds the sort order, search text and page size used for every query made by this
        /// control.
        /// </summary>
        private MaterialList materialSearchList = new MaterialList();
        /// <summary>
        /// Number of list rows that fit on screen. It is -1 until panel1 is first painted.
        /// </summary>
        private int listSize = -1;

        public MaterialSearchControl()
        {
            InitializeComponent();
            // A single tap activates a row and opens its guide page.
            lstViewGuidelines.Activation = ItemActivation.OneClick;
        }

        /// <summary>
        /// Setter only: when the input panel becomes enabled, focus moves to the search box.
        /// </summary>
        public override bool InputPanelEnabledChanged
        {
            set
            {
                if (value)
                {
                    txtSearch.Focus();
                }
            }
        }

        public override string ViewReferenceDocument
        {
            get
            {
                return "p3-5_Contents.html";
            }
        }

        public bool SearchById
        {
            set
            {
                rdioBtnUnNumSearch.Checked = value;
                rdioBtnMaterialSearch.Checked = !value;
            }
        }

        private int ListSize
        {
            get
            {
                return listSize;
            }
        }

        /// <summary>
        /// The width of the column that holds the "no substances" message.
        /// </summary>
        private static int NoSubstancesColumnWidth
        {
            get
            {
                // For example, 335 becomes 670 on a VGA device.
                return DeviceInfo.IsVga() ? NO_SUBSTANCES_ITEM_COLUMN_WIDTH * 2 : NO_SUBSTANCES_ITEM_COLUMN_WIDTH;
            }
        }

        /// <summary>
        /// The columns are rearranged before rows are added so each row's strings line up with the
        /// header order. The scrollbar range is refreshed after the page query.
        /// </summary>
        private void PopulateSubstanceList(int startIx)
        {
            UpdateColumns();
            if (rdioBtnUnNumSearch.Checked)
            {
                UpdateMaterialList(MaterialSortOrder.UN_NUMBER, startIx);
            }
            else if (rdioBtnMaterialSearch.Checked)
            {
                UpdateMaterialList(MaterialSortOrder.NAME, startIx);
            }
            RefreshScrollbar();
            lstViewGuidelines.Refresh();
        }

        private void UpdateMaterialList(MaterialSortOrder materialSortOrder, int startIx)
        {
            // Keeps the list's order in step with whichever radio button is checked, even when the
            // caller has not set it.
            materialSearchList.SortOrder = materialSortOrder;
            materialListErgMaterials = materialSearchList.GetGuideLines(startIx);
            lstViewGuidelines.Items.Clear();

            if (materialListErgMaterials.Count > 0)
            {
                foreach (ErgMaterial material in materialListErgMaterials)
                {
                    string unNumberText = material.UnNumber.ToString();
                    // For example, guide page 128 with MayPolymerize set shows as "128P".
                    string guidePageText = material.GuidePage.GuidePageNumber.ToString() +
                        (material.GuidePage.MayPolymerize ? "P" : "");
                    // An ID number of -1 marks a material that has none, so dashes are shown in
                    // its place.
                    if (material.UnNumber == -1)
                    {
                        unNumberText = NO_UN_NUMBER_TEXT;
                    }

                    Color rowColor = lstViewGuidelines.BackColor;
                    // A row is highlighted when any of the three flags is set. Name order uses
                    // CornflowerBlue and ID order uses the light yellow, the same colors the panel
                    // takes in each mode.
                    bool highlighted = material.IsChemWeapon || material.IsTih || material.IsWaterReactive;
                    string[] columns;

                    if (materialSortOrder == MaterialSortOrder.NAME)
                    {
                        columns = new string[] { material.Name, guidePageText, unNumberText };
                        if (highlighted)
                        {
                            rowColor = Color.CornflowerBlue;
                        }
                    }
                    else
                    {
                        columns = new string[] { unNumberText, guidePageText, material.Name };
                        if (highlighted)
                        {
                            rowColor = Color.FromArgb(255, 255, 128);
                        }
                    }

                    ListViewItem item = new ListViewItem(columns);
                    item.BackColor = rowColor;
                    lstViewGuidelines.Items.Add(item);
                }
            }
            else
            {
                // In either order the first column is widened so the message fits. UpdateColumns later
                // sees that width and restores the normal layout.
                if (materialSortOrder == MaterialSortOrder.UN_NUMBER || materialSortOrder == MaterialSortOrder.NAME)
                {
                    lstViewGuidelines.Columns[0].Width = NoSubstancesColumnWidth;
                }
                lstViewGuidelines.Items.Add(new ListViewItem(NO_SUBSTANCES_ITEM));
            }
        }

        /// <summary>
        /// Reorders the headers to match the checked mode. It acts only when column 0 holds the
        /// wrong header or is still at the message width, so repeated calls in the same mode change
        /// nothing. Column 2 gets the wide width so the last column fills the rest of the list.
        /// </summary>
        private void UpdateColumns()
        {
            if (rdioBtnMaterialSearch.Checked)
            {
                if (lstViewGuidelines.Columns[0].Equals(unNumberHeader) ||
                    lstViewGuidelines.Columns[0].Width == NoSubstancesColumnWidth)
                {
                    lstViewGuidelines.Columns.Remove(materialHeader);
                    lstViewGuidelines.Columns.Insert(0, materialHeader);
                    lstViewGuidelines.Columns.Remove(unNumberHeader);
                    lstViewGuidelines.Columns.Insert(2, unNumberHeader);
                    lstViewGuidelines.Columns[0].Width = DeviceInfo.IsVga() ?
                        NAME_ITEM_COLUMN_WIDTH_SORT_NAME * 2 : NAME_ITEM_COLUMN_WIDTH_SORT_NAME;
                    lstViewGuidelines.Columns[2].Width = NoSubstancesColumnWidth;
                    // Returning here skips the ID-order check below.
                    return;
                }
            }

            if (rdioBtnUnNumSearch.Checked)
            {
                if (lstViewGuidelines.Columns[0].Equals(materialHeader) ||
                    lstViewGuidelines.Columns[0].Width == NoSubstancesColumnWidth)
                {
                    lstViewGuidelines.Columns.Remove(materialHeader);
                    lstViewGuidelines.Columns.Insert(2, materialHeader);
                    lstViewGuidelines.Columns.Remove(unNumberHeader);
                    lstViewGuidelines.Columns.Insert(0, unNumberHeader);
                    lstViewGuidelines.Columns[0].Width = DeviceInfo.IsVga() ?
                        ID_ITEM_COLUMN_WIDTH_SORT_ID * 2 : ID_ITEM_COLUMN_WIDTH_SORT_ID;
                    lstViewGuidelines.Columns[2].Width = NoSubstancesColumnWidth;
                }
            }
        }

        /// <summary>
        /// Clears the search text, moves the scrollbar to the top and reloads from index 0. If the
        /// scrollbar was not already at Minimum, that assignment raises ValueChanged, which also
        /// loads a page.
        /// </summary>
        private void ResetSearch()
        {
            materialSearchList.SearchText = null;
            vscrMaterial.Value = vscrMaterial.Minimum;
            PopulateSubstanceList(0);
        }

        private void RefreshScrollbar()
        {
            // Every start index is a scrollbar position. For example, 50 matches give a Maximum of
            // 49, and no matches give 0.
            int maximum = Math.Max(0, materialSearchList.NumMaterialsInList - 1);
            if (maximum != vscrMaterial.Maximum)
            {
                vscrMaterial.Maximum = maximum;
            }
        }

        private void HandleScrollbarUpdate()
        {
            int position = vscrMaterial.Value;
            // The last start index that still fills a whole page. With Maximum 49 (50 items) and
            // ListSize 10, lastStart is 40, so dragging to 45 loads rows 40 to 49. While ListSize
            // is still -1, lastStart is Maximum + 2 and nothing is clamped.
            int lastStart = vscrMaterial.Maximum - ListSize + 1;
            PopulateSubstanceList(Math.Max(0, Math.Min(position, lastStart)));
        }

        private void ListItemSelected()
        {
            if (lstViewGuidelines.SelectedIndices.Count > 0)
            {
                // Rows are added in the same order as the page's materials, so the row index is
                // also the index into materialListErgMaterials.
                int selectedIndex = lstViewGuidelines.SelectedIndices[0];
                // The "no substances" row has no material behind it. This check keeps that row, or
                // a stale list, from raising navigation.
                if (materialListErgMaterials == null || selectedIndex >= materialListErgMaterials.Count)
                {
                    return;
                }
                // The soft keyboard is turned off before the navigation event is raised.
                inputPanel1.Enabled = false;
                OnNavigationEvent(new NavEventArgs(NavigationViewEnums.GUIDE_LINE,
                    materialListErgMaterials[selectedIndex]));
            }
        }

        /// <summary>
        /// Runs on both checking and unchecking, but only the newly checked button does the work.
        /// Setting the other button to false raises that button's handler, which does nothing
        /// because it is unchecked.
        /// </summary>
        private void rdioBtnMaterialSearch_CheckedChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (rdioBtnMaterialSearch.Checked)
            {
                panel1.BackColor = Color.CornflowerBlue;
                rdioBtnUnNumSearch.Checked = false;
                materialSearchList.SortOrder = MaterialSortOrder.NAME;
                // With the keyboard up, the box gets focus and GotFocus removes any prompt.
                // Otherwise the prompt is written into the box, and TextChanged ignores it because
                // of the prefix.
                if (inputPanel1.Enabled)
                {
                    txtSearch.Focus();
                }
                else
                {
                    txtSearch.Text = SEARCH_TEXT_PROMPT_PREFIX + SEARCH_TEXT_PROMPT_SUFFIX_MATERIAL;
                }
                ResetSearch();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Mirrors the material handler for ID-number order, with the yellow panel color and the ID
        /// prompt.
        /// </summary>
        private void rdioBtnUnNumSearch_CheckedChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (rdioBtnUnNumSearch.Checked)
            {
                panel1.BackColor = Color.FromArgb(255, 255, 128);
                rdioBtnMaterialSearch.Checked = false;
                materialSearchList.SortOrder = MaterialSortOrder.UN_NUMBER;
                if (inputPanel1.Enabled)
                {
                    txtSearch.Focus();
                }
                else
                {
                    txtSearch.Text = SEARCH_TEXT_PROMPT_PREFIX + SEARCH_TEXT_PROMPT_SUFFIX_UNNA;
                }
                ResetSearch();
            }
            Cursor.Current = Cursors.Default;
        }

        private void vscrMaterial_ValueChanged(object sender, EventArgs e)
        {
            HandleScrollbarUpdate();
        }

        /// <summary>
        /// There are three cases. A box emptied after a real search shows everything from the top.
        /// Real text searches from the top. Prompt text, or a box emptied by clearing the prompt,
        /// causes no reload. For example, focus turns "&lt;Enter ID Number&gt;" into "", and
        /// because lastSearchValue starts with the prefix nothing reloads.
        /// </summary>
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            string text = txtSearch.Text;
            if (text.Length == 0 && !lastSearchValue.StartsWith(SEARCH_TEXT_PROMPT_PREFIX))
            {
                vscrMaterial.Value = vscrMaterial.Minimum;
                materialSearchList.SearchText = "";
                PopulateSubstanceList(vscrMaterial.Value);
            }
            else if (text.Length != 0 && !text.StartsWith(SEARCH_TEXT_PROMPT_PREFIX))
            {
                // The search text is set before the scrollbar moves, so a reload raised by
                // ValueChanged already uses the new text.
                materialSearchList.SearchText = text;
                vscrMaterial.Value = vscrMaterial.Minimum;
                PopulateSubstanceList(vscrMaterial.Value);
            }
            // Recorded after every change, prompts included, so the next call can see what the box
            // held before.
            lastSearchValue = text;
        }

        private void lstViewGuidelines_ItemActivate(object sender, EventArgs e)
        {
            ListItemSelected();
        }

        private void txtSearch_GotFocus(object sender, EventArgs e)
        {
            // Removes the prompt so the user types into an empty box.
            if (txtSearch.Text.StartsWith(SEARCH_TEXT_PROMPT_PREFIX))
            {
                txtSearch.Text = "";
            }
            if (!inputPanel1.Enabled)
            {
                inputPanel1.Enabled = true;
            }
        }

        /// <summary>
        /// Recomputes the number of rows that fit on each paint and reloads only when that number
        /// changes. The first paint always reloads, because NumberMaterialsVisible starts at 0.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            SizeF textSize = e.Graphics.MeasureString("X", this.Font);
            int rowPadding = DeviceInfo.IsVga() ? 10 : ROW_PADDING;
            // For example, a text height of 13 on a non-VGA screen gives a row height of 17. A
            // list 200 high with a margin of 4 then gives 196 / 17 = 11 rows, using integer
            // division.
            int rowHeight = (int)textSize.Height + rowPadding;
            int listMargin = DeviceInfo.IsVga() ? 8 : 4;
            listSize = (lstViewGuidelines.Bounds.Height - listMargin) / rowHeight;
            if (materialSearchList.NumberMaterialsVisible != listSize)
            {
                materialSearchList.NumberMaterialsVisible = listSize;
                HandleScrollbarUpdate();
            }
        }

        /// <summary>
        /// The input panel is turned off before disposal, whatever the value of disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (inputPanel1 != null)
            {
                inputPanel1.Enabled = false;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes and texts come from the resources. The radio button and panel colors set here
        /// match the colors each mode uses, and the panel starts in the ID-order yellow.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MaterialSearchControl));
            this.lstViewGuidelines = new ListView();
            this.unNumberHeader = new ColumnHeader();
            this.guidePageHeader = new ColumnHeader();
            this.materialHeader = new ColumnHeader();
            this.lblSearchBy = new Label();
            this.txtSearch = new TextBox();
            this.rdioBtnUnNumSearch = new RadioButton();
            this.rdioBtnMaterialSearch = new RadioButton();
            this.panel1 = new Panel();
            this.vscrMaterial = new VScrollBar();
            this.inputPanel1 = new InputPanel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstViewGuidelines
            // 
            resources.ApplyResources(this.lstViewGuidelines, "lstViewGuidelines");
            this.lstViewGuidelines.Columns.Add(this.unNumberHeader);
            this.lstViewGuidelines.Columns.Add(this.guidePageHeader);
            this.lstViewGuidelines.Columns.Add(this.materialHeader);
            this.lstViewGuidelines.FullRowSelect = true;
            this.lstViewGuidelines.Name = "lstViewGuidelines";
            this.lstViewGuidelines.View = View.Details;
            this.lstViewGuidelines.ItemActivate += new EventHandler(this.lstViewGuidelines_ItemActivate);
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
            this.txtSearch.GotFocus += new EventHandler(this.txtSearch_GotFocus);
            this.txtSearch.TextChanged += new EventHandler(this.txtSearch_TextChanged);
            // 
            // rdioBtnUnNumSearch
            // 
            resources.ApplyResources(this.rdioBtnUnNumSearch, "rdioBtnUnNumSearch");
            this.rdioBtnUnNumSearch.BackColor = Color.FromArgb(255, 255, 128);
            this.rdioBtnUnNumSearch.Name = "rdioBtnUnNumSearch";
            this.rdioBtnUnNumSearch.TabStop = false;
            this.rdioBtnUnNumSearch.CheckedChanged += new EventHandler(this.rdioBtnUnNumSearch_CheckedChanged);
            // 
            // rdioBtnMaterialSearch
            // 
            resources.ApplyResources(this.rdioBtnMaterialSearch, "rdioBtnMaterialSearch");
            this.rdioBtnMaterialSearch.BackColor = Color.CornflowerBlue;
            this.rdioBtnMaterialSearch.Name = "rdioBtnMaterialSearch";
            this.rdioBtnMaterialSearch.TabStop = false;
            this.rdioBtnMaterialSearch.CheckedChanged += new EventHandler(this.rdioBtnMaterialSearch_CheckedChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = Color.FromArgb(255, 255, 128);
            this.panel1.Controls.Add(this.vscrMaterial);
            this.panel1.Controls.Add(this.lstViewGuidelines);
            this.panel1.Name = "panel1";
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            // 
            // vscrMaterial
            // 
            resources.ApplyResources(this.vscrMaterial, "vscrMaterial");
            this.vscrMaterial.Name = "vscrMaterial";
            this.vscrMaterial.ValueChanged += new EventHandler(this.vscrMaterial_ValueChanged);
            // 
            // MaterialSearchControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.rdioBtnMaterialSearch);
            this.Controls.Add(this.rdioBtnUnNumSearch);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.lblSearchBy);
            this.Name = "MaterialSearchControl";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
