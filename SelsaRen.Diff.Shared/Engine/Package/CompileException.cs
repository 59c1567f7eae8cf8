/*
 * An exception that carries the CompilerResults of a failed compilation. It has a fixed message
 * and can report the errors as text.
 */
using System;
using System.CodeDom.Compiler;
using System.Text;

namespace SelsaRen.Diff.Shared.Engine.Package
{
    [Serializable]
    class CompileException : ApplicationException
    {
        #region Public Methods
        public CompileException(CompilerResults results) 
            : base("An error occurred during the compilation.")
        {
            m_results = results;
        }
        #endregion
        #region Public Properties
        public string ErrorDetails
        {
            get 
            {
                var sb = new StringBuilder();
                sb.AppendLine(this.Message);
                // Each error goes on its own line after the message, prefixed by its number and ":
                // " when it has one, for example "CS1002: ; expected".
                foreach (CompilerError error in m_results.Errors) {
                    if (!string.IsNullOrEmpty(error.ErrorNumber)) 
                    {
                        sb.Append(error.ErrorNumber);
                        sb.Append(": ");
                    }
                    sb.AppendLine(error.ErrorText);
                }
                return sb.ToString();
            }
        }
        #endregion

        #region Private Fields
        readonly CompilerResults m_results;
        #endregion
    }
}
