/*
 * Logic-layer data exception derived from ChainingException, so handlers for ChainingException or
 * ApplicationException also catch it; its constructors forward their arguments unchanged.
 */
using System;
using LORVIRA.Wiser.Common.Util;

namespace LORVIRA.Wiser.Logic.Util
{
	/// <summary>
	/// Summary description for DataException.
	/// </summary>
	public class LogicDataException : ChainingException
	{
		public LogicDataException() : base()
		{
		}

		public LogicDataException(string message) : base(message)
		{
		}
			
		public LogicDataException(string message, Exception innerException) 
			: base(message, innerException)
		{
		}			
	}
}
