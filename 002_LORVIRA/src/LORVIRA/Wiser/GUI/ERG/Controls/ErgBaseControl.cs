/*
 * Shared base for the emergency guidebook screens. A single ErgLogic and a single guide page list
 * are kept in static fields, created on first access and then shared by every instance. The
 * overridable hooks (ViewReferenceDocument, InputPanelEnabledChanged, HistoricalState) do nothing
 * by default. Subclasses raise NavigationEvent through OnNavigationEvent.
 */
using System;
using System.Collections.Generic;

using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.GUI.UI;
using LORVIRA.Wiser.Logic;
using LORVIRA.Wiser.Logic.Util;
using LORVIRA.Wiser.Logic.History;
using System.Windows.Forms;

namespace LORVIRA.Wiser.GUI.ERG.Controls
{
    public class ErgBaseControl : UserControl, TimeTraveler
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Static, so all screens share one list. It is loaded on the first read of GuidePageList
        /// and never reloaded.
        /// </summary>
        private static List<ErgGuidePage> m_guidePageList;
        private static ErgLogic ergLogic;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ErgBaseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "ErgBaseControl";
            this.Size = new System.Drawing.Size(240, 268);
            this.ResumeLayout(false);

        }

        #endregion

        public ErgBaseControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Override to define what reference document should be viewed
        /// when 'View Reference" button is clicked on the toolbar.
        /// </summary>
        public virtual string ViewReferenceDocument
        {
            get { return null; }
        }

        /// <summary>
        /// Created on the first read and reused afterwards by every instance.
        /// </summary>
        public ErgLogic ErgLogic
        {
            get
            {
                if (ErgBaseControl.ergLogic == null)
                    ErgBaseControl.ergLogic = new ErgLogic();
                return ErgBaseControl.ergLogic;
            }
        }

        /// <summary>
        /// Write-only. The base ignores the value, and subclasses override it to resize when the
        /// input panel changes.
        /// </summary>
        public virtual bool InputPanelEnabledChanged
        {
            set
            {
                // No resizing by default
            }
        }

        public static List<ErgGuidePage> GuidePageList
        {
            get
            {
                if (ErgBaseControl.m_guidePageList == null)
                {
                    // The wait cursor is shown only around the first load. Later reads return the
                    // cached list at once.
                    Cursor.Current = Cursors.WaitCursor;
                    ErgBaseControl.m_guidePageList = ErgGuidePage.ErgGuidePages;
                    Cursor.Current = Cursors.Default;
                }
                return ErgBaseControl.m_guidePageList;
            }
        }

        /// <summary>
        /// Event occurs whenever the user navigates to a new page using
        /// toolbar buttons.
        /// </summary>
        public event EventHandler NavigationEvent;
        /// <summary>
        /// Raised only when there are subscribers, with this control as the sender.
        /// </summary>
        protected virtual void OnNavigationEvent(NavEventArgs e)
        {
            if (NavigationEvent != null)
                NavigationEvent(this, e);
        }

        #region TimeTraveler Members

        /// <summary>
        /// Base for all time Traveler controls
        /// </summary>
        public virtual object HistoricalState
        {
            // The base records nothing, and a replayed value is discarded unless a subclass
            // overrides this property.
            get { return null; }
            set { }
        }
        #endregion
    }
}
