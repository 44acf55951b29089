using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OpenNETCF.Win32;

using LORVIRA.Wiser.DataAccess.Data;

/**
* @class 	SubstanceDetailsLoader
* @brief	Wiser Acute Exposure Guideline Level(AEGL) Data support.
**/
public class SubstanceDetailsLoader {

    /// <summary>
    /// Base Constructor
    /// </summary>
    public SubstanceDetailsLoader() {
    }
/// <summary>
/// Gets the AEGL information for the given Substance
/// </summary>
/// <param name="substance">
/// A <see cref="Substance"/>
/// </param>
/// <returns>
/// A <see cref="AeglSummary"/>
/// </returns>
    public AeglSummary LoadDetails( LORVIRA.Wiser.DataAccess.Data.Substance substance ) {
        AeglSummary summary = new AeglSummary();
        IDataReader reader = null;
        IDbConnection connection = DatabaseConnection.Instance.GetConnection();
        try {
            using( IDbCommand command = connection.CreateCommand() ) {
                // The substance ID goes in as a parameter, never spliced into the SQL text.
                command.CommandText = ( "SELECT * FROM aegl" + " WHERE substance_id=@substance_id" );
                command.CommandType = CommandType.Text;
                IDbDataParameter substanceParameter = command.CreateParameter();
                substanceParameter.ParameterName = "@substance_id";
                substanceParameter.Value = substance.SubstanceID;
                command.Parameters.Add( substanceParameter );
                DatabaseConnection.OpenConnection( connection );
                // The reader outlives the command's using block, so it is closed in the finally
                // block, not by the command's disposal.
                reader = command.ExecuteReader( CommandBehavior.SingleRow );
            }
            if( reader.Read() == true ) {
                // Columns are read by position in this order: aegl id, substance id, units, stage,
                // nullable date, fifteen level strings, nullable notes. A change to the aegl
                // table's column order breaks this.
                int column = 0;
                summary.AeglId = reader.GetInt32( column++ );
                summary.SubstanceId = reader.GetInt32( column++ );
                summary.Units = reader.GetString( column++ );
                summary.Stage = reader.GetString( column++ );
                if( reader.IsDBNull( column ) == false ) {
                    summary.Date = reader.GetString( column );
                }
                // The ordinal moves past the date column whether or not it was null, so the level
                // columns stay aligned.
                column++;
                ArrayList levels = new ArrayList();
                // Each of the three levels takes five consecutive string columns, so ordinals 5 to
                // 19 are used here and notes sit at ordinal 20.
                for( int level = 1; level <= 3; level++ ) {
                    levels.Add( new AeglSummary.AeglLevel( level, reader.GetString( column++ ), reader.GetString( column++ ), reader.GetString( column++ ), reader.GetString( column++ ), reader.GetString( column++ ) ) );
                }
                summary.Levels = levels;
                if( reader.IsDBNull( column ) == false ) {
                    summary.Notes = reader.GetString( column );
                }
                column++;
            }
            // If no row matches, an empty summary is returned, not null.
            return summary;
        } catch( Exception ex ) {
            // Any failure, including a null column read by GetString, surfaces as a ChartException
            // carrying the substance ID.
            throw new ChartException( "Error retrieving aegl for substanceID " + substance.SubstanceID, ex );
        } finally {
            if( reader != null ) {
                reader.Close();
            }
            if( connection != null ) {
                DatabaseConnection.CloseConnection( connection );
            }
        }
    }
}


