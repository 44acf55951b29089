/*
 * Supplies two fixed sets of sample hazardous-material entries, each a DummyErgDataClass holding
 * an ID number, a guide number and a name. The constructor fills both lists at once: one is
 * ordered by ID number and the other by name. The two properties hand out the same ArrayList
 * objects every time, so a change a caller makes shows up in every later read.
 */
using System.Collections;

namespace LORVIRA.Wiser.Logic
{
	public class ArrayOfDummyErgDataClassObjects
	{
		/// <summary>
		/// Ordered by ID: the entries with ID -1 come first, then ascending numbers. Several
		/// entries may share one ID, as 1001 does for both acetylene names.
		/// </summary>
		private ArrayList numericList = new ArrayList();
        /// <summary>
        /// Ordered by name with upper case sorting before lower case, so "AC" precedes
        /// "Accumulators". Entries with ID -1 fall among the others by name.
        /// </summary>
        private ArrayList alphabeticList = new ArrayList();

		public ArrayOfDummyErgDataClassObjects()
		{
            populateNumericList();
            populateAlphabeticList();
		}

        /// <summary>
        /// Appends rather than replaces, so calling it again after the constructor duplicates every
        /// entry in the list.
        /// </summary>
        public void populateNumericList()
        {
            numericList.Add(new DummyErgDataClass(-1, 112, "Ammonium nitrate-fuel oil mixtures"));
            numericList.Add(new DummyErgDataClass(-1, 158, "Biological agents"));
            numericList.Add(new DummyErgDataClass(-1, 112, "Blasting agent, n.o.s."));
            numericList.Add(new DummyErgDataClass(-1, 112, "Explosive A"));
            numericList.Add(new DummyErgDataClass(-1, 112, "Explosive B"));
            numericList.Add(new DummyErgDataClass(-1, 114, "Explosive C"));
            numericList.Add(new DummyErgDataClass(-1, 112, "Explosives, division 1.1, 1.2, 1.3, 1.5 or 1.6"));
            numericList.Add(new DummyErgDataClass(-1, 114, "Toxins"));
            numericList.Add(new DummyErgDataClass(1001, 116, "Acetylene"));
            numericList.Add(new DummyErgDataClass(1001, 116, "Acetylene, dissolved"));
            numericList.Add(new DummyErgDataClass(1002, 122, "Air, Compressed"));
            numericList.Add(new DummyErgDataClass(1003, 122, "Air, refrigerated liquid (cryogenic liquid)"));
            numericList.Add(new DummyErgDataClass(1003, 122, "Air, refrigerated liquid (cryogenic liquid) non-pressurized"));
            numericList.Add(new DummyErgDataClass(1005, 125, "Ammonia, anhydrous"));
        }

        /// <summary>
        /// Holds the same fourteen entries as the numeric list plus six that appear only here. Each
        /// is built as a separate object, so editing an object in one list leaves the other list
        /// unchanged.
        /// </summary>
        public void populateAlphabeticList()
        {

            alphabeticList.Add(new DummyErgDataClass(1051, 117, "AC"));
            alphabeticList.Add(new DummyErgDataClass(1956, 126, "Accumulators, pressurized, pneumatic or hydraulic"));
            alphabeticList.Add(new DummyErgDataClass(1088, 127, "Acetal"));
            alphabeticList.Add(new DummyErgDataClass(1089, 129, "Acetaldehyde"));
            alphabeticList.Add(new DummyErgDataClass(1841, 171, "Acetaldehyde ammonia"));
            alphabeticList.Add(new DummyErgDataClass(2332, 129, "Acetaldehyde oxime"));
            alphabeticList.Add(new DummyErgDataClass(1001, 116, "Acetylene"));
            alphabeticList.Add(new DummyErgDataClass(1001, 116, "Acetylene, dissolved"));
            alphabeticList.Add(new DummyErgDataClass(1002, 122, "Air, Compressed"));
            alphabeticList.Add(new DummyErgDataClass(1003, 122, "Air, refrigerated liquid (cryogenic liquid)"));
            alphabeticList.Add(new DummyErgDataClass(1003, 122, "Air, refrigerated liquid (cryogenic liquid) non-pressurized"));
            alphabeticList.Add(new DummyErgDataClass(1005, 125, "Ammonia, anhydrous"));
            alphabeticList.Add(new DummyErgDataClass(-1, 112, "Ammonium nitrate-fuel oil mixtures"));
            alphabeticList.Add(new DummyErgDataClass(-1, 158, "Biological agents"));
            alphabeticList.Add(new DummyErgDataClass(-1, 112, "Blasting agent, n.o.s."));
            alphabeticList.Add(new DummyErgDataClass(-1, 112, "Explosive A"));
            alphabeticList.Add(new DummyErgDataClass(-1, 112, "Explosive B"));
            alphabeticList.Add(new DummyErgDataClass(-1, 114, "Explosive C"));
            alphabeticList.Add(new DummyErgDataClass(-1, 112, "Explosives, division 1.1, 1.2, 1.3, 1.5 or 1.6"));
            alphabeticList.Add(new DummyErgDataClass(-1, 114, "Toxins"));
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public ArrayList NumericList
        {
            get { return numericList; }
        }
        public ArrayList AlphabeticList
        {
            get { return alphabeticList; }
        }

    }

}
