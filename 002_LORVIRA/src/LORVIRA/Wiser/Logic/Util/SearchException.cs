/*
 * Exception for search failures; its constructors pass message and inner exception straight to
 * ChainingException.
 */
using System;
using LORVIRA.Wiser.Common.Util;

namespace LORVIRA.Wiser.Logic.Util
{
	public class SearchException : ChainingException
	{
		public SearchException()
		{
		}

		public SearchException(string message) : base(message)
		{
		}

		public SearchException(string message, Exception innerException)  
            : base(message, innerException) 
		{
		}
	}
}
