/*
 * Stores the read-only details of one tool (ID, class names, web action and argument) and looks
 * tools up by ID through a DAO.
 */
using LORVIRA.Wiser.DataAccess.DAO;

namespace LORVIRA.Wiser.DataAccess.Data
{
    public class ToolInfo
    {
        private int mId;
        private string mWinClass;
        private string mPpcClass;
        private string mWebAction;
        private string mArg;

        /// <summary>
        /// One ToolDAO, created when the class is first used, serves every FindToolInfo call.
        /// </summary>
        private static ToolDAO sToolDao = new ToolDAO();

        public static ToolInfo FindToolInfo (int toolId)
        {
            return sToolDao.FindToolInfo(toolId);
        }

		/// <summary>
		/// All values are set here; the class offers only getters afterwards.
		/// </summary>
		public ToolInfo(int id, string winClass, string ppcClass, string webAction, string arg)
		{
            this.mId = id;
            this.mWinClass = winClass;
            this.mPpcClass = ppcClass;
            this.mWebAction = webAction;
            this.mArg = arg;
		}

		public int Id
		{
            get { return this.mId; }
		}

        public string WinClass
        {
            get { return this.mWinClass; }
        }

        public string PpcClass
        {
            get { return this.mPpcClass; }
        }

        public string WebAction
        {
            get { return this.mWebAction; }
        }

        public string Arg
        {
            get { return this.mArg; }
        }
    }
}