/// <summary>
/// Generic data support
/// </summary>
	public class NativeMouse{

        [DllImport("coredll.dll")]
        private static extern bool GetMouseMovePoints(NativePoint[] points, uint pointsSize, ref uint pointsCopied);


        public const int WM_LBUTTONUP = 0x0202;

        [StructLayoutAttribute(LayoutKind.Sequential)]
        public struct NativePoint{
            public Int32 x;
            public Int32 y;
        }

        public static Point GetMousePosition(){
            Point position = new Point(0, 0);

            // Up to three points are requested, but only the first one is used.
            NativePoint[] points = new NativePoint[3];
            uint copied = new uint();
            uint size = (uint)points.Length;

            bool found = GetMouseMovePoints(points, size, ref copied);

            // When the call fails, the position stays at (0, 0).
            if (found){
                position.X = points[0].x / 4;
                position.Y = points[0].y / 4;
            }
            return position;
        }
	}



/// <summary>
/// Generic Compact 7 Support (mostly Listbox display)
/// http://www.pinvoke.net/default.aspx/coredll.LBError
/// </summary>
	public class WindowHelper{
        //
        // LB Messages
        //

        public const int LB_GETHORIZONTALEXTENT = 0x0193;
        public const int LB_SETHORIZONTALEXTENT = 0x0194;

        // 
        // Window Styles 
        // 
        // Enables the horizontal scroll bar
        public const int WS_HSCROLL = 0x00100000;

        //
        // Gets the window handle of the control through the mouse capture
        //
		public static IntPtr GetCaptureHandle( Control control ){
			// Capturing the mouse briefly is how the control's native handle is obtained. Capture
			// is released right away so input is not held.
			control.Capture = true;
			IntPtr handle = Win32Window.GetCapture();
			control.Capture = false;
			return handle;
		}

        //
        // Add or remove window style flags (e.g. the Horizontal scroll bar) with OpenNETCF
        //
        public static void SetWindowStyleFlags( IntPtr handle, int addFlags, int removeFlags ){
            int style = Win32Window.GetWindowLong( handle, GWL.STYLE );
            // When addFlags is nonzero, removeFlags is ignored. Adding and removing flags takes
            // two separate calls.
            if (addFlags != 0){
                Win32Window.SetWindowLong(handle, GWL.STYLE, (style | addFlags));    
            } else {
                Win32Window.SetWindowLong(handle, GWL.STYLE, (style & ~removeFlags));
            }
            // FRAMECHANGED makes the window apply the new style. NOMOVE, NOSIZE and NOZORDER leave
            // its position, size and stacking unchanged.
            Win32Window.SetWindowPos(handle, HWND.TOP, 0, 0, 0, 0, SWP.FRAMECHANGED | SWP.NOMOVE | SWP.NOSIZE  | SWP.NOZORDER);

        }
	}


/**
* @class 	GuidePageSelectionControl
* @brief	Display the guide page listing.
**/
namespace LORVIRA.Wiser.GuiCore.ERG.Controls {
    public class GuidePageSelectionControl : ErgBaseControl{
        /// <summary>
        /// A value of -1 means the page size is unknown until the first paint measures the list.
        /// </summary>
        private int listSize = -1;
        private int currentIndex;


	    private IContainer components;
			private Label lblGuideHazard;
			private ListView lvGuidePages;
				private ColumnHeader colNumber;
				private ColumnHeader colGuidePage;
		/// <summary>
		/// Default Constructor
		/// </summary>
        public GuidePageSelectionControl(){
            this.InitializeComponent();

            BackColor = ColorPalette.ORANGE;
        }
/// <summary>
/// Gets the reference document.
/// </summary>
        public override String ViewReferenceDocument {
            get {
                return "p3-5_Contents.html";
            }
        }
        //The Populate function begins at the currect index and makes an entry for each of the remaining entries in the guide list
        public void PopulateGuideList(){
            string numbers = "";
            this.lvGuidePages.Items.Clear();

            // The page never shows more than listSize rows and stops when the guide list runs out.
            for (int i = 0; (i < listSize) && (currentIndex + i < ErgBaseControl.GuideList.Count); i++) {
                ListViewItem lvi1;

                // The first nine rows get the digit keys 1 to 9, and the last row gets 0. With
                // listSize 12, rows 10 and 11 have no key label.
                if (i < 9) {
                    numbers = (i + 1).ToString();
                } else if (i == listSize - 1) {
                    numbers = "0";
                } else {
                    numbers = "";
                }

                //if we have something to put in the last entry then put it there save the slot for more
                if (i == listSize - 1) {
                    if (currentIndex + i == ErgBaseControl.GuideList.Count - 1) {
                        lvi1 = new ListViewItem( new [] {numbers, ErgBaseControl.GuideList[currentIndex + i].ToString()});
                        lvi1.Tag = ErgBaseControl.GuideList[currentIndex + i];
                    } else {
                        lvi1 = new ListViewItem( new [] {numbers, "More"});
                    }
                } else {
                    lvi1 = new ListViewItem( new [] {numbers, ErgBaseControl.GuideList[currentIndex + i].ToString()});
                    lvi1.Tag = ErgBaseControl.GuideList[currentIndex + i];
                }
                this.lvGuidePages.Items.Add(lvi1);
            }
        }

