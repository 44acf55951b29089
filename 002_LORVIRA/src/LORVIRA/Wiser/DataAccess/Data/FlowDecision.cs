/*
 * Read-only record of one flowchart decision: its key, the question text, the shorter text for the
 * history list, and the answers that follow from it. Values are set only by the constructors and
 * exposed through getters. The three-argument constructor leaves the answer list null.
 */
using System.Collections.Generic;

namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// This class is used for display decision choices in flowcharts.
    /// </summary>
    public class FlowDecision
    {
        // The primary key value that links a decision to the answer(s) available from it.
        private int mId = -1;

        // The decision text to display in a control.
        private string mDescription = null;

        // The decision text to display in the WISER dialog history list.
        private string mHistoryDesc = null;

        /// <summary>
        /// Null when the three-argument constructor is used. The list is stored as passed in, so
        /// later changes to the caller's list are seen here.
        /// </summary>
        private List<FlowAnswer> mAnswerList = null;


        /// <summary>
        /// Create a populated instance of a flow control decision.
        /// </summary>
        /// <param name="id">The key value that relates a decision with the ability to choose correct answers from it.</param>
        /// <param name="description">The string to display as a question.</param>
        /// <param name="historyDesc">The string that should be displayed in a WISER history list.</param>
        /// <param name="answerList">A list of relevant answers. If this value is null, the object will be unusable.</param>
        public FlowDecision(int id, string description, string historyDesc, List<FlowAnswer> answerList)
        {
            this.mId = id;
            this.mDescription = description;
            this.mHistoryDesc = historyDesc;
            this.mAnswerList = answerList;
        }


        /// <summary>
        /// Create a populated instance of a flow control decision.
        /// </summary>
        /// <param name="id">The key value that relates a decision with the ability to choose correct answers from it.</param>
        /// <param name="description">The string to display as a question.</param>
        /// <param name="historyDesc">The string that should be displayed in a WISER history list.</param>
        public FlowDecision(int id, string description, string historyDesc)
            : this(id, description, historyDesc, null)
        {
        }


        public int Id
        {
            get { return mId; }
        }

        public string Description
        {
            get { return mDescription; }
        }

        public string HistoryDesc
        {
            get { return mHistoryDesc; }
        }

        /// <summary>
        /// Returns the stored list itself, so callers can change the answers this decision holds;
        /// callers must also handle null.
        /// </summary>
        public List<FlowAnswer> AnswerList
        {
            get { return mAnswerList; }
        }
    }
}
