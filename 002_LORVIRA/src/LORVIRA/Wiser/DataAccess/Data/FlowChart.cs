/*
 * An immutable decision flowchart holding an id, a title, a description and the FlowDecision where
 * a walk through the chart begins. One constructor loads a chart by id through a DAO that all
 * instances share and copies its fields. The other constructor takes the values directly.
 */
using LORVIRA.Wiser.DataAccess.DAO;

namespace LORVIRA.Wiser.DataAccess.Data
{
    public class FlowChart
    {
        //this member is static to save runtime memory, but it is marked read-only for thread safety
        private static readonly FlowChartDAO sFlowChartDao = new FlowChartDAO();

        private readonly int mId;
        private readonly string mTitle;
        private readonly string mDescription;
        private readonly FlowDecision mStartingPoint;

        public FlowChart(int id)
        {
            // A constructor cannot hand back the object the DAO returns, so that object's four
            // values are copied one by one into this instance.
            FlowChart flowChart = sFlowChartDao.FindFlowChart(id);
            this.mId = flowChart.Id;
            this.mTitle = flowChart.Title;
            this.mDescription = flowChart.Description;
            this.mStartingPoint = flowChart.StartingPoint;
        }

        public FlowChart(int id, string title, string description, FlowDecision startingPoint)
        {
            this.mId = id;
            this.mTitle = title;
            this.mDescription = description;
            this.mStartingPoint = startingPoint;
        }

        public int Id
        {
            get
            {
                return mId;
            }
        }

        public string Title
        {
            get
            {
                return this.mTitle;
            }
        }

        public string Description
        {
            get
            {
                return this.mDescription;
            }
        }

        public FlowDecision StartingPoint
        {
            get
            {
                return this.mStartingPoint;
            }
        }
    }
}
