/*
 * Callback that receives one line of console message text.
 */
namespace SelsaRen.Diff.Engine
{
    public delegate void DelegateOnConsoleWriteLine(string msg);
}
