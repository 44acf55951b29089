/*
 * Holds a topic category's id, name, title and list of root document nodes. The name constructor
 * loads a category through ReferenceTopicTypeLoader and copies its fields. Equality and hashing
 * use only the id.
 */
using System;
using System.Collections.Generic;

public class TopicCategory
{
    int mId;
    String mName;
    String mTitle;
    List<DocumentNode> mRootTopics;

    public TopicCategory()
    {
    }

    public TopicCategory(int id, String name, String title, List<DocumentNode> rootTopics)
    {
        mId = id;
        mName = name;
        mTitle = title;
        mRootTopics = rootTopics;
    }

    public TopicCategory(String name)
    {
        TopicCategory st = ReferenceTopicTypeLoader.LoadReferenceTopicType(name);

        this.mId = st.GetId();
        this.mName = st.GetName();
        this.mTitle = st.GetTitle();
        this.mRootTopics = st.GetRootTopics();
    }

    public int GetId()
    {
        return mId;
    }

    public void SetId(int value)
    {
        mId = value;
    }

    public String GetName()
    {
        return mName;
    }

    public void SetName(String value)
    {
        mName = value;
    }

    public String GetTitle()
    {
        return mTitle;
    }

    public void SetTitle(String value)
    {
        mTitle = value;
    }

    public List<DocumentNode> GetRootTopics()
    {
        // Returns the stored list itself, so changes made by a caller show up in this object.
        return mRootTopics;
    }

    public override bool Equals(object obj)
    {
        bool isEqual = false;

        if (obj != null && obj is TopicCategory)
        {
            // Two categories with the same id are equal even when their names or titles differ.
            isEqual = this.GetId() == ((TopicCategory)obj).GetId();
        }

        return isEqual;
    }

    public override int GetHashCode()
    {
        // Using the id as the hash keeps hashing consistent with Equals in dictionaries and sets.
        return GetId();
    }
}
