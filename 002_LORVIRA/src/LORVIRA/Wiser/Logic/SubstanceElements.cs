/*
 * Loads the data one substance has in each element category and builds its data menu. A static
 * constructor looks up the ids of the categories that need special formatting, and of the
 * categories that carry a disclaimer, once per process. GetMenuItems loads which categories the
 * substance has data for and caches the menu tree. HasElement reads that cached set, so
 * GetMenuItems must run on an instance before HasElement is asked about any category except key
 * info. GetElements routes a chosen category id to a special formatter or to the generic element
 * lookup, and appends any disclaimer to the display strings it returns.
 */
using System.Collections.Generic;
using System.Collections;
using LORVIRA.Wiser.Common.Util;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.DAO;
using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.Logic.Util;

namespace LORVIRA.Wiser.Logic
{
	public class SubstanceElements
	{
		/// <summary>
		/// Set of category ids that have data for this substance. Only GetMenuItems fills it, and
		/// HasElement reads it.
		/// </summary>
		IntBinaryTree existingElements;
		ElementDAO elementDAO;
		Substance substance;
		/// <summary>
		/// The menu tree built on the first GetMenuItems call. Every later call returns it as is,
		/// whatever profile it is given.
		/// </summary>
		ArrayList dataMenuItems;
		MenuDAO menuDAO;
        DisclaimerDAO disclaimerDAO = new DisclaimerDAO();

		public SubstanceElements(Substance sub)
		{
			substance = sub;
			menuDAO = new MenuDAO();
			elementDAO = new ElementDAO();
		}

		#region Constants and Statics

		/// <summary>
		/// Category ids found once from the abbreviations below. GetElements compares the selected
		/// id against them to choose a formatter.
		/// </summary>
		static int m_keyInfoCategoryId;
		static int m_nfpaCategoryId;
		static int m_scatCategoryId;
		static int m_ergDotCategoryId;
		static int m_aeglCategoryId;
		static int m_tiipadCategoryId;

		static string[] MICRO_MEDEX_ELEMENTS_ABBRVS = new string[] { "EMTR", "EMCE", "EMLAB", "EMTOX" };

		static string KEY_INFO_CATEGORY_ABBREV = "KEYI";
		static string NFPA_CATEGORY_ABBREV = "NFPA";
		static string SCAT_CATEGORY_ABBREV = "SCAT";
		static string ERG_DOT_CATEGROY_ABBREV = "DOT";
		static string AEGL_CATEGORY_ABBREV = "AEGL";
		static string TIIPAD_CATEGORY_ABBREV = "TIIPAD";
		/// <summary>
		/// Maps a category id, boxed as int, to a disclaimer short name. Only the
		/// MICRO_MEDEX_ELEMENTS_ABBRVS categories are keys, so the indexer gives null for any other
		/// id.
		/// </summary>
		static Hashtable m_categoryToDisclaimer;

		static SubstanceElements()
		{
			// A DataAccessException here is wrapped in ElementException. Because it is thrown from
			// a static constructor, callers receive it as a TypeInitializationException, and the
			// type cannot be used after that.
			try
			{
				ElementCategoryDAO catDAO = new ElementCategoryDAO();
                m_keyInfoCategoryId = catDAO.FindElementCategoryIdByAbbreviation(KEY_INFO_CATEGORY_ABBREV);
                m_nfpaCategoryId = catDAO.FindElementCategoryIdByAbbreviation(NFPA_CATEGORY_ABBREV);
                m_scatCategoryId = catDAO.FindElementCategoryIdByAbbreviation(SCAT_CATEGORY_ABBREV);
                m_ergDotCategoryId = catDAO.FindElementCategoryIdByAbbreviation(ERG_DOT_CATEGROY_ABBREV);
                m_aeglCategoryId = catDAO.FindElementCategoryIdByAbbreviation(AEGL_CATEGORY_ABBREV);
                m_tiipadCategoryId = catDAO.FindElementCategoryIdByAbbreviation(TIIPAD_CATEGORY_ABBREV);

				m_categoryToDisclaimer = new Hashtable();
				foreach ( string abbrev in MICRO_MEDEX_ELEMENTS_ABBRVS )
				{
                    // Hashtable.Add throws if two of the abbreviations resolve to the same id.
                    m_categoryToDisclaimer.Add(catDAO.FindElementCategoryIdByAbbreviation(abbrev), DisclaimerDAO.MICROMEDEX_SHORTNAME);
				}
			}
			catch (DataAccessException de)
			{
				throw new ElementException("SubstanceElements init", de);
			}
		}
		#endregion

