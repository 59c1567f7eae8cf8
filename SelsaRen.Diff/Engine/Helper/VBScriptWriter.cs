/*
 * Turns a T-SQL script into a standalone VBScript that runs it batch by batch through an ADODB
 * connection. ToVBScript splits the script into batches at GO lines. Each batch becomes VBScript
 * that builds a sql string and adds it to a Scripting.Dictionary keyed by batch number. That code
 * sits between a header and a footer, which together enclose it in the FillBatchesCollection sub.
 * The header's StartScript sub executes each stored batch in turn, stops at the first error with a
 * message box and rollback, and wraps the run in one transaction when the script has none of its
 * own.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Diff.Engine.Helper
{
    /// <summary>
    /// VBScriptWriter class
    /// </summary>
    public class VBScriptWriter
    {
        /// <summary>
        /// Converts a TSQL script into a VBScript script.
        /// </summary>
        /// <param name="TSQL">T-SQL script.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>Returns the converted script.</returns>
        public static string ToVBScript(string TSQL, string connectionString)
        {
            StringBuilder VBScript = new StringBuilder();

            // True when the script lacks BEGIN TRAN or COMMIT; the header then adds its own BEGIN
            // TRAN before the batches and COMMIT after them.
            bool blnAddTranHandler = !TransactionProcessing(TSQL);

            VBScript.Append(VBScriptHeader(connectionString, blnAddTranHandler));

            int batchNum = 0;
            StringBuilder batchBuilder = new StringBuilder();

            // Splitting on CR and LF separately turns each CRLF into a line plus an empty entry,
            // and the length check below skips those empty entries.
            foreach (string strLine in TSQL.Split(new char[] { '\r', '\n' }))
            {
                // Only a line that is exactly GO, in any case, ends a batch; "GO " with a trailing
                // space or "GO 5" stays in the batch as text.
                if (strLine.ToUpper() != "GO")
                {
                    if (strLine.Length > 0)
                    {
                        if (batchBuilder.Length > 0)
                        {
                            batchBuilder.Append("\r\n");
                        }

                        // The line is trimmed only after the length test, so a line of only spaces
                        // adds an empty line to the batch.
                        batchBuilder.Append(strLine.Trim());
                    }
                }
                else
                {
                    // A GO with nothing before it emits no batch and uses no batch number.
                    if (batchBuilder.Length > 0)
                    {
                        // Batch numbers start at 1 and become the dictionary keys that StartScript
                        // shows in its error message.
                        batchNum++;
                        VBScript.Append(RawVBScriptFromTSQLBatch(batchBuilder.ToString(), batchNum));
                    }
                    batchBuilder.Length = 0;
                }
            }

            // Text after the last GO, or a script with no GO at all, forms a final batch.
            if (batchBuilder.Length > 0)
            {
                batchNum++;
                VBScript.Append(RawVBScriptFromTSQLBatch(batchBuilder.ToString(), batchNum));
            }

            // The footer must come last because it closes the FillBatchesCollection sub that the
            // header opens.
            VBScript.Append(VBScriptFooter());

            return VBScript.ToString();
        }

        /// <summary>
        /// Handles transaction block
        /// </summary>
        /// <param name="TSQL">T-SQL script</param>
        /// <returns>True if the transactional processing is in the script, false means it is not</returns>
        private static bool TransactionProcessing(string TSQL)
        {
            // The match is against "BEGIN TRAN", and both words may appear anywhere,
            // including in comments or string literals.
            if (TSQL.IndexOf("BEGIN TRAN", StringComparison.OrdinalIgnoreCase) > -1 &&
                TSQL.IndexOf("COMMIT", StringComparison.OrdinalIgnoreCase) > -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the script header.
        /// </summary>
        private static string VBScriptHeader(string ConnectionString, bool blnAddTranHandler)
        {
            StringBuilder header = new StringBuilder();

            header.Append("Option Explicit\r\n\r\n");
            header.Append("Call StartScript\r\n\r\n");
            header.Append("Private Sub StartScript\r\n\r\n");
            // The connection string is embedded as a VBScript string constant, and each pair of
            // double quotes in it is doubled again.
            header.Append("   Const CONNECTION_STRING=\"" + ConnectionString.Replace("\"" + "\"", "\"" + "\"" + "\"" + "\"") + "\"" + "\r\n\r\n");
            header.Append("   On Error Resume Next\r\n\r\n");
            header.Append("   Dim objCn\r\n");
            header.Append("   Dim objBatchesCollection\r\n");
            header.Append("   Dim strBatch\r\n");
            header.Append("   Dim lngBatchNum\r\n\r\n");
            header.Append("   Set objBatchesCollection = CreateObject(\"Scripting.Dictionary\")\r\n");
            header.Append("   Set objCn = CreateObject(\"ADODB.Connection\")\r\n");
            header.Append("   objCn.ConnectionString =CONNECTION_STRING\r\n");
            header.Append("   objCn.Open\r\n\r\n");
            header.Append("   Call FillBatchesCollection(objBatchesCollection)\r\n\r\n");
            
            if (blnAddTranHandler)
            {
                header.Append("   objCn.Execute \"BEGIN TRAN\"\r\n");
            }

            header.Append("   For Each lngBatchNum in objBatchesCollection.Keys\r\n");
            header.Append("      strBatch=objBatchesCollection.Item(lngBatchNum)\r\n");
            header.Append("      On Error Resume Next\r\n");
            header.Append("      objCn.Execute strBatch\r\n");
            header.Append("      If Err<>0 Then\r\n");
            header.Append("         MsgBox \"Error in batch num=\" & lngBatchNum & \":\" & vbCrLf & Err.Description\r\n");
            // NOEXEC is switched off first because ERR_HANDLING_BLOCK may have turned it on, and
            // while it is on the ROLLBACK would not run.
            header.Append("         objCn.Execute \"SET NOEXEC OFF IF @@TRANCOUNT>0 ROLLBACK\"\r\n");
            header.Append("         Exit Sub\r\n");
            header.Append("      End If\r\n");
            header.Append("      On Error Goto 0\r\n");
            header.Append("   Next\r\n\r\n");

            if (blnAddTranHandler)
            {
                header.Append("   objCn.Execute \"COMMIT\"\r\n");
            }

            header.Append("   MsgBox \"Script completed successfully\"\r\n");
            header.Append("End Sub 'StartScript\r\n\r\n");
            header.Append("Private Sub FillBatchesCollection(ByRef objBatchesCollection)\r\n\r\n");
            header.Append("   Dim sql\r\n\r\n");
            // RawVBScriptFromTSQLBatch puts this constant in place of transaction-handling
            // batches. After an error, or once no transaction is open, it rolls back and sets
            // NOEXEC ON, so later batches are compiled but not executed.
            header.Append("   Const ERR_HANDLING_BLOCK=\"IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END\"\r\n\r\n");

            return header.ToString();
        }

        /// <summary>
        /// Gets the script footer.
        /// </summary>
        private static string VBScriptFooter()
        {
            return "End Sub 'FillBatchesCollection\r\n\r\n";
        }

        /// <summary>
        /// Raws to vbscript from tsql batch.
        /// </summary>
        /// <param name="TSQL">T-SQL script.</param>
        /// <param name="BatchNum">The batch num.</param>
        private static string RawVBScriptFromTSQLBatch(string TSQL, int BatchNum)
        {
            bool blnPlusSignRequired = false;
            StringBuilder vBScript = new StringBuilder();

            string strBatch = TSQL;

            // A batch holding the "-- TRANSACTION HANDLING" marker or the exact error-handling
            // statement, matched case-sensitively, is not converted line by line; it is replaced
            // by ERR_HANDLING_BLOCK.
            if (strBatch.IndexOf("-- TRANSACTION HANDLING", StringComparison.Ordinal) == -1 &&
                strBatch.IndexOf("IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END", StringComparison.Ordinal) == -1)
            {

                // The batch joins its lines with CRLF, so the split yields an empty entry between
                // lines, and that entry emits the line break ending the previous VBScript
                // statement.
                foreach (string strLine in strBatch.Split(new char[] { '\r', '\n' }))
                {
                    if (strLine.Length > 0)
                    {
                        // Double quotes are doubled so the line stays valid inside a VBScript
                        // string literal.
                        string updatedLine = strLine.Replace("\"", "\"\"");

                        // The first line assigns sql and later lines append to it, each ending in
                        // vbCrLf to keep the T-SQL line breaks.
                        if (blnPlusSignRequired)
                        {
                            vBScript.Append("   sql=sql & \"" + updatedLine + "\" & vbCrLf");
                        }
                        else
                        {
                            vBScript.Append("   sql=\"" + updatedLine + "\" & vbCrLf");
                        }

                        blnPlusSignRequired = true;
                    }
                    else
                    {
                        vBScript.Append("\r\n");
                    }
                }

                // The trailing " & vbCrLf" (9 characters) of the last statement is cut so sql does
                // not end in a line break. Example: `   sql=sql & "SELECT 1" & vbCrLf` becomes `
                // sql=sql & "SELECT 1"`.
                if (blnPlusSignRequired && vBScript.Length > 9)
                {
                    if (vBScript.ToString().EndsWith(" & vbCrLf", StringComparison.OrdinalIgnoreCase))
                    {
                        vBScript.Remove(vBScript.Length - 9, 9);
                    }

                    vBScript.Append("\r\n");
                }

                // The batch number is the key, so StartScript's error message can name the batch
                // that failed.
                vBScript.Append("\r\n   objBatchesCollection.Add " + BatchNum + ", sql" + "\r\n\r\n");
            }
            else
            {
                vBScript.Append("\r\n   objBatchesCollection.Add " + BatchNum + ", ERR_HANDLING_BLOCK" + "\r\n\r\n");
            }

            return vBScript.ToString();
        }
    }
}
