/*
 * Base application exception that can carry an inner cause; each constructor passes its arguments
 * unchanged to ApplicationException.
 */
using System;

namespace LORVIRA.Wiser.Common.Util
{
	/// <summary>
	/// Summary description for ChainingException.
	/// </summary>
	public class ChainingException : ApplicationException
	{
		public ChainingException() : base()
		{
		}

		public ChainingException(string message) : base(message)
		{
		}
			
		public ChainingException(string message, Exception innerException) 
			: base(message, innerException)
		{
		}			
	}
}
