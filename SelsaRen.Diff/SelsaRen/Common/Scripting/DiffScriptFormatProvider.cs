/*
 * Builds the human-readable summary lines written ahead of each scripted action, and passes every
 * other formatting service through to a private ScriptFormatProvider held in prov. Two static
 * tables map each ScriptActionType to a format string, one for top-level objects and one for
 * sub-objects, and GetSummaryForObject fills them with the lowercased class name and the object's
 * names. ProcessSummary is the main path. For a top object, a non-empty parser comment from prov
 * is returned as it is. Otherwise the summary is built, recorded in Summaries when that collection
 * is set, turned into print-and-comment text, stripped of trailing line breaks and followed by Go.
 * Options, Summaries, CurrentUser and the event subscriptions are all read and written on prov, so
 * this class keeps no formatting state of its own.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;

using SelsaRen.Common.ServerScripting;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Common.Scripting
{
	using SelsaRen.Diff.Engine.Helper.ScriptingOptions;

	/// <summary>
	/// Only the summary methods and IsSubObjectWithoutName carry logic of their own. Every other
	/// member passes straight through to prov, including the event add and remove accessors, so
	/// subscribers are held by prov.
	/// </summary>
	public class DiffScriptFormatProvider : IScriptFormatProvider
	{
		/// <summary>
		/// Top-object format strings keyed by ScriptActionType. GetSummaryForObject fills {0} with
		/// the lowercased object class name and {1} with the qualified name. Looking up an action
		/// with no entry yields null, and string.Format then throws ArgumentNullException.
		/// </summary>
		private static readonly Hashtable TopObjectsComments;
		/// <summary>
		/// Sub-object format strings keyed by ScriptActionType. The sub-object summary fills {0}
		/// with the lowercased class name, {1} with the sub-object's name and {2} with the parent's
		/// qualified name.
		/// </summary>
		private static readonly Hashtable SubObjectsComments;
		/// <summary>
		/// Runs once, before the class is first used, and fills both tables. Hashtable.Add throws
		/// on a duplicate key, so each action can appear at most once per table.
		/// </summary>
		static DiffScriptFormatProvider()
		{
			TopObjectsComments = new Hashtable();
			SubObjectsComments = new Hashtable();

			TopObjectsComments.Add(ScriptActionType.Create, ScriptActionDescription.Create);
			TopObjectsComments.Add(ScriptActionType.Alter, ScriptActionDescription.Alter);
			TopObjectsComments.Add(ScriptActionType.Drop, ScriptActionDescription.Drop);
			TopObjectsComments.Add(ScriptActionType.Add, ScriptActionDescription.Add);
			TopObjectsComments.Add(ScriptActionType.Bind, ScriptActionDescription.Bind);
			TopObjectsComments.Add(ScriptActionType.Unbind, ScriptActionDescription.Unbind);
			TopObjectsComments.Add(ScriptActionType.Rebuild, ScriptActionDescription.Rebuild);
			TopObjectsComments.Add(ScriptActionType.Enable, ScriptActionDescription.Enable);
			TopObjectsComments.Add(ScriptActionType.Disable, ScriptActionDescription.Disable);
			TopObjectsComments.Add(ScriptActionType.Rename, ScriptActionDescription.Rename);
			TopObjectsComments.Add(ScriptActionType.RenameTwice, ScriptActionDescription.RenameTwice);
			TopObjectsComments.Add(ScriptActionType.ChangeRowGuid, ScriptActionDescription.ChangeRowGuid);
			TopObjectsComments.Add(ScriptActionType.AlterAuthorization, ScriptActionDescription.AlterAuthorization);
			TopObjectsComments.Add(ScriptActionType.DropRoleMembers, ScriptActionDescription.DropRoleMembers);
			TopObjectsComments.Add(ScriptActionType.SyncRoleMembers, ScriptActionDescription.SyncRoleMembers);
			// CompleteOutOfSync is given the same description text as SyncRoleMembers.
			TopObjectsComments.Add(ScriptActionType.CompleteOutOfSync, ScriptActionDescription.SyncRoleMembers);

			// The two tables cover different actions. DropRoleMembers, SyncRoleMembers and
			// CompleteOutOfSync exist only in the top table, and ChangeDisabledState only in this
			// one, so a summary for an action missing from the table it needs fails with an
			// exception.
			SubObjectsComments.Add(ScriptActionType.Create, ScriptActionDescriptionForSubObjects.Create);
			SubObjectsComments.Add(ScriptActionType.Alter, ScriptActionDescriptionForSubObjects.Alter);
			SubObjectsComments.Add(ScriptActionType.Drop, ScriptActionDescriptionForSubObjects.Drop);
			SubObjectsComments.Add(ScriptActionType.Add, ScriptActionDescriptionForSubObjects.Add);
			SubObjectsComments.Add(ScriptActionType.Bind, ScriptActionDescriptionForSubObjects.Bind);
			SubObjectsComments.Add(ScriptActionType.Unbind, ScriptActionDescriptionForSubObjects.Unbind);
			SubObjectsComments.Add(ScriptActionType.Rebuild, ScriptActionDescriptionForSubObjects.Rebuild);
			SubObjectsComments.Add(ScriptActionType.Enable, ScriptActionDescriptionForSubObjects.Enable);
			SubObjectsComments.Add(ScriptActionType.Disable, ScriptActionDescriptionForSubObjects.Disable);
			SubObjectsComments.Add(ScriptActionType.Rename, ScriptActionDescriptionForSubObjects.Rename);
			SubObjectsComments.Add(ScriptActionType.RenameTwice, ScriptActionDescriptionForSubObjects.RenameTwice);
			SubObjectsComments.Add(ScriptActionType.ChangeRowGuid, ScriptActionDescriptionForSubObjects.ChangeRowGuid);
			SubObjectsComments.Add(ScriptActionType.AlterAuthorization, ScriptActionDescriptionForSubObjects.AlterAuthorization);
			SubObjectsComments.Add(ScriptActionType.ChangeDisabledState, ScriptActionDescriptionForSubObjects.ChangeDisabledState);
		}

		/// <summary>
		/// The class name is lowercased by SqlHelper before formatting under the current culture.
		/// obj is read directly, so it must not be null.
		/// </summary>
		public string GetSummaryForObject(ScriptActionType action, ISqlObject obj)
		{
			return string.Format(CultureInfo.CurrentCulture, (string)TopObjectsComments[action], SqlHelper.GetObjectNameLowercase(obj.ObjectClassName), obj.QualifiedName);
		}

		/// <summary>
		/// The match is ordinal and ignores case, so "FULLTEXT INDEX" also counts. Every other
		/// class name is treated as named.
		/// </summary>
		public bool IsSubObjectWithoutName(ISqlSubObject obj)
		{
			if (String.Compare(obj.ObjectClassName, "Fulltext Index", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Builds the sub-object sentence. An unnamed sub-object gets a trimmed copy of the format,
		/// so no gap is left where the name would be. obj.Parent is read in both branches, so the
		/// sub-object needs a parent to be summarised.
		/// </summary>
		public string GetSummaryForObject(ScriptActionType action, ISqlSubObject obj)
		{
			StringBuilder sb = new StringBuilder();
			if (!IsSubObjectWithoutName(obj))
			{
				sb.AppendFormat((string)SubObjectsComments[action],
				                SqlHelper.GetObjectNameLowercase(obj.ObjectClassName), obj.Name, obj.Parent.QualifiedName);
			}
			else
			{
				// Removing "{1} " (the placeholder and the space after it) drops the name slot.
				// For example, a format "{0} {1} on {2}" becomes "{0} on {2}". An empty string is
				// still passed as {1}, so any other {1} left in the format resolves to nothing.
				sb.AppendFormat(((string)SubObjectsComments[action]).Replace("{1} ", ""),
				                SqlHelper.GetObjectNameLowercase(obj.ObjectClassName), "", obj.Parent.QualifiedName);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Returns prov's parser comment for the object. ProcessSummary treats any non-empty result
		/// as its whole output.
		/// </summary>
		public string GetCommentForParser(ISqlObject obj)
		{
			return prov.GetCommentForParser(obj);
		}

		/// <summary>
		/// Writes the same parser comment straight to the given stream instead of returning it.
		/// </summary>
		public void GetCommentForParser(StreamWriter script, ISqlObject obj)
		{
			prov.GetCommentForParser(script, obj);
		}

		/// <summary>
		/// Produces the text emitted ahead of a top object's script. That is a parser comment if
		/// prov supplies one, otherwise a print-and-comment summary ending in Go, or an empty
		/// string when that text is empty.
		/// </summary>
		public string ProcessSummary(ScriptActionType action, ISqlObject obj)
		{
			string s = GetCommentForParser(obj);
			// A parser comment ends the method early, so nothing is added to Summaries for this
			// object.
			if (s.Length > 0)
			{
				return s;
			}
			s = GetSummaryForObject(action, obj);
			// Recording is optional. The object is cast with as, so an ISqlObject that is not a
			// SqlObject is recorded with null.
			if (Summaries != null) Summaries.Add(s, action, obj as SqlObject);
			string printAndComment = GetPrintAndComment(s);
			if (printAndComment.Length > 0)
			{
				// TrimEnd removes every trailing CR and LF character in any order, so the text
				// runs directly into Go with no blank lines before it.
				return string.Format(CultureInfo.CurrentCulture, "{0}{1}", printAndComment.TrimEnd("\r\n".ToCharArray()), Go);
			}
			return "";
		}

		public string GetPrintAndComment(ScriptActionType action, ISqlObject obj)
		{
			return prov.GetPrintAndComment(action, obj);
		}

		/// <summary>
		/// Follows the same steps as the top-object version but skips the parser-comment check, so
		/// every call records a summary whenever Summaries is set.
		/// </summary>
		public string ProcessSummary(ScriptActionType action, ISqlSubObject obj)
		{
			string s = GetSummaryForObject(action, obj);
			if (Summaries != null) Summaries.Add(s, action, obj as SqlSubObject);
			string printAndComment = GetPrintAndComment(s);
			if (printAndComment.Length > 0)
			{
				return string.Format(CultureInfo.CurrentCulture, "{0}{1}", printAndComment.TrimEnd("\r\n".ToCharArray()), Go);
			}
			return "";
		}

		public string GetPrintAndComment(ScriptActionType action, ISqlSubObject obj)
		{
			return prov.GetPrintAndComment(action, obj);
		}

		/// <summary>
		/// The wrapped provider, one per instance. Options, Summaries, CurrentUser and every event
		/// subscription made through this class are stored on it.
		/// </summary>
		private ScriptFormatProvider prov = new ScriptFormatProvider();

		#region Overloads

		public string GetComment(string text)
		{
			return prov.GetComment(text);
		}

		public string GetPrint(string text)
		{
			return prov.GetPrint(text);
		}
		
		public string GetScriptHeaderForObject(ISqlObject obj)
		{
			return prov.GetScriptHeaderForObject(obj);
		}

		public string GetPrintAndComment(string text)
		{
			return prov.GetPrintAndComment(text);
		}

		public string SqlQuoted(string name)
		{
			return prov.SqlQuoted(name);
		}

		public string SquareQuoted(string name)
		{
			return prov.SquareQuoted(name);
		}

		public string BuildTypeStatement(string typeName, int prec, int scale)
		{
			return prov.BuildTypeStatement(typeName, prec, scale);
		}

		public string BuildTypeStatement(string typeName, int prec, int scale, bool quoteTypeName)
		{
			return prov.BuildTypeStatement(typeName, prec, scale, quoteTypeName);
		}

		public string BuildTypeStatement(string typeName, int prec, int scale, bool assignZeroScale, bool quoteTypeName)
		{
			return prov.BuildTypeStatement(typeName, prec, scale, assignZeroScale, quoteTypeName);
		}

		public string BuildQualifiedName(string owner, string name)
		{
			return prov.BuildQualifiedName(owner, name);
		}

		public string BuildQualifiedName(string name)
		{
			return prov.BuildQualifiedName(name);
		}

		public int CompareStrings(string string1, string string2, bool ignoreCase)
		{
			return prov.CompareStrings(string1, string2, ignoreCase);
		}

		public bool CaseOptedEqualNames(string name1, string name2)
		{
			return prov.CaseOptedEqualNames(name1, name2);
		}

		public bool CaseOptedEqualBodies(string body1, string body2)
		{
			return prov.CaseOptedEqualBodies(body1, body2);
		}

		public bool CaseOptedEqualNormalizedBodies(string body1, string body2)
		{
			return prov.CaseOptedEqualNormalizedBodies(body1, body2);
		}

		public string SimpleHashOf(string source)
		{
			return prov.SimpleHashOf(source);
		}

		public bool IsNull(object obj)
		{
			return prov.IsNull(obj);
		}

		public string GetFormatedValue(object obj)
		{
			return prov.GetFormatedValue(obj);
		}

		public string Bytes2HEX(byte[] data)
		{
			return prov.Bytes2HEX(data);
		}

		public string Bytes2HEXByBlocks(byte[] data, int blockSize)
		{
			return prov.Bytes2HEXByBlocks(data, blockSize);
		}

		public string Tab
		{
			get
			{
				return prov.Tab;
			}
		}

		public string Delimiter
		{
			get
			{
				return prov.Delimiter;
			}
		}

		public string Cr
		{
			get
			{
				return prov.Cr;
			}
		}

		public string Cr2
		{
			get
			{
				return prov.Cr2;
			}
		}

		public string Go
		{
			get
			{
				return prov.Go;
			}
		}

		public string GoWithoutFirstCr
		{
			get
			{
				return prov.GoWithoutFirstCr;
			}
		}

		public string ErrorHandlingHeader
		{
			get
			{
				return prov.ErrorHandlingHeader;
			}
		}

		public string ErrorHandlingFooter
		{
			get
			{
				return prov.ErrorHandlingFooter;
			}
		}

		public string ErrorHandlingBlock
		{
			get
			{
				return prov.ErrorHandlingBlock;
			}
		}

		public string GetQualifiedScript(ISqlObject obj)
		{
			return prov.GetQualifiedScript(obj);
		}
		
		public string GetUnqualifiedScript(ISqlObject obj)
		{
			return prov.GetUnqualifiedScript(obj);
		}

		public bool ParseBody(string source, out string header, out string body)
		{
			return prov.ParseBody(source, out header, out body);
		}

		public bool NormalizeExpression(string source, out string normalized)
		{
			return prov.NormalizeExpression(source, out normalized);
		}

		public event AddWithEncryption OnAddWithEncryption
		{
			add
			{
				prov.OnAddWithEncryption += value;
			}
			remove
			{
				prov.OnAddWithEncryption -= value;
			}
		}

		public string AddWithEncryption(string script)
		{
			return prov.AddWithEncryption(script);
		}

		public string CurrentUser
		{
			get {return prov.CurrentUser;}
			set {prov.CurrentUser = value;}
		}

		public void AddSummary(string summary, ScriptActionType action, SqlObject topObject)
		{
			prov.AddSummary(summary, action, topObject);
		}

		public void AddSummary(string summary, ScriptActionType action, SqlSubObject subObject)
		{
			prov.AddSummary(summary, action, subObject);
		}

		public string RemoveWrongCharacters(string inputString)
		{
			return prov.RemoveWrongCharacters(inputString);
		}

		public string EncloseInExecuteSql(string script)
		{
			return prov.EncloseInExecuteSql(script);
		}

		public IScriptingOptions Options
		{
			get {return prov.Options;}
			set {prov.Options = value;}
		}

		public ISummaryCollection Summaries
		{
			get {return prov.Summaries;}
			set {prov.Summaries = value;}
		}

		public event QualifyObjectNames QualifyObjectNames
		{
			add
			{
				prov.QualifyObjectNames += value;
			}
			remove
			{
				prov.QualifyObjectNames -= value;
			}
		}

		public event UnqualifyObjectNames UnqualifyObjectNames
		{
			add
			{
				prov.UnqualifyObjectNames += value;
			}
			remove
			{
				prov.UnqualifyObjectNames -= value;
			}
		}

		public event SelsaRen.Common.Misc.ParseBody OnParseBody
		{
			add
			{
				prov.OnParseBody += value;
			}
			remove
			{
				prov.OnParseBody -= value;
			}
		}

		public event SelsaRen.Common.Misc.NormalizeExpression OnNormalizeExpression
		{
			add
			{
				prov.OnNormalizeExpression += value;
			}
			remove
			{
				prov.OnNormalizeExpression -= value;
			}
		}

		public event SelsaRen.Common.Misc.CompareExpressions OnCompareExpressions
		{
			add
			{
				prov.OnCompareExpressions += value;
			}
			remove
			{
				prov.OnCompareExpressions -= value;
			}
		}
		#endregion

	}
}
