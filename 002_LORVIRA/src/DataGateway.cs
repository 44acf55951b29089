using System;

using LORVIRA.Wiser.Logic;

/** A handy data access gateway class */
public class DataGateway
{
    /** Private object to store a reference to the single instance of the DataGateway class */
    private static DataGateway sInstance = new DataGateway();

    /** Private constructor to prevent instantiation */
    private DataGateway() { }
    
    /** Class property to provide the single public acceess point to the DataGateway object */
    public static DataGateway Instance
    {
        get { return sInstance; }
    }

    /// <summary>
    /// The tag's enum name is used as the topic type name, so the names must match the stored type
    /// names.
    /// </summary>
    public TopicCategory GetTopicByType(ReferenceTopicTypeTag typeTag)
    {
        return this.GetTopicByName(typeTag.ToString());
    }

    /// <summary>
    /// Each call goes to its loader; nothing is cached here.
    /// </summary>
    public TopicCategory GetTopicByName(String typeTag)
    {
        return ReferenceTopicTypeLoader.LoadReferenceTopicType(typeTag);
    }

    public DocumentNode GetEntry(TopicCategory topicType, String title)
    {
        return TopicRepository.GetTopicByTypeAndTitle(topicType, title);
    }

    public ContentItem GetRecord(String fileName)
    {
        return ReferenceDocumentDao.FindReferenceDocumentByFileName(fileName);
    }
}
