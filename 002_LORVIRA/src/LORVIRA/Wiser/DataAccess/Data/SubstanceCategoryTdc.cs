/*
 * Holds one substance category as an id, a name and a parent id, where NO_PARENT (-1) marks a
 * category with no parent. Equality and hashing use the id alone, so two instances with the same
 * id but different names or parents are equal and share a hash code.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
	/// <summary>
	/// Summary description for SubstanceCategoryTdc.
	/// </summary>
	public class SubstanceCategoryTdc
	{
		public static int NO_PARENT = -1;

		private int substanceCategoryId;
		private string name;
		private int parentId = NO_PARENT;

		/// <summary>
		/// Leaves the id at 0, the name null and the parent at NO_PARENT.
		/// </summary>
		public SubstanceCategoryTdc()
		{
		}

		/// <summary>
		/// Copies the three values through the full constructor; a null cat throws
		/// NullReferenceException.
		/// </summary>
		public SubstanceCategoryTdc( SubstanceCategoryTdc cat )
			: this( cat.SubstanceCategoryId, cat.Name, cat.ParentId )
		{			
		}

		public SubstanceCategoryTdc(int substanceCategoryId, string name, int parentId)
		{
			this.SubstanceCategoryId = substanceCategoryId;
			this.Name = name;
			this.ParentId = parentId;
		}
		public int SubstanceCategoryId
		{
			set
			{
				this.substanceCategoryId=value;
			}

			get
			{
				return this.substanceCategoryId;
			}
		}
		public string Name
		{
			set
			{
				this.name=value;
			}

			get
			{
				return this.name;
			}
		}
		public int ParentId
		{
			set
			{
				this.parentId=value;
			}

			get
			{
				return this.parentId;
			}
		}

		public override bool Equals( object obj ) 
		{
			bool equals = false;
			if( obj != null && obj is SubstanceCategoryTdc )
			{
				SubstanceCategoryTdc cat = (SubstanceCategoryTdc)obj;

				equals = ((cat.SubstanceCategoryId == this.SubstanceCategoryId));
			}
			return equals;
		}

		public override int GetHashCode()
		{
			// Returning the id keeps the hash consistent with Equals, which also compares only the
			// id.
			return this.SubstanceCategoryId;
		}
	}
}
