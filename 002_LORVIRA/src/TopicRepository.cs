using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

/// <summary>
/// Class to data access methods for table ReferenceTopic
/// </summary>
public class TopicRepository
{
    /// <summary>
    /// Retrieve the list of root reference topics for the given topic type id
    /// </summary>
    /// <param name="topicTypeId"></param>
    /// <returns>List of Reference Topics</returns>
    public static List<DocumentNode> GetRootTopics(int topicTypeId)
    {
        List<DocumentNode> listTopics = new List<DocumentNode>();

        IDataReader mySqlReader = null;
        // The connection comes from the shared DatabaseConnection. The finally block always passes
        // it to CloseConnection, on success or failure.
        IDbConnection myDbConnection = DatabaseConnection.Instance.GetConnection();

        // Wrap everything in the try/catch block so we can wrap it in a ChartException
        try
        {

            using (IDbCommand mySelectCommand = myDbConnection.CreateCommand())
            {
                // create the select command for the model information
                mySelectCommand.CommandType = CommandType.Text;
                // Root topics are the ones with a null parent id, and display_order sets the order
                // of the list.
                mySelectCommand.CommandText = TOPIC_SELECT_FROM +
                          "WHERE parent_reference_topic_id is null AND reference_topic_type_id = @typeId " +
                          "ORDER BY display_order";

                IDbDataParameter typeParameter = mySelectCommand.CreateParameter();

                typeParameter.ParameterName = "@typeId";
                typeParameter.DbType = DbType.Int32;
                typeParameter.Direction = ParameterDirection.Input;
                // The id is bound as a parameter rather than joined into the SQL text.
                typeParameter.Value = topicTypeId;

                mySelectCommand.Parameters.Add(typeParameter);

                // open the connection before execution
                DatabaseConnection.OpenConnection(myDbConnection);
                // Rows are read inside the using block so the command is still alive while the
                // reader is used.
                mySqlReader = mySelectCommand.ExecuteReader();

                while (mySqlReader.Read())
                {
                    listTopics.Add(LoadTopic(mySqlReader));
                }
            }

        }
        catch (Exception e)
        {
            // wrap the exception and rethrow
            throw new ChartException("Error retrieving root topics for topic type id " + topicTypeId, e);
        }
        finally
        {
            // close the reader so the connection can be disposed or put back in pool
            if (mySqlReader != null)
            {
                // The reader is closed before the connection is handed back, because an open
                // reader holds the connection.
                mySqlReader.Close();
            }

            // clean up the database connection
            if (myDbConnection != null)
            {
                DatabaseConnection.CloseConnection(myDbConnection);
            }
        }

        // return the list of topics
        return listTopics;
    }

    /// <summary>
    /// Method to get a single topic of the given type with the given title
    /// </summary>
    /// <param name="topicType"></param>
    /// <param name="title"></param>
    public static DocumentNode GetTopicByTypeAndTitle(TopicCategory topicType, string title)
    {
        DocumentNode returnvalue = null;

        IDataReader mySqlReader = null;
        IDbConnection myDbConnection = DatabaseConnection.Instance.GetConnection();

        // Wrap everything in the try/catch block so we can wrap it in a ChartException
        try
        {

            using (IDbCommand mySelectCommand = myDbConnection.CreateCommand())
            {
                // create the select command for the model information
                mySelectCommand.CommandType = CommandType.Text;
                // The title must match exactly under the database's comparison rules. If several
                // rows match, only the first is returned.
                mySelectCommand.CommandText = TOPIC_SELECT_FROM +
                    "WHERE rt.reference_topic_type_id =@topicTypeId and rt.title = @topicTitle";

                IDbDataParameter topicTypeParameter = mySelectCommand.CreateParameter();

                topicTypeParameter.ParameterName = "@topicTypeId";
                topicTypeParameter.DbType = DbType.Int32;
                topicTypeParameter.Direction = ParameterDirection.Input;
                topicTypeParameter.Value = topicType.GetId();

                mySelectCommand.Parameters.Add(topicTypeParameter);

                IDbDataParameter titleParameter = mySelectCommand.CreateParameter();
                titleParameter.ParameterName = "@topicTitle";
                titleParameter.DbType = DbType.String;
                titleParameter.Direction = ParameterDirection.Input;
                titleParameter.Value = title;

                mySelectCommand.Parameters.Add(titleParameter);

                // open the connection before execution
                DatabaseConnection.OpenConnection(myDbConnection);
                mySqlReader = mySelectCommand.ExecuteReader();
            }

            // Returns null when no topic has this type and title.
            if (mySqlReader.Read())
            {
                returnvalue = LoadTopic(mySqlReader);
            }

        }

        catch (Exception e)
        {
            // wrap the exception and rethrow
            throw new ChartException("Error retrieving the reference topic children titled " + title, e);
        }
        finally
        {
            // close the reader so the connection can be disposed or put back in pool
            if (mySqlReader != null)
            {
                mySqlReader.Close();
            }

            // clean up the database connection
            if (myDbConnection != null)
            {
                DatabaseConnection.CloseConnection(myDbConnection);
            }
        }

        return returnvalue;
    }

