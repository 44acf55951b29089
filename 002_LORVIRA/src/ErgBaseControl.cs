/*
 * Base user control for the ERG views. Derived views override the virtual members for the
 * reference document, historical state, menus and back handling, and they ask the parent to
 * navigate by raising one event delegate that parents join through AddNavigationHandler. The guide
 * page list and the SummaryFormatter are static: each is created on first access and then shared
 * by every instance. ControlLoaded must run once the control sits under a top-level control that
 * implements IMenuRefreshable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LORVIRA.Wiser.DataAccess.Data;
using MenuItem = System.Windows.Forms.MenuItem;

public class ErgBaseControl : LocalizedUserControl, IHistoricalStateHolder
{
    /// <summary> NavigationEvent is the event that each instance 
    ///           of an ErgBaseControl object uses to fire events to the 
    ///           parent control to request navigation to other ERG 
    ///           controls and information displays.
    /// </summary>
    private EventHandler NavigationEvent;

	private System.ComponentModel.IContainer components = null;

	private static List<ErgGuidePage> m_guidePageList;

	private static SummaryFormatter ergLogic;

	public ErgBaseControl()
	{
		InitializeComponent();
	}

    /// <summary>Help documentation for controls.</summary>
    public virtual string ViewReferenceDocument
    {
        get { return null; }
    }

	/// <summary>Shared logic instance, created on first use.</summary>
	public SummaryFormatter GetErgLogic()
	{
		// Creates the static instance on the first call; later calls from any instance return that
		// same object.
		if ( ergLogic == null ) ergLogic = new SummaryFormatter();  return ergLogic;
	}

	/// <summary>
	/// By default the setter discards the value and the getter returns null.
	/// </summary>
	public virtual object HistoricalState
	{
		set {}
		get { return null;}
	}

    /// <summary>
    /// Returns a new empty MenuItem on each read rather than a stored one.
    /// </summary>
    public virtual MenuItem LeftMenu
    {
        get { return new MenuItem(); }
    }

    public virtual MenuItem[] RightMenuItems
    {
        get { return null; }
    }

	/// <summary>All guide pages, loaded on first use.</summary>
	public static List<ErgGuidePage> GuideList
	{
		get
		{
		// The list is loaded only once, with the wait cursor shown while
		// ErgGuidePage.ErgGuidePages is read.
		if ( m_guidePageList == null )
		{
			Cursor.Current = Cursors.WaitCursor;
			m_guidePageList = ErgGuidePage.ErgGuidePages;
			Cursor.Current = Cursors.Default;
		}
		return m_guidePageList; 
		}
	}

    /// <summary>
    /// The cast throws InvalidCastException if the top-level control does not implement
    /// IMenuRefreshable. It throws NullReferenceException if there is no top-level control.
    /// </summary>
    public virtual void ControlLoaded()
    {
        ((IMenuRefreshable)TopLevelControl).RefreshMenu();
        base.ApplyCultureOnFirstLoad();
    }

    public virtual bool HandleBack()
    {
		return false;
    }

    public void AddNavigationHandler(EventHandler eventHandler)
    {
        NavigationEvent += eventHandler;
    }

    public void RemoveNavigationHandler(EventHandler eventHandler)
    {
        NavigationEvent -= eventHandler;
    }

    protected virtual void OnNavigationEvent(NavigationEventArgs navigationEvent)
    {
        // The event is raised only when at least one handler has been added; otherwise the request
        // is dropped.
        if (NavigationEvent != null)
        {
            NavigationEvent(this, navigationEvent);
        }
    }

	protected override void Dispose( bool disposing )
	{
		if( disposing && (components != null) )
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	#region Component Designer generated code
	private void InitializeComponent()
	{
		this.SuspendLayout();
		// 
		// ErgBaseControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.Name = "ErgBaseControl";
		this.Size = new System.Drawing.Size( 240, 268 );
		this.ResumeLayout( false );
	}
	#endregion
}