        //Hitting enter either chose the number or moves us into the next block of entries
        //We post a navigation event for going to the guide page if the user has selected a guide entry
        private void OnEnterKeyPress(){
            if(this.lvGuidePages.SelectedIndices.Count > 0){
                ListViewItem lvi = this.lvGuidePages.Items[this.lvGuidePages.SelectedIndices[0]];
                if (lvi.Tag != null) {
                    OnNavigationEvent( new NavigationEventArgs( NavigationViewEnums.GUIDE_PAGE, (ErgGuidePage)lvi.Tag ) ); 
                } else {
                    // The index moves forward by listSize - 1, so the old "More" slot becomes the
                    // top row of the new page. With listSize 11, index 0 becomes 10.
                    currentIndex += listSize - 1;
                    PopulateGuideList();
                    // After paging forward, the last row is selected.
                    this.lvGuidePages.Items[this.lvGuidePages.Items.Count - 1].Selected = true;
                    this.lvGuidePages.Items[this.lvGuidePages.Items.Count - 1].Focused = true;
                }
            }
        }

        public override void ControlLoaded() {
            base.ControlLoaded();
            this.lvGuidePages.Focus();
            if(this.lvGuidePages.Items.Count > 0){
                if(this.lvGuidePages.SelectedIndices.Count == 0){
                    this.lvGuidePages.Items[0].Selected = true;
                    this.lvGuidePages.Items[0].Focused = true;
                }
            }
        }

        //If we go back we need to retreat by one less the number of entries we put up so once again the bottom most entry
        //will be the first item on top
        public override bool HandleBack()
        {
            if(currentIndex != 0)
            {
                // Going back by the same step undoes a forward page. The index is clamped at 0, so
                // a partial step back lands on the first page.
                currentIndex -=  listSize - 1;
                if(currentIndex < 0){
                    currentIndex = 0;
                }
                PopulateGuideList();
                this.lvGuidePages.Items[0].Selected = true;
                this.lvGuidePages.Items[0].Focused = true;
                return true;
            }else
            {
                // Returning false at the first page lets the caller handle Back itself.
                return false;
            }
        }

        //Initially we venture to guess how many items we can display in our space, then of the PaintEvent we can calculate how many items
        //will really fit. Resizing  the list when it can't be displayed would disable the scoll bar and leave us with items that can't be reached.
        private void OnPaint(object sender, PaintEventArgs pea){
            // The page size is measured only once, on the first paint. Later paints do not
            // repopulate the list.
            if(listSize == -1){
                SizeF fontSize = pea.Graphics.MeasureString("Xg",this.lvGuidePages.Font);
                //if there is an item with a Ff and an item with an Xg the Ff will sometime be clipped with a small space.
                //increasing the self imposed miniumum height solves the problem and only chops the number of items per page when it is really necessary
                int textHeight = (int)fontSize.Height + 1;
                int adj = OpenNETCF.Windows.Forms.SystemInformation2.HorizontalScrollBarHeight;
                // The rows that fit are the list height minus the horizontal scroll bar, divided
                // by the row height and rounded down. With a height of 200, a scroll bar of 13 and
                // rows of 16, (200 - 13) / 16 gives 11 rows.
                listSize = (int)Math.Floor((this.lvGuidePages.Bounds.Height - adj)/(double)textHeight);

                PopulateGuideList();
                this.lvGuidePages.Items[0].Selected = true;
                this.lvGuidePages.Items[0].Focused = true;
            }
        }

