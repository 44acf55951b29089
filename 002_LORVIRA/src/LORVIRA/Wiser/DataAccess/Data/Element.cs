/*
 * Holds an element record linking a substance to an element category, with an optional position.
 * The position is kept as an object so that a missing value can be null, which PositionIsNull
 * tests. Equality and hashing use only the element ID.
 */
using System;

namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// Summary description for Element.
    /// </summary>
    public class Element
    {
        #region Fields

        private int elementID;

        private int substanceID;

        private int elementCategoryID;

        /// <summary>
        /// Null means there is no position; an int assigned through Position is stored boxed.
        /// </summary>
        private object position;

        #endregion

        public Element()
        {
        }

        #region Properties

        /// <value>
        /// Property to set or get the elementID
        /// </value>
        public int ElementID
        {
            get { return this.elementID; }
            set { this.elementID = value; }
        }

        /// <value>
        /// Property to set or get the substanceID
        /// </value>
        public int SubstanceID
        {
            get { return this.substanceID; }
            set { this.substanceID = value; }
        }


        /// <value>
        /// Property to set or get the elementCategoryID
        /// </value>
        public int ElementCategoryID
        {
            get { return this.elementCategoryID; }
            set { this.elementCategoryID = value; }
        }

        /// <value>
        /// Property to set or get the element position
        /// </value>
        public int Position
        {
            // Unboxing a null position throws NullReferenceException, so check PositionIsNull
            // before reading.
            get { return ( int ) position;}
            set { this.position = value; }
        }

        public bool PositionIsNull()
        {
            return this.position == null;
        }

        #endregion

        #region Overridden Object functions

        public override bool Equals(object obj)
        {
            //Not the same object if we get null or if the object is not the same type

            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            Element aElement = (Element)obj;

            // All other fields are ignored: two Elements with ID 5 but different substances are
            // equal.
            return this.elementID == aElement.elementID;
        }

        override public int GetHashCode()
        {
            // Equal elements share an element id, so the hash is based on it alone.
            return this.elementID;
        }

        #endregion
    }
}
