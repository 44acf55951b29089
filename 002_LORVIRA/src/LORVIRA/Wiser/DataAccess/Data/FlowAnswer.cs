/*
 * One answer choice in a decision flow, holding a description and the id of the decision it leads
 * to. DecisionPoint resolves that id through a static FlowChartDAO shared by all answers, calling
 * FindDecision on every read, and nothing is cached here.
 */
using System.Xml.Serialization;
using LORVIRA.Wiser.DataAccess.DAO;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.DataAccess.Data
{
	/// <summary>
	/// Summary description for FlowAnswer.
	/// </summary>
	public class FlowAnswer
	{
		//The DAO to get decision points info from the db.
		static readonly FlowChartDAO sFlowChartDao = new FlowChartDAO();

		private string mDescription;
		private int mDestDecisionId = -1;

		public FlowAnswer(string description, int destDecisionId)
		{
			mDescription = description;
			mDestDecisionId = destDecisionId;
		}

		//Returns the description of this FlowAnswer
		public string Description
		{
			get {return mDescription;}
		}

		//Returns the decision point associated with this FlowAnswer
		public FlowDecision DecisionPoint
		{
			get 
			{
				return sFlowChartDao.FindDecision(mDestDecisionId);
			}
		}
		
	}
}
