using System;
using System.Data;

// This class limits the physical db structure from the object
// model.  Also, when we use a connection pool this will help us reuse
// connections.

public class ReferenceTopicTypeLoader
{
	public ReferenceTopicTypeLoader()
	{
	}

	public static TopicCategory LoadReferenceTopicType(string name)
	{
		TopicCategory topicType = null;
		IDataReader reader = null;
		// The connection is taken before the try, so a failure here is not wrapped in a
		// ChartException.
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();

		try
		{
			using (IDbCommand cmd = conn.CreateCommand())
			{
				// Fill command structure from parameters
				cmd.CommandText="SELECT reference_topic_type_id, name, title FROM reference_topic_type WHERE name = @typeName";
				cmd.CommandType = CommandType.Text;

				IDbDataParameter parm = cmd.CreateParameter();
				parm.ParameterName = "@typeName";
				parm.DbType = DbType.String;
				parm.Direction = ParameterDirection.Input;
				parm.Value = name;

				cmd.Parameters.Add(parm);

				// Open connection and data reader just before we actually will use it
				DatabaseConnection.OpenConnection(conn);
				// Execute and return the data reader
				reader = cmd.ExecuteReader();
			}
			// An unknown name yields null, not an exception; callers must check for that.
			if (reader.Read())
			{
				int referenceTopicTypeID = reader.GetInt32(0);
				// Root topics are loaded here on a second query while this reader is still open.
				topicType = new TopicCategory(referenceTopicTypeID, reader.GetString(1),
					reader.GetString(2), TopicRepository.GetRootTopics(referenceTopicTypeID));
			}
		}
		catch (Exception e)
		{
			throw new ChartException("Error retrieving ERG reference topic type named " + name, e);
		}
		finally
		{
			if (reader != null)
				reader.Close();

			if (conn != null)
				DatabaseConnection.CloseConnection(conn);
		}
		return topicType;
	}
}
