/*
 * Builds the response-guide toolbar with Home, Back and Reference icon buttons and an Options menu
 * holding About and Disclaimer, and turns button clicks into navigation events. The constructor
 * creates the controls and then binds icons to buttons by image-list index. The owner reads
 * ToolBar to place the bar, and reads ToolMenuItems for the menu after calling InitializeMenu. A
 * button click is mapped to a NavigationViewEnums value and raised through ToolBarNavigationEvent,
 * with the input panel closed first. Menu clicks open modal dialogs owned by the top-level form of
 * the parent control passed in at construction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Runtime.CompilerServices;

using LORVIRA.Wiser.Common.Util;
using LORVIRA.Wiser.ERG.GUI.Dialog;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.GUI.Util;
using LORVIRA.Wiser.GUI.Dialogs;

namespace LORVIRA.Wiser.GUI.ERG.Controls
{
	/// <summary>
	/// Summary description for ErgToolbarControl.
	/// </summary>
	public class ErgToolbarControl : System.Windows.Forms.Control
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBar toolBarErg;

		// with touch bar you need image for the button not the word
		private System.Windows.Forms.ToolBarButton tbarBtnBack;
		private System.Windows.Forms.ToolBarButton tbarBtnErgHome;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton tbarBtnInfo;
		/// <summary>
		/// Soft input panel; it is disabled just before any navigation event is raised.
		/// </summary>
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

		// related to menus
		private MenuItem [] menus;
		private MenuItem menuOptions;
		private MenuItem mitemOptionsAbout;
		private MenuItem mitemOptionsDisclaimer;
		/// <summary>
		/// Control whose top-level form owns the About and Disclaimer dialogs; it is set once, in
		/// the constructor.
		/// </summary>
		private Control parent;

		/// <summary>
		/// Backing delegate for ToolBarNavigationEvent; it is null while nobody is subscribed.
		/// </summary>
		private EventHandler ToolBarNavigationEventHandler;

		public ErgToolbarControl(Control parent) 
		{
			// Required designer support
			InitializeComponent();

			// Must follow InitializeComponent, because it assigns images to the buttons and image
			// list created there.
			InitializeIcons();

			this.parent = parent;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are released only on an explicit Dispose call, not during
			// finalization.
			if( disposing )
			{
				if( components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support.
		/// Do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.toolBarErg = new System.Windows.Forms.ToolBar();
			this.tbarBtnErgHome = new System.Windows.Forms.ToolBarButton();
			this.tbarBtnBack = new System.Windows.Forms.ToolBarButton();
			this.tbarBtnInfo = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.SuspendLayout();
			// 
			// toolBarErg
			// 
			this.toolBarErg.Buttons.Add(this.tbarBtnErgHome);
			this.toolBarErg.Buttons.Add(this.tbarBtnBack);
			this.toolBarErg.Buttons.Add(this.tbarBtnInfo);
			this.toolBarErg.Name = "toolBarErg";
			this.toolBarErg.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarErg_ButtonClick);
			// 
			// tbarBtnErgHome
			// 
			this.tbarBtnErgHome.ToolTipText = "ERG Home";
			// 
			// tbarBtnBack
			// 
			this.tbarBtnBack.ToolTipText = "Back";
			// 
			// tbarBtnInfo
			// 
			this.tbarBtnInfo.ToolTipText = "Reference";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Write-only; setting it to false greys out the Reference button, so no REFERENCE
		/// navigation can be raised from it.
		/// </summary>
		public bool ReferenceButtonEnabled
		{
			set
			{
				this.tbarBtnInfo.Enabled = value;
			}
		}

		/// <summary>
		/// Builds the Options menu only on the first call, so repeated calls neither duplicate
		/// items nor attach click handlers twice; ToolMenuItems stays null until this has run.
		/// </summary>
		public void InitializeMenu()
		{
			if (this.menuOptions == null)
			{
				this.menuOptions = new MenuItem();
				this.menuOptions.Text = "Options";
				this.mitemOptionsAbout = new MenuItem();
				this.mitemOptionsAbout.Text = "About";
				this.mitemOptionsDisclaimer = new MenuItem();
				this.mitemOptionsDisclaimer.Text = "Disclaimer";
				this.menuOptions.MenuItems.Add(this.mitemOptionsAbout);
				this.menuOptions.MenuItems.Add(this.mitemOptionsDisclaimer);

				this.menus = new MenuItem[1];
				this.menus[0] = this.menuOptions;

				AddMenuEventListeners();
			}
		}

		private void InitializeIcons()
		{
			// associate the bar with the imagelist, just like menus
			this.toolBarErg.ImageList = this.imageList1;

			// set the image list size based on the underlying platform
			IconUtil.SetImageListSizeForIcons(this.imageList1);

			// now the order in which you add the images is the index
			// you need to put in the buttons

			// add new entries right before the close paren.  increment the initial
			// value of rowIdx so that it keeps incrementing by 1.
			int rowIdx = 0;

			// Each image's position in imageList1 is its ImageIndex, so Home gets 0, Back 1 and
			// Reference 2; adding or reordering images means keeping rowIdx in step.
			this.imageList1.Images.Add(IconUtil.createIcon("LORVIRA.Wiser.ERG.GUI.Icons.nav_erg.ico"));
			this.tbarBtnErgHome.ImageIndex = rowIdx++;

			this.imageList1.Images.Add(IconUtil.createIcon("LORVIRA.Wiser.GUI.Graphics.nav_back.ico"));
			this.tbarBtnBack.ImageIndex = rowIdx++;

			this.imageList1.Images.Add(IconUtil.createIcon("LORVIRA.Wiser.ERG.GUI.Icons.nav_info.ico"));
			this.tbarBtnInfo.ImageIndex = rowIdx++;
		}

		public ToolBar ToolBar
		{
			get
			{
				return this.toolBarErg;
			}
		}

		public MenuItem [] ToolMenuItems
		{
			get
			{
				return this.menus;
			}
		}

		public Boolean HomeButtonVisible
		{
			get
			{
				return this.tbarBtnErgHome.Visible;
			}
			set
			{
				this.tbarBtnErgHome.Visible = value;
			}
		}

		public Boolean BackButtonVisible
		{
			get
			{
				return this.tbarBtnBack.Visible;
			}
			set
			{
				this.tbarBtnBack.Visible = value;
			}
		}

		public event EventHandler ToolBarNavigationEvent
		{
			// Synchronized accessors lock on this control instance, so concurrent subscribe and
			// unsubscribe calls cannot interleave on the delegate.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.ToolBarNavigationEventHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.ToolBarNavigationEventHandler -= value;
			}
		}

		protected virtual void OnToolBarNavigationEvent(NavEventArgs e)
		{
			// With no subscriber the click is ignored and the input panel is left as it is.
			if (ToolBarNavigationEventHandler != null)
			{
				// disable the input panel
				this.inputPanel1.Enabled = false;

				ToolBarNavigationEventHandler(this, e);
			}
		}

		/// <summary>
		/// Handler for button click events on the toolbar
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolBarErg_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are matched by reference; a click on any other button raises nothing.
			if (e.Button == this.tbarBtnBack)
			{
				OnToolBarNavigationEvent(new NavEventArgs(NavigationViewEnums.TOOLBAR_BACK_BUTTON));
			}
			else if (e.Button == this.tbarBtnErgHome)
			{
				OnToolBarNavigationEvent(new NavEventArgs(NavigationViewEnums.ERG_HOME));
			}
			else if (e.Button == this.tbarBtnInfo)
			{
				OnToolBarNavigationEvent(new NavEventArgs(NavigationViewEnums.REFERENCE));
			}
		}

		private void mitemOptionsAbout_Click(object sender, EventArgs e)
		{
			// The cast requires the parent's top-level control to be a Form; otherwise an
			// InvalidCastException is thrown before the dialog opens.
			WiserDialog.DisplayDisposableModalDialog(new AboutDlg((Form)this.parent.TopLevelControl));
		}

		private void mitemOptionsDisclaimer_Click(object sender, EventArgs e)
		{
			WiserDialog.DisplayDisposableModalDialog(new DisclaimerDlg((Form)this.parent.TopLevelControl));
		}

		private void AddMenuEventListeners()
		{
			this.mitemOptionsAbout.Click += new EventHandler(mitemOptionsAbout_Click);
			this.mitemOptionsDisclaimer.Click += new EventHandler(mitemOptionsDisclaimer_Click);
		}
	}
}
