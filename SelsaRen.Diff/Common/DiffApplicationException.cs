using System;

namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// An application exception definition
    /// </summary>
    [Serializable]
    public class DiffApplicationException :
        System.ApplicationException
    {
        /// <summary>
        /// Initializes new instance of the
        /// this class
        /// </summary>
        /// <param name="message">A message that describes the exception</param>
        public DiffApplicationException( string message):
            base( message) { }


        /// <summary>
        /// Initializes new instance of the
        /// this class
        /// </summary>
        /// <param name="message">A message that describes the exception</param>
        /// <param name="ex">The Exception instance that caused the
        /// current exception</param>
        public DiffApplicationException(string message, Exception ex) :
            base(message, ex) { }
    }

}
