/*
 * Implements the script format provider by wrapping its own ScriptFormatProvider instance and
 * forwarding nearly every member, property and event subscription to it, so options, summaries and
 * the current user live in that inner object. What it adds is the summary text for diff actions.
 * Two static tables, built once, map each ScriptActionType to a format string: one for top-level
 * objects and one for sub-objects. ProcessSummary picks that text, or for top-level objects an
 * existing parser comment. It records the text in Summaries when a collection is set, then wraps
 * it as a print-and-comment block ending in the Go separator.
 */
using SelsaRen.Common.Scripting;
using System;
using System.Collections;
using System.Globalization;
using System.IO;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
	public class DiffScriptFormatProvider : IScriptFormatProvider
	{
		/// <summary>
		/// Format strings for top-level objects, keyed by ScriptActionType; the arguments are {0}
		/// the lowercased class name and {1} the qualified name. All instances share it, and it is
		/// only read after the static constructor fills it.
		/// </summary>
		private static readonly Hashtable TopObjectsComments;
		/// <summary>
		/// Format strings for sub-objects; the arguments are {0} the lowercased class name, {1} the
		/// sub-object name and {2} the parent's qualified name.
		/// </summary>
		private static readonly Hashtable SubObjectsComments;

		/// <summary>
		/// Inner provider that does the real work for every forwarded member; each instance has its
		/// own, so settings such as Options, Summaries and CurrentUser are held per instance.
		/// </summary>
		private ScriptFormatProvider prov = new ScriptFormatProvider();

		/// <summary>
		/// Runs once before first use. Hashtable.Add throws on a duplicate key, so each action can
		/// appear only once per table. The tables differ: DropRoleMembers, SyncRoleMembers and
		/// AddRoleMembers exist only for top-level objects, and ChangeDisabledState only for
		/// sub-objects.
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
			// AddRoleMembers is given the SyncRoleMembers text, so both actions produce the same
			// summary wording.
			TopObjectsComments.Add(ScriptActionType.AddRoleMembers, ScriptActionDescription.SyncRoleMembers);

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

		#region IScriptFormatProvider Members

		/// <summary>
		/// Looks the action up in the top-level table; an action absent from it yields a null
		/// format, which string.Format rejects with ArgumentNullException. Formatting uses the
		/// current culture.
		/// </summary>
		public string GetSummaryForObject(ScriptActionType action, ISqlObject obj)
		{
			return
				string.Format(CultureInfo.CurrentCulture, (string)TopObjectsComments[action],
					SqlHelper.GetObjectNameLowercase(obj.ObjectClassName),
					obj.QualifiedName);
		}

		/// <summary>
		/// Returns true only for the "Fulltext Index" class, compared ordinally while ignoring
		/// case, so "FULLTEXT INDEX" also matches.
		/// </summary>
		public bool IsSubObjectWithoutName(ISqlSubObject obj)
		{
			// for that type of subobjects detailed description is not needed, e.g. fulltext index
			if (0 == string.Compare(obj.ObjectClassName, "Fulltext Index", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds the sub-object summary from SubObjectsComments; for nameless sub-objects the name
		/// placeholder is dropped so no empty gap is left. obj.Parent must be non-null, since its
		/// qualified name is always read.
		/// </summary>
		public string GetSummaryForObject(ScriptActionType action, ISqlSubObject obj)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			if (!IsSubObjectWithoutName(obj))
			{
				builder.AppendFormat((string)SubObjectsComments[action],
					SqlHelper.GetObjectNameLowercase(obj.ObjectClassName), obj.Name, obj.Parent.QualifiedName);
			}
			else
			{
				// Removing "{1} " together with its trailing space turns a format such as "Create
				// {0} {1} on {2}" into "Create {0} on {2}"; the empty string still passed for {1}
				// is then unused.
				builder.AppendFormat(((string)SubObjectsComments[action]).Replace("{1} ", ""),
					SqlHelper.GetObjectNameLowercase(obj.ObjectClassName), "", obj.Parent.QualifiedName);
			}

			return builder.ToString();
		}

		public string GetCommentForParser(ISqlObject obj)
		{
			return prov.GetCommentForParser(obj);
		}
		public void GetCommentForParser(StreamWriter script, ISqlObject obj)
		{
			prov.GetCommentForParser(script, obj);
		}


		/// <summary>
		/// Summary path for top-level objects: the caller gets either the parser comment alone, or
		/// the formatted summary as print-and-comment text ending in Go, or an empty string when
		/// that text is empty.
		/// </summary>
		public string ProcessSummary(ScriptActionType action, ISqlObject obj)
		{
			// A non-empty parser comment takes precedence: it is returned as is, nothing is added
			// to Summaries and no Go is appended.
			string result = GetCommentForParser(obj);

			if (result.Length > 0)
			{
				return result;
			}

			result = GetSummaryForObject(action, obj);

			// Summaries is read from the inner provider; when it is null the summary is only
			// emitted, not collected. The as-cast passes null for an object that is not a
			// SqlObject.
			if (Summaries != null)
			{
				Summaries.Add(result, action, obj as SqlObject);
			}

            string printAndComment = GetPrintAndComment(result);
            if (printAndComment.Length > 0) {
                // TrimEnd strips every trailing CR and LF character before Go is appended, e.g.
                // text\r\n\r\n becomes text followed by Go, so no blank lines pile up before the
                // separator.
                return string.Format(CultureInfo.CurrentCulture, "{0}{1}", printAndComment.TrimEnd("\r\n".ToCharArray()), Go);
            }
		    return "";
		}
        /// <summary>
        /// Forwards to the inner provider; ProcessSummary does not call this overload but the
        /// string one, passing its own summary text.
        /// </summary>
        public string GetPrintAndComment(ScriptActionType action, ISqlObject obj) {
            return prov.GetPrintAndComment(action, obj);
        }

        /// <summary>
        /// Same steps as the top-level overload except that the parser comment is never consulted;
        /// the summary always comes from SubObjectsComments.
        /// </summary>
        public string ProcessSummary(ScriptActionType action, ISqlSubObject obj)
		{
			string result = GetSummaryForObject(action, obj);

			if (Summaries != null)
			{
				Summaries.Add(result, action, obj as SqlSubObject);
			}

            string printAndComment = GetPrintAndComment(result);
            if (printAndComment.Length > 0) {
                return string.Format(CultureInfo.CurrentCulture, "{0}{1}", printAndComment.TrimEnd("\r\n".ToCharArray()), Go);
            }
		    return "";
        }

        public string GetPrintAndComment(ScriptActionType action, ISqlSubObject obj) {
            return prov.GetPrintAndComment(action, obj);
        }

        /// <summary>
        /// The members from here on forward unchanged to the inner provider and add no behaviour of
        /// their own.
        /// </summary>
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

		/// <summary>
		/// Script fragments such as Go come straight from the inner provider, so ProcessSummary
		/// appends whatever separator that provider defines.
		/// </summary>
		public string Tab
		{
			get { return prov.Tab; }
		}

		public string Delimiter
		{
			get { return prov.Delimiter; }
		}

		public string Cr
		{
			get { return prov.Cr; }
		}

		public string Cr2
		{
			get { return prov.Cr2; }
		}

		public string Go
		{
			get { return prov.Go; }
		}

		public string GoWithoutFirstCr
		{
			get { return prov.GoWithoutFirstCr; }
		}

		public string ErrorHandlingHeader
		{
			get { return prov.ErrorHandlingHeader; }
		}

		public string ErrorHandlingFooter
		{
			get { return prov.ErrorHandlingFooter; }
		}

		public string ErrorHandlingBlock
		{
			get { return prov.ErrorHandlingBlock; }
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

		/// <summary>
		/// The event accessors attach handlers directly to the inner provider's event, so that
		/// provider raises them; removal needs the same delegate that was added.
		/// </summary>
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
			get
			{
				return prov.CurrentUser;
			}
			set
			{
				prov.CurrentUser = value;
			}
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
			get
			{
				return prov.Options;
			}
			set
			{
				prov.Options = value;
			}
		}

		/// <summary>
		/// Collection used by both ProcessSummary overloads; setting it to null stops summaries
		/// from being collected.
		/// </summary>
		public ISummaryCollection Summaries
		{
			get
			{
				return prov.Summaries;
			}
			set
			{
				prov.Summaries = value;
			}
		}

        public event QualifyObjectNames QualifyObjectNames
        {
            add
            {
                prov.QualifyObjectNames += value;
            }
            remove {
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
		#endregion

        #region IScriptFormatProvider Members


		/// <summary>
		/// Same forwarding as the other events: the handlers live on the inner provider.
		/// </summary>
		public event ParseBody OnParseBody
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

        public event NormalizeExpression OnNormalizeExpression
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

        public event CompareExpressions OnCompareExpressions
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
