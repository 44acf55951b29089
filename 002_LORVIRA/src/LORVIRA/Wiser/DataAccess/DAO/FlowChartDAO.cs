/*
 * Loads a decision flow chart from the database in three linked queries. FindFlowChart reads the
 * chart row and loads its start decision through FindDecision, which in turn loads that decision's
 * answers through FindAnswers. Answers carry only the id of the next decision, so later decisions
 * are fetched one at a time by calling FindDecision again. Each method gets and closes its own
 * connection from DbConnectionFactory, and the nested calls run while the outer reader is still
 * open.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;

using LORVIRA.Wiser.Common.Util;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
    public class FlowChartDAO
    {
        public FlowChart FindFlowChart(int flowChartId)
        {
            IDbConnection l_conn = null;
            IDataReader reader = null;
            FlowChart flowChart = null;

            // Every failure, including the not-found exception thrown below, is caught and
            // rethrown as a DataAccessException with the original as its inner exception.
            try
            {
                l_conn = DbConnectionFactory.Instance.GetConnection();

                using (IDbCommand queryCommand = l_conn.CreateCommand())
                {                    
                    // The id is bound as an Int32 parameter rather than joined into the query
                    // text.
                    queryCommand.CommandText = "select title, description, start_decision_id from flow_chart where flow_chart_id = @flowChartId";
                    queryCommand.CommandType = CommandType.Text;

                    //flowChartId
                    IDbDataParameter param = queryCommand.CreateParameter();
                    param.ParameterName = "@flowChartId";
                    param.DbType = DbType.Int32;
                    param.Direction = ParameterDirection.Input;
                    param.Value = flowChartId;
                    queryCommand.Parameters.Add(param);

                    DbConnectionFactory.Open(l_conn);
                    reader = queryCommand.ExecuteReader();
                }

                // Only the first row is used; a chart id with no row ends in the not-found
                // exception.
                if (reader.Read())
                {
                    // Columns are read by position: 0 is the title, 1 the description and 2 the
                    // start decision id. The start decision is loaded here, before this reader is
                    // closed.
                    flowChart = new FlowChart(flowChartId, QueryUtil.GetString(reader, 0), QueryUtil.GetString(reader, 1),
                        FindDecision((int)reader[2]));
                }
                else
                {
                    throw new DataAccessException("The requested flow chart (" + flowChartId + ") does not exist.");
                }

            }
            catch (Exception e)
            {
                // The message is generic; the inner exception shows whether the row was missing or
                // the query failed.
                throw new DataAccessException("Error retrieving flow chart information.", e);
            }
            finally
            {
                // The reader is closed before its connection, on both success and failure.
                if (reader != null)
                    reader.Close();
                if (l_conn != null)
                    DbConnectionFactory.Close(l_conn);
            }

            return flowChart;
        }

        public FlowDecision FindDecision(int flowDecisionId)
        {
            IDbConnection l_conn = null;
            IDataReader reader = null;
            FlowDecision flowDecision = null;

            try
            {
                l_conn = DbConnectionFactory.Instance.GetConnection();

                using (IDbCommand queryCommand = l_conn.CreateCommand())
                {
                    queryCommand.CommandText =
                        "select description, history_desc from flow_decision where flow_decision_id = @flowDecisionId";
                    queryCommand.CommandType = CommandType.Text;

                    //flowDecisionId
                    IDbDataParameter param = queryCommand.CreateParameter();
                    param.ParameterName = "@flowDecisionId";
                    param.DbType = DbType.Int32;
                    param.Direction = ParameterDirection.Input;
                    param.Value = flowDecisionId;
                    queryCommand.Parameters.Add(param);

                    DbConnectionFactory.Open(l_conn);
                    reader = queryCommand.ExecuteReader();
                }

                if (reader.Read())
                {
                    // Answers are loaded together with each decision, so a returned FlowDecision
                    // always has its answer list, which may be empty.
                    flowDecision = new FlowDecision(flowDecisionId, QueryUtil.GetString(reader, 0), QueryUtil.GetString(reader, 1),
                        FindAnswers(flowDecisionId));
                }
                else
                {
                    throw new DataAccessException("The requested flow decision (" + flowDecisionId + ") does not exist.");
                }

            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving flow decision information.", e);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (l_conn != null)
                    DbConnectionFactory.Close(l_conn);
            }

            return flowDecision;
        }

        /// <summary>
        /// Returns answers in display_order, and an empty list rather than an error when a decision
        /// has none.
        /// </summary>
        protected List<FlowAnswer> FindAnswers(int sourceDecisionId)
        {
            IDbConnection l_conn = null;
            IDataReader reader = null;
            List<FlowAnswer> answers = new List<FlowAnswer>();

            try
            {
                l_conn = DbConnectionFactory.Instance.GetConnection();

                using (IDbCommand queryCommand = l_conn.CreateCommand())
                {
                    queryCommand.CommandText =
                        "select description, dest_decision_id from flow_answer where source_decision_id = @sourceDecisionId order by display_order";
                    queryCommand.CommandType = CommandType.Text;

                    //sourceDecisionId
                    IDbDataParameter param = queryCommand.CreateParameter();
                    param.ParameterName = "@sourceDecisionId";
                    param.DbType = DbType.Int32;
                    param.Direction = ParameterDirection.Input;
                    param.Value = sourceDecisionId;
                    queryCommand.Parameters.Add(param);

                    DbConnectionFactory.Open(l_conn);
                    reader = queryCommand.ExecuteReader();
                }

                while (reader.Read())
                {
                    // Each answer keeps its text and the destination decision id, not the decision
                    // itself, so loading a decision never goes further into the chart than its own
                    // answers.
                    answers.Add(new FlowAnswer(QueryUtil.GetString(reader, 0), (int)reader[1]));
                }

            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving flow answers.", e);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (l_conn != null)
                    DbConnectionFactory.Close(l_conn);
            }

            return answers;
        }
    }
}