        private void this_KeyDown(object sender, KeyEventArgs e){
            if(e.KeyCode == Keys.Return){
                OnEnterKeyPress();
            }

            if(e.KeyCode == Keys.Down){
                // Down on the last row wraps to the first row, and Up on the first row wraps to
                // the last. The key is marked handled so the list does not move the selection
                // again.
                if(this.lvGuidePages.Items[this.lvGuidePages.Items.Count - 1].Selected){
                    this.lvGuidePages.Items[0].Selected = true;
                    this.lvGuidePages.Items[0].Focused = true;
                    e.Handled = true;
                }
            }

            if(e.KeyCode == Keys.Up){
                if(this.lvGuidePages.Items[0].Selected){
                    this.lvGuidePages.Items[this.lvGuidePages.Items.Count - 1].Selected = true;
                    this.lvGuidePages.Items[this.lvGuidePages.Items.Count - 1].Focused = true;
                    e.Handled = true;
                }
            }
        }

        //If the user selects an entry by typing the number most likely they are looking for one of the items on the currently displayed list
        //The solution is to calculate the index and select based on that.
        private void this_KeyPress(object sender, KeyPressEventArgs e){
            try{
                // A FormatException from mapping the key is swallowed, so that key press is left
                // unhandled.
                int selectionIndex = PhoneKeyMapper.GetInstance().ToInt(e.KeyChar);
                // Key 0 selects the last row when the page has more than nine rows. Otherwise it
                // becomes 10, which is beyond the page, so nothing is selected.
                if(selectionIndex == 0){
                    if(lvGuidePages.Items.Count > 9){
                        selectionIndex = lvGuidePages.Items.Count;
                    }else{
                        selectionIndex = 10;
                    }
                }
                // A digit beyond the rows shown is ignored. A matching digit selects its row and
                // acts as Enter.
                if(lvGuidePages.Items.Count >= selectionIndex){
                    lvGuidePages.Items[selectionIndex-1].Selected = true;
                    lvGuidePages.Items[selectionIndex-1].Focused = true;
                    this.OnEnterKeyPress();
                    e.Handled = true;
                }
            }catch(FormatException){}
        }

        protected override void Dispose( System.Boolean disposing ) {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( GuidePageSelectionControl ) );
            this.lblGuideHazard = new System.Windows.Forms.Label();
            this.lvGuidePages = new System.Windows.Forms.ListView();
            this.colNumber = new System.Windows.Forms.ColumnHeader();
            this.colGuidePage = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lblGuideHazard
            // 
            resources.ApplyResources( this.lblGuideHazard, "lblGuideHazard" );
            this.lblGuideHazard.Name = "lblGuideHazard";
            // 
            // lvGuidePages
            // 
            resources.ApplyResources( this.lvGuidePages, "lvGuidePages" );
            this.lvGuidePages.Columns.Add( this.colNumber );
            this.lvGuidePages.Columns.Add( this.colGuidePage );
            this.lvGuidePages.FullRowSelect = true;
            this.lvGuidePages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvGuidePages.Name = "lvGuidePages";
            this.lvGuidePages.View = System.Windows.Forms.View.Details;
            this.lvGuidePages.KeyDown += new System.Windows.Forms.KeyEventHandler(this.this_KeyDown);
            this.lvGuidePages.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.this_KeyPress);
            // 
            // colNumber
            // 
            resources.ApplyResources( this.colNumber, "colNumber" );
            // 
            // colGuidePage
            // 
            resources.ApplyResources( this.colGuidePage, "colGuidePage" );
            // 
            // GuidePageSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 131f, 131f );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources( this, "$this" );
            this.Controls.Add( this.lvGuidePages );
            this.Controls.Add( this.lblGuideHazard );
            this.Name = "GuidePageSelectionControl";
            this.SetOrientationAware( true );
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ResumeLayout( false );
        }
}
}


