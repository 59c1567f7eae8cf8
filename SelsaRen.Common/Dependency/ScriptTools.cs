using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// How the name of an object is written when a module's script is rewritten.
    /// </summary>
    public class ObjectNameHandlingParameters
    {
        /// <summary>How the owner is included.</summary>
        public IncludingType Including { get; set; }
        /// <summary>The quotes of names.</summary>
        public QuoteType Delimiter { get; set; }
        /// <summary>When names are quoted.</summary>
        public DelimitingRule Rule { get; set; }
        /// <summary>The owner (schema) written.</summary>
        public string ObjectOwnerSchema { get; set; }
        /// <summary>The name written.</summary>
        public string ObjectName { get; set; }
    }
}

namespace SelsaRen.Common.Dependency.ServerParser
{
    /// <summary>
    /// Tools over T-SQL text: the tree of an expression, and the rewriting of the name in a
    /// module's CREATE statement.
    /// </summary>
    public class ScriptTools
    {
        /// <summary>
        /// The tree of a scalar or boolean expression; throws when the text is no expression.
        /// </summary>
        public static ExpressionNode GetExpressionTree(string expression)
        {
            TSql160Parser parser = new TSql160Parser(true);
            IList<ParseError> errors;
            using (StringReader r = new StringReader(expression ?? string.Empty))
            {
                ScalarExpression scalar = parser.ParseExpression(r, out errors);
                if (errors.Count == 0 && scalar != null)
                {
                    return ExpressionNode.Build(scalar);
                }
            }
            using (StringReader r = new StringReader(expression ?? string.Empty))
            {
                BooleanExpression boolean = parser.ParseBooleanExpression(r, out errors);
                if (errors.Count == 0 && boolean != null)
                {
                    return ExpressionNode.Build(boolean);
                }
            }
            throw new ArgumentException(errors.Count > 0 ? errors[0].Message : "Not an expression.", nameof(expression));
        }

        /// <summary>
        /// The script with the name of the object it creates written as the parameters say
        /// (owner replaced, kept or left out; names quoted), and WITH ENCRYPTION added when asked.
        /// </summary>
        public static string HandleObjectNames(string script, ObjectNameHandlingParameters parameters, bool addWithEncryption)
        {
            return HandleObjectNames(script, parameters, null, addWithEncryption, false);
        }

        /// <summary>
        /// As <see cref="HandleObjectNames(string, ObjectNameHandlingParameters, bool)"/>; for a
        /// trigger the name of the table or view it
        /// is on is written as <paramref name="targetParameters"/> say (when <paramref name="postAlterParsingNeeded"/> is set).
        /// </summary>
        public static string HandleObjectNames(string script, ObjectNameHandlingParameters parameters, ObjectNameHandlingParameters targetParameters, bool addWithEncryption, bool postAlterParsingNeeded)
        {
            string result = script ?? string.Empty;
            TSql160Parser parser = new TSql160Parser(true);
            IList<ParseError> errors;
            TSqlFragment fragment;
            using (StringReader r = new StringReader(result))
            {
                fragment = parser.Parse(r, out errors);
            }
            TSqlStatement statement = (fragment as TSqlScript)?.Batches.SelectMany(b => b.Statements).FirstOrDefault(st => NameOf(st) != null);
            List<KeyValuePair<SchemaObjectName, ObjectNameHandlingParameters>> names = new List<KeyValuePair<SchemaObjectName, ObjectNameHandlingParameters>>();
            if (statement != null && parameters != null)
            {
                names.Add(new KeyValuePair<SchemaObjectName, ObjectNameHandlingParameters>(NameOf(statement), parameters));
            }
            if (postAlterParsingNeeded && targetParameters != null && statement is TriggerStatementBody trigger && trigger.TriggerObject?.Name != null)
            {
                names.Add(new KeyValuePair<SchemaObjectName, ObjectNameHandlingParameters>(trigger.TriggerObject.Name, targetParameters));
            }
            foreach (KeyValuePair<SchemaObjectName, ObjectNameHandlingParameters> n in names.OrderByDescending(x => x.Key.StartOffset))
            {
                result = Rename(result, n.Key, n.Value);
            }
            return addWithEncryption ? ScriptFormatProvider.Default.AddWithEncryption(result) : result;
        }

        private static string Rename(string text, SchemaObjectName name, ObjectNameHandlingParameters parameters)
        {
            string owner;
            switch (parameters.Including)
            {
                case IncludingType.Skip:
                    owner = null;
                    break;
                case IncludingType.None:
                    owner = name.SchemaIdentifier?.Value;
                    break;
                default:
                    owner = parameters.ObjectOwnerSchema;
                    break;
            }
            string written = (string.IsNullOrEmpty(owner) ? string.Empty : Quote(owner, parameters) + ".") + Quote(parameters.ObjectName ?? name.BaseIdentifier.Value, parameters);
            int start = name.SchemaIdentifier != null ? name.SchemaIdentifier.StartOffset : name.BaseIdentifier.StartOffset;
            int end = name.BaseIdentifier.StartOffset + name.BaseIdentifier.FragmentLength;
            return text.Substring(0, start) + written + text.Substring(end);
        }

        private static SchemaObjectName NameOf(TSqlStatement st)
        {
            switch (st)
            {
                case ProcedureStatementBody p: return p.ProcedureReference?.Name;
                case FunctionStatementBody f: return f.Name;
                case ViewStatementBody v: return v.SchemaObjectName;
                case TriggerStatementBody t: return t.Name;
                case CreateDefaultStatement d: return d.Name;
                case CreateRuleStatement r: return r.Name;
                default: return null;
            }
        }

        private static string Quote(string name, ObjectNameHandlingParameters p)
        {
            bool needed = !Regex.IsMatch(name, @"^[A-Za-z_@#][A-Za-z0-9_@#$]*$");
            bool quote = p.Rule == DelimitingRule.All || needed || (p.Rule == DelimitingRule.Default && p.Delimiter != QuoteType.None);
            if (!quote)
            {
                return name;
            }
            return p.Delimiter == QuoteType.Bracket ? "\"" + name.Replace("\"", "\"\"") + "\"" : "[" + name.Replace("]", "]]") + "]";
        }
    }
}
