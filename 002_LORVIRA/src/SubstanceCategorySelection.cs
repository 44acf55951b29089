using System;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// A multi-select element.
/// </summary>
public class SubstanceCategorySelection
{
	public SubstanceCategorySelection()
	{
	}
	
	public SubstanceCategorySelection(List<SubstanceCategory> categories)
	{
		// The list is kept by reference, not copied, and must not be null because Count is read
		// straight away.
		mCategories = categories;
		// An empty list leaves the selection inactive; IsActive can still be set by hand
		// afterwards.
		if (mCategories.Count > 0)
			mActive = true;
	}
	
	/// <summary>
	/// A set instance is active if it has a list of element types that need to
	/// be set (at least one).
	/// </summary>
	public bool IsActive
	{
		get	{ return mActive;	}
		set { mActive = value; }
	}

	/// <summary>
	/// The list of element categories.
	/// </summary>
	public List<SubstanceCategory> Categories
	{
		get { return mCategories; }
		set { mCategories = value; }
	}

	/// <summary>
	/// Returns a string representation for placing in a SQL expression.
	/// </summary>
	/// <returns>The set enclosed in parenthesis and separated by commas.</returns>
	public string ToSetString()
	{
		// Only leaf categories are written; with no leaves the result is "()", for example leaves
		// 3 and 7 give "(3,7)".
		System.Text.StringBuilder sb = new System.Text.StringBuilder(SET_PREFIX);
		bool first = true;
		foreach (SubstanceCategory cat in mCategories)
		{
			if (cat.IsLeaf)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					sb.Append(SET_SEPARATOR);
				}
				sb.Append(cat.SubstanceCategoryId);
			}
		}
		sb.Append(SET_SUFFIX);
		return sb.ToString();
	}

	/// <summary>
	/// Returns a simple list of element values.
	/// </summary>
	/// <returns>List of elements separated by a comma and a space.</returns>
	public override string ToString()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		bool first = true;
		foreach (SubstanceCategory cat in mCategories)
		{
			if (cat.IsLeaf)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					sb.Append(STR_SEPARATOR);
				}
				sb.Append(cat.Name);
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// Returns a string form with the name value proceeded by the specified label.
	/// </summary>
	/// <param name="label">Title to preceed each element name.</param>
	/// <returns>List of elements separated by a new line.</returns>
	public string JoinLeafNames(string label)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		bool first = true;
		foreach (SubstanceCategory cat in mCategories)
		{
			if (cat.IsLeaf)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					sb.Append(LIST_SEPARATOR);
				}
				sb.Append(label);
				sb.Append(cat.Name);
			}
		}
		return sb.ToString();
	}

	#region Class Variables

	private static String SET_PREFIX = "(";
	private static String SET_SEPARATOR = ",";
	private static String SET_SUFFIX = ")";
	private static String STR_SEPARATOR = ", ";
	private static String LIST_SEPARATOR = "\r\n";

	#endregion

	#region Private Variables

	private bool mActive = false;
	private List<SubstanceCategory> mCategories = new List<SubstanceCategory>();

	#endregion
}
