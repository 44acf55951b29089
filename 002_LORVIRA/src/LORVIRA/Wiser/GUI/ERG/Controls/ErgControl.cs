/*
 * Hosts the ERG tool as one user control that places all its views (home, material search,
 * material display, guide page, guide page list and image viewer) on top of each other, and
 * switches between them by bringing one to the front. Each view and the toolbar raise a navigation
 * event carrying a NavEventArgs link. All of these go through UpdateVisibleForm, which records the
 * view being left in a Historian, prepares the target view and makes it current. Back pops that
 * history, home clears it, and reference documents open in a modal dialog that is created on first
 * use.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LORVIRA.Wiser.Logic;
using LORVIRA.Wiser.Logic.History;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.GUI.Controls;
using LORVIRA.Wiser.GUI.Controls.Tools;
using LORVIRA.Wiser.GUI.Dialogs;
using LORVIRA.Wiser.GuiElements.Controls.Tools;

namespace LORVIRA.Wiser.GUI.ERG.Controls {
    public class ErgControl : UserControl, Tool, GenericTool
    {
        private const string title = "ERG2004";
        private IContainer components;
        private HomeViewControl homeViewControl1;
        private MaterialSearchControl guidelineSearchControl1;
        private GuidePageDisplayControl guidePageSearchControl1;
        private ReferenceContentControl referenceContentControl1;
        private MaterialDisplayControl materialGuidelineControl1;
        private ImageViewerControl imageViewerControl1;
        private GuidePageSelectionControl guidePageSelectionControl1;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        /// <summary>
        /// The view now in front. UpdateVisibleForm, BackButtonSelected and the input panel handler
        /// cast it to ErgBaseControl, so anything stored here must be one or those casts throw
        /// InvalidCastException.
        /// </summary>
        private Control currentControl;
        private ErgToolbarControl ergToolbarControl;
        /// <summary>
        /// Created by ActivateForm on the first reference request and reused afterwards. It is not
        /// held in components, so Dispose releases it separately.
        /// </summary>
        private ReferenceContentDialog referenceContentDialog;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (inputPanel1 != null)
                {
                    inputPanel1.EnabledChanged -= new System.EventHandler(this.inputPanel1_EnabledChanged);
                    inputPanel1.Dispose();
                    inputPanel1 = null;
                }
                if (referenceContentDialog != null)
                {
                    referenceContentDialog.Dispose();
                    referenceContentDialog = null;
                }
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.homeViewControl1 = new HomeViewControl();
            this.guidelineSearchControl1 = new MaterialSearchControl();
            this.guidePageSearchControl1 = new GuidePageDisplayControl();
            this.referenceContentControl1 = new ReferenceContentControl();
            this.materialGuidelineControl1 = new MaterialDisplayControl();
            this.imageViewerControl1 = new ImageViewerControl();
            this.guidePageSelectionControl1 = new GuidePageSelectionControl();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.SuspendLayout();

            // 
            // homeViewControl1
            // 
            this.homeViewControl1.AutoScroll = true;
            this.homeViewControl1.BackColor = Color.FromArgb(((Byte)(245)), ((Byte)(182)), ((Byte)(53)));
            this.homeViewControl1.Dock = DockStyle.Fill;
            this.homeViewControl1.HistoricalState = null;
            this.homeViewControl1.Location = new System.Drawing.Point(0, 0);
            this.homeViewControl1.Name = "homeViewControl1";
            this.homeViewControl1.Size = new System.Drawing.Size(240, 268);
            this.homeViewControl1.TabIndex = 2;
            this.homeViewControl1.NavigationEvent += new System.EventHandler(this.homeViewControl1_NavigationEvent);
            // 
            // guidelineSearchControl1
            // 
            this.guidelineSearchControl1.BackColor = System.Drawing.SystemColors.Window;
            this.guidelineSearchControl1.Dock = DockStyle.Fill;
            this.guidelineSearchControl1.HistoricalState = null;
            this.guidelineSearchControl1.Location = new System.Drawing.Point(0, 0);
            this.guidelineSearchControl1.Name = "guidelineSearchControl1";
            this.guidelineSearchControl1.Size = new System.Drawing.Size(240, 268);
            this.guidelineSearchControl1.TabIndex = 3;
            this.guidelineSearchControl1.NavigationEvent += new System.EventHandler(this.guidelineSearchControl1_NavigationEvent);
            // 
            // guidePageSearchControl1
            // 
            this.guidePageSearchControl1.BackColor = System.Drawing.Color.Orange;
            this.guidePageSearchControl1.Dock = DockStyle.Fill;
            this.guidePageSearchControl1.HistoricalState = null;
            this.guidePageSearchControl1.Location = new System.Drawing.Point(0, 0);
            this.guidePageSearchControl1.Name = "guidePageSearchControl1";
            this.guidePageSearchControl1.Size = new System.Drawing.Size(240, 268);
            this.guidePageSearchControl1.TabIndex = 4;
            this.guidePageSearchControl1.NavigationEvent += new System.EventHandler(this.guidePageSearchControl1_NavigationEvent);
            // 
            // referenceContentControl1
            // 
            this.referenceContentControl1.BackColor = System.Drawing.SystemColors.Window;
            this.referenceContentControl1.Dock = DockStyle.Fill;
            this.referenceContentControl1.HistoricalState = null;
            this.referenceContentControl1.Location = new System.Drawing.Point(0, 0);
            this.referenceContentControl1.Name = "referenceContentControl1";
            this.referenceContentControl1.Size = new System.Drawing.Size(240, 268);
            this.referenceContentControl1.TabIndex = 10;
            //
            // materialGuidelineControl1
            //
            this.materialGuidelineControl1.BackColor = System.Drawing.SystemColors.Window;
            this.materialGuidelineControl1.Dock = DockStyle.Fill;
            this.materialGuidelineControl1.ErgMaterial = null;
            this.materialGuidelineControl1.HistoricalState = null;
            this.materialGuidelineControl1.Location = new System.Drawing.Point(0, 0);
            this.materialGuidelineControl1.Name = "materialGuidelineControl1";
            this.materialGuidelineControl1.Size = new System.Drawing.Size(240, 268);
            this.materialGuidelineControl1.TabIndex = 12;
            this.materialGuidelineControl1.NavigationEvent += new System.EventHandler(this.materialGuidelineControl1_NavigationEvent);
            //
            // imageViewerControl1
            //
            this.imageViewerControl1.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right);
            this.imageViewerControl1.AutoScroll = true;
            this.imageViewerControl1.BackColor = System.Drawing.SystemColors.Window;
            this.imageViewerControl1.HistoricalState = null;
            this.imageViewerControl1.Location = new System.Drawing.Point(0, 0);
            this.imageViewerControl1.Name = "imageViewerControl1";
            this.imageViewerControl1.Size = new System.Drawing.Size(240, 268);
            this.imageViewerControl1.TabIndex = 13;
            this.imageViewerControl1.NavigationEvent += new System.EventHandler(this.imageViewerControl1_NavigationEvent);
            //
            // guidePageSelectionControl1
            //
            this.guidePageSelectionControl1.BackColor = System.Drawing.Color.Orange;
            this.guidePageSelectionControl1.Dock = DockStyle.Fill;
            this.guidePageSelectionControl1.HistoricalState = null;
            this.guidePageSelectionControl1.Location = new System.Drawing.Point(0, 0);
            this.guidePageSelectionControl1.Name = "guidePageSelectionControl1";
            this.guidePageSelectionControl1.Size = new System.Drawing.Size(240, 268);
            this.guidePageSelectionControl1.TabIndex = 14;
            this.guidePageSelectionControl1.NavigationEvent += new System.EventHandler(this.guidePageHazardControl1_NavigationEvent);
            // 
            // inputPanel1
            // 
            this.inputPanel1.EnabledChanged += new System.EventHandler(this.inputPanel1_EnabledChanged);
            // 
            // ErgControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.homeViewControl1);
            this.Controls.Add(this.materialGuidelineControl1);
            this.Controls.Add(this.referenceContentControl1);
            this.Controls.Add(this.guidePageSearchControl1);
            this.Controls.Add(this.guidelineSearchControl1);
            this.Controls.Add(this.guidePageSelectionControl1);
            this.Controls.Add(this.imageViewerControl1);
            this.Name = "ErgControl";
            this.Size = new System.Drawing.Size(240, 268);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// History of views already left. UpdateVisibleForm pushes the view being left,
        /// BackButtonSelected pops the latest one, and ShowHomeNavigationView clears them all.
        /// </summary>
        readonly Logic.History.Historian historian = new Historian();
        
        // -------------------------------------------------------------
        // ERGControl ()
        // -------------------------------------------------------------
        public ErgControl ()
        {
            // Shows the wait cursor while every view is built; the last line of the constructor
            // restores it.
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();

            // The toolbar is built after InitializeComponent because it is given this control, and
            // its navigation requests go through the same dispatch as the views.
            ergToolbarControl = new ErgToolbarControl(this);
            ergToolbarControl.ToolBarNavigationEvent += new EventHandler(ergToolbarControl_ToolBarNavigationEvent);

            // The control starts on the home view, where the back and home buttons stay hidden.
            this.NavigationButtonsVisible(false);
            currentControl = this.homeViewControl1;

            Cursor.Current = Cursors.Default;
        }

        private void UpdateVisibleForm(object sender, NavEventArgs e)
        {
            NavigationViewEnums nav = e.Link;

            // Toolbar requests name the toolbar as sender, so the view on screen is put in its
            // place; that view, not the toolbar, is what gets recorded in history.
            if (sender.GetType().Equals(typeof(ErgToolbarControl)))
            {
                sender = currentControl;
            }

            // Reference requests open a modal dialog over the current view and leave that view in
            // place, so they add no history entry.
            if (!nav.Equals (NavigationViewEnums.REFERENCE) &&
                !nav.Equals (NavigationViewEnums.REFERENCE_TOPICS))
            {
                // The cast requires every sender that reaches here to implement TimeTraveler. For
                // ERG_HOME the entry is added here and then cleared at once by
                // ShowHomeNavigationView.
                historian.AddSlice((TimeTraveler) sender);
            }

            switch (nav)
            {
                // Both search links share one control. The UNNA link sets SearchById to true and
                // the material link sets it to false.
                case NavigationViewEnums.GUIDE_LINE_SEARCH_UNNA:
                    guidelineSearchControl1.SearchById = true;
                    currentControl = guidelineSearchControl1;
                    break;
                case NavigationViewEnums.GUIDE_LINE_SEARCH_MATERIAL:
                    guidelineSearchControl1.SearchById = false;
                    currentControl = guidelineSearchControl1;
                    break;
                case NavigationViewEnums.GUIDE_PAGE:
                    guidePageSearchControl1.SetGuidePage = e.GuidePage;
                    currentControl = guidePageSearchControl1;
                    break;
                case NavigationViewEnums.GUIDE_PAGE_LIST:
                    guidePageSelectionControl1.PopulateGuideList();
                    currentControl = guidePageSelectionControl1;
                    break;
                case NavigationViewEnums.PLACARD:
                    imageViewerControl1.SetDisplayType(ErgImageEnums.PLACARD);
                    currentControl = imageViewerControl1;
                    break;
                case NavigationViewEnums.RAIL:
                    imageViewerControl1.SetDisplayType(ErgImageEnums.RAIL);
                    currentControl = imageViewerControl1;
                    break;
                case NavigationViewEnums.ROAD:
                    imageViewerControl1.SetDisplayType(ErgImageEnums.ROAD);
                    currentControl = imageViewerControl1;
                    break;
                // Shows the reference document of the view in front. The toolbar's reference
                // button is disabled until ShowDialog returns, and the early return leaves
                // currentControl and the buttons unchanged.
                case NavigationViewEnums.REFERENCE:
                    ergToolbarControl.ReferenceButtonEnabled = false;
                    // Ensures the dialog exists; this must run first, because the field starts
                    // null.
                    ActivateForm(referenceContentDialog);
                    referenceContentDialog.ReferenceControl.ShowFile(((ErgBaseControl)currentControl).ViewReferenceDocument);
                    referenceContentDialog.ShowDialog();
                    ergToolbarControl.ReferenceButtonEnabled = true;
                    return;
                // Opens the same dialog on the ERG topic list and disables the home view's
                // reference button while it is open.
                case NavigationViewEnums.REFERENCE_TOPICS:
                    homeViewControl1.ReferenceButtonEnabled = false;
                    ActivateForm(referenceContentDialog);
                    referenceContentDialog.ReferenceControl.ShowTypeTopics();
                    referenceContentDialog.ShowDialog();
                    homeViewControl1.ReferenceButtonEnabled = true;
                    return;
                case NavigationViewEnums.GUIDE_LINE:
                    materialGuidelineControl1.ErgMaterial = e.ErgMaterial;
                    currentControl = materialGuidelineControl1;
                    break;
                // Home returns early: ShowHomeNavigationView brings the home view forward, clears
                // history and hides the back and home buttons.
                case NavigationViewEnums.ERG_HOME:
                    currentControl = homeViewControl1;
                    this.ShowHomeNavigationView();
                    return;
                default:
                    // Any link not listed above throws. The toolbar back link is handled earlier,
                    // in ergToolbarControl_ToolBarNavigationEvent.
                    throw new Exception("Unknown control type!");
            }

            // Every view other than home shows the back and home buttons.
            this.NavigationButtonsVisible(true);
            currentControl.BringToFront();
        }

        #region Tool Members

        public string ToolTitle
        {
            get { return title; }
        }

        public UserControl ToolControl
        {
            get { return this; }
        }

        public void InitializeToolbarMenu()
        {
            ergToolbarControl.InitializeMenu();
        }

        #endregion

        #region GenericTool Members

        /// <summary>
        /// The argument is not used; the constructor has already set the control up.
        /// </summary>
        public void Initialize(string arg)
        {
        }

        public MenuItem[] ToolMenuItems
        {
            get { return ergToolbarControl.ToolMenuItems; }
        }

        public ToolBar ToolToolBar
        {
            get { return (ergToolbarControl.ToolBar); }
        }

        #endregion

        /// <summary>
        /// Clearing history here means Back never goes further than the home view.
        /// </summary>
        public void ShowHomeNavigationView()
        {
            homeViewControl1.BringToFront();
            historian.Purge();
            NavigationButtonsVisible(false);
        }

        public void NavigationButtonsVisible(bool visible)
        {
            ergToolbarControl.BackButtonVisible = visible;
            ergToolbarControl.HomeButtonVisible = visible;
        }

        private void ActivateForm(Form frm)
        {
            // Parents the dialog to the form that hosts this control and fixes its topic type to
            // ERG; later calls reuse it.
            if (referenceContentDialog == null)
            {
                referenceContentDialog = new ReferenceContentDialog((Form)this.TopLevelControl);
                referenceContentDialog.ReferenceControl.ReferenceTopicType = ReferenceEnums.ERG;
            }
        }

        /// <summary>
        /// Pops the latest view and makes it current. For the home view the home path runs, so
        /// history is cleared and the buttons are hidden. Example: home, then search, then material
        /// display pushes home and search; Back shows search, and a second Back reaches home and
        /// clears history.
        /// </summary>
        public void BackButtonSelected()
        {
            TimeTraveler timeTraveler = historian.GetTimeTravelerAndPop();
            // Null when the history is empty, as on the home view; nothing changes then.
            if (timeTraveler == null)
                return;
            currentControl = ((ErgBaseControl)timeTraveler);
            if (timeTraveler.GetType() == homeViewControl1.GetType())
            {
                this.ShowHomeNavigationView();
                return;
            }
            ((ErgBaseControl)timeTraveler).BringToFront();
        }

        private void guidelineSearchControl1_NavigationEvent(object sender, EventArgs e)
        {
            UpdateVisibleForm(sender, ((NavEventArgs)e));
        }

        private void imageViewerControl1_NavigationEvent(object sender, EventArgs e)
        {
            UpdateVisibleForm(sender, ((NavEventArgs)e));
        }

        private void materialGuidelineControl1_NavigationEvent(object sender, EventArgs e)
        {
            UpdateVisibleForm(sender, ((NavEventArgs)e));
        }

        private void referenceContentControl1_NavigationEvent(object sender, EventArgs e)
        {
            UpdateVisibleForm(sender, ((NavEventArgs)e));
        }

        private void guidePageSearchControl1_NavigationEvent(object sender, EventArgs e)
        {
            UpdateVisibleForm(sender, ((NavEventArgs)e));
        }

        private void guidePageHazardControl1_NavigationEvent(object sender, EventArgs e)
        {
            UpdateVisibleForm(sender, ((NavEventArgs)e));
        }

        private void homeViewControl1_NavigationEvent(object sender, EventArgs e)
        {
            UpdateVisibleForm(sender, ((NavEventArgs)e));
        }

        /// <summary>
        /// Back is handled on its own because it pops history instead of pushing; every other
        /// toolbar link goes through UpdateVisibleForm.
        /// </summary>
        private void ergToolbarControl_ToolBarNavigationEvent(object sender, EventArgs e)
        {
            if (((NavEventArgs)e).Link.Equals(NavigationViewEnums.TOOLBAR_BACK_BUTTON))
            {
                BackButtonSelected();
            }
            else
            {
                UpdateVisibleForm(sender, ((NavEventArgs)e));
            }
        }

        /// <summary>
        /// Only the view in front is told of the input panel's new state.
        /// </summary>
        private void inputPanel1_EnabledChanged(object sender, EventArgs e)
        {
            ((ErgBaseControl)currentControl).InputPanelEnabledChanged = inputPanel1.Enabled;
        }
    }
}
