/// <summary>
/// Helper class used in displaying the flow chart.
/// </summary>
public class FlowChartRenderer
{      
    #region Constants
    // The url used to start the flow chart
    public const string START_URL = "StartFlowChart";
    // The url use to 'preview' the flow chart
    public const string PREVIEW_URL = "PreviewFlowChart";
    // The url used to restart the flow chart
    public const string RESTART_URL = "RestartFlowChart";

    // The class name for the current answer state.
    public const string CSS_FLOW_CHART_CLASS = "flowChart";

    // The class name for the history list
    public const string CSS_HISTORY = "flowHistory";

    // The description for the 'start' url.
    private const string START_STR = "Navigate the Chart";
    // The description for the 'preview' url.
    private const string PREVIEW_STR = "Preview the Chart";
    // The description for the 'restart' url.
    private const string RESTART_STR = "Start Over";

    // The class name for the current decision state.
    private const string CSS_DECISION_SECT_CLASS = "flowChartDecisionSection";
    // The class name for a section that shows an answer.
    private const string CSS_ANSWER_SECT_CLASS = "flowChartAnswerSection";
    // The class name for a section that shows a starting over url.
    private const string CSS_START_OVER_SECT_CLASS = "flowChartRestartSection";
    // The class name for the current answer.
    private const string CSS_ANSWER_CLASS = "flowChartAnswer";

    // The class name for a historical answer state entry.
    private const string CSS_HISTORY_ANSWER = "flowHistoryAnswer";
    // The class name for a historical decision state entry.
    private const string CSS_HISTORY_DECISION = "flowHistoryDecision";
    // The class name for the active historical decision state entry.
    private const string CSS_ACTIVE_HISTORY_DECISION = "activeFlowHistoryDecision ";
    // The class name for a flow history entry
    private const string CSS_HISTORY_ENTRY = "flowHistoryEntry";

    // Constant for the navigation cue image tag.  It includes the navigation image path.
    private static readonly string NAV_IMG = "<img src=\"file://" + 
            AppPaths.ResolveAppRelativePath ("images\\navDown.gif") + 
            "\" class=\"flowHistoryNav\" width=\"20\" height=\"20\"" + 
            "  alt=\"Navigate\" />";
    #endregion

    #region Public Methods

    /// <summary>
    /// Pass a FlowChart to get back a string version of the object. The content of the string is the content of 
    /// an HTML document. All this content is wrapped in div tags where the class attribute is that specified by
    /// the appropriate section consts.
    /// </summary>
    /// <param name="flowChart">The FlowChart object to generate the HTML string from.</param>
    /// <param name="showStartOver">Whether the start links are also shown above the description.</param>
    /// <param name="showPreview">Whether the preview link is shown.</param>
    /// <returns>The HTML string that represents the FlowChart object.</returns>
    public static string BuildFlowChartHtml(FlowChart flowChart, bool showStartOver, bool showPreview)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

        System.Text.StringBuilder subRestartBldr = new System.Text.StringBuilder();

        // add 'restart' subsection
        subRestartBldr.Append(LinkBuilder.BuildWiserUrl(START_URL, CSS_ANSWER_CLASS, START_STR));
        // The preview link is added to the same block as the start link, so it appears at both the
        // top and the bottom.
        if (showPreview)
        {
            subRestartBldr.Append(LinkBuilder.BuildWiserUrl(PREVIEW_URL, CSS_ANSWER_CLASS, PREVIEW_STR));
        }

        // 'restart' sub section
        if (showStartOver)
        {
            LinkBuilder.AppendWrappedContent(strBuilder, subRestartBldr.ToString(), CSS_ANSWER_SECT_CLASS);
        }

        // decision section
        LinkBuilder.AppendWrappedContent(strBuilder, flowChart.GetDescription(), CSS_DECISION_SECT_CLASS);

        // Add 'restarting' sub section.
        LinkBuilder.AppendWrappedContent(strBuilder, subRestartBldr.ToString(), CSS_ANSWER_SECT_CLASS);

