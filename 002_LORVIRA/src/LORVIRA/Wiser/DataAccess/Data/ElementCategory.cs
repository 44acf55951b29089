/*
 * Data holder for an element category: a numeric ID, a name, a short name and an abbreviation. The
 * two-argument constructor sets only the ID and the name, so the short name and the abbreviation
 * stay null until assigned.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
	/// <summary>
	/// Summary description for ElementCategory.
	/// </summary>
	public class ElementCategory
	{
		private int id;
		private string name;
		private string abbreviation;
        private string shortName;


        public ElementCategory()
        {
        }
		
		public ElementCategory(int id, string name)
		{
			this.name = name;
			this.id = id;
		}

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string ShortName
        {
            get { return shortName; }
            set { shortName = value; }
        }

		public int ElementCategoryID
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public string Abbreviation
		{
			get { return abbreviation; }
			set { abbreviation = value; }
		}
	}
}
