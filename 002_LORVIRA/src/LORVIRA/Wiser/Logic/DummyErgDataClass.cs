/*
 * Holds one sample entry's ID number, guide number and name, all set by the constructor and
 * changeable afterwards through the properties. The -1 field initializer is always replaced by the
 * constructor's id argument.
 */
namespace LORVIRA.Wiser.Logic
{
	public class DummyErgDataClass
	{
        private int guideNumber;
        private string name;
        private int id = -1;
		public DummyErgDataClass(int id, int guideNum, string name)
		{
            this.id = id;
            guideNumber = guideNum;
            this.name = name;
		}


        public int ID
        {
            get{ return id; }
            set { id = value; }
        }
        public int GuideNumber
        {
            get { return guideNumber; }
            set { guideNumber = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

	}


}
