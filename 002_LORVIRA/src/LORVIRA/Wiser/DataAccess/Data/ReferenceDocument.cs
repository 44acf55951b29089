/*
 * Holds one reference document's id, title and file name. Content and Images are not stored in the
 * object: each read asks ReferenceDocumentDAO again with this object as the key, so repeated reads
 * repeat the lookup.
 */
using System.Collections.Generic;

namespace LORVIRA.Wiser.DataAccess.Data
{
	public class ReferenceDocument
	{
		private int referenceDocumentId; 
		private string title; 
		private string fileName;

        public int ReferenceDocumentId
		{
			get { return referenceDocumentId; }
			set { referenceDocumentId = value; }

		}
		public string Title
		{
			get { return title; }
			set { title = value; }

		}
		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }

		}

        public string Content
        {
            get { return DAO.ReferenceDocumentDAO.FindReferenceDocumentContent(this); }
        }

        public List<ReferenceDocumentImage> Images
        {
            get { return DAO.ReferenceDocumentDAO.FindReferenceDocumentImages(this); }
        }
	}

}