		#region Public Methods
		public ElementCategory GetElementCategory(string catAbbreviation)
		{
			ElementCategoryDAO elementCategoryDAO = new ElementCategoryDAO();
            return elementCategoryDAO.FindElementCategoryByAbbreviation(catAbbreviation);
		}

		public ElementCategory GetElementCategoryMenuData(string catAbbreviation)
		{
			ElementCategoryDAO elementCategoryDAO = new ElementCategoryDAO();
            return elementCategoryDAO.FindElementCategoryMenuDataByAbbrev(catAbbreviation);
		}

		public ArrayList GetElements(string catAbbreviation)
		{
			// Only ElementCategoryID is set on this menu item, and it is the only member the other
			// overload reads.
			DataMenuItem dmi = new DataMenuItem();
			ElementCategoryDAO catDAO = new ElementCategoryDAO();
            dmi.ElementCategoryID = catDAO.FindElementCategoryIdByAbbreviation(catAbbreviation);
			return GetElements(dmi);
		}

		public ArrayList GetElements(DataMenuItem menuSelection)
		{
			try
			{
				ArrayList elements = new ArrayList();
                int categoryId = menuSelection.ElementCategoryID;
				string disclaimer;
			
				// Key info always yields exactly one element, its WiserData.
				if ( categoryId == m_keyInfoCategoryId )
				{
					KeyInfo ki = new KeyInfoDAO().FindBySubstance(substance);
					elements.Add(ki.WiserData);
				}
				else if (categoryId == m_nfpaCategoryId)
				{
                    ArrayList nfpas = new NfpaDAO().FindBySubstance(substance);
					string nfpaInfo = NfpaDataFormatter.formatNFPAInfo(nfpas);
					elements.Add(nfpaInfo);
				}
				else if (categoryId == m_scatCategoryId)
				{
                    ArrayList substanceCategories =
                        new SubstanceCategoryDAO().RetrieveForSubstance(substance);

					foreach ( SubstanceCategoryTdc substanceCategory in substanceCategories )
					{
						elements.Add(substanceCategory.Name);
					}
				}
				else if ( categoryId == m_ergDotCategoryId )
                { // guide page is based on tiipad presence
                    // The DOT branch checks whether the TIIPAD category has data and passes that,
                    // with the TIIPAD abbreviation, to the formatter. The TIIPAD branch below does
                    // the same with the DOT category. Both checks go through HasElement, so
                    // GetMenuItems must already have run.
                    ElementCategory tiipadCategory = GetElementCategory(TIIPAD_CATEGORY_ABBREV);
                    bool hasTiipad = this.HasElement(tiipadCategory.ElementCategoryID);
                    ArrayList guidePages = new GuidePageDAO().FindBySubstance(substance);
                    string guidepageInfo = GuidePageDataFormatter.FormatAllGuidePageInBrowser(guidePages, hasTiipad, TIIPAD_CATEGORY_ABBREV);

                    elements.Add(guidepageInfo);
				}
				else if ( categoryId == m_aeglCategoryId )
				{
					Aegl aegl = new AeglDAO().FindBySubstance(substance);
					elements.Add( aegl.FormatForDisplay()  );
				}
				else if ( categoryId == m_tiipadCategoryId )
				{
					ElementCategory dotCategory = GetElementCategory(ERG_DOT_CATEGROY_ABBREV);
                    bool hasTiipad = this.HasElement(dotCategory.ElementCategoryID);
					List<Tiipad> ergMaterials =  new ErgMaterialDAO().FindBySubstance(substance);
					elements.Add(TiipadDataFormatter.formatTiipadInfo(ergMaterials, hasTiipad, ERG_DOT_CATEGROY_ABBREV));
				}
				else
				{
					// Every other category goes to the generic element lookup, and its list
					// replaces the empty one.
					elements = elementDAO.FindElementData(substance, categoryId);
				}

				// When a disclaimer is found, its text is always the last element, after the
				// category data.
				disclaimer = (string) m_categoryToDisclaimer[categoryId];

				if ( disclaimer != null )
				{
					// A short name with no matching disclaimer row adds nothing.
					Disclaimer disclaimerObject = disclaimerDAO.FindByShortName(disclaimer);
					if ( disclaimerObject != null )
					{
						elements.Add(disclaimerObject.DisclaimerText);
					}
				}

				return elements;
			}
			catch (DataAccessException de)
			{
				throw new ElementException("SubstanceElements.GetElements", de);
			}
		}

