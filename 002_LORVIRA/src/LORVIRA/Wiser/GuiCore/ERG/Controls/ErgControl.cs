/* ErgControl - Control which houses and manages the ERG views
 */
using System;
using System.Windows.Forms;
using System.Threading;
using log4net;
using LORVIRA.Wiser.DataAccess.Data;
using MenuItem = System.Windows.Forms.MenuItem;

namespace LORVIRA.Wiser.GuiCore.ERG.Controls
{
    public partial class ErgControl : BaseToolControl
    {
        #region Private variables
        /// <summary>
        /// Returned unchanged by the ToolTitle override as the tool's title.
        /// </summary>
        private const string toolTitle = "ERG2008";

        /// <summary>
        /// IsErgApp stores one of these two prefixes in dialogPrefix, which is passed to
        /// HelpDialog. OpenReferenceDialog passes the WISER prefix itself when it builds the
        /// reference dialog.
        /// </summary>
        private const string ergTitlePrefix = "ERG";
        private const string wiserTitlePrefix = "WISER";

        /// <summary>
        /// A stack of the views the user navigated away from. Navigation_Handler pushes the sending
        /// view, HandlePreviousView pops it, and UpdateHomeScreen empties it.
        /// </summary>
        private NavigationHistory historian = new NavigationHistory();

        /// <summary>
        /// Two soft-key slots. CheckMenu replaces slot 0 with the current view's LeftMenu on every
        /// view change. Slot 1 stays miRightMenu, whose items are rebuilt each time.
        /// </summary>
        private MenuItem[] softKeyMenus = new MenuItem[2];
        private MenuItem miRightMenu = new MenuItem();
        private MenuItem miOptionalSep = new MenuItem();
        private MenuItem miHome = new MenuItem();
        private MenuItem miReference = new MenuItem();
        private MenuItem miSep = new MenuItem();
        private MenuItem miHelpMenu = new MenuItem();
        private MenuItem miHelpSep = new MenuItem();
        private MenuItem miExit = new MenuItem();

        /// <summary>
        /// Starts false, so a new control is in WISER mode until IsErgApp is set to true.
        /// </summary>
        private bool isErgApp;
        private string dialogPrefix; 

        /// <summary>
        /// The view that is in front. Each switch disables the outgoing view before
        /// UpdateCurrentView enables the incoming one.
        /// </summary>
        private Control currentControl;
        /// <summary>
        /// Created on first use by OpenReferenceDialog and kept for later opens. Dispose releases
        /// it.
        /// </summary>
        private ReferenceContentDialog referenceContentDialog;
        #endregion

        #region Construction and tear down

