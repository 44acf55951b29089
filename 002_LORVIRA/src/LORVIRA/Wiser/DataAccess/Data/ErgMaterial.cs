/*
 * Holds one ERG material record: its identity, UN number, formula, sort positions, hazard flags
 * and guide page. Only GuidePage and Distances have behavior. GuidePage creates an empty page on
 * demand, and Distances queries ErgMaterialDAO on every read using the material id.
 */
using System.Collections.Generic;

using LORVIRA.Wiser.DataAccess.DAO;

namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// Summary description for ErgMaterial.
    /// </summary>
    public class ErgMaterial
    {
        private int materialId;

        public int MaterialId
        {
            get { return materialId; }
            set { this.materialId = value; }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set {this.name = value; }
        }

        private string formula;

        public string Formula
        {
            get { return formula; }
            set { this.formula = value; }
        }

        /// <summary>
        /// Kept as an int, so any leading zeros of a UN number are not stored here.
        /// </summary>
        private int unNumber;

        public int UnNumber
        {
            get { return unNumber; }
            set {this.unNumber = value; }
        }

        /// <summary>
        /// The two sort positions are only stored here and are not computed or checked.
        /// </summary>
        private int numericSortOrder;

        public int NumericSortOrder
        {
            get { return this.numericSortOrder; }
            set { this.numericSortOrder = value; }
        }
        private int alphaSortOrder;

        public int AlphaSortOrder
        {
            get { return this.alphaSortOrder; }
            set { this.alphaSortOrder = value; }
        }

        private ErgGuidePage guidePage;

        public ErgGuidePage GuidePage
        {
            get 
            {
                // Never returns null: an unset or null-assigned page is replaced by a new empty
                // ErgGuidePage, which is kept for later reads.
                if (guidePage == null)
                {
                    guidePage = new ErgGuidePage();
                }
                return guidePage;
            }
            set { guidePage = value; }
        }

        public List<ErgDistance> Distances
        {
            get 
            {                
                // The result is not cached, so every read runs a new query. Set MaterialId before
                // reading, and read once into a local variable when looping.
                return ErgMaterialDAO.FindDistances(this.materialId);
            }
        }

        private bool mayPolymerize;

        public bool MayPolymerize
        {
            get { return this.mayPolymerize; }
            set { this.mayPolymerize = value; }
        }

        private bool isWaterReactive;

        public bool IsWaterReactive
        {
            get { return this.isWaterReactive; }
            set { this.isWaterReactive = value; }
        }

        private bool isTih;

        public bool IsTih
        {
            get { return this.isTih; }
            set { this.isTih = value; }
        }

        private bool isChemWeapon;

        public bool IsChemWeapon
        {
            get { return this.isChemWeapon; }
            set { this.isChemWeapon = value; }
        }
    }
}
