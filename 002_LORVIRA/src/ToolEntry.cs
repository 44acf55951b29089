using System;

/// <summary>
/// Represents a Tool item selected by the user from the Tools menu.
/// </summary>
public class ToolEntry
{
    #region Constructors
    public ToolEntry()     {   }
    /// <summary>
    /// Constructor:  Copies all fields sent
    /// </summary>
    public ToolEntry(int id, string winClass, string ppcClass, string webAction, string arg, int reuseHashCode)     
    {
        this.mId = id;
        this.mWinClass = winClass;
        this.mPpcClass = ppcClass;
        this.mWebAction = webAction;
        this.mArg = arg;
        this.mReuseHashCode = reuseHashCode;
    }
    #endregion

    #region Methods
    /// <summary>
    /// The lookup is handed to one static ToolLoader that every ToolEntry shares.
    /// </summary>
    public static ToolEntry FindById(int toolId)
    {
    	return sToolDao.LoadTool(toolId);
    }
    #endregion

    #region Properties
    /// <summary>
    /// Id of Tool configuration entry
    /// </summary>
    public int Id
    {
    	get { return mId; }
    	set { mId = value; }
    }

    /// <summary>
    /// Windows class used to load tool control
    /// </summary>
    public string WinClass
    {
        get { return mWinClass; }
    }

    /// <summary>
    /// PPC class used to load the tool control.
    /// </summary>
    public string PpcClass
    {
        get { return mPpcClass; }
    }
    /// <summary>
    /// Web Action of the tool.
    /// </summary>
    public string WebAction
    {
        get { return mWebAction; }
        set { mWebAction = value; }
    }
    /// <summary>
    /// Argument(s) related to the tool itself.  If any arguments,
    /// argument should pass to the control to interpret.
    /// </summary>
    public string Arg
    {
    	get { return mArg;}
    	set{ mArg = value;}
    }

    /// <summary>
    /// Hash code used to decide whether the tool may be reused.
    /// </summary>
    public int ReuseHashCode
    {
        // Read-only. It is set only by the full constructor and is 0 after the default
        // constructor.
        get { return mReuseHashCode; }
    }


    #endregion

    #region Variables
    private static ToolLoader sToolDao  = new ToolLoader();
    private int mId;
    private string mWinClass;
    private string mPpcClass;
    private string mWebAction;
    private string mArg;
    private int mReuseHashCode;
	#endregion
}
