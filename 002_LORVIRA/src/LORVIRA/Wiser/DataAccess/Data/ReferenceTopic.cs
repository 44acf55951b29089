/*
 * Serializable node in a reference document's topic tree. Each topic points to its document and,
 * through ParentReferenceTopic, to its parent, and it carries a title, display order and tag.
 * Equality and hashing use only ReferenceTopicId, so separately loaded instances of one topic
 * compare equal and land in the same hash bucket.
 */
using System;

namespace LORVIRA.Wiser.DataAccess.Data
{
	[Serializable]
	public class ReferenceTopic
	{
		private int referenceTopicId;
		private ReferenceDocument referenceDocument;
		private ReferenceTopic parentReferenceTopic;
		private string title;
		private int displayOrder;
		private string tag;
		private bool displayWithChildren;

		public int ReferenceTopicId 
		{
			get{return referenceTopicId;}
			set{referenceTopicId = value;}
		}

		public ReferenceDocument ReferenceDocument
		{
			get{return referenceDocument;}
			set{referenceDocument = value;}
		}

		public ReferenceTopic ParentReferenceTopic
		{
			get{return parentReferenceTopic;}
			set{parentReferenceTopic = value;}
		}

		public string Title 
		{
			get{return title;}
			set{title = value;}
		}

		public int DisplayOrder 
		{
			get{return displayOrder;}
			set{displayOrder = value;}
		}

		public string Tag 
		{
			get{return tag;}
			set{tag = value;}
		}

		public bool DisplayWithChildren
		{
			get{return displayWithChildren;}
			set{displayWithChildren = value;}
		}

		/// <summary>
		/// Overrides equals method to test if reference topics are the same.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// Two topics compare by id alone, ignoring title, parent and the other fields; a
			// non-topic object falls back to reference equality and so compares unequal.
			if ((obj != null) && (obj is ReferenceTopic))
			{
				int topicID = this.ReferenceTopicId;
				int topicIDTest = ((ReferenceTopic)obj).ReferenceTopicId;
				return topicID == topicIDTest;
			}

			return base.Equals (obj);
		}

		/// <summary>
		/// Overrides the Hash Code method.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Returning the id keeps the hash consistent with Equals.
			return this.ReferenceTopicId;
		}
	}
}