        return strBuilder.ToString();
    }

    /// <summary>
    /// Pass a FlowDecision to get back a string version of the object. The content of the string is the content of 
    /// an HTML document. All this content is wrapped in div tags where the class attribute is that specified by
    /// the appropriate section consts.
    /// </summary>
    /// <param name="decision">The FlowDecision object to generate the HTML string from.</param>
    /// <returns>The HTML string that represents the FlowDecision object.</returns>
    public static string BuildDecisionHtml(FlowDecision decision)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

        // decision section
        LinkBuilder.AppendWrappedContent(strBuilder, decision.GetDescription(), CSS_DECISION_SECT_CLASS);

        int cnt = 0;
        System.Text.StringBuilder subRestartBldr = new System.Text.StringBuilder();

        // Add answers sub section.
        foreach (AnswerOption ans in decision.GetAnswers())
        {
            // Each answer's link target is its position in the answer list, so the order of the
            // list decides what each link selects.
            subRestartBldr.Append(LinkBuilder.BuildWiserUrl(cnt.ToString(), CSS_ANSWER_CLASS, ans.Description));
            cnt++;
        }

        string subSection;           
        // A decision with no answers is an end point and gets only a "Start Over" link; a null
        // answer list fails in the loop above.
        if (decision.GetAnswers().Count == 0) 
        {                
            subSection = LinkBuilder.BuildWiserUrl(RESTART_URL, CSS_ANSWER_CLASS, RESTART_STR);
            LinkBuilder.AppendWrappedContent(subRestartBldr, subSection, CSS_START_OVER_SECT_CLASS);                
        }

        LinkBuilder.AppendWrappedContent(strBuilder, subRestartBldr.ToString(), CSS_ANSWER_SECT_CLASS);

        return strBuilder.ToString();
    }

    /// <summary>
    /// Creates the decision history from an array of steps (and sub steps) the user
    /// has already taken.
    /// </summary>
    /// <param name="steps">The history of steps taken by the user.</param>
    /// <returns>The HTML string that represents the steps object.</returns>
    public static string BuildHistoryHtml(NavigationHistory steps)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

        System.Text.StringBuilder stepBuilder = new System.Text.StringBuilder();
        IHistoricalEntry[] histEntries = steps.History;

        for (int i=0; i<steps.Count; ++i)
        {
            if (histEntries[i].HistoricalState is FlowDecision) 
            {
                stepBuilder.Append(NAV_IMG);
            }
            else if (histEntries[i].HistoricalState is AnswerOption)
            {
                AnswerOption ans = (AnswerOption)histEntries[i].HistoricalState;
                stepBuilder.Append(NAV_IMG);
                LinkBuilder.AppendWrappedContent(stepBuilder, ans.Description, CSS_HISTORY_ANSWER);
            }

            // Each step's link is held back and wrapped together with the next step's navigation
            // cue and answer, so every entry groups a link with what follows it.
            if (stepBuilder.Length > 0) 
            {
                LinkBuilder.AppendWrappedContent(strBuilder, stepBuilder.ToString(), CSS_HISTORY_ENTRY);
                stepBuilder = new System.Text.StringBuilder();
            }

            // The step at the current position is marked with the active class so the page can
            // highlight it.
            if (steps.Position == i)
            {
                stepBuilder.Append(LinkBuilder.BuildWiserUrl(i.ToString(), CSS_ACTIVE_HISTORY_DECISION,
                                                     histEntries[i].Description));
            }
            else 
            {
                stepBuilder.Append(LinkBuilder.BuildWiserUrl(i.ToString(), CSS_HISTORY_DECISION, 
                                                     histEntries[i].Description));
            }
        }
        // Flushes the last step's link, which has no later step to be wrapped with.
        if (stepBuilder.Length > 0) 
        {
            LinkBuilder.AppendWrappedContent(strBuilder, stepBuilder.ToString(), CSS_HISTORY_ENTRY);
        }

        return strBuilder.ToString();
    }
    #endregion
}