    /// <summary>
    /// Singular Reference Topic Retrieval.
    /// </summary>
    /// <param name="topicId"></param>
    public static DocumentNode GetTopicById(int topicId)
    {
        DocumentNode returnvalue = null;

        IDataReader mySqlReader = null;
        IDbConnection myDbConnection = DatabaseConnection.Instance.GetConnection();

        // Wrap everything in the try/catch block so we can wrap it in a ChartException
        try
        {

            using (IDbCommand mySelectCommand = myDbConnection.CreateCommand())
            {
                // create the select command for the model information
                mySelectCommand.CommandType = CommandType.Text;
                // The id is unique per topic, so at most one row is read; the result is null when
                // none exists.
                mySelectCommand.CommandText = TOPIC_SELECT_FROM +
                    "WHERE rt.reference_topic_id =@topicId";

                IDbDataParameter topicIdParameter = mySelectCommand.CreateParameter();

                topicIdParameter.ParameterName = "@topicId";
                topicIdParameter.DbType = DbType.Int32;
                topicIdParameter.Direction = ParameterDirection.Input;
                topicIdParameter.Value = topicId;

                mySelectCommand.Parameters.Add(topicIdParameter);


                // open the connection before execution
                DatabaseConnection.OpenConnection(myDbConnection);
                mySqlReader = mySelectCommand.ExecuteReader();
            }

            if (mySqlReader.Read())
            {
                returnvalue = LoadTopic(mySqlReader);
            }

        }

        catch (Exception e)
        {
            // wrap the exception and rethrow
            throw new ChartException("Error retrieving the reference topic for id " + topicId, e);
        }
        finally
        {
            // close the reader so the connection can be disposed or put back in pool
            if (mySqlReader != null)
            {
                mySqlReader.Close();
            }

            // clean up the database connection
            if (myDbConnection != null)
            {
                DatabaseConnection.CloseConnection(myDbConnection);
            }
        }

        return returnvalue;
    }

