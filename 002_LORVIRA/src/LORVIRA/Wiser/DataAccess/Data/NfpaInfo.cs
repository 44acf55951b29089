/*
 * Stores one substance's four NFPA ratings in a private Hashtable, with each rating property
 * reading and writing its own key. Reading a rating that was never set starts from the null that
 * the Hashtable indexer returns for an absent key. The IDs and the qualifying description are
 * plain values.
 */
using System.Collections;

namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// This class maintains the basic data structure for a substance's NFPA values for health, special hazards,
    /// instability, and flammability.
    /// </summary>
    public class NfpaInfo
    {
		//These keys will be used to access the correct NFPA hazard ratings in the Nfpa Hashtable.
		private const string HEALTH_HAZARD_KEY = "health";
		/// <summary>
		/// The key strings only need to differ from each other; the table is private, so they are
		/// never seen outside these properties.
		/// </summary>
		private const string FLAMMABILITY_HAZARD_KEY = "flammability";
		private const string INSTABILITY_HAZARD_KEY = "instability";
		private const string SPECIAL_HAZARD_KEY = "special";

        private int nfpaInfoId;
        private int substanceID;
		private string qualifyingDescription;
		/// <summary>
		/// Setting a property again overwrites the earlier rating under the same key, so the table
		/// never holds more than four entries.
		/// </summary>
		private Hashtable nfpaHazards = new Hashtable();
        
		public NfpaInfo()
        {
        }

        public int NfpaInfoID
        {
            get { return this.nfpaInfoId; }
            set { this.nfpaInfoId = value; }
        }

        public int SubstanceID
        {
            get { return this.substanceID; }
            set { this.substanceID = value; }
        }

		public NfpaHazard HealthHazard
		{
			get { return (NfpaHazard)nfpaHazards[HEALTH_HAZARD_KEY]; }
			set { nfpaHazards[HEALTH_HAZARD_KEY] = value; }
		}

		public NfpaHazard FlammabilityHazard
		{
			get { return (NfpaHazard)nfpaHazards[FLAMMABILITY_HAZARD_KEY]; }
			set { nfpaHazards[FLAMMABILITY_HAZARD_KEY] = value; }
		}

		public NfpaHazard InstabilityHazard
		{
			get { return (NfpaHazard)nfpaHazards[INSTABILITY_HAZARD_KEY]; }
			set { nfpaHazards[INSTABILITY_HAZARD_KEY] = value; }
		}

		public NfpaHazard SpecialHazard
		{
			get { return (NfpaHazard)nfpaHazards[SPECIAL_HAZARD_KEY]; }
			set { nfpaHazards[SPECIAL_HAZARD_KEY] = value; }
		}

		public string QualifyingDescription
		{
			get { return this.qualifyingDescription; }
			set { this.qualifyingDescription = value; }
		}

    }
}
