using System;
using System.Text;
using System.Collections;

public class IdListConverter
{
	/// <summary>
	/// Default constructor.
	/// </summary>
	public IdListConverter() 
    { 
    }


	/// <summary>
	/// Convert a collection of integers into
	/// a comma delimited string of integers
	/// </summary>
	/// <param name="al">List of integers</param>
	/// <returns>String containing a comma-separated list of integers</returns>
	public static StringBuilder FormatIds(ArrayList al)
	{
		// Returns null for a null list and an empty builder for an empty one; every item must be a
		// boxed int or the foreach cast throws.
		StringBuilder stringbuilder = null;
		if (al != null)
		{
			stringbuilder = new StringBuilder();
			foreach (int i in al)
			{
				// Example: 3, 7, 12 gives "3, 7, 12".
				if (stringbuilder.Length < 1)
				{
					stringbuilder.Append(i);
				}
				else
				{
					stringbuilder.Append(", ");
					stringbuilder.Append(i);
				}
			}
		}
		return stringbuilder;
	}

	/// <summary>
	/// Convert a comma delimited string of integers into
	/// a collection of integers
	/// </summary>
	/// <param name="stringbuilder">String containing a comma-separated list of integers</param>
	/// <returns>List of integers</returns>
	public static ArrayList ParseIds(StringBuilder stringbuilder)
	{
		ArrayList arraylist = null;
		if (stringbuilder != null)
		{
            arraylist = new ArrayList();
			// Splitting "3, 7" gives " 7", which int.Parse accepts with its leading space; "3,,7"
			// skips the empty piece, but a piece of only spaces throws.
			string[] ids = stringbuilder.ToString().Split(',');
			foreach (string id in ids)
			{
                if (!id.Equals(""))
                {
                    arraylist.Add(int.Parse(id));
                }
			}
		}
		return arraylist;
	}
}
