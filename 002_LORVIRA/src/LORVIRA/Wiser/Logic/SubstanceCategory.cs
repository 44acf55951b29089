/*
 * Builds in-memory trees of substance categories from data-access results and lists the categories
 * for an operating mode. GetRootCategories links every node to its parent and children in one pass
 * and then marks each node as linked. Without that marking, the Parent and Children getters call
 * PopulateParent and PopulateChildren, which throw NotSupportedException in this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.DAO;

namespace LORVIRA.Wiser.Logic
{
	///<summary>
	///Tool for managing relationships between SubstanceCategoryTdc objects.
	///</summary>
	public class SubstanceCategory : SubstanceCategoryTdc
	{
		#region static methods
		public static ArrayList GetRootCategories()
		{
			ArrayList rootCats = new ArrayList();
			// Each entry's parent must come earlier in this list, because the loop looks parents
			// up only among categories it has already seen.
			ArrayList substCats = new SubstanceCategoryDAO().RetrieveParentSorted();
			Dictionary<int, SubstanceCategory> hash = new Dictionary<int, SubstanceCategory>();
			SubstanceCategory tmpCategory = null;
			SubstanceCategory parentCategory = null;
			
			foreach (SubstanceCategoryTdc substCat in substCats) 
			{
				tmpCategory = new SubstanceCategory( substCat );
				if ( tmpCategory.ParentId == SubstanceCategoryTdc.NO_PARENT )
				{
					rootCats.Add( tmpCategory );
				}
				else
				{
					// Throws KeyNotFoundException if a child comes before its parent, which stops
					// the whole build.
					parentCategory = hash[ tmpCategory.ParentId ];
					parentCategory.AddChild( tmpCategory );
					tmpCategory.Parent = parentCategory;
				}
				// A duplicate category id throws ArgumentException.
				hash.Add( tmpCategory.SubstanceCategoryId, tmpCategory );
			}
			// Flags every node, leaves and roots included, so the getters never reach the throwing
			// Populate methods. A root then reports a null Parent and a leaf an empty Children.
			foreach (SubstanceCategory substCat in hash.Values) 
			{
				substCat.parentAssigned   = true;
				substCat.childrenAssigned = true;
			}
			return rootCats;
		}

		public static ArrayList GetCategories( AppModeTdc modeTdc )
		{
			ArrayList categories = new ArrayList();
			// A generic mode yields an empty list. The returned categories are unlinked, so
			// Parent, Children, IsLeaf and IsRoot throw NotSupportedException unless a setter or
			// AddChild runs first.
			if ( modeTdc.IsGeneric == false )
			{
				ArrayList allCategories = new SubstanceCategoryDAO().RetrieveForMode( modeTdc );
				foreach ( SubstanceCategoryTdc substCat in allCategories ) 
				{
					categories.Add( new SubstanceCategory( substCat ) );
				}
			}
			return categories;
		}

		#endregion static methods

		#region instance members

		protected bool parentAssigned	  = false;
		protected bool childrenAssigned = false;
		private ArrayList children    = new ArrayList();
		private SubstanceCategory parent = null;
        
		public SubstanceCategory( SubstanceCategoryTdc catTdc ): base( catTdc )
		{
		}

		public SubstanceCategory Parent
		{
			get 
			{
				if ( ! parentAssigned )
				{
					PopulateParent();
				}
				return parent; 
			}
			set 
			{ 
				parent = value;
				parentAssigned = true;
			}
		}

		public ArrayList Children
		{
			get 
			{
				if ( ! childrenAssigned )
				{
					PopulateChildren();
				}
				return children; 
			}
			set 
			{ 
				children = value;
				childrenAssigned = true;
			}
		}
		
		public bool IsLeaf
		{
			get
			{
				return ( Children.Count == 0 );
			}
		}

		public bool IsRoot
		{
			get
			{
				return ( Parent == null );
			}
		}

		/// <summary>
		/// Marks children as known, so the Children getter stops trying to populate them.
		/// </summary>
		public void AddChild( SubstanceCategoryTdc child )
		{
			children.Add( child );
			childrenAssigned = true;
		}


		///<summary>
		///Required by subclasses that perform lazy initialization, when user requests return of non-initialized <code>parent</code> instance.
		///</summary>
		protected virtual void PopulateParent()
		{
			throw new NotSupportedException();
		}

		///<summary>
		///Required by subclasses that perform lazy initialization, when user requests return of non-initialized <code>children</code> instances.
		///</summary>
		protected virtual void PopulateChildren()
		{
			throw new NotSupportedException();
		}
		#endregion instance members

	}
}
