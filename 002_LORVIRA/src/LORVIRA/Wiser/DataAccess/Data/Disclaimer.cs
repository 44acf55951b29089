/*
 * Plain data holder for one disclaimer: numeric ID, full and short names, and its text, as
 * read-write properties with no checks; the fields start at 0 and null.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
	public class Disclaimer
	{
		private int disclaimerID;
		private string name;
		private string shortName;
		private string disclaimerText;

		public Disclaimer()
		{

		}

		public int DisclaimerID
		{
			get {return disclaimerID;}
			set {disclaimerID = value;}
		}

		public string Name
		{
			get {return name;}
			set {name = value;}
		}

		public string ShortName
		{
			get {return shortName;}
			set {shortName = value;}
		}

		public string DisclaimerText
		{
			get {return disclaimerText;}
			set {disclaimerText = value;}
		}
	}
}
