using System;

namespace LORVIRA.Wiser.DataAccess.Util
{
	/// <summary>
	/// Summary description for DataAccessException.
	/// </summary>
	public class DataAccessException : Exception
	{
	    	/// <summary>
		/// Create an exception
		/// </summary>
		/// 
		public DataAccessException(string message,Exception ex) :
			base(message, ex)
		{
		}
	}
}
