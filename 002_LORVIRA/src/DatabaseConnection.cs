/*
 * Builds one shared database connection string from application settings and hands out connections
 * for the configured database type. Instance creates the object on first access. That constructor
 * also overwrites the static databaseType and useApplicationPath fields, so the static helpers see
 * the "sqlite" default until Instance has been touched. Repositories call GetConnection, then
 * OpenConnection before running a command and CloseConnection afterwards. For "sqlce" the open and
 * close helpers do nothing, which leaves the single shared connection open.
 */
using System;
using System.Data;
using System.Data.SQLite;

/// <summary>
/// Provides the configured database connection.
/// </summary>
public class  DatabaseConnection
{
	private const string PASSWORD = "YOUR_DATABASE_PASSWORD";
	private const string DEFAULT_FILENAME = "wiser.db";
	private const string DATASOURCE_TAG = "Data Source=";
	private const string SQL_CE = "sqlce";
	private const string SQL_2000 = "sql2000";
	private const string JET = "Jet";
	private const string SQLITE = "sqlite";
	private const string PASSWORD_LABEL = "Password = ";

	/// <summary>
	/// Created lazily by the Instance getter, which checks for null without any locking.
	/// </summary>
	private static DatabaseConnection instance = null;
	private static string databaseType = SQLITE;
	private static bool useApplicationPath = true;

	private IDbConnection connection;
	/// <summary>
	/// Default used when no "Connection String" setting exists; the constructor may rewrite it.
	/// </summary>
	private string connectionString = DATASOURCE_TAG + DEFAULT_FILENAME;

	/// <summary>
	/// Settings override the defaults; with "Use Application Path" the file name after Data Source=
	/// is joined to the application folder.
	/// </summary>
	private DatabaseConnection()
	{
		try
		{
			string setting = AppSettings.GetSetting("Connection String");
			if (setting != null)
			{
				connectionString = setting;
			}

			setting = AppSettings.GetSetting("Database Type");
			if (setting != null)
			{
				databaseType = setting;
			}

			setting = AppSettings.GetSetting("Use Application Path");
			if (setting != null)
			{
				useApplicationPath = bool.Parse(setting);
			}

			// Splits the string at "Data Source=" and joins the file part to the application
			// folder. For example, "Data Source=wiser.db" with folder C:\App becomes "Data
			// Source=C:\App\wiser.db".
			if (useApplicationPath)
			{
				int index = connectionString.IndexOf(DATASOURCE_TAG);
				string prefix = connectionString.Substring(0, index + DATASOURCE_TAG.Length);
				string appPath = AppPaths.ResolveAppRelativePath("");
				string fileName = connectionString.Substring(index + DATASOURCE_TAG.Length);
				connectionString = prefix + System.IO.Path.Combine(appPath, fileName);
			}

			// The password clause is appended after the path rewrite, so it never becomes part of
			// the file name.
			connectionString += ";" + PASSWORD_LABEL + PASSWORD;
		}
		catch (Exception e)
		{
			// Any failure, including a non-boolean "Use Application Path" value, surfaces as a
			// ChartException.
			throw new ChartException("Error retrieving configuration data!", e);
		}
	}

	~DatabaseConnection()
	{
		try
		{
			// Only the connection last stored in the field is closed here.
			if (connection != null && connection.State == ConnectionState.Open)
			{
				connection.Close();
			}
		}
		catch (ObjectDisposedException)
		{
			// At process exit the connection may have been finalized first; it is closed then.
		}
	}

	public static DatabaseConnection Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new DatabaseConnection();
			}

			return instance;
		}
	}

	public IDbConnection GetConnection()
	{
		try
		{
			// For sqlite every call returns a new, unopened SQLiteConnection, which also replaces
			// the field. Callers open it through OpenConnection.
			if (databaseType.Equals(SQLITE))
			{
				connection = new SQLiteConnection(connectionString);
			}
			else if (databaseType.Equals(SQL_CE))
			{
				// For sqlce the existing field connection is reused and opened here if it is
				// closed.
				if (connection.State == ConnectionState.Closed)
				{
					connection.Open();
				}
			}

			return connection;
		}
		catch (Exception e)
		{
			throw new ChartException("Unable to create database connection.", e);
		}
	}

	public static string GetParameterName(string name)
	{
		string parameterName = null;
		// sqlce uses positional "?" markers. Other types get a named marker, so "abbreviation"
		// becomes "@abbreviation".
		if (databaseType.Equals(SQL_CE))
		{
			parameterName = "?";
		}
		else
		{
			parameterName = "@" + name;
		}

		return parameterName;
	}

	public static void CloseConnection(IDbConnection conn)
	{
		// Closing is skipped for sqlce so the shared connection stays open. It is also skipped for
		// null or already-closed connections.
		if (!databaseType.Equals(SQL_CE) && conn != null && conn.State == ConnectionState.Open)
		{
			conn.Close();
		}
	}

	public static void OpenConnection(IDbConnection conn)
	{
		// Mirrors CloseConnection: an sqlce connection is opened in GetConnection, not here.
		if (!databaseType.Equals(SQL_CE) && conn != null && conn.State == ConnectionState.Closed)
		{
			conn.Open();
		}
	}
}
