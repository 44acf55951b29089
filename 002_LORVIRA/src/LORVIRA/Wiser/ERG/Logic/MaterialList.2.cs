/*
 * Keeps the current view settings for a scrolling list of ERG materials, namely the filter text,
 * the sort order and the visible row count. It fetches pages and totals through ErgMaterialDAO.
 * GetGuideLines asks for one window of rows starting at a given index. NumMaterialsInList caches
 * the total and recounts only on the first read or after SearchText changes.
 */
using System;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.DAO;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.ERG.Logic
{
    /// <summary>
    /// A list of ERG materials
    /// </summary>
    class MaterialList
    {
        /// <summary>
        /// Marks that no count has been fetched yet.
        /// </summary>
        private const int UNINIT_NUM_MATERIALS = -1;

        private bool materialsCacheInvalid;
        private int numMaterialsVisible;
        private string searchText;
        private int numMaterialsCache = UNINIT_NUM_MATERIALS;
        private MaterialSortOrder sortOrder;

        public MaterialList()
        {
        }
        
        /// <summary>
        /// Get a list of ERG materials, starting at the given list index
        /// </summary>
        /// <param name="startIx">Zero-based index of ERG materials to start at</param>
        /// <returns></returns>
        public List<ErgMaterial> GetGuideLines(int startIx)
        {
            // A negative visible count means there is nothing to fetch and returns null; zero is
            // still passed on to the DAO.
            if (numMaterialsVisible < 0)
            {
                return null;
            }
            else
            {
                return ErgMaterialDAO.FindGuideLines(startIx, numMaterialsVisible, searchText, sortOrder);
            }
        }

        /// <summary>
        /// Sort order for the material list
        /// </summary>
        public MaterialSortOrder SortOrder
        {
            set
            {
                sortOrder = value;
            }
            get
            {
                return sortOrder;
            }
        }

        /// <summary>
        /// Substring text to search on
        /// </summary>
        public string SearchText
        {
            set
            {
                searchText = value;
                // Any assignment, even of the same text, makes the next NumMaterialsInList read
                // recount; changing SortOrder does not.
                materialsCacheInvalid = true;
            }
            get
            {
                return searchText;
            }
        }

        /// <summary>
        /// Number of materials that are visible starting from the initial given index
        /// </summary>
        public int NumberMaterialsVisible
        {
            set
            {
                numMaterialsVisible = value;
            }
            get
            {
                return numMaterialsVisible;
            }
        }

        /// <summary>
        /// Total number of materials in the list
        /// </summary>
        public int NumMaterialsInList
        {
            get
            {
                try
                {
                    if ((numMaterialsCache == UNINIT_NUM_MATERIALS) || materialsCacheInvalid)
                    {
                        numMaterialsCache = ErgMaterialDAO.FindNumSearchMaterials(sortOrder, searchText);
                        materialsCacheInvalid = false;
                    }
                }
                catch (Exception ex)
                {
                    // DAO failures are rethrown wrapped, and because the stale flag stays set, the
                    // next read tries again.
                    throw new Exception("ErgMaterialList.NumDisplayMaterials", ex);
                }
                return numMaterialsCache;
            }
        }
    }
}
