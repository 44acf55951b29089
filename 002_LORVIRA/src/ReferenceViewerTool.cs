/*
 * Shows reference content and topic listings for one topic category in an embedded HTML browser,
 * with Back and Forward navigation. Initialize reads its XML argument to pick the category and
 * then either a topic or a record. Listings are generated as HTML links whose targets are kept in
 * topicEventDict, and the browser's script callback, Hook, turns clicked links back into records
 * or topics. Every display adds a navigation history entry unless a history replay is in progress,
 * and RefreshNavigation then updates the Back and Forward items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Threading;
using LORVIRA.Wiser.GuiElements.Controls.Tools;

public class ReferenceViewerTool : BaseToolControl, IHistoricalStateHolder {
  /// <summary>
  /// CSS class names put on the generated listing HTML: the page title, section headings, topic
  /// links, and the outer and nested section wrappers.
  /// </summary>
  private const string CSS_LISTING_TITLE_CLASS = "refTopicListingTitle";
  private const string CSS_TITLE_CLASS = "refTopicTitle";
  private const string CSS_REF_LINK_CLASS = "refTopicLink";
  private const string CSS_TOPIC_SECTION = "refTopicSection";
  private const string CSS_SUB_TOPIC_SECTION = "refSubTopicSection";

  /// <summary>
  /// Page links named dbLookup carry the record to load in the file argument; when an expand
  /// argument is present the content is shown collapsed.
  /// </summary>
  private const string PAGE_LOOKUP_NAME = "dbLookup";
  private const string PAGE_LOOKUP_FILE_ARG = "file";
  private const string PAGE_LOOKUP_EXPAND_ARG = "expand";
  /// <summary>
  /// Listing links are named topic and carry the node's hash code in the hash argument, which Hook
  /// looks up in topicEventDict.
  /// </summary>
  private const string TOPIC_LOOKUP_NAME = "topic";

  private const string TOPIC_HASH_ARG = "hash";

  private const string TABLE_OF_CONTENTS_TITLE = "Table of Contents";
  private const string SUBTOPIC_LEVEL_INDENT = "&nbsp;";

  private class HistoryState {
    private ContentItem mReferenceDoc;
    private bool mExpandBrowser;

    public HistoryState(ContentItem referenceDoc, bool expandBrowser) {
      mReferenceDoc = referenceDoc;
      mExpandBrowser = expandBrowser;
    }

    public ContentItem ReferenceDoc {
      get { return mReferenceDoc; }
    }

    public bool ExpandBrowser {
      get { return mExpandBrowser; }
    }
  }

  private IContainer components;

  private HtmlBrowser webBrowser;

  protected override void Dispose(bool disposing) {
    if (disposing && (components != null)) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent() {
    webBrowser = new HtmlBrowser();

    this.SuspendLayout();

    //
    // webBrowser
    //
    this.webBrowser.BackColor = System.Drawing.SystemColors.Control;
    this.webBrowser.BorderStyle = System.Windows.Forms.BorderStyle.None;
    this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
    this.webBrowser.IsWebBrowserContextMenuEnabled = false;
    this.webBrowser.IsScriptEnabled = false;
    this.webBrowser.AllowObjectTagScripting = true;
    this.webBrowser.ObjectTagScriptingAttribute = "wiser";
    this.webBrowser.ExpandContent = true;
    this.webBrowser.ForeColor = System.Drawing.SystemColors.ControlText;
    this.webBrowser.Location = new System.Drawing.Point(0, 0);
    this.webBrowser.Name = "webBrowser";
    this.webBrowser.Size = new System.Drawing.Size(240, 266);
    this.webBrowser.TabIndex = 0;
    this.webBrowser.Text = "webBrowser21";
    this.webBrowser.BaseUrl = null;

    // Setup script hook
    webBrowser.RegisterScriptCallback(new ActionEventHandler(Hook));

    //
    // ReferenceViewerTool
    //
    this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.BackColor = System.Drawing.SystemColors.Window;
    this.Controls.Add(this.webBrowser);
    this.Name = "ReferenceViewerTool";
    this.Size = new System.Drawing.Size(240, 266);
    this.ResumeLayout(false);

  }

  /// <summary>
  /// Maps the hash code of each linked node in the current listing to that node; it is emptied at
  /// the start of every listing, so only links from the page on screen resolve.
  /// </summary>
  private Dictionary<int, DocumentNode> topicEventDict = new Dictionary<int, DocumentNode>();

  private TopicCategory topicType;

  public TopicCategory TopicType {
    get { return topicType; }
    set { topicType = value; }
  }

  private NavigationHistory historian = new NavigationHistory();
  /// <summary>
  /// Set while a history entry is being replayed so the display methods don't add a new entry for
  /// it.
  /// </summary>
  private bool ignoreHistory;

  /// <summary>
  /// Builds the menu as Done plus a Navigate submenu with Table of Contents, Back and Forward; Back
  /// and Forward start disabled until RefreshNavigation sets them.
  /// </summary>
  public ReferenceViewerTool() {
    InitializeComponent();

    // Setup the contorl menu 
    toolMenuItems = new MenuItem[2];

    MenuItem doneItem = new MenuItem();
    doneItem.Text = "Done";
    doneItem.Click += new EventHandler(DoneItem_Click);
    toolMenuItems[0] = doneItem;

    MenuItem navigateItem = new MenuItem();
    navigateItem.Text = "Navigate";

    toc = new MenuItem();
    toc.Text = TABLE_OF_CONTENTS_TITLE;
    toc.Click += new EventHandler(TOC_Click);
    navigateItem.MenuItems.Add(toc);

    miBack = new MenuItem();
    miBack.Text = "Back";
    miBack.Click += new EventHandler(Back_Click);
    miBack.Enabled = false;
    navigateItem.MenuItems.Add(miBack);

    forward = new MenuItem();
    forward.Text = "Forward";
    forward.Click += new EventHandler(Forward_Click);
    forward.Enabled = false;
    navigateItem.MenuItems.Add(forward);

    toolMenuItems[1] = navigateItem;
  }

  public override string ToolTitle {
    get {
      if (TopicType == null) {
        return null;
      }

      return TopicType.GetTitle();
    }

  }

  private MenuItem[] toolMenuItems;
  public override MenuItem[] ToolMenuItems {
    get { return toolMenuItems; }
  }

  private MenuItem toc;
  private MenuItem miBack;
  private MenuItem forward;

  /// <summary>
  /// Calls the base first so localization is applied, then reads the argument as ReferenceArgs XML
  /// with DTDs prohibited and no resolver. A topic title takes priority over a file name; with
  /// neither, only the topic type is set and nothing is shown. Any failure in parsing, lookup or
  /// display surfaces as an ArgumentException wrapping the cause.
  /// </summary>
  public override void Initialize(string arg) {
    base.Initialize(arg);

    // Parses the args
    try {

      StringReader reader = new StringReader(arg);

      XmlSerializer s = new XmlSerializer(typeof(ReferenceArgs));

      XmlReaderSettings settings = new XmlReaderSettings();
      settings.DtdProcessing = DtdProcessing.Prohibit;
      settings.XmlResolver = null;

      ReferenceArgs refArgs = (ReferenceArgs)s.Deserialize(XmlReader.Create(reader, settings));
      TopicType = DataGateway.Instance.GetTopicByName(refArgs.TopicType);

      // Sends the user to the topic
      if (refArgs.TopicTitle != null) {
        ShowTopic(DataGateway.Instance.GetEntry(TopicType, refArgs.TopicTitle));
      }

      // Since the topic title wasn't given.  We anticipate that we need to open a FileName directly
      else if (refArgs.FileName != null) {
        ShowReferenceByName(refArgs.FileName);
      }
    } catch (Exception e) {
      throw new ArgumentException("The argument(s) given to the reference browser tool are invalid.  A valid topic type must be supplied.", e);
    }
  }

  /// <summary>
  /// Returns true after stepping back while an earlier entry exists; at the first entry it clears
  /// the history, waits half a second and returns false so the caller handles the back action.
  /// </summary>
  public override bool HandleBack() {
    if (historian.Position > 0) {
      historian.Back();
      return true;
    }

    historian.Clear();

    Thread.Sleep(500);

    return false;
  }

  #region IHistoricalStateHolder Members

  /// <summary>
  /// The getter always returns null. The setter replays a stored entry: null shows the table of
  /// contents, a DocumentNode is shown as a topic, and a HistoryState reloads its record. Nothing
  /// happens while TopicType is unset.
  /// </summary>
  public object HistoricalState {
    get { return null; }
    set {
      if (TopicType != null) {
        SuspendLayout();
        ignoreHistory = true;

        if (value == null) {
          ShowTopic(null);
        }
        else if (value is DocumentNode) {
          ShowTopic((DocumentNode)value);
        }
        else if (value is HistoryState) {
          HistoryState tDisplay = (HistoryState)value;
          // ExpandBrowser was stored as the inverse of IsContentHidden, so it already holds the
          // expanded state and is applied directly to restore the same view.
          webBrowser.ExpandContent = tDisplay.ExpandBrowser;
          DisplayReference(tDisplay.ReferenceDoc);
        }

        ignoreHistory = false;
        ResumeLayout();
      }
    }
  }

  #endregion

  /// <summary>
  /// A node with a content item shows that item; a null node or one with no item shows a listing of
  /// its children, and null lists the root topics.
  /// </summary>
  public void ShowTopic(DocumentNode topic) {
    Cursor.Current = Cursors.WaitCursor;
    if (topic != null && topic.Doc != null) {
      DisplayReference(topic.Doc);
    }
    else {
      DisplayTopicListing(topic);
    }
    Cursor.Current = Cursors.Default;
  }

  private void DisplayReference(ContentItem referenceDoc) {
    // Rewrites each relative images/ path into a file URL under the application's images folder,
    // so images/a.png becomes the file URL prefix, then the resolved folder path, then a.png.
    string fullContent = referenceDoc.Content.Replace("images/", LinkBuilder.FILE_URL_PREFIX + AppPaths.ResolveAppRelativePath("images/"));

    webBrowser.LoadHtml(fullContent, null, referenceDoc.Title);

    if (!ignoreHistory) {
      HistoryState tDisplay = new HistoryState(referenceDoc, !webBrowser.IsContentHidden);

      historian.Add(this, tDisplay, String.Empty);
    }

    RefreshNavigation();
  }

  /// <summary>
  /// Displays a list of topics on the current screen
  /// </summary>
  /// <param name="currentTopic"></param>
  private void DisplayTopicListing(DocumentNode currentTopic) {
    // The listing always shows expanded and records the node itself in history (null for the table
    // of contents), which the HistoricalState setter turns back into this listing.
    System.Text.StringBuilder contentBuilder = new System.Text.StringBuilder();
    webBrowser.ExpandContent = true;
    topicEventDict.Clear();

    if (currentTopic != null) {
      contentBuilder.Append(LinkBuilder.WrapWithHeader(currentTopic.Title, CSS_LISTING_TITLE_CLASS));
    }
    else {
      contentBuilder.Append(LinkBuilder.WrapWithHeader(TABLE_OF_CONTENTS_TITLE, CSS_LISTING_TITLE_CLASS));
    }

    AppendTopicHyperLinkTextBuilder(contentBuilder, currentTopic, 0);

    webBrowser.LoadHtml(contentBuilder.ToString(), null);
    if (!ignoreHistory) {
      historian.Add(this, currentTopic, String.Empty);
    }
    RefreshNavigation();
  }

  /// <summary>
  /// Opens a file for display in the web browser
  /// </summary>
  /// <param name="FileName"></param>
  public void ShowReferenceByName(string FileName) {
    Cursor.Current = Cursors.WaitCursor;

    // Clears the history first, so the named record starts a fresh navigation history.
    historian.Clear();
    webBrowser.ExpandContent = true;
    DisplayReference(DataGateway.Instance.GetRecord(FileName));

    Cursor.Current = Cursors.Default;
  }

  /// <summary>
  /// Recursively appends topics to a string, with simple html hyperlink formatting
  /// 
  ///  Current WISER convention inside of web pages is that you call
  ///  lookup_name?passed_var=passed_value for all queries.  In this 
  ///  case we will be using "topic" for the lookup name and 
  ///  "hash" as the passed variable.  The hash is the topics hashcode
  /// </summary>

  private void AppendTopicHyperLinkTextBuilder(System.Text.StringBuilder contentBuilder, DocumentNode parentTopic, int subTopicSectionLevel) {
    // Goes through each child topic
    List<DocumentNode> childTopics = parentTopic != null ? parentTopic.Children : this.TopicType.GetRootTopics();
    // Children with a record, and drill-down nodes not shown with their children, become links;
    // any other child becomes a heading followed by its own children, one level deeper. For a root
    // holding category A (no record, not drill-down) with leaf B: A's heading, then B's link in a
    // sub-topic section, all in one topic section.
    StringBuilder innerBuilder = new StringBuilder();

    // Adding to the dictionary throws if two linked nodes in one listing report the same hash
    // code.
    foreach (DocumentNode eachChild in childTopics) {
      // Adds childs that have an associated reference or children to display
      if (eachChild.Doc != null || ((eachChild.IsDrillDown) && (!eachChild.DisplayWithChildren))) {
        // Temporary hack to generate the hashcode for the topic
        topicEventDict.Add(eachChild.GetHashCode(), eachChild);
        innerBuilder.Append(LinkBuilder.BuildUrlWithParam(TOPIC_LOOKUP_NAME, TOPIC_HASH_ARG, eachChild.GetHashCode().ToString(), CSS_REF_LINK_CLASS, eachChild.Title));
      }
      else {
        innerBuilder.Append(LinkBuilder.WrapWithHeader(eachChild.Title, CSS_TITLE_CLASS));
        AppendTopicHyperLinkTextBuilder(innerBuilder, eachChild, subTopicSectionLevel + 1);
      }

    }

    // Wraps the childern inside of a table for style
    {
      String cssSection = subTopicSectionLevel > 0 ? CSS_SUB_TOPIC_SECTION : CSS_TOPIC_SECTION;
      LinkBuilder.AppendWrappedContent(contentBuilder, innerBuilder.ToString(), cssSection);
    }
  }

  // Updates the state of the navigation back and forward buttons
  private void RefreshNavigation() {
    // With three entries at position 1, both Back and Forward are enabled; at position 2 Forward
    // turns off, and at 0 Back turns off.
    miBack.Enabled = historian.Position > 0;
    forward.Enabled = historian.Position < historian.Count - 1;
  }

  /// <summary>
  /// The cast requires the tool's top-level control to be a Form; setting DialogResult on a modal
  /// form closes it.
  /// </summary>
  private void DoneItem_Click(object sender, EventArgs e) {
    ((Form)TopLevelControl).DialogResult = DialogResult.OK;
  }


  private void Forward_Click(object sender, EventArgs e) {
    historian.Forward();
  }

  private void Back_Click(object sender, EventArgs e) {
    historian.Back();
  }

  private void TOC_Click(object sender, EventArgs e) {
    DisplayTopicListing(null);
  }

  /// <summary>
  /// Handles links clicked in the browser: dbLookup loads a record named by the file argument, and
  /// any name starting with topic shows the node for the given hash. A non-numeric hash throws
  /// FormatException, a hash missing from the current listing throws KeyNotFoundException, and
  /// other names are ignored.
  /// </summary>
  private void Hook(object sender, WiserUrlEventArgs e) {
    SuspendLayout();

    if (e.Name.Equals(PAGE_LOOKUP_NAME)) {
      String FileName = e.Arguments[PAGE_LOOKUP_FILE_ARG];
      webBrowser.ExpandContent = !e.Arguments.ContainsKey(PAGE_LOOKUP_EXPAND_ARG);
      DisplayReference(DataGateway.Instance.GetRecord(FileName));
    }

    // Displays the topic associated with the given bookmark
    else if (e.Name.StartsWith(TOPIC_LOOKUP_NAME)) {
      int hashCode = Int32.Parse(e.Arguments[TOPIC_HASH_ARG]);
      DocumentNode display = topicEventDict[hashCode];
      webBrowser.ExpandContent = true;
      ShowTopic(display);
    }
    ResumeLayout();
  }

}
