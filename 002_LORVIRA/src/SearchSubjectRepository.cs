/*
 * Reads rows of the search_subject table into SearchSubject objects by id, by value or by type.
 * Each method takes a connection from DatabaseConnection, opens it, runs one query and maps rows
 * through ReadSearchSubject. Its finally block closes the reader and then the connection. Any
 * exception is wrapped in a ChartException. FindById and FindByName return null when no row
 * matches; FindByType returns an empty list.
 */
using System;
using System.Collections;
using System.Data;

using LORVIRA.Wiser.DataAccess.Data;

public class SearchSubjectRepository
{
	private const string TABLE_NAME = "search_subject";
	private const string SEARCH_SUBJECT_ID = "search_subject_id";
	private const string SEARCH_SUBJECT_TYPE_ID = "search_subject_type_id";
	private const string VALUE = "value";
	private const string SHORT_VALUE = "short_value";
	private const string DISPLAY_ORDER = "display_order";
	private const string QUERYSTRING = "Select search_subject_id, search_subject_type_id, value, short_value from search_subject where ";
	private const string FINDBYID_QUERYSTRING = "Select search_subject_id, search_subject_type_id, value, short_value from search_subject where search_subject_id=";
	private const string FINDBYNAME_QUERYSTRING = "Select search_subject_id, search_subject_type_id, value, short_value from search_subject where value=";
	private const string FINDBYTYPE_QUERYSTRING = "Select search_subject_id, search_subject_type_id, value, short_value from search_subject where search_subject_type_id=";

	public SearchSubjectRepository()
	{
	}

	public SearchSubject FindById(int id)
	{
		SearchSubject searchSubject = null;
		IDataReader reader = null;
		IDbConnection connection = DatabaseConnection.Instance.GetConnection();
		try
		{
			using ( IDbCommand command = connection.CreateCommand() )
			{
				// id is an int, so only its digits are appended to the SQL text.
				command.CommandText = FINDBYID_QUERYSTRING + id;
				command.CommandType = CommandType.Text;
				DatabaseConnection.OpenConnection( connection );
				// SingleRow means only the first match is read.
				reader = command.ExecuteReader( CommandBehavior.SingleRow );
			}
			if ( reader.Read() )
			{
				searchSubject = ReadSearchSubject( reader );
			}
			return searchSubject;
		}
		catch ( Exception ex )
		{
			throw new ChartException( "Error retrieving search subject!", ex );
		}
		finally
		{
			// reader stays null when the failure happens before ExecuteReader, so only a reader
			// that was opened gets closed.
			if ( reader != null )
			{
				reader.Close();
			}
			if ( connection != null )
			{
				DatabaseConnection.CloseConnection( connection );
			}
		}
	}

	public SearchSubject FindByName(string name)
	{
		SearchSubject searchSubject = null;
		IDataReader reader = null;
		IDbConnection connection = DatabaseConnection.Instance.GetConnection();
		try
		{
			using ( IDbCommand command = connection.CreateCommand() )
			{
				IDbDataParameter parameter = command.CreateParameter();
				// The provider-specific parameter name is used both for the parameter and as the
				// placeholder in the SQL text. A null name is sent as DBNull.Value.
				parameter.ParameterName = DatabaseConnection.GetParameterName( VALUE );
				parameter.Value = (object)name ?? DBNull.Value;
				command.Parameters.Add( parameter );
				command.CommandText = FINDBYNAME_QUERYSTRING + parameter.ParameterName;
				command.CommandType = CommandType.Text;
				DatabaseConnection.OpenConnection( connection );
				reader = command.ExecuteReader( CommandBehavior.SingleRow );
			}
			if ( reader.Read() )
			{
				searchSubject = ReadSearchSubject( reader );
			}
			return searchSubject;
		}
		catch ( Exception ex )
		{
			throw new ChartException( "Error retrieving search subject!", ex );
		}
		finally
		{
			if ( reader != null )
			{
				reader.Close();
			}
			if ( connection != null )
			{
				DatabaseConnection.CloseConnection( connection );
			}
		}
	}

	public ArrayList FindByType(SearchSubjectType type)
	{
		ArrayList searchSubjects = new ArrayList();
		IDataReader reader = null;
		IDbConnection connection = DatabaseConnection.Instance.GetConnection();
		try
		{
			using ( IDbCommand command = connection.CreateCommand() )
			{
				// The enum's integer value selects the type, and rows come back ordered by
				// display_order.
				command.CommandText = FINDBYTYPE_QUERYSTRING + (int)type + " order by display_order";
				command.CommandType = CommandType.Text;
				DatabaseConnection.OpenConnection( connection );
				reader = command.ExecuteReader();
			}
			while ( reader.Read() )
			{
				searchSubjects.Add( ReadSearchSubject( reader ) );
			}
			return searchSubjects;
		}
		catch ( Exception ex )
		{
			throw new ChartException( "Error retrieving search_subjects!", ex );
		}
		finally
		{
			if ( reader != null )
			{
				reader.Close();
			}
			if ( connection != null )
			{
				DatabaseConnection.CloseConnection( connection );
			}
		}
	}

	private SearchSubject ReadSearchSubject(IDataReader reader)
	{
		SearchSubject searchSubject = new SearchSubject();
		// column tracks the SELECT ordinal so that the IsDBNull check lands on short_value, at
		// index 3. The first three fields are read by name and cast directly, so a DBNull in them
		// throws and the caller wraps it.
		int column = 0;
		searchSubject.SearchSubjectID = (int)reader[SEARCH_SUBJECT_ID];
		column++;
		searchSubject.Type = (SearchSubjectType)reader[SEARCH_SUBJECT_TYPE_ID];
		column++;
		searchSubject.SearchSubjectValue = (string)reader[VALUE];
		column++;
		// A null short_value leaves ShortValue at its default.
		if ( !reader.IsDBNull( column ) )
		{
			searchSubject.ShortValue = (string)reader[SHORT_VALUE];
		}
		return searchSubject;
	}
}
