/*
 * Wraps the reference-topic DAO calls for one topic type (ERG, RAD or BIO). ReferenceTopicType
 * must be set first, because the title and the topic queries all read the type it loads.
 */
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.DAO;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.Logic
{
	public enum ReferenceEnums
	{
		ERG,
		RAD,
		BIO
	}

	public class ReferenceTopicList
	{
		private ReferenceTopicType referenceTopicType;

		public ReferenceEnums ReferenceTopicType
		{
			// The type is looked up by the enum member's name, so ERG is looked up as "ERG". Until
			// this is set, referenceTopicType is null and Title cannot be read.
			set {	referenceTopicType = ReferenceTopicDAO.FindReferenceTopicTypeByName(value.ToString());}
		}

		public string Title
		{
			get
			{
				return referenceTopicType.Title;
			}
		}

		public ReferenceTopic GetParentReferenceTopic()
		{
			return ReferenceTopicDAO.FindParentTopicsByType(referenceTopicType);			
		}

		public List<ReferenceTopic> AllReferenceTopics
		{
			get
			{
				return ReferenceTopicDAO.FindReferenceTopicsByType(referenceTopicType);
			}
		}

		public List<ReferenceTopic> GetReferenceTopicChildren(ReferenceTopic referenceTopic)
		{
			return ReferenceTopicDAO.FindReferenceTopicChildren(referenceTopic);
		}


		public ReferenceDocument GetReferenceDocument(ReferenceTopic referenceTopic)
		{			
			// Passes the topic's ReferenceDocument to FindReferenceDocument, then returns that
			// same object.
			ReferenceDocumentDAO.FindReferenceDocument(referenceTopic.ReferenceDocument);
			return referenceTopic.ReferenceDocument;
		}

		public ReferenceDocument GetReferenceDocumentByFileName(string fileName)
		{			
			return ReferenceDocumentDAO.FindReferenceDocumentByFileName(fileName);
		}
	}
}
