/*
 * Declares an option group that creates no options of its own, so it carries only what OptionGroup
 * provides.
 */
namespace SelsaRen.Diff.Shared.Engine.Options
{
    public class OptionsStructureLoadingObjects : OptionGroup
    {
    }
}
