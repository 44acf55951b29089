using System;

namespace LORVIRA.Wiser.Logic.Util
{
   /// <summary>
   /// This is the exception class that will be used to indicate an error condition that occurs
   /// as a result of an attempt to interact with an Element object.
   /// </summary>
   public class ElementException : LORVIRA.Wiser.Common.Util.ChainingException
   {
      /// <summary>
      /// Creates a new ElementException with a null message.
      /// </summary>
      public ElementException()
      {
      }

      /// <summary>
      /// Creates a new ElementException with the specified message.
      /// </summary>
      /// <param name="message">The message that will be associated with this exception.</param>
      public ElementException(string message) : base(message)
      {
      }

      /// <summary>
      /// Creates a new ElementException with the specified message and inner exception.
      /// </summary>
      /// <param name="message">The message that will be associated with this exception.</param>
      /// <param name="innerException">The inner exception that will be associated with this exception.</param>
      public ElementException(string message, System.Exception innerException) : base(message, innerException)
      {
      }
   }
}
