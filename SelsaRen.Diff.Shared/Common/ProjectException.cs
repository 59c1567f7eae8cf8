/*
 * Serializable exception type that carries only a message about project errors.
 */
using System;
namespace SelsaRen.Diff.Shared.Common
{
	[Serializable]
	public class ProjectException : Exception
	{
		public ProjectException(string message) : base(message)
		{
		}

	}

}
