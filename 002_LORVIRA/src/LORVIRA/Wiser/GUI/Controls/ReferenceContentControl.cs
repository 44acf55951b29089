/*
 * Shows the reference topics and documents of one topic type in an embedded browser, with back and
 * forward history. Setting ReferenceTopicType loads the type's root topic, and ShowTypeTopics or
 * ShowFile then clear the history and draw the first page. A topic list is drawn as HTML links
 * that carry each topic's position in referenceTopicsList. A click comes back through
 * webBrowser_WebBrowserEvents, which looks the topic up by that position, so the list must still
 * match the page on screen. Each page drawn adds a history slice, except while a slice is being
 * replayed through HistoricalState, when mIgnoreHistory stops new slices.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using LORVIRA.Wiser.Logic;
using LORVIRA.Wiser.Logic.Formatters;
using LORVIRA.Wiser.Logic.History;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.GUI.Controls
{
    public class ReferenceContentControl : UserControl, TimeTraveler
    {
        /// <summary>
        /// Holds the current topic type, and every topic or document lookup in this control goes
        /// through it.
        /// </summary>
        private ReferenceTopicList referenceTopicLogic = new ReferenceTopicList();
        
        private const string CSS_TITLE_CLASS = "refTopicTitle";
        private const string CSS_REF_LINK_CLASS = "refTopicLink";

        /// <summary>
        /// A document link is raised under this name and carries the file name. If the expand
        /// argument is present at all, whatever its value, shrinking is turned off.
        /// </summary>
        private const string PAGE_LOOKUP_NAME = "dbLookup";
        private const string PAGE_LOOKUP_FILE_ARG = "file";
        private const string PAGE_LOOKUP_EXPAND_ARG = "expand";

        /// <summary>
        /// A topic link carries the topic's position in referenceTopicsList as its index argument.
        /// </summary>
        private const string TOPIC_LOOKUP_NAME = "topic";
        private const string TOPIC_INDEX_ARG = "index";

        private Historian mHistorian = new Historian();

        /// <summary>
        /// The root topic of the current type. ReferenceTopicType must set it before ShowTypeTopics
        /// or the contents button draws a list, because ShowTopicList reads its properties.
        /// </summary>
        private ReferenceTopic mRootTopic;
        /// <summary>
        /// The list that the last topic page was built from. Link indices point into it, so it is
        /// replaced only when a new topic list is drawn.
        /// </summary>
        private List<ReferenceTopic> referenceTopicsList;

        /// <summary>
        /// True only while a history slice is being replayed, so that ShowDocument and
        /// ShowTopicList redraw without adding a duplicate slice.
        /// </summary>
        private bool mIgnoreHistory;

        private System.ComponentModel.IContainer components;
        private OpenNETCF.Windows.Forms.WebBrowser2 webBrowser;
        private Label lblTopicType;
        private Button btnTopics;
        private Button mBackButton;
        private Button mForwardButton;

        public ReferenceContentControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only. In design mode it sets nothing and skips the data lookups.
        /// </summary>
        public ReferenceEnums ReferenceTopicType
        {
            set
            {
                if(!Util.DeviceInfo.IsDesignMode())
                { 
                    referenceTopicLogic.ReferenceTopicType = value;
                    mRootTopic = referenceTopicLogic.GetParentReferenceTopic();
                }
            }
        }

        /// <summary>
        /// The history is purged first, so the root list becomes the only slice and Back starts
        /// disabled.
        /// </summary>
        public void ShowTypeTopics()
        {
            Cursor.Current = Cursors.WaitCursor;
            mHistorian.Purge();
            lblTopicType.Text = referenceTopicLogic.Title;
            ShowTopicList(mRootTopic);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Purges the history and shows the named document in shrink mode, so it becomes the first
        /// slice.
        /// </summary>
        public void ShowFile(string refFileName)
        {
            Cursor.Current = Cursors.WaitCursor;
            mHistorian.Purge();
            webBrowser.EnableShrink = true;
            ShowDocument(referenceTopicLogic.GetReferenceDocumentByFileName(refFileName));
            Cursor.Current = Cursors.Default;
        }

        #region TimeTraveler Members

        /// <summary>
        /// The getter always returns null. The setter replays a stored slice: a ReferenceTopic goes
        /// through ShowTopic, and a ReferenceDocInfo restores its browser mode before its document
        /// is shown. Any other value is ignored.
        /// </summary>
        public object HistoricalState
        {
            get
            {                
                return null;
            }
            set
            {
                // Turn off redrawing until all the data from the snippet is loaded
                this.SuspendLayout();

                // Set before the redraw and cleared after it, so the replayed page is not recorded
                // again.
                mIgnoreHistory = true;
                if (value is ReferenceTopic)
                {
                    ShowTopic((ReferenceTopic)value);
                } 
                else if (value is ReferenceDocInfo)
                {
                    ReferenceDocInfo refDoc = (ReferenceDocInfo)value;
                    // The stored expand flag is the inverse of EnableShrink when the document was
                    // first shown.
                    webBrowser.EnableShrink = !refDoc.ExpandBrowser;
                    ShowDocument(refDoc.ReferenceDoc);
                }
                mIgnoreHistory = false;

                // Resume redrawing
                this.ResumeLayout();
            }
        }

        #endregion

        /// <summary>
        /// A topic that has a document opens the document. Otherwise the topic's list is drawn.
        /// </summary>
        private void ShowTopic(ReferenceTopic referenceTopic)
        {
            Cursor.Current = Cursors.WaitCursor;

            // If there is a refdoc on this topic then show the doc
            if (referenceTopic.ReferenceDocument != null)
                ShowDocument(referenceTopic.ReferenceDocument);
            else
                ShowTopicList(referenceTopic);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The history slice records the document together with the current shrink mode, so Back
        /// and Forward redraw it the same way.
        /// </summary>
        private void ShowDocument(ReferenceDocument referenceDocument)
        {
            btnTopics.Enabled = true;
            
            // Point the default image path at the application's image folder
            string displayContent = referenceDocument.Content.Replace("images/", "file://" + AppPaths.ResolveAppRelativePath("images\\"));

            // The document's Images are passed along with the rewritten content.
            webBrowser.SetDocumentSnippet(displayContent, null, referenceDocument.Images);

            // Add to history if requested
            if (!mIgnoreHistory)
                mHistorian.AddSlice(this, new ReferenceDocInfo(referenceDocument, !webBrowser.EnableShrink), String.Empty);

            btnTopics.Enabled = true;
            RefreshHistoryComponents();
        }

        /// <summary>
        /// Draws the children of a topic marked DisplayWithChildren, or else every topic of the
        /// type. It skips the type's parent topic and puts its title in the label instead. Topics
        /// with a document or children become links; all others become plain title divs.
        /// </summary>
        private void ShowTopicList(ReferenceTopic parentReferenceTopic)
        {
            btnTopics.Enabled = false;

            StringBuilder links = new StringBuilder();

            // Get the list of the current type of reference topics and handle each one
            if (parentReferenceTopic.DisplayWithChildren)
                referenceTopicsList = referenceTopicLogic.GetReferenceTopicChildren(parentReferenceTopic);
            else
                referenceTopicsList = referenceTopicLogic.AllReferenceTopics;

            // Fetched again for each list and compared by ReferenceTopicId, so the root entry is
            // found even if it is a different object.
            ReferenceTopic currentTopic = referenceTopicLogic.GetParentReferenceTopic();

            // Walk the list creating links and saving off the values for later retrieval
            for (int i = 0; i < referenceTopicsList.Count; i++)
            {
                ReferenceTopic referenceTopic = referenceTopicsList[i];
                // For example, with the list [root id 1, A id 2, B id 3], only A and B are
                // emitted, as indices 1 and 2.
                if (referenceTopic.ReferenceTopicId != currentTopic.ReferenceTopicId)
                {

                    // If this doc has a reference page link to it
                    if (referenceTopic.ReferenceDocument != null || referenceTopic.DisplayWithChildren)
                    {
                        // The index is i, the position in the whole list and not a count of links,
                        // so skipped entries leave gaps in the numbering.
                        links.Append(HtmlFormatter.CreateWiserLink(TOPIC_LOOKUP_NAME, TOPIC_INDEX_ARG, i.ToString(), CSS_REF_LINK_CLASS, referenceTopic.Title));
                    }
                    // Otherwise create a generic div listing the title
                    else
                        links.Append(HtmlFormatter.WrapDiv(referenceTopic.Title, CSS_TITLE_CLASS));
                }
                else
                {
                    lblTopicType.Text = referenceTopic.Title;
                }
            } // for
            // Topic lists are always shown in shrink mode.
            webBrowser.EnableShrink = true;
            webBrowser.SetDocumentSnippet(links.ToString(), null);

            // Add to history if requested
            if (!mIgnoreHistory)
                mHistorian.AddSlice(this, parentReferenceTopic, String.Empty);

            // Can't show the topics for the root level
            btnTopics.Enabled = !parentReferenceTopic.Equals(mRootTopic);

            // Runs after AddSlice, so the button state reflects the new position.
            RefreshHistoryComponents();
        }

        // Update the button states based on where we are in the history
        private void RefreshHistoryComponents()
        {
            // Position is the index of the current slice. With Count 3 and Position 2, Back is
            // enabled and Forward is disabled.
            mBackButton.Enabled = (mHistorian.Position > 0);
            mForwardButton.Enabled = (mHistorian.Position < mHistorian.Count - 1);
        }

        // Internal class used to keep track of reference documents in the history
        // Also records the state of the expand/shrink arg so that the browser mode
        // can be recorded as well
        private class ReferenceDocInfo
        {
            // Save the reference doc off
            private ReferenceDocument mReferenceDoc;

            /// <summary>
            /// True when the browser was not shrinking at the time the document was shown.
            /// </summary>
            private bool mExpandBrowser;

            public ReferenceDocInfo(ReferenceDocument referenceDoc, bool expandBrowser)
            {
                mReferenceDoc = referenceDoc;
                mExpandBrowser = expandBrowser;
            }

            public ReferenceDocument ReferenceDoc
            {
                get
                {
                    return mReferenceDoc;
                }
            }

            public bool ExpandBrowser
            {
                get
                {
                    return mExpandBrowser;
                }
            }
        }

        /// <summary>
        /// A document link loads its file, with shrink on unless the expand argument is present. A
        /// link whose name starts with the topic name parses its index into referenceTopicsList. A
        /// non-numeric index makes int.Parse throw, and an index past the list makes the lookup
        /// throw.
        /// </summary>
        private void webBrowser_WebBrowserEvents(object o, OpenNETCF.Windows.Forms.WebBrowserEventArgs e)
        {
            //  Turn off redrawing for this operation
            this.SuspendLayout();

            // Look for a Page Click
            if (e.Name.Equals(PAGE_LOOKUP_NAME))
            {
                string lookupValue = e.Arguments[PAGE_LOOKUP_FILE_ARG];

                // See if the expand arg is present in the link
                webBrowser.EnableShrink = !e.Arguments.ContainsKey(PAGE_LOOKUP_EXPAND_ARG);
                ShowDocument(referenceTopicLogic.GetReferenceDocumentByFileName(lookupValue));
            }
            else if (e.Name.StartsWith(TOPIC_LOOKUP_NAME))
            {

                int idx = int.Parse(e.Arguments[TOPIC_INDEX_ARG]);
                ReferenceTopic referenceTopic = referenceTopicsList[idx];
                webBrowser.EnableShrink = true;
                ShowTopic(referenceTopic);
            }

            // Turn back on redrawing
            this.ResumeLayout();
        }

        /// <summary>
        /// Draws the root list without purging, so it becomes a new slice that can be left with
        /// Back.
        /// </summary>
        private void btnTopics_Click(object sender, EventArgs e)
        {
            ShowTopicList(mRootTopic);
        }

        /// <summary>
        /// Only moves mHistorian; this handler draws nothing itself.
        /// </summary>
        private void mBackButton_Click(object sender, EventArgs e)
        {
            mHistorian.Previous();
        }

        private void mForwardButton_Click(object sender, EventArgs e)
        {
            mHistorian.Next();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The "wiser" protocol prefix routes in-page links to webBrowser_WebBrowserEvents instead
        /// of normal navigation.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTopicType = new System.Windows.Forms.Label();
            this.btnTopics = new System.Windows.Forms.Button();
            this.mBackButton = new System.Windows.Forms.Button();
            this.mForwardButton = new System.Windows.Forms.Button();
            this.webBrowser = new OpenNETCF.Windows.Forms.WebBrowser2();
            this.SuspendLayout();
            // 
            // lblTopicType
            // 
            this.lblTopicType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTopicType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblTopicType.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTopicType.Location = new System.Drawing.Point(0, 2);
            this.lblTopicType.Name = "lblTopicType";
            this.lblTopicType.Size = new System.Drawing.Size(263, 16);
            this.lblTopicType.Text = "Reference Pages";
            // 
            // btnTopics
            // 
            this.btnTopics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTopics.BackColor = System.Drawing.SystemColors.Window;
            this.btnTopics.Location = new System.Drawing.Point(160, 296);
            this.btnTopics.Name = "btnTopics";
            this.btnTopics.Size = new System.Drawing.Size(98, 21);
            this.btnTopics.TabIndex = 29;
            this.btnTopics.Text = "View Contents";
            this.btnTopics.Click += new System.EventHandler(this.btnTopics_Click);
            // 
            // mBackButton
            // 
            this.mBackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mBackButton.BackColor = System.Drawing.SystemColors.Window;
            this.mBackButton.Location = new System.Drawing.Point(3, 296);
            this.mBackButton.Name = "mBackButton";
            this.mBackButton.Size = new System.Drawing.Size(23, 21);
            this.mBackButton.TabIndex = 34;
            this.mBackButton.Text = "<";
            this.mBackButton.Click += new System.EventHandler(this.mBackButton_Click);
            // 
            // mForwardButton
            // 
            this.mForwardButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mForwardButton.BackColor = System.Drawing.SystemColors.Window;
            this.mForwardButton.Location = new System.Drawing.Point(32, 296);
            this.mForwardButton.Name = "mForwardButton";
            this.mForwardButton.Size = new System.Drawing.Size(23, 21);
            this.mForwardButton.TabIndex = 35;
            this.mForwardButton.Text = ">";
            this.mForwardButton.Click += new System.EventHandler(this.mForwardButton_Click);
            // 
            // webBrowser
            // 
            this.webBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.webBrowser.EnableClearType = false;
            this.webBrowser.EnableContextMenu = false;
            this.webBrowser.EnableScripting = true;
            this.webBrowser.EnableShrink = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ProtocolPrefix = "wiser";
            this.webBrowser.Size = new System.Drawing.Size(264, 270);
            this.webBrowser.TabIndex = 27;
            this.webBrowser.Text = "webBrowser";
            this.webBrowser.Url = null;
            this.webBrowser.WebBrowserEvents += new OpenNETCF.Windows.Forms.WebBrowserEventHandler(this.webBrowser_WebBrowserEvents);
            // 
            // ReferenceContentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.mForwardButton);
            this.Controls.Add(this.mBackButton);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.btnTopics);
            this.Controls.Add(this.lblTopicType);
            this.Name = "ReferenceContentControl";
            this.Size = new System.Drawing.Size(264, 320);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
