/*
 * Represents one node of a topic tree: an id, a title, a tag, an optional attached content item
 * and the id of its parent. The parent and the child list are fetched from TopicRepository the
 * first time they are read, then cached on the node. The category-and-title constructor copies its
 * values from a node looked up in the repository. Equality and hashing use only Id.
 */
using System;
using System.Collections.Generic;

public class DocumentNode
{
    private const string DRILLDOWN_TAG = "DRILLDOWN";

    private int mId;
    private string mTitle;
    private ContentItem mDoc;
    private string mTag;
    private bool mDisplayWithChildren;
    private int mParentId;
    private DocumentNode mParent;
    private List<DocumentNode> mChildren;
    private bool mChildrenAssigned;

    public DocumentNode()
    {
    }

    public DocumentNode(int id, string title, string tag, ContentItem doc, bool displayWithChildren, int parentId)
    {
        mId = id;
        mTitle = title;
        mTag = tag;
        mDoc = doc;
        mDisplayWithChildren = displayWithChildren;
        mParentId = parentId;
    }

    public DocumentNode(TopicCategory type, string title)
    {
        // Only the plain fields are copied, so the parent and children of the found node are not
        // carried over and will load lazily later.
        DocumentNode topic = TopicRepository.GetTopicByTypeAndTitle(type, title);
        mId = topic.Id;
        mTitle = topic.Title;
        mTag = topic.Tag;
        mDoc = topic.Doc;
        mDisplayWithChildren = topic.DisplayWithChildren;
        mParentId = topic.ParentId;
    }

    public int Id
    {
        get { return mId; }
        set { mId = value; }
    }

    /// <summary>
    /// The title of the attached document, or the node's own title if there is none
    /// </summary>
    public string Title
    {
        get
        {
            if (mDoc == null)
            {
                return mTitle;
            }
            return mDoc.Title;
        }
        set { mTitle = value; }
    }

    public ContentItem Doc
    {
        get { return mDoc; }
        set { mDoc = value; }
    }

    public string Tag
    {
        get { return mTag; }
        set { mTag = value; }
    }

    public bool DisplayWithChildren
    {
        get { return mDisplayWithChildren; }
        set { mDisplayWithChildren = value; }
    }

    public int ParentId
    {
        get { return mParentId; }
        set { mParentId = value; }
    }

    /// <summary>
    /// The parent node, loaded on first access
    /// </summary>
    public DocumentNode Parent
    {
        get
        {
            // A parent id of 0 means no parent, so the getter returns null unless a parent was
            // assigned. Once loaded, the parent is cached, and changing ParentId later does not
            // reload it.
            if (mParent == null && mParentId != 0)
            {
                mParent = TopicRepository.GetTopicById(mParentId);
            }
            return mParent;
        }
        set { mParent = value; }
    }

    /// <summary>
    /// The child nodes, loaded on first access
    /// </summary>
    public List<DocumentNode> Children
    {
        get
        {
            // The flag, not a null check, marks the list as loaded, so a null assigned through the
            // setter is kept and never reloaded.
            if (!mChildrenAssigned)
            {
                // Goes through the setter so that the loaded flag is set.
                this.Children = TopicRepository.GetChildTopics(this);
            }
            return mChildren;
        }
        set
        {
            mChildren = value;
            mChildrenAssigned = true;
        }
    }

    public bool IsLeaf
    {
        // Reading Children here triggers the lazy load on first use.
        get { return this.Children.Count == 0; }
        set { }
    }

    public bool IsDrillDown
    {
        // string.Equals is an ordinal, case-sensitive match against "DRILLDOWN".
        get { return this.Tag != null && this.Tag.Equals(DRILLDOWN_TAG); }
        set { }
    }

    public string DocumentKey
    {
        get
        {
            if (mDoc == null)
            {
                return null;
            }
            return mDoc.FileName;
        }
        set { }
    }

    public override bool Equals(object obj)
    {
        bool isEqual = false;
        if (obj != null && obj is DocumentNode)
        {
            // Nodes with equal ids are equal even if their titles or documents differ, which
            // matches GetHashCode returning Id.
            isEqual = this.Id == ((DocumentNode)obj).Id;
        }
        return isEqual;
    }

    public override int GetHashCode()
    {
        return this.Id;
    }
}
