/*
 * Serializable record pairing a gas's name and formula with a guide page number; it can be built
 * empty or with all three values, and it has no behaviour beyond its properties.
 */
using System;

namespace LORVIRA.Wiser.DataAccess.Data
{
    [Serializable]
    public class TihGas
    {
        private int guidePage;
        private string formula;
        private string gasName;

        public TihGas()
        {
        }

        /// <summary>
        /// The gasFormula argument is stored behind the Formula property.
        /// </summary>
        public TihGas( int guidePage, string gasFormula, string gasName )
        {
            this.guidePage = guidePage;
            this.formula = gasFormula;
            this.gasName = gasName;
        }

        public int GuidePage
        {
            get { return guidePage; }
            set { guidePage = value; }
        }

        public string Formula
        {
            get { return formula; }
            set { formula = value; }
        }

        public string GasName
        {
            get { return gasName; }
            set { gasName = value; }
        }
    }
}
