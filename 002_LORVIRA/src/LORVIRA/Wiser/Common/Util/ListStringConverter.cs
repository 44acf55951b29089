/*
 * Converts between an ArrayList of ints and comma-separated text held in a StringBuilder, so lists
 * of ids can be stored as text and read back.
 */
using System;
using System.Collections;
using System.Text;

namespace LORVIRA.Wiser.Common.Util
{
	public class ListStringConverter
	{
		public ListStringConverter()
		{
		}

        /// <summary>
        /// A null list gives null and an empty list gives an empty builder; for example [3, 7, 12]
        /// becomes "3, 7, 12".
        /// </summary>
        public static StringBuilder ListToString(ArrayList list)
        {
            StringBuilder strBuilder = null;

            if (list != null)
            {
                strBuilder = new StringBuilder();
                foreach (int item in list)
                {
                    // An empty builder means this is the first item, so no separator is written
                    // before it.
                    if (strBuilder.Length < 1)
                    {
                        strBuilder.Append(item);
                    }
                    else
                    {
                        strBuilder.Append(", ");
                        strBuilder.Append(item);
                    }
                }
            }
            return strBuilder;
        }

        /// <summary>
        /// Takes a comma seperated string of items and turns it into a list
        /// </summary>
        /// <param name="stringBuilder"></param>
        /// <returns></returns>
        public static ArrayList StringToList(StringBuilder stringBuilder)
        {
            // A null builder gives null, not an empty list.
            ArrayList ids = null;
            if (stringBuilder != null)
            {
                ids = new ArrayList();

                string tempStr = stringBuilder.ToString();
                char[] del = { ',' };
                string[] strs = tempStr.Split(del);
                foreach (string str in strs)
                {
                    // Empty pieces are skipped, so "3,,7" gives [3, 7]; int.Parse accepts the
                    // leading space, so "3, 7" also reads back as [3, 7].
                    if (!str.Equals(""))
                    {
                        ids.Add(int.Parse(str.ToString()));
                    }
                }
            }
            return ids;
        }
	}
}
