/*
 * Names the script editors that can be chosen, with Other as the last choice.
 */
namespace SelsaRen.Diff.Engine
{
    public enum ScriptEditor
    {
        QueryAnalyzer,
        SelsaRen,
        VbScriptEditor, 
        Other
    }
}
