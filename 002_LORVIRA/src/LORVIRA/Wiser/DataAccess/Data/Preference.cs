/*
 * Holds one named on/off preference as a plain name and flag pair; a new instance has a null name
 * and a value of false.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
    public class Preference
    {
        private string preferenceName;
        private bool preferenceValue;

        public Preference() {}

        public string PreferenceName
        {
            get { return preferenceName; }
            set { preferenceName = value; }
        }

        public bool PreferenceValue
        {
            get { return preferenceValue; }
            set { preferenceValue = value; }
        }
    }
}
