using System;

namespace SelsaRen.Diff.Shared.Common
{
	/// <summary>
	/// Wrapper class for build-in ApplicationExceptin class
	/// </summary>
	[Serializable]
	public class DiffApplicationException : System.ApplicationException
	{
		/// <summary>
		/// Constructs exception like in CLR
		/// </summary>
		/// <param name="message">Message why exception is thrown</param>
		public DiffApplicationException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Constructs exception like in CLR
		/// </summary>
		/// <param name="message">Message why exception is thrown</param>
		/// <param name="ex">Inner exception - exception that provoked throwing of this exeption</param>
		public DiffApplicationException(string message, Exception ex)
			: base(message, ex)
		{
		}
	}
}
