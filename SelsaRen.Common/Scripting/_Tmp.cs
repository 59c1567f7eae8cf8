namespace SelsaRen.Common.Scripting
{
    public partial class ScriptFormatProvider : IScriptFormatProvider { }
    public partial class ServerParser { }








}
namespace SelsaRen.Common.ServerScripting
{
    public partial class ServerRole : SelsaRen.Common.Scripting.SqlObject { }
}
namespace SelsaRen.Common.Dependency
{
    public partial class ParsedObject { }
    public partial class Dependency { }
    public partial class DependencyArray { }
    public partial class ExpressionNode { }
    public partial class IdentifierNode : ExpressionNode { }
    public partial class ObjectRef { }
    public partial class ObjectNameHandlingParameters { }
}
namespace SelsaRen.Common.Dependency.ServerParser
{
    public partial class ScriptTools { }
}
namespace SelsaRen.Common.Scripting
{
}
