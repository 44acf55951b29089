/*
 * Plain data holder for a decision point: an id, a description, a history description and a list
 * of answer options, all read and written through get/set method pairs. The id starts at -1 until
 * set, and both the empty and the three-argument constructors leave the answer list null.
 */
using System.Collections.Generic;

/// <summary>
/// Reused class to represent the properties of a decision point.
/// </summary>
public class FlowDecision
{       
    #region Properties
    private int mId = -1;
    private string mDescription;
    private string mHistoryDesc;
    /// <summary>
    /// Stored as given, so changes a caller makes to the list it passed in are seen here.
    /// </summary>
    private List<AnswerOption> mAnswerList;
    #endregion

    #region Constructors
    public FlowDecision()
    {
    }

    public FlowDecision (int id, string description, string historyDesc, List<AnswerOption> answerList)
    {
        mId = id;
        mDescription = description;
        mHistoryDesc = historyDesc;
        mAnswerList = answerList;
    }

    public FlowDecision(int id, string description, string historyDesc)
        : this (id, description, historyDesc, null)
    {
    }
    #endregion

    #region Getters and Setters
    public int GetId()
    {
        return mId;
    }

    public void SetId(int value)
    {
        mId = value;
    }

    public string GetDescription()
    {
        return mDescription;
    }

    public void SetDescription(string value)
    {
        mDescription = value;
    }

    public string GetHistoryDescription()
    {
        return mHistoryDesc;
    }

    public void SetHistoryDescription(string value)
    {
        mHistoryDesc = value;
    }

    /// <summary>
    /// Returns the stored list itself, which is null unless one was passed or set.
    /// </summary>
    public List<AnswerOption> GetAnswers()
    {
        return mAnswerList;
    }

    public void SetAnswers(List<AnswerOption> value)
    {
        mAnswerList = value;
    }
    #endregion
}
