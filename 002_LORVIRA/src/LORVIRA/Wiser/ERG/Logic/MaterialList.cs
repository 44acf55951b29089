/*
 * Fetches guide materials one page at a time through ErgMaterialDAO, along with the total number
 * of materials that match. Callers set SortOrder, SearchText and NumberMaterialsVisible, then call
 * GetGuideLines with a start index. Every call passes the current values of all three to the DAO.
 * Data access failures come back as LogicDataException.
 */
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.DAO;
using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.Logic.Util;

namespace LORVIRA.Wiser.ERG.Logic
{
    public class MaterialList
    {
        private ErgMaterialDAO materialDAO = new ErgMaterialDAO();
        /// <summary>
        /// Defaults to ID-number order until a caller sets SortOrder.
        /// </summary>
        private MaterialSortOrder materialSortOrder = MaterialSortOrder.UN_NUMBER;
        private string searchText;
        /// <summary>
        /// Page size handed to the DAO on every GetGuideLines call. It stays 0 until a caller sets
        /// NumberMaterialsVisible.
        /// </summary>
        private int numMaterialsVisible = 0;
        private bool cacheOutOfSync;

        public MaterialList()
        {
           
        }

        public MaterialSortOrder SortOrder
        {
            get
            {
                return materialSortOrder;
            }

            set
            {
                // Only a real change of order is recorded; setting the same order again leaves the
                // state as it was.
                if (value != materialSortOrder)
                {
                    materialSortOrder = value;
                    cacheOutOfSync = true;
                }
            }
        }

        public string SearchText
        {
            get
            {
                return searchText;
            }

            set
            {
                searchText = value;
                cacheOutOfSync = true;
            }
        }

        public int NumberMaterialsVisible
        {
            get
            {
                return numMaterialsVisible;
            }

            set
            {
                numMaterialsVisible = value;
            }
        }

        /// <summary>
        /// Get the guidelines starting at the indicated place in the Material List
        /// </summary>
        /// <param name="startIndex">index in the materials list to be used for the 
        /// start of the result set.</param>
        /// <returns>list of guidelines</returns>
        public List<ErgMaterial> GetGuideLines(int startIndex)
        {
            List<ErgMaterial> guidelines = null;
            try
			{
                // Sort order, start index, page size and search text are read at call time. A
                // changed order or search text therefore applies on the next call with no separate
                // reset step.
                guidelines = materialDAO.GetGuidelinesInRange(materialSortOrder, 
                    startIndex, numMaterialsVisible, searchText);
			}
			catch (DataAccessException dae)
			{
				throw new LogicDataException(dae.Message, dae);
			}
            return guidelines;
        }

        /// <summary>
        /// Get the number of materials contained in this list
        /// </summary>
        public int NumMaterialsInList
        {
            get
            {
                int size = 0;
                try
			    {
                    // Uses the same sort order and search text as GetGuideLines, so the count
                    // describes the same result set the pages come from. Each read of this
                    // property runs a new query.
                    size = materialDAO.GetMatchingGuideLineCount(materialSortOrder,
                        searchText);
			    }
			    catch (DataAccessException dae)
                {
                    // The message is a fixed tag rather than the DAO message, but the original
                    // exception is kept as the inner exception.
                    throw new LogicDataException("FullSetERGMaterials", dae);
                }
                return size;
            }
        }
    }
}
