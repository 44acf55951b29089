/*
 * Holds a flow chart's tag, title, description, starting decision and preview image bytes, with
 * plain getters and setters. The tag constructor loads a chart through the shared static loader.
 * It then copies all five fields into the new instance.
 */
using System;

public class FlowChart
{
    String mTag;
    String mTitle;
    String mDescription;
    FlowDecision mStartingPoint;
    byte[] mPreviewImage;

    public FlowChart()
    {
    }

    public FlowChart(String tag)
    {
        // The static flowChartDao is initialized before any instance constructor runs, even though
        // it is declared at the end of the class.
        FlowChart fc = flowChartDao.LoadFlowChart(tag);

        mTag = fc.GetTag();
        mTitle = fc.GetTitle();
        mDescription = fc.GetDescription();
        mStartingPoint = fc.GetStartingPoint();
        mPreviewImage = fc.GetPreviewImage();
    }
    public FlowChart(String tag, String title, String description, FlowDecision startingPoint, byte[] previewImage)
    {
        // Arrays and objects are stored as passed, so the caller and this chart share the same
        // preview image and decision instances.
        mTag = tag;
        mTitle = title;
        mDescription = description;
        mStartingPoint = startingPoint;
        mPreviewImage = previewImage;
    }

    public String GetTag()
    {
        return mTag;
    }

    public void SetTag(String value)
    {
        mTag = value;
    }

    public String GetTitle()
    {
        return mTitle;
    }

    public void SetTitle(String value)
    {
        mTitle = value;
    }

    public String GetDescription()
    {
        return mDescription;
    }

    public void SetDescription(String value)
    {
        mDescription = value;
    }

    public FlowDecision GetStartingPoint()
    {
        return mStartingPoint;
    }

    public void SetStartingPoint(FlowDecision value)
    {
        mStartingPoint = value;
    }

    public byte[] GetPreviewImage()
    {
        return mPreviewImage;
    }

    public void SetPreviewImage(byte[] value)
    {
        mPreviewImage = value;
    }


    /// <summary>
    /// One loader shared by all instances. Only the tag constructor uses it.
    /// </summary>
    static readonly FlowChartLoader flowChartDao = new FlowChartLoader();
}