public class SubstanceList{
    // The number of substances, uninitialized
    private const int UNINIT_NUM_SUBSTANCES = -1;


	private SubstanceRepository substanceDAO;
	private SubstanceSortOrder sortOrder;
    private SearchCriteria searchTextCriteria = SearchCriteria.STARTS_WITH;
	private SubstanceCategorySelection filter;
	/// <summary>
	/// The count is fetched lazily and kept until the search text changes.
	/// </summary>
	private int numSubstancesCache = UNINIT_NUM_SUBSTANCES;	// Cache of the number of substances
	private bool substancesCacheInvalid;		// True if some data has been changed that would
													// cause the number of displayable substances
													// to change
	private string searchText;	

    public static SubstancePair GetByDisplayId( SubstanceSortOrder sortOrder, int displayID ) {
        try {
            SubstanceRepository substanceDAO = new SubstanceRepository();
            return substanceDAO.GetSearchResultByDisplayId( sortOrder, displayID );
        } catch( ChartException ex ) {
            throw new BusinessException( "Substance for display ID " + displayID + " not found", ex );
        }
    }
    public static SubstancePair GetByIdentifier( SubstanceSortOrder sortOrder, string identifier ) {
        try {
            SubstanceRepository substanceDAO = new SubstanceRepository();
            return substanceDAO.GetFirstSearchResult( sortOrder, identifier );
        } catch( ChartException ex ) {
            throw new BusinessException( "Substance for identifier=" + identifier + " not found", ex );
        }
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    public SubstanceList() : this( SubstanceSortOrder.Name, null ) {
    }
    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="sortOrder">The <c>SubstanceSortOrder</c> to sort by.</param>
    public SubstanceList( SubstanceSortOrder sortOrder ) : this( sortOrder, null ) {
    }
    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="sortOrder">The <c>SubstanceSortOrder</c> to sort by.</param>
    /// <param name="filter">The filter used for finding substances.</param>
    public SubstanceList( SubstanceSortOrder sortOrder, SubstanceCategorySelection filter ) {
        // A null filter is replaced with a default SubstanceCategorySelection, so Filter is never
        // null.
        if( filter == null ) {
            this.filter = new SubstanceCategorySelection();
        } else {
            this.filter = filter;
        }
        substanceDAO = new SubstanceRepository();
        this.sortOrder = sortOrder;
        searchText = null;
    }
    public SubstanceSortOrder SortOrder {
        get {
            return sortOrder;
        }
    }
    public SearchCriteria SearchCriteria {
        get {
            return searchTextCriteria;
        }
        set {
            searchTextCriteria = value;
        }
    }

	/// <summary>
	/// Gets the filter used for finding substances.
	/// </summary> 	
	public SubstanceCategorySelection Filter {
		get	{
			return filter;
		}
	}
    public string SearchText {
        get {
            return searchText;
        }
        set {
            searchText = value;
            // Setting the search text, even to the same value, forces NumDisplaySubstances to
            // re-query.
            substancesCacheInvalid = true;
        }
    }

    public Substance GetSubstance( DisplaySubstance displaySubstance ) {
        Substance substance = new Substance();
        try {
            substance = substanceDAO.GetSubstanceById( displaySubstance.SubstanceID );
        } catch( ChartException sde ) {
            throw new BusinessException( "Substance for DisplaySubstance " + displaySubstance.Identifier + displaySubstance.Name + " not found", sde );
        }
        return substance;
    }

    public ArrayList GetAllSubstances() {
        ArrayList substanceList = new ArrayList();
        try {
            substanceList = substanceDAO.SearchSubstances( SortOrder, Filter, GetSearchPattern() );
        } catch( ChartException sde ) {
            throw new WiserException( "Unable to get list of substances", sde );
        }
        return substanceList;
    }
    /// <summary>
    /// Gets a page of substance data
    /// </summary>
    /// <param name="startRow">The first row (zero-based) to retrieve</param>
    /// <param name="num">The number of records to retrieve</param>
    /// <returns>A list <c>Substance</c> objects.</returns>
    /// <seealso cref="Substance"/>
    public ArrayList GetSubstancesPage( int startRow, int num ) {
        ArrayList substanceList = new ArrayList();
        try {
            substanceList = substanceDAO.SearchSubstancesPage( startRow, num, SortOrder, Filter, GetSearchPattern() );
        } catch( ChartException sde ) {
            throw new WiserException( "Unable to get list of substances", sde );
        }
        return substanceList;
    }

    public int NumDisplaySubstances {
        get {
            try {
                // The count is re-queried when it was never fetched or after SearchText changed.
                // Changing SearchCriteria does not mark the cache invalid.
                if( numSubstancesCache == UNINIT_NUM_SUBSTANCES || substancesCacheInvalid ) {
                    numSubstancesCache = substanceDAO.CountSearchResults( sortOrder, filter, GetSearchPattern() );
                    substancesCacheInvalid = false;
                }
            } catch( ChartException sde ) {
                throw new WiserException( "SubstanceList.NumDisplaySubstances", sde );
            }
            return numSubstancesCache;
        }
    }
    public ArrayList SearchSubstances() {
        ArrayList substanceList = null;
        try {
            // Unlike GetSearchPattern, this search applies the wildcard criteria without stripping
            // leading non-letters.
            substanceList = substanceDAO.SearchByText( sortOrder, ApplySearchCriteria( searchText ) );
        } catch( ChartException sde ) {
            throw new WiserException( "Error searching for substance", sde );
        }
        return substanceList;
    }
    private string GetSearchPattern() {
        // The local copy is modified, so the stored search text keeps its original form.
        string searchText = this.searchText;
        if( searchText != null ) {
            // Leading non-letters are stripped only for name ordering, so identifier searches keep
            // their digits.
            if( sortOrder.Equals( SubstanceSortOrder.Name ) ) {
                searchText = StripLeadingNonLetters( searchText );
            }
            searchText = ApplySearchCriteria( searchText );
        }
        return searchText;
    }
    /// <summary>
    /// Characters are skipped up to the first letter or '*'. For example, "1,2-Dichloro" becomes
    /// "Dichloro" and "12*" becomes "*". An input with no letters and no '*' becomes an empty
    /// string.
    /// </summary>
    private string StripLeadingNonLetters( string name ) {
        if( name != null ) {
            int i = 0;

            for( i = 0; i < name.Length; i++ ) {
                if( Char.IsLetter( name[i] ) ) {
                    break;
                }
                if( name[i].Equals( '*' ) ) {
                    break;
                }
            }
            name = name.Substring( i );
        }
        return name;
    }
    private string ApplySearchCriteria( string name ) {
        if( name != null ) {
            // The text is trimmed before wildcards are added. With "ben", CONTAINS gives "*ben*"
            // and STARTS_WITH gives "ben*". Any other criteria leaves the trimmed text as it is.
            name = name.Trim();
            switch( searchTextCriteria ) {
                case SearchCriteria.CONTAINS:
                    name = '*' + name + '*';
                    break;
                case SearchCriteria.STARTS_WITH:
                    name = name + '*';
                    break;
            }
        }
        return name;
    }

}
