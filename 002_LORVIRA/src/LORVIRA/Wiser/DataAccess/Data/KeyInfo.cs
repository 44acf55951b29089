/*
 * Plain data holder pairing a key-info record's ID with its substance ID and a WiserData text
 * value, all through read-write properties.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
	public class KeyInfo
	{
		private int keyInfoID;
		private int substanceID;
		private string wiserData;
		
		public KeyInfo()
		{
		}

		public int KeyInfoID
		{
			get { return keyInfoID; }
			set { keyInfoID = value; }
		}

		public int SubstanceID
		{
			get { return substanceID; }
			set { substanceID = value; }
		}

		public string WiserData
		{
			get { return wiserData; }
			set { wiserData = value; }
		}
	}
}