    /// <summary>
    /// Retrieval of the reference topic for the given document id.
    /// </summary>
    /// <param name="referenceDocumentId"></param>
    public static DocumentNode GetTopicByDocumentId(Int32 referenceDocumentId)
    {
        DocumentNode returnValue = null;

        IDataReader mySqlReader = null;
        IDbConnection myDbConnection = DatabaseConnection.Instance.GetConnection();

        // Wrap everything in the try/catch block so we can wrap it in a ChartException
        try
        {

            using (IDbCommand mySelectCommand = myDbConnection.CreateCommand())
            {
                // create the select command for the model information
                mySelectCommand.CommandType = CommandType.Text;
                // If several topics point to the same document, only the first row is returned,
                // and no ORDER BY fixes which one that is.
                mySelectCommand.CommandText = TOPIC_SELECT_FROM +
                    "WHERE rt.reference_document_id = @referenceDocumentId";

                IDbDataParameter typeParameter = mySelectCommand.CreateParameter();

                typeParameter.ParameterName = "@referenceDocumentId";
                typeParameter.DbType = DbType.Int32;
                typeParameter.Direction = ParameterDirection.Input;
                typeParameter.Value = referenceDocumentId;

                mySelectCommand.Parameters.Add(typeParameter);

                // open the connection before execution
                DatabaseConnection.OpenConnection(myDbConnection);
                mySqlReader = mySelectCommand.ExecuteReader();
            }

            if (mySqlReader.Read())
            {
                returnValue = LoadTopic(mySqlReader);
            }

        }
        catch (Exception e)
        {
            // wrap the exception and rethrow
            throw new ChartException("Error retrieving the reference topic for document " + referenceDocumentId, e);
        }
        finally
        {
            // close the reader so the connection can be disposed or put back in pool
            if (mySqlReader != null)
            {
                mySqlReader.Close();
            }

            // clean up the database connection
            if (myDbConnection != null)
            {
                DatabaseConnection.CloseConnection(myDbConnection);
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Retrieval of the children's reference topics for the given parent topic
    /// </summary>
    /// <param name="parentReferenceTopic"></param>
    public static List<DocumentNode> GetChildTopics(DocumentNode parentReferenceTopic)
    {
        List<DocumentNode> listTopics = new List<DocumentNode>();

        IDataReader mySqlReader = null;
        IDbConnection myDbConnection = DatabaseConnection.Instance.GetConnection();

        // Wrap everything in the try/catch block so we can wrap it in a ChartException
        try
        {

            using (IDbCommand mySelectCommand = myDbConnection.CreateCommand())
            {
                // create the select command for the model information
                mySelectCommand.CommandType = CommandType.Text;
                mySelectCommand.CommandText = TOPIC_SELECT_FROM +
                    "WHERE parent_reference_topic_id =@parentId " +
                    "ORDER BY display_order";

                IDbDataParameter titleParameter = mySelectCommand.CreateParameter();

                titleParameter.ParameterName = "@parentId";
                titleParameter.DbType = DbType.Int32;
                titleParameter.Direction = ParameterDirection.Input;
                // The parent must not be null; its Id is read here and again in the error message.
                titleParameter.Value = parentReferenceTopic.Id;

                mySelectCommand.Parameters.Add(titleParameter);

                // open the connection before execution
                DatabaseConnection.OpenConnection(myDbConnection);
                mySqlReader = mySelectCommand.ExecuteReader();

                while (mySqlReader.Read())
                {
                    listTopics.Add(LoadTopic(mySqlReader));
                }
            }

        }
        catch (Exception e)
        {
            // wrap the exception and rethrow
            throw new ChartException("Error retrieving reference topic children for parent reference topic id " + parentReferenceTopic.Id, e);
        }
        finally
        {
            // close the reader so the connection can be disposed or put back in pool
            if (mySqlReader != null)
            {
                mySqlReader.Close();
            }

            // clean up the database connection
            if (myDbConnection != null)
            {
                DatabaseConnection.CloseConnection(myDbConnection);
            }
        }

        // return the list children
        return listTopics;
    }

    /// <summary>
    /// Helper method to format the reference topic 
    /// </summary>
    /// <param name="mySqlDataReader"></param>
    private static DocumentNode LoadTopic(IDataReader mySqlDataReader)
    {
        // Create the reference document object if not null.
        ContentItem referenceDoc = null;
        // Column 4 is null when the LEFT OUTER JOIN finds no document; referenceDoc then stays
        // null.
        if (!mySqlDataReader.IsDBNull(4))
            referenceDoc = new ContentItem(mySqlDataReader.GetInt32(4), DbHelper.GetString(mySqlDataReader, 5), DbHelper.GetString(mySqlDataReader, 6));

        // A null parent marks a root topic and is mapped to 0, so 0 stands for "no parent".
        int myParentId = (mySqlDataReader.IsDBNull(7)) ? 0 : mySqlDataReader.GetInt32(7);

        // These indexes follow the column order in TOPIC_SELECT_FROM, so change both together.
        // Column 3 must be non-null, because GetBoolean throws on DBNull.
        return new DocumentNode(mySqlDataReader.GetInt32(0),
              DbHelper.GetString(mySqlDataReader, 1),
              DbHelper.GetString(mySqlDataReader, 2),
              referenceDoc,
              mySqlDataReader.GetBoolean(3),
              myParentId);

    }

    /// <summary>
    /// The trailing space lets callers append WHERE directly. Both tables have a title column:
    /// index 1 is the topic title and index 5 the document title.
    /// </summary>
    private const string TOPIC_SELECT_FROM = "SELECT rt.reference_topic_id, rt.title, rt.tag, rt.display_with_children, rd.reference_document_id, rd.title, rd.file_name, rt.parent_reference_topic_id " +
    "FROM reference_topic rt " +
    "LEFT OUTER JOIN reference_document rd on rt.reference_document_id = rd.reference_document_id ";

    // The object index to load from the data base
    private const int TOPIC_ID_COL = 0;
    /// <summary>
    /// These mirror the literal positions used in LoadTopic.
    /// </summary>
    private const int TOPIC_TITLE_COL = 1;
    private const int TOPIC_TAG_COL = 2;
    private const int TOPIC_DISPLAY_CHILDREN_COL = 3;
    private const int TOPIC_DOC_ID_COL = 4;
    private const int TOPIC_DOC_TITLE_COL = 5;
    private const int TOPIC_FILE_NAME_COL = 6;
    private const int TOPIC_PARENT_ID_COL = 7;

}