		public ArrayList GetMenuItems(Profile profile)
		{
			try
			{	
				// Loaded once per instance, then reused by HasElement.
				if (existingElements == null)
				{
					existingElements = elementDAO.FindBySubstance(substance);
				}

				if (dataMenuItems != null)
				{
					return dataMenuItems;
				}

				dataMenuItems = new ArrayList();

				// Only items without a category are stored here, so only they can be parents.
				Hashtable nodesById = new Hashtable();

				ArrayList wiserMenuItems = menuDAO.GetMenuItems(substance, profile);

				foreach (MenuItem item in wiserMenuItems)
				{
					DataMenuItem dataItem = new DataMenuItem(item);

					// An item with no category is a heading. It goes to the top level and is
					// registered as a possible parent.
					if (item.ElementCategoryIdIsNull())
					{
						dataMenuItems.Add(dataItem);
						nodesById.Add(dataItem.MenuItemID, dataItem);
					}
					else
					{						
						// HasData marks whether the substance has data in this category. Key info
						// always counts as present.
						dataItem.HasData = HasElement(item.ElementCategoryID);
						if (item.ParentMenuItemIdIsNull())
						{
							dataMenuItems.Add(dataItem);
						}
						else
						{
							// The parent must already be in nodesById, which means it came earlier
							// in the DAO's list and has no category of its own.
							DataMenuItem parent = (DataMenuItem)(nodesById[dataItem.ParentMenuItemID]);

							if (parent.Children == null)
							{
								parent.Children = new ArrayList();
							}

							parent.Children.Add(dataItem);
						}
					}
				}

				//remove unused menu items
                ArrayList removeIndexes = new ArrayList();
				// Top-level headings that got no children are dropped. The indexes are collected
				// first, because an ArrayList cannot be changed while foreach is walking it.
				int count = 0;

				foreach (DataMenuItem dmi in dataMenuItems)
				{
					if (dmi.ElementCategoryIdIsNull() && dmi.Children == null)
					{											
						removeIndexes.Add(count);
					}
					count++;
				}

				// Removing from the highest index down keeps the lower indexes valid. For indexes
				// 1 and 3, removing 3 first leaves item 1 where it was.
				for (int i = removeIndexes.Count - 1; i >= 0; i--)
				{
					dataMenuItems.RemoveAt((int)removeIndexes[i]);
				}


				return dataMenuItems;
			}
			catch (DataAccessException de)
			{
				dataMenuItems = null;
				throw new ElementException("SubstanceElements.GetMenuItems", de);
			}
		}

		public bool HasElement(int categoryId)
		{
			// Key info counts as present without checking existingElements.
			if ( categoryId == m_keyInfoCategoryId )
			{
				return true;
			}

			// existingElements stays null until GetMenuItems has run on this instance.
			return existingElements.Find(categoryId);
		}
		#endregion

		#region Properties
		/// <summary>
		/// These properties expose the category abbreviations so callers can look up the matching
		/// categories.
		/// </summary>
		public string NfpaCategoryAbbreviation
		{
			get
			{
				return NFPA_CATEGORY_ABBREV;
			}
		}

		public string DotErgCategoryAbbreviation
		{
			get
			{
				return ERG_DOT_CATEGROY_ABBREV;
			}
		}

		public string TiipadCategoryAbbreviation
		{
			get
			{
				return TIIPAD_CATEGORY_ABBREV;
			}
		}
		#endregion
	}
}
