//the interface is implemented for window , since user control does not implement context help tip
namespace SelsaRen.Diff.Shared.UI
{
	/// <summary>
	/// Implemented by windows that can show context help.
	/// </summary>
	public interface ISupportHelp
	{
		void ShowHelp();
	}
}
