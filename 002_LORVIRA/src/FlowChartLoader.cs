/*
 * Builds a flow chart from its tag. LoadFlowChart reads the chart row and calls LoadFlowDecision
 * for its start decision, which in turn calls LoadFlowAnswers for that decision's answer options.
 * The calls nest while the outer reader is still open, so up to three readers exist at once, each
 * on a connection requested separately from DatabaseConnection. Answers carry only a destination
 * decision id, so only the start decision is loaded eagerly; later decisions are fetched by id
 * through the public LoadFlowDecision. Every failure is rethrown as a ChartException.
 */
using System;
using System.Collections.Generic;
using System.Data;

public class FlowChartLoader
{
    #region Public Methods

    /// <summary>
    /// Retrieve flow chart data.
    /// </summary>
    /// <param name="tag">Tag of flow chart to retrieve</param>
    /// <returns>A FlowChart object</returns>
    /// <exception cref="ChartException">Thrown when error occurs</exception>
    public FlowChart LoadFlowChart(string tag)
    {
        IDbConnection conn=null;
        IDataReader reader=null;
        FlowChart flowChart=null;

        try
        {
            conn = DatabaseConnection.Instance.GetConnection();
            using (IDbCommand cmd = conn.CreateCommand())
            {
                // The tag is the lookup key and is passed into the FlowChart as given, not read
                // back from the row.
                cmd.CommandText="select title, description, start_decision_id, preview_image from flow_chart where tag = @tag";
                cmd.CommandType = CommandType.Text;

                IDbDataParameter parm = cmd.CreateParameter();
                parm.ParameterName = "@tag";
                parm.DbType=DbType.String;
                parm.Direction=ParameterDirection.Input;
                parm.Value = tag;

                cmd.Parameters.Add(parm);

                // Open connection and data reader just before we actually will use it
                DatabaseConnection.OpenConnection(conn);
                // Execute and return the data reader
                reader = cmd.ExecuteReader();
            }

            if (reader.Read())
            {
                // start_decision_id (column 2) is cast directly to int, so a null value fails the
                // cast and is reported as a ChartException. The preview image bytes come from
                // column 3 through DbHelper.GetBytes.
                flowChart = new FlowChart(tag, DbHelper.GetString(reader, 0),
                    DbHelper.GetString(reader, 1), LoadFlowDecision((int)reader[2]),
					DbHelper.GetBytes(reader, 3));
            }
            else
            {
                // This is caught by the catch below, so a missing chart reaches the caller as
                // "Error retrieving flow chart information." with this message inside.
                throw new ChartException("The requested flow chart (" + tag + ") does not exist.");
            }
        }
        catch (Exception e)
        {
            // Nested failures stack up. A missing start decision 7 arrives as this message,
            // wrapping "Error retrieving flow decision information.", which wraps "The requested
            // flow decision (7) does not exist."
            throw new ChartException("Error retrieving flow chart information.", e);
        }
        finally
        {
            if (reader != null)
                reader.Close();

            if (conn != null)
                DatabaseConnection.CloseConnection(conn);
        }
        return flowChart;
    }

    public FlowDecision LoadFlowDecision(int flowDecisionId)
    {
        IDbConnection conn=null;
        IDataReader reader=null;
        FlowDecision flowDecision=null;

        try
        {
            conn = DatabaseConnection.Instance.GetConnection();
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText="select description, history_desc from flow_decision where flow_decision_id = @flowDecisionId";
                cmd.CommandType = CommandType.Text;

                IDbDataParameter parm = cmd.CreateParameter();
                parm.ParameterName = "@flowDecisionId";
                parm.DbType = DbType.Int32;
                parm.Direction = ParameterDirection.Input;
                parm.Value = flowDecisionId;

                cmd.Parameters.Add(parm);

                // Open connection and data reader just before we actually will use it
                DatabaseConnection.OpenConnection(conn);
                // Execute and return the data reader
                reader = cmd.ExecuteReader();
            }

            if (reader.Read())
            {
                // The decision's id comes from the argument, and its answers are loaded with that
                // same id as source_decision_id.
                flowDecision = new FlowDecision(flowDecisionId, DbHelper.GetString(reader, 0),
                    DbHelper.GetString(reader, 1), LoadFlowAnswers(flowDecisionId));
            }
            else
            {
                throw new ChartException("The requested flow decision (" + flowDecisionId + ") does not exist.");
            }
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving flow decision information.", e);
        }
        finally
        {
            if (reader != null)
                reader.Close();

            if (conn != null)
                DatabaseConnection.CloseConnection(conn);
        }
        return flowDecision;
    }

    /// <summary>
    /// Protected, so only this class or its subclasses can load answers apart from their owning
    /// decision.
    /// </summary>
    protected List<AnswerOption> LoadFlowAnswers(int flowDecisionId)
    {
        IDbConnection conn=null;
        IDataReader reader=null;
        List<AnswerOption> flowAnswers = new List<AnswerOption>();

        try
        {
            conn = DatabaseConnection.Instance.GetConnection();
            using (IDbCommand cmd = conn.CreateCommand())
            {
                // display_order fixes the order in which answers appear. A decision with no
                // answers yields an empty list.
                cmd.CommandText="select description, dest_decision_id from flow_answer where source_decision_id = @sourceDecisionId order by display_order";
                cmd.CommandType = CommandType.Text;

                IDbDataParameter parm = cmd.CreateParameter();
                parm.ParameterName = "@sourceDecisionId";
                parm.DbType = DbType.Int32;
                parm.Direction = ParameterDirection.Input;
                parm.Value = flowDecisionId;

                cmd.Parameters.Add(parm);

                // Open connection and data reader just before we actually will use it
                DatabaseConnection.OpenConnection(conn);
                // Execute and return the data reader
                reader = cmd.ExecuteReader();
            }

            while (reader.Read())
            {
                // dest_decision_id is cast straight to int, so one answer with a null destination
                // makes the whole load fail.
                flowAnswers.Add(new AnswerOption(DbHelper.GetString(reader, 0), (int)reader[1]));
            }
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving flow answers.", e);
        }
        finally
        {
            if (reader != null)
                reader.Close();

            if (conn != null)
                DatabaseConnection.CloseConnection(conn);
        }
        return flowAnswers;
    }
	#endregion
}
