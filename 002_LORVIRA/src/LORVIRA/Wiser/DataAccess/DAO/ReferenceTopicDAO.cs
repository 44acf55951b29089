/*
 * Reads reference topic types and topics from the ERG database and builds ReferenceTopicType,
 * ReferenceTopic and ReferenceDocument objects from the rows. Every method follows the same
 * sequence: take a connection from DbConnectionFactory, build the SQL, open through the factory,
 * run a reader and map columns by index. In finally, each method closes the reader before handing
 * the connection to the factory's Close. Any failure is rethrown as a DataAccessException that
 * names the key looked up. The type found by name supplies the id the other queries filter on, and
 * FindReferenceTopicChildren walks one level down from a given topic.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using LORVIRA.Wiser.DataAccess.Data;

using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
    /// <summary>
    /// This class contains all the db access methods for guide page reference topic tables in the ERG database
    /// </summary>
    public class ReferenceTopicDAO
    {
        /// <summary>
        /// Method to retreive the reference topic type based on the 
        /// name passed in.
        /// </summary>
        /// <param name="name">The name of the reference topic type</param>
        /// <returns>A ReferenceTopicType object populated with its properties</returns>
        public static ReferenceTopicType FindReferenceTopicTypeByName(string name)
        {
            // Create a placholder for the reference topic type retrieved from the db
            ReferenceTopicType referenceTopic = new ReferenceTopicType();

            // Declared outside the try block so that finally can close it.
            IDataReader dataReader = null;

            // Get a DB connection
            IDbConnection dbConn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                // Only the command is disposed here. The reader it returns stays open past this
                // block and is closed in finally, before the connection.
                using (IDbCommand sqlCmd = dbConn.CreateCommand())
                {

                    StringBuilder queryString = new StringBuilder();

                    // Gives @name for SQLite and ? for SQL CE; the same string names the parameter
                    // and appears in the SQL.
                    string nameParamName = DbConnectionFactory.BuildParameter("name");

                    // LIKE is used rather than =, so % or _ in the name act as wildcards, and
                    // letter-case matching follows the database's LIKE rules.
                    queryString.Append("SELECT reference_topic_type_id, name, title FROM reference_topic_type ")
                                .Append("WHERE name like " + nameParamName);

                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.CommandText = queryString.ToString();

                    IDbDataParameter nameParam = sqlCmd.CreateParameter();
                    nameParam.ParameterName = nameParamName;
                    // A null name is sent as an empty string, which LIKE matches only against
                    // empty names.
                    nameParam.Value = name ?? string.Empty;
                    sqlCmd.Parameters.Add(nameParam);

                    // For SQL CE the factory leaves the connection as it is.
                    DbConnectionFactory.Open(dbConn);
                    dataReader = sqlCmd.ExecuteReader();
                }

                // move to the first record
                if (dataReader.Read())
                {
                    // populate the referencetopic out param
                    referenceTopic.ReferenceTopicTypeId = dataReader.GetInt32(0);
                    // GetString throws on a NULL column, so name and title must be filled in any
                    // matching row.
                    referenceTopic.Name = dataReader.GetString(1);
                    referenceTopic.Title = dataReader.GetString(2);
                }
                // With no matching row this is an empty ReferenceTopicType, never null. With
                // several rows only the first is used, in whatever order the database returns
                // them.
                return referenceTopic;
            }
            catch (Exception ex)
            {
                // The message includes the requested name, and the original error is kept as the
                // inner exception.
                throw new DataAccessException("Error retrieving ERG reference topic name " + name, ex);
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                if (dbConn != null)
                {
                    // Going through the factory leaves a SQL CE connection open and closes any
                    // other type.
                    DbConnectionFactory.Close(dbConn);
                }

            }
        }

        /// <summary>
        /// Retrieves all reference topics of a certain type
        /// </summary>
        /// <param name="referenceTopicType">The reference topic type you'd like to see all of</param>
        /// <returns>A list of referencetopics of the type passed in</returns>
        public static List<ReferenceTopic> FindReferenceTopicsByType(ReferenceTopicType referenceTopicType)
        {
            // Create a placholder for the reference topics retrieved from the db
            List<ReferenceTopic> referenceTopicList = new List<ReferenceTopic>();

            IDataReader dataReader = null;

            // Get a DB connection
            IDbConnection dbConn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand sqlCmd = dbConn.CreateCommand())
                {

                    StringBuilder queryString = new StringBuilder();

                    // Columns by index: 0 topic id, 1 document id, 2 parent id, 3 topic title, 4
                    // display order, 5 tag, 6 document title, 7 file name. The LEFT OUTER JOIN
                    // keeps topics without a document, and their columns 6 and 7 come back NULL.
                    // The type id is an int written straight into the SQL text.
                    queryString.Append("SELECT reference_topic_id, rt.reference_document_id, ")
                                .Append("parent_reference_topic_id, rt.title, display_order, ")
                                .Append("tag, rd.title, rd.file_name ")
                                .Append("FROM reference_topic rt LEFT OUTER JOIN reference_document rd on rt.reference_document_id = rd.reference_document_id ")
                                .Append("WHERE reference_topic_type_id = ")
                                .Append(referenceTopicType.ReferenceTopicTypeId);

                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.CommandText = queryString.ToString();

                    DbConnectionFactory.Open(dbConn);
                    dataReader = sqlCmd.ExecuteReader();
                }

                // could be multiple records
                while (dataReader.Read())
                {
                    ReferenceTopic referenceTopic = new ReferenceTopic();

                    referenceTopic.ReferenceTopicId = dataReader.GetInt32(0);

                    // The parent is a stub that carries only its id; its other fields are not
                    // loaded.
                    if (!dataReader.IsDBNull(2))
                    {
                        ReferenceTopic parentReferenceTopic = new ReferenceTopic();
                        parentReferenceTopic.ReferenceTopicId = dataReader.GetInt32(2);
                        referenceTopic.ParentReferenceTopic = parentReferenceTopic;
                    }

                    if (!dataReader.IsDBNull(3))
                    {
                        referenceTopic.Title = dataReader.GetString(3);
                    }

                    // Read without a null check, so display_order must be filled in every row.
                    referenceTopic.DisplayOrder = dataReader.GetInt32(4);

                    if (!dataReader.IsDBNull(5))
                    {
                        referenceTopic.Tag = dataReader.GetString(5);
                    }

                    // A document is attached only when its id, title and file name are all
                    // present. Otherwise the topic keeps whatever ReferenceDocument it was
                    // constructed with.
                    if (!dataReader.IsDBNull(1) && !dataReader.IsDBNull(6) && !dataReader.IsDBNull(7))
                    {
                        ReferenceDocument referenceDocument = new ReferenceDocument();
                        referenceDocument.ReferenceDocumentId = dataReader.GetInt32(1);
                        referenceDocument.Title = dataReader.GetString(6);
                        referenceDocument.FileName = dataReader.GetString(7);
                        referenceTopic.ReferenceDocument = referenceDocument;
                        // A topic without its own title takes the document's title: a NULL
                        // rt.title with a document titled X gives the topic the title X.
                        if (referenceTopic.Title == null)
                        {
                            referenceTopic.Title = referenceDocument.Title;
                        }
                    }

                    referenceTopicList.Add(referenceTopic);
                }

                // The query has no ORDER BY, so the list follows the database's row order, not
                // DisplayOrder. An unknown type id gives an empty list.
                return referenceTopicList;
            }
            catch (Exception ex)
            {
                // The message names the type id, and the cause is kept as the inner exception.
                throw new DataAccessException("Error retrieving ERG reference topic type id " + referenceTopicType.ReferenceTopicTypeId, ex);
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                if (dbConn != null)
                {
                    DbConnectionFactory.Close(dbConn);
                }

            }
        }

        /// <summary>
        /// Retrieves the parent reference topic of a certain type
        /// </summary>
        /// <param name="referenceTopicType">The reference topic type whose parent topic you'd like to see</param>
        /// <returns>The parent reference topic of the type passed in</returns>        
        public static ReferenceTopic FindParentTopicsByType(ReferenceTopicType referenceTopicType)
        {
            // Create a placholder for the reference topic retrieved from the db
            ReferenceTopic referenceTopic = new ReferenceTopic();

            IDataReader dataReader = null;

            // Get a DB connection
            IDbConnection dbConn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand sqlCmd = dbConn.CreateCommand())
                {

                    StringBuilder queryString = new StringBuilder();

                    // Matches top-level topics only, where parent_reference_topic_id is null.
                    // Columns: 0 id, 1 document id, 2 title, 3 display order, 4 tag, 5
                    // display_with_children. There is no document join, so the document title and
                    // file name are not loaded.
                    queryString.Append("SELECT reference_topic_id, reference_document_id, title, display_order, tag,display_with_children ")
                                .Append("FROM reference_topic WHERE parent_reference_topic_id is null AND reference_topic_type_id = ")
                                .Append(referenceTopicType.ReferenceTopicTypeId);

                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.CommandText = queryString.ToString();

                    DbConnectionFactory.Open(dbConn);
                    dataReader = sqlCmd.ExecuteReader();
                }

                // could be multiple records in a table, but not in this case.
                while (dataReader.Read())
                {
                    // Each row replaces the previous object, so when several top-level topics
                    // exist, the last row read is returned.
                    referenceTopic = new ReferenceTopic();

                    referenceTopic.ReferenceTopicId = dataReader.GetInt32(0);

                    if (!dataReader.IsDBNull(1))
                    {
                        // Writes into the topic's existing ReferenceDocument instead of creating
                        // one, so it relies on ReferenceTopic providing a non-null document.
                        referenceTopic.ReferenceDocument.ReferenceDocumentId = dataReader.GetInt32(1);
                    }

                    if (!dataReader.IsDBNull(2))
                    {
                        referenceTopic.Title = dataReader.GetString(2);
                    }

                    referenceTopic.DisplayOrder = dataReader.GetInt32(3);

                    if (!dataReader.IsDBNull(4))
                    {
                        referenceTopic.Tag = dataReader.GetString(4);
                    }

                    // Read with GetBoolean and no null check, so display_with_children must be
                    // filled in.
                    referenceTopic.DisplayWithChildren = dataReader.GetBoolean(5);
                }

                // With no top-level topic, this is the fresh empty ReferenceTopic made at the
                // start, not null.
                return referenceTopic;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error retrieving ERG reference parent topic type for topic type id " + referenceTopicType.ReferenceTopicTypeId, ex);
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                if (dbConn != null)
                {
                    DbConnectionFactory.Close(dbConn);
                }

            }
        }


        /// <summary>
        /// Retrieves all child reference topics of a certain parent reference topic
        /// </summary>
        /// <param name="parentReferenceTopic">The parent reference topic you'd like to see all the children of</param>
        /// <returns>A list of referencetopics of the type passed in</returns>        
        public static List<ReferenceTopic> FindReferenceTopicChildren(ReferenceTopic parentReferenceTopic)
        {
            // Create a placholder for the reference topics retrieved from the db
            List<ReferenceTopic> referenceTopicList = new List<ReferenceTopic>();

            IDataReader dataReader = null;

            // Get a DB connection
            IDbConnection dbConn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand sqlCmd = dbConn.CreateCommand())
                {

                    StringBuilder queryString = new StringBuilder();

                    // Columns: 0 id, 1 document id, 2 topic title, 3 display order, 4 tag, 5
                    // document title, 6 file name. Only direct children of the given topic match,
                    // not deeper descendants.
                    queryString.Append("SELECT reference_topic_id, rt.reference_document_id, ")
                                .Append("rt.title, display_order, tag, ")
                                .Append("rd.title, rd.file_name ")
                                .Append("FROM reference_topic rt LEFT OUTER JOIN reference_document rd on rt.reference_document_id = rd.reference_document_id ")
                                .Append("WHERE parent_reference_topic_id =")
                                .Append(parentReferenceTopic.ReferenceTopicId);

                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.CommandText = queryString.ToString();

                    DbConnectionFactory.Open(dbConn);
                    dataReader = sqlCmd.ExecuteReader();
                }

                // could be multiple records
                while (dataReader.Read())
                {
                    ReferenceTopic referenceTopic = new ReferenceTopic();

                    // Every child refers to the same parent object that was passed in, not to a
                    // copy.
                    referenceTopic.ParentReferenceTopic = parentReferenceTopic;
                    referenceTopic.ReferenceTopicId = dataReader.GetInt32(0);

                    // Unlike FindReferenceTopicsByType, the document fields are filled one at a
                    // time into the existing ReferenceDocument, so a child can end up with a
                    // document id but no file name.
                    if (!dataReader.IsDBNull(1))
                    {
                        referenceTopic.ReferenceDocument.ReferenceDocumentId = dataReader.GetInt32(1);
                    }

                    if (!dataReader.IsDBNull(2))
                    {
                        referenceTopic.Title = dataReader.GetString(2);
                    }

                    referenceTopic.DisplayOrder = dataReader.GetInt32(3);

                    if (!dataReader.IsDBNull(4))
                    {
                        referenceTopic.Tag = dataReader.GetString(4);
                    }

                    // The topic title falls back to the document title only when the joined
                    // document has a title.
                    if (!dataReader.IsDBNull(5))
                    {
                        referenceTopic.ReferenceDocument.Title = dataReader.GetString(5);
                        if (referenceTopic.Title == null)
                        {
                            referenceTopic.Title = referenceTopic.ReferenceDocument.Title;
                        }
                    }
                    if (!dataReader.IsDBNull(6))
                    {
                        referenceTopic.ReferenceDocument.FileName = dataReader.GetString(6);
                    }

                    referenceTopicList.Add(referenceTopic);
                }

                // A parent with no children gives an empty list, and the order is the database's,
                // not DisplayOrder.
                return referenceTopicList;
            }
            catch (Exception ex)
            {
                // The message names the parent id, and the cause is kept as the inner exception.
                throw new DataAccessException("Error retrieving ERG reference topic children for parent reference topic id " + parentReferenceTopic.ReferenceTopicId, ex);
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                if (dbConn != null)
                {
                    DbConnectionFactory.Close(dbConn);
                }

            }
        }
    }

}
