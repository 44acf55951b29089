/// <summary>
/// Pairs an answer text with a destination decision stored only as its id, -1 until set. Each read
/// of DestDecision loads the decision through one shared static loader, and setting it keeps only
/// the decision's id.
/// </summary>
public class AnswerOption {
    private static readonly FlowChartLoader sFlowChartDao = new FlowChartLoader();

    private string mDescription;
    private int mDestDecisionId = -1;

    public AnswerOption() {}

    public AnswerOption(string description, int destDecisionId) {
        mDescription = description;
        mDestDecisionId = destDecisionId;
    }

    public string Description {
        get { return mDescription; }
        set { mDescription = value; }
    }

    public FlowDecision DestDecision {
        get {
            return sFlowChartDao.LoadFlowDecision(mDestDecisionId);
        }
        set { mDestDecisionId = value.GetId(); }
    }
}
