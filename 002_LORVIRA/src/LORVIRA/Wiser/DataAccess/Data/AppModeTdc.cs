/*
 * Holds one application mode row: its id, names and whether it is the generic mode.
 */
using System;

namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// Immutable value holder: the constructor sets all five fields once and every property only
    /// reads one back, so a mode's id, names and generic flag cannot change after the object is
    /// built.
    /// </summary>
    public class AppModeTdc
    {
        int id;
        String name;
        String filterName;
        String shortFilterName;
        bool isGeneric;

        /// <summary>
        /// Arguments are stored as given with no checks, so a null name is kept and later returned
        /// as null by its property.
        /// </summary>
        public AppModeTdc(int id, String name, String filterName, String shortFilterName, bool isGeneric)
        {
            this.id = id;
            this.name = name;
            this.filterName = filterName;
            this.shortFilterName = shortFilterName;
            this.isGeneric = isGeneric;
        }

        public int Id
        {
            get { return this.id; }
        }

        public String Name
        {
            get { return this.name; }
        }

        public String FilterName
        {
            get { return this.filterName; }
        }

        public String ShortFilterName
        {
            get { return this.shortFilterName; }
        }

        public bool IsGeneric
        {
            get { return this.isGeneric; }
        }
    }
}