        /// <summary>
        /// default constructor.
        /// </summary>
        public ErgControl()
        {
            // The wait cursor stays up while the child views and menus are built, and is reset to
            // the default at the end of the constructor.
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();

            // Runs the setter with the field's current value, false here, so that miHome.Text and
            // dialogPrefix get their starting values.
            IsErgApp = isErgApp;

            //create the two softkey menus
            softKeyMenus[0] = new MenuItem();
            // Slot 0 holds an empty placeholder until the first CheckMenu call puts in the current
            // view's LeftMenu.
            softKeyMenus[1] = miRightMenu;

            //set labels, add listeners for the various menus
            miRightMenu.Text = "Menu";

            miHome.Click += new EventHandler(miHome_Click);

            miReference.Text = "Reference";
            miReference.Click += new EventHandler(miReference_Click);

            // A MenuItem whose text is "-" is drawn as a separator line. The same applies to miSep
            // and miHelpSep.
            miOptionalSep.Text = "-";

            miSep.Text = "-";

            miHelpSep.Text = "-";

            miExit.Text = "Exit ERG";
            miExit.Click += new EventHandler(miExit_Click);

            miHelpMenu.Text = "Help";
            MenuItem miHelp = new MenuItem();
            miHelp.Text = "Help";
            miHelp.Click += new EventHandler(miHelp_Click);
            miHelpMenu.MenuItems.Add(miHelp);

            MenuItem miDisclaimer = new MenuItem();
            miDisclaimer.Text = "Disclaimer";
            miDisclaimer.Click += new EventHandler(miDisclaimer_Click);
            miHelpMenu.MenuItems.Add(miDisclaimer);

            MenuItem miAbout = new MenuItem();
            miAbout.Text = "About";
            miAbout.Click += new EventHandler(miAbout_Click);
            miHelpMenu.MenuItems.Add(miAbout);

            // currentControl is set only when this check is false. When it stays null,
            // ToolMenuItems falls back to the base menus, and ControlLoaded and HandleBack skip
            // the view.
            if (!AppState.IsSQLServerRunning())
            {
                currentControl = homeViewControl1;
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Gets the current control for the control being displayed.
        /// </summary>
        public Control CurrentControl
        {
            get { return currentControl; }
        }

        /// <summary>
        /// Gets or sets whether the app is an ERG app or not.
        /// </summary>
        public bool IsErgApp
        {
            get
            {
                return isErgApp;
            }
            set
            {
                isErgApp = value;

                // For example, true gives the "Home" label and the "ERG" prefix, and false gives
                // "ERG Home" and "WISER".
                if (isErgApp)
                {
                    miHome.Text = "Home";
                    dialogPrefix = ergTitlePrefix;
                }
                else
                {
                    miHome.Text = "ERG Home";
                    dialogPrefix = wiserTitlePrefix;
                }
            }

        }

        /// <summary>
        /// Generic navigation handler.
        /// </summary>
        /// <param name="sender">the view that raised the navigation</param>
        /// <param name="navArgs">the universal navigation event args</param>
        private void Navigation_Handler(object sender, NavigationEventArgs navArgs)
        {
            // The link from the event args selects the target view and how it is set up.
            NavigationViewEnums targetView = navArgs.Link;

            //intercept navigations that should open as dialogs
            if (targetView.Equals(NavigationViewEnums.REFERENCE_TOPICS))
            {
                // Reference topics open as a modal dialog that starts at the first topic. History
                // and the current view are left unchanged.
                OpenReferenceDialog(null);
                return;
            }

            // The sender is pushed before the switch so that Back returns to it. Every sender must
            // implement IHistoricalStateHolder, or this cast throws.
            historian.Add((IHistoricalStateHolder)sender);
            this.currentControl.Enabled = false;

            // Each case prepares the target view and then makes it current. The three search links
            // share one search control with different sort orders, and the three image links share
            // one image viewer with different display types.
            switch (targetView)
            {
                case NavigationViewEnums.GUIDE_LINE_SEARCH_UNNA:
                    guidelineSearchControl1.SearchType = MaterialSortOrder.UN_NUMBER;
                    currentControl = guidelineSearchControl1;
                    break;
                case NavigationViewEnums.GUIDE_LINE_SEARCH_MATERIAL:
                    guidelineSearchControl1.SearchType = MaterialSortOrder.NAME;
                    currentControl = guidelineSearchControl1;
                    break;
                case NavigationViewEnums.GUIDE_LINE_SEARCH_GUIDE:
                    guidelineSearchControl1.SearchType = MaterialSortOrder.GUIDE_NUMBER;
                    currentControl = guidelineSearchControl1;
                    break;
                case NavigationViewEnums.GUIDE_PAGE:
                    guidePageSearchControl1.SetGuidePage(navArgs.GuidePage);
                    currentControl = guidePageSearchControl1;
                    break;
                case NavigationViewEnums.GUIDE_PAGE_LIST:
                    guidePageSelectionControl1.PopulateGuideList();
                    currentControl = guidePageSelectionControl1;
                    break;
                case NavigationViewEnums.PLACARD:
                    imageViewerControl1.SetDisplayType(LORVIRA.Wiser.Logic.ErgImageEnums.PLACARD);
                    currentControl = imageViewerControl1;
                    break;
                case NavigationViewEnums.RAIL:
                    imageViewerControl1.SetDisplayType(LORVIRA.Wiser.Logic.ErgImageEnums.RAIL);
                    currentControl = imageViewerControl1;
                    break;
                case NavigationViewEnums.ROAD:
                    imageViewerControl1.SetDisplayType(LORVIRA.Wiser.Logic.ErgImageEnums.ROAD);
                    currentControl = imageViewerControl1;
                    break;
                case NavigationViewEnums.GUIDE_LINE:
                    materialGuidelineControl1.SetErgMaterial(navArgs.ErgMaterial);
                    currentControl = materialGuidelineControl1;
                    break;
                default:
                    // Any link not listed above throws.
                    throw new Exception("Unknown control type!");
            }

            UpdateCurrentView();
        }

        #endregion

        #region IControl overrides

        /// <summary>
        /// Gets the title for the tool.
        /// </summary>
        public override string ToolTitle
        {
            get { return toolTitle; }
        }

        /// <summary>
        /// Handles the back event.
        /// </summary>
        /// <returns>Whether the back event was handled or not</returns>
        public override bool HandleBack()
        {
            // The current view first gets a chance to handle Back internally. If it declines, the
            // previous view is restored from history. When history is empty, false tells the host
            // that Back was not handled here. The current view must derive from ErgBaseControl.
            if (currentControl != null && ((ErgBaseControl)(object)currentControl).HandleBack())
            {
                return true;
            }
            else if (historian.Count > 0)
            {
                HandlePreviousView();
                return true;
            }

            return false;
        }


        /// <summary>
        /// Gets the menu items containing the soft keys for the tool.
        /// </summary>
        public override MenuItem[] ToolMenuItems
        {
            get
            {
                // The soft keys are offered only once a view is current.
                return (this.currentControl != null) ? this.softKeyMenus : base.ToolMenuItems;
            }
        }

        public override void ControlLoaded()
        {
            base.ControlLoaded();

            // Rebuilds the menus and reloads the current view each time this tool is loaded.
            if (this.currentControl != null)
            {
                this.UpdateCurrentView();
            }
        }

        #endregion
        
        #region Private functionality

        private void UpdateHomeScreen()
        {
            // Clearing the history makes home the root, so Back from home goes no further than
            // home's own HandleBack.
            historian.Clear();
            this.UpdateCurrentView();
        }

        ///the logic behind the previous menu item, generic enough to have a back button too.
        private void HandlePreviousView()
        {
            // Blocks the calling thread for 500 ms before the previous view is restored.
            Thread.Sleep(500);

            // Callers must make sure history is not empty first. HandleBack and
            // HomeView_NavigationEvent both check Count.
            IHistoricalStateHolder lastKnownView = historian.Pop();

            this.currentControl.Enabled = false;

            //update the current control
            currentControl = (ErgBaseControl)lastKnownView;

            // An exact type comparison decides whether the popped view is the home view. Only in
            // that case is the history also cleared.
            if (lastKnownView.GetType() == homeViewControl1.GetType())
            {
                UpdateHomeScreen();
            }
            else
            {
                UpdateCurrentView();
            }
        }

        //update the soft key menu
        private void CheckMenu()
        {
            // The items of the old left menu are cleared before the slot is replaced. The right
            // menu is rebuilt in this order: the view's own items, then a separator only when the
            // view returned a non-null array, then Home, Reference, a separator, the Help submenu
            // and its separator only in ERG mode, and finally Exit. For example, in WISER mode
            // with no view items the menu is Home, Reference, -, Exit.
            softKeyMenus[0].MenuItems.Clear();
            softKeyMenus[0] = ((ErgBaseControl)(object)currentControl).LeftMenu;
            miRightMenu.MenuItems.Clear();
            MenuItem[] rightMenus = ((ErgBaseControl)(object)currentControl).RightMenuItems;

            if (rightMenus != null)
            {
                foreach (MenuItem mi in rightMenus)
                {
                    miRightMenu.MenuItems.Add(mi);
                }

                miRightMenu.MenuItems.Add(miOptionalSep);
            }

            miRightMenu.MenuItems.Add(miHome);
            miRightMenu.MenuItems.Add(miReference);
            miRightMenu.MenuItems.Add(miSep);

            if (isErgApp)
            {
                miRightMenu.MenuItems.Add(miHelpMenu);
                miRightMenu.MenuItems.Add(miHelpSep);
            }

            miRightMenu.MenuItems.Add(miExit);
        }

        //displays the error or message dialog
        private void OpenPopupDialog(Form popupDialog)
        {
            // The current view stays disabled while the modal dialog is open. After the dialog
            // closes, UpdateCurrentView re-enables the view and rebuilds the menus.
            currentControl.Enabled = false;
            popupDialog.ShowDialog();
            UpdateCurrentView();
        }

        //the method for opening the reference dialog
        private void OpenReferenceDialog(string curSubj)
        {
            // The ERG or WISER title is fixed when the dialog is first created. Changing IsErgApp
            // later does not change a dialog that already exists.
            if (referenceContentDialog == null)
            {
                if (isErgApp)
                {
                    referenceContentDialog = new ReferenceContentDialog();
                }
                else
                {
                    //pass in a custom title that will present Wiser instead of ERG
                    referenceContentDialog = new ReferenceContentDialog(wiserTitlePrefix);
                }
            }

            // A non-null subject, taken from the current view's ViewReferenceDocument, opens that
            // subject. Null opens the first topic.
            if (curSubj != null)
            {
                referenceContentDialog.DisplayCurrentSubject(curSubj);
            }
            else
            {
                referenceContentDialog.DisplayFirstTopic();
            }

            OpenPopupDialog(referenceContentDialog);
        }

        private void UpdateCurrentView()
        {
            //CheckMenu must come before current control's process to allow
            //location section to appropriately update
            CheckMenu();

            // Re-enables the view. Navigation, Back, Home and popups disable it first.
            currentControl.Enabled = true;

            ((ErgBaseControl)(object)currentControl).ControlLoaded();
            // All the views share the same location and size, so the view that is brought to the
            // front is the one shown.
            currentControl.BringToFront();
        }

        #endregion

        #region UI Event listeners

        void miHome_Click(object sender, EventArgs e)
        {
            // Home clears the history instead of pushing the current view, so Back from home does
            // not return to where the user was.
            currentControl.Enabled = false;
            currentControl = homeViewControl1;
            this.UpdateHomeScreen();
        }

        void miReference_Click(object sender, EventArgs e)
        {
            // Opens the reference dialog at the subject given by the current view.
            OpenReferenceDialog(((ErgBaseControl)(object)currentControl).ViewReferenceDocument);
        }

        /// <summary>
        /// Sets the dialog result on the top-level window, which must be a Form. A form shown with
        /// ShowDialog closes when this is set.
        /// </summary>
        void miExit_Click(object sender, EventArgs e)
        {
            ((Form)this.TopLevelControl).DialogResult = DialogResult.OK;
        }

        void miHelp_Click(object sender, EventArgs e)
        {
            // Unlike the reference dialog, help, about and disclaimer dialogs are created for each
            // click and disposed once OpenPopupDialog returns.
            HelpDialog helpDialog = new HelpDialog(dialogPrefix);
            helpDialog.DisplayHtmlPage("Contents.htm");
            OpenPopupDialog(helpDialog);

            helpDialog.Dispose();
        }

        void miAbout_Click(object sender, EventArgs e)
        {
            AboutForm aboutDialog = new AboutForm();
            OpenPopupDialog(aboutDialog);
            aboutDialog.Dispose();
        }

        void miDisclaimer_Click(object sender, EventArgs e)
        {
            DisclaimerDialog disclaimerDialog = new DisclaimerDialog();
            OpenPopupDialog(disclaimerDialog);
            disclaimerDialog.Dispose();
        }

        /// <summary>
        /// Each view's navigation event goes through Navigation_Handler. The event args must be
        /// NavigationEventArgs, or the cast throws.
        /// </summary>
        private void GuidelineSearch_Handler(object sender, EventArgs e)
        {
            Navigation_Handler(sender, (NavigationEventArgs)e);
        }

        private void ImageViewer_Handler(object sender, EventArgs e)
        {
            Navigation_Handler(sender, (NavigationEventArgs)e);
        }


        private void MaterialGuideline_Handler(object sender, EventArgs e)
        {
            Navigation_Handler(sender, (NavigationEventArgs)e);
        }

        private void GuidePageSearch_Handler(object sender, EventArgs e)
        {
            Navigation_Handler(sender, (NavigationEventArgs)e);
        }

        private void GuidePageSelection_Handler(object sender, EventArgs e)
        {
            Navigation_Handler(sender, (NavigationEventArgs)e);
        }

        private void HomeView_Handler(object sender, EventArgs e)
        {
            Navigation_Handler(sender, (NavigationEventArgs)e);
        }

        private void HomeView_NavigationEvent(object sender, EventArgs e)
        {
            NavigationViewEnums navType = ((NavigationEventArgs)e).Link;
            // A toolbar back link goes to the previous view if there is history and is otherwise
            // ignored. It never reaches Navigation_Handler, which would throw for it.
            if (navType.Equals(NavigationViewEnums.TOOLBAR_BACK_BUTTON))
            {
                if (historian.Count > 0)
                {
                    this.HandlePreviousView();
                }
                return;
            }

            Navigation_Handler(sender, (NavigationEventArgs)e);
        }
        #endregion
    }
}
