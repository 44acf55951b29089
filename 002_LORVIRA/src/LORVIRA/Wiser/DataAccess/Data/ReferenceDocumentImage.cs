/*
 * Holds an image's id and file name. The Image bytes are not stored; they are fetched from
 * ReferenceDocumentDAO with this object on every read.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
    public class ReferenceDocumentImage
    {
        private int referenceDocumentImageId;
        private string fileName;
        
        public int ReferenceDocumentImageId
        {
            get { return referenceDocumentImageId; }
            set { referenceDocumentImageId = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public byte[] Image
        {
            get { return DAO.ReferenceDocumentDAO.FindReferenceDocumentImage(this); }
        }

    }
}
