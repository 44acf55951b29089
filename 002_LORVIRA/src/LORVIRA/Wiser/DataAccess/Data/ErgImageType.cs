/*
 * Data holder for an image type: a numeric ID, a name and a title. These are plain settable fields
 * with no validation, left zero or null until assigned.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// Summary description for ErgImageType.
    /// </summary>
    public class ErgImageType
    {
        private int ergImageTypeId;

        public int ErgImageTypeId
        {
            get { return this.ergImageTypeId; }
            set { this.ergImageTypeId = value; }
        }
        private string name;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        private string title;

        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }
    }
}
