using System.IO;

namespace SelsaRen.Common.Scripting
{
    /// <summary>Asks whether the running load was cancelled; throws to cancel.</summary>
    public delegate void OnCheckCancel();
    /// <summary>Starts a progress stage.</summary>
    public delegate void OnInitProgress(string text, int step, int max, bool useLoop);
    /// <summary>Advances the progress stage.</summary>
    public delegate void OnIncrementProgress(string text);
    /// <summary>Adds WITH ENCRYPTION to a module's script.</summary>
    public delegate string AddWithEncryption(string script);
    /// <summary>Qualifies the object names in an object's script.</summary>
    public delegate string QualifyObjectNames(ISqlObject obj, string script);
    /// <summary>Removes the qualification of the object names in an object's script.</summary>
    public delegate string UnqualifyObjectNames(ISqlObject obj, string script);
    /// <summary>Normalizes an expression for comparison.</summary>
    public delegate bool NormalizeExpression(string source, out string normalized);
    /// <summary>Compares two expressions.</summary>
    public delegate bool CompareExpressions(string expr1, string expr2);
    /// <summary>Splits a module's source into its header and its body.</summary>
    public delegate bool ParseBody(string source, out string header, out string body);

    public partial interface IScriptFormatProvider
    {
        /// <summary>The summary of an action on a top object.</summary>
        string GetSummaryForObject(ScriptActionType action, ISqlObject obj);
        /// <summary>True for sub-objects whose summary leaves out their name.</summary>
        bool IsSubObjectWithoutName(ISqlSubObject obj);
        /// <summary>The summary of an action on a sub-object.</summary>
        string GetSummaryForObject(ScriptActionType action, ISqlSubObject obj);
        /// <summary>The comment that tells the parser which object a script belongs to.</summary>
        string GetCommentForParser(ISqlObject obj);
        /// <summary>Writes the comment that tells the parser which object a script belongs to.</summary>
        void GetCommentForParser(StreamWriter script, ISqlObject obj);
        /// <summary>Records the summary of an action and returns its PRINT and comment.</summary>
        string ProcessSummary(ScriptActionType action, ISqlObject obj);
        /// <summary>The PRINT and comment of an action.</summary>
        string GetPrintAndComment(ScriptActionType action, ISqlObject obj);
        /// <summary>Records the summary of an action on a sub-object and returns its PRINT and comment.</summary>
        string ProcessSummary(ScriptActionType action, ISqlSubObject obj);
        /// <summary>The PRINT and comment of an action on a sub-object.</summary>
        string GetPrintAndComment(ScriptActionType action, ISqlSubObject obj);
        /// <summary>A comment line.</summary>
        string GetComment(string text);
        /// <summary>A PRINT statement.</summary>
        string GetPrint(string text);
        /// <summary>The header comment of an object's script.</summary>
        string GetScriptHeaderForObject(ISqlObject obj);
        /// <summary>A comment and a PRINT of the text.</summary>
        string GetPrintAndComment(string text);
        /// <summary>The text as a string literal.</summary>
        string SqlQuoted(string name);
        /// <summary>The name in square brackets.</summary>
        string SquareQuoted(string name);
        /// <summary>A type with its length or precision and scale.</summary>
        string BuildTypeStatement(string typeName, int prec, int scale);
        /// <summary>A type with its length or precision and scale.</summary>
        string BuildTypeStatement(string typeName, int prec, int scale, bool quoteTypeName);
        /// <summary>A type with its length or precision and scale.</summary>
        string BuildTypeStatement(string typeName, int prec, int scale, bool assignZeroScale, bool quoteTypeName);
        /// <summary>The quoted owner-qualified name.</summary>
        string BuildQualifiedName(string owner, string name);
        /// <summary>The quoted name.</summary>
        string BuildQualifiedName(string name);
        /// <summary>Compares two strings.</summary>
        int CompareStrings(string string1, string string2, bool ignoreCase);
        /// <summary>Compares two names as the options say.</summary>
        bool CaseOptedEqualNames(string name1, string name2);
        /// <summary>Compares two bodies as the options say.</summary>
        bool CaseOptedEqualBodies(string body1, string body2);
        /// <summary>Compares two expressions after normalizing them.</summary>
        bool CaseOptedEqualNormalizedBodies(string body1, string body2);
        /// <summary>A short hash of the text.</summary>
        string SimpleHashOf(string source);
        /// <summary>True for null and DBNull.</summary>
        bool IsNull(object obj);
        /// <summary>A value as a T-SQL literal.</summary>
        string GetFormatedValue(object obj);
        /// <summary>Bytes as a 0x literal.</summary>
        string Bytes2HEX(byte[] data);
        /// <summary>Bytes as a 0x literal broken into lines.</summary>
        string Bytes2HEXByBlocks(byte[] data, int blockSize);
        /// <summary>The indentation.</summary>
        string Tab { get; }
        /// <summary>The statement delimiter.</summary>
        string Delimiter { get; }
        /// <summary>The line break.</summary>
        string Cr { get; }
        /// <summary>Two line breaks.</summary>
        string Cr2 { get; }
        /// <summary>The batch separator with its line breaks.</summary>
        string Go { get; }
        /// <summary>The batch separator without a leading line break.</summary>
        string GoWithoutFirstCr { get; }
        /// <summary>The start of the error handling of a script.</summary>
        string ErrorHandlingHeader { get; }
        /// <summary>The end of the error handling of a script.</summary>
        string ErrorHandlingFooter { get; }
        /// <summary>The error check after each batch.</summary>
        string ErrorHandlingBlock { get; }
        /// <summary>The object's script with qualified names.</summary>
        string GetQualifiedScript(ISqlObject obj);
        /// <summary>The object's script with unqualified names.</summary>
        string GetUnqualifiedScript(ISqlObject obj);
        /// <summary>Splits a module's source into header and body.</summary>
        bool ParseBody(string source, out string header, out string body);
        /// <summary>Normalizes an expression.</summary>
        bool NormalizeExpression(string source, out string normalized);
        /// <summary>Raised to add WITH ENCRYPTION.</summary>
        event AddWithEncryption OnAddWithEncryption;
        /// <summary>Adds WITH ENCRYPTION to a module's script.</summary>
        string AddWithEncryption(string script);
        /// <summary>The user the scripts run as.</summary>
        string CurrentUser { get; set; }
        /// <summary>Records a summary of a top object.</summary>
        void AddSummary(string summary, ScriptActionType action, SqlObject topObject);
        /// <summary>Records a summary of a sub-object.</summary>
        void AddSummary(string summary, ScriptActionType action, SqlSubObject subObject);
        /// <summary>Removes characters that cannot stand in names.</summary>
        string RemoveWrongCharacters(string inputString);
        /// <summary>Wraps a script into EXEC.</summary>
        string EncloseInExecuteSql(string script);
        /// <summary>The options.</summary>
        IScriptingOptions Options { get; set; }
        /// <summary>The summaries collected while scripting; null to collect none.</summary>
        ISummaryCollection Summaries { get; set; }
        /// <summary>Raised to qualify names.</summary>
        event QualifyObjectNames QualifyObjectNames;
        /// <summary>Raised to unqualify names.</summary>
        event UnqualifyObjectNames UnqualifyObjectNames;
        /// <summary>Raised to split a module's source.</summary>
        event ParseBody OnParseBody;
        /// <summary>Raised to normalize an expression.</summary>
        event NormalizeExpression OnNormalizeExpression;
        /// <summary>Raised to compare two expressions.</summary>
        event CompareExpressions OnCompareExpressions;
    }
}
