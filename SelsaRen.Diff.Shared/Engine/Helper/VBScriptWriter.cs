/*
 * Converts a T-SQL script into a VBScript program that runs its batches over an ADODB connection.
 * ToVBScript splits the script at GO lines and writes three parts in order: a header that opens
 * the connection and runs every batch, one dictionary entry per batch, and a footer closing the
 * sub that fills the dictionary. The header leaves that sub open, so this order must hold. On the
 * first failing batch the script shows the error, rolls back any open transaction and stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
    public class VBScriptWriter
    {
        public static string ToVBScript(string TSQL, string connectionString)
        {
            StringBuilder sb = new StringBuilder();
            // A transaction is added around the batches only when the script does not already
            // contain both BEGIN TRAN and COMMIT.
            bool addTrans = !TransactionProcessing(TSQL);
            sb.Append(VBScriptHeader(connectionString, addTrans));

            //SQL text
            int cnt = 0;
            StringBuilder cmdText = new StringBuilder();
            // Each character of Environment.NewLine is a separator, so with CR LF every line break
            // also yields an empty item, which the Length check below drops.
            foreach (string item in TSQL.Split(Environment.NewLine.ToCharArray()))
            {
                // Only a line that is exactly GO, in any case, ends a batch; leading spaces or
                // text after it keep the line as SQL. Example: lines A, GO, B give batch 1 = A and
                // batch 2 = B from the leftover text.
                if (item.ToUpper() != "GO") //Go at start of new line is end of batch
                {
                    //Add line to text
                    if (item.Length > 0)
                    {
                        if (cmdText.Length > 0) { cmdText.Append(Environment.NewLine); }
                        cmdText.Append(item.Trim());
                    }
                }
                else
                {
                    cnt += 1;
                    // Two GO lines in a row use up a batch number, but the empty batch is not added.
                    sb.Append(RawVBScriptFromTSQLBatch(cmdText.ToString(), cnt));
                    cmdText.Length = 0;
                }
            }

            if (cmdText.Length > 0)
            {
                //Anything left for last batch
                cnt += 1;
                sb.Append(RawVBScriptFromTSQLBatch(cmdText.ToString(), cnt));
            }
            sb.Append(VBScriptFooter());

            return sb.ToString();
        }

        /// <summary>
        /// Matches "BEGIN TRAN" (also in "BEGIN TRANSACTION") and COMMIT anywhere in the script.
        /// </summary>
        private static bool TransactionProcessing(string TSQL)
        {
            //If contains BEGIN and COMMIT TRANSACTION it is done
            if (TSQL.IndexOf("BEGIN TRAN", StringComparison.OrdinalIgnoreCase) > -1 &&
                            TSQL.IndexOf("COMMIT", StringComparison.OrdinalIgnoreCase) > -1)
            { return true; }

            return false;
        }

        private static string VBScriptHeader(string ConnectionString, bool blnAddTranHandler)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Option Explicit" + "\r\n" + "\r\n");
            sb.Append("Call StartScript" + "\r\n" + "\r\n");
            sb.Append("Private Sub StartScript" + "\r\n" + "\r\n");
            // Double quotes in the connection string are doubled to stay inside the VBScript
            // string literal.
            sb.Append("   Const CONNECTION_STRING=\"" + ConnectionString.Replace("\"", "\"\"") + "\"" + Environment.NewLine + "\r\n");
            sb.Append("   On Error Resume Next" + "\r\n" + "\r\n");
            sb.Append("   Dim objCn" + "\r\n");
            sb.Append("   Dim objBatchesCollection" + "\r\n");
            sb.Append("   Dim strBatch" + "\r\n");
            sb.Append("   Dim lngBatchNum" + "\r\n" + "\r\n");
            sb.Append("   Set objBatchesCollection = CreateObject(\"Scripting.Dictionary\")" + "\r\n");
            sb.Append("   Set objCn = CreateObject(\"ADODB.Connection\")" + "\r\n");
            sb.Append("   objCn.ConnectionString =CONNECTION_STRING" + "\r\n");
            sb.Append("   objCn.Open"  + "\r\n" + "\r\n");
            sb.Append("   Call FillBatchesCollection(objBatchesCollection)" + "\r\n" + "\r\n");

            // BEGIN TRAN and COMMIT are separate Execute calls around the batch loop, so all
            // batches run in one transaction on the connection.
            if (blnAddTranHandler)
            sb.Append("   objCn.Execute \"BEGIN TRAN\"" + "\r\n");
            
            sb.Append("   For Each lngBatchNum in objBatchesCollection.Keys" + "\r\n");
            sb.Append("      strBatch=objBatchesCollection.Item(lngBatchNum)" + "\r\n");
            sb.Append("      On Error Resume Next" + "\r\n");
            sb.Append("      objCn.Execute strBatch" + "\r\n");
            sb.Append("      If Err<>0 Then" + "\r\n");
            sb.Append("         MsgBox \"Error in batch num=\" & lngBatchNum & \":\" & vbCrLf & Err.Description" + "\r\n");
            // On a failed batch the script turns NOEXEC off, rolls back if a transaction is open,
            // then leaves StartScript, so no later batch or COMMIT runs.
            sb.Append("         objCn.Execute \"SET NOEXEC OFF IF @@TRANCOUNT>0 ROLLBACK\"" + "\r\n");
            sb.Append("         Exit Sub" + "\r\n");
            sb.Append("      End If" + "\r\n");
            sb.Append("      On Error Goto 0" + "\r\n");
            sb.Append("   Next" + "\r\n" + "\r\n");

            if (blnAddTranHandler)
            sb.Append("   objCn.Execute \"COMMIT\"" + "\r\n");
            
            sb.Append("   MsgBox \"Script completed successfully\"" + "\r\n");
            sb.Append("End Sub 'StartScript" + "\r\n" + "\r\n");
            // The header ends inside FillBatchesCollection; the batch entries follow it and
            // VBScriptFooter closes the sub.
            sb.Append("Private Sub FillBatchesCollection(ByRef objBatchesCollection)" + "\r\n" + "\r\n");
            sb.Append("   Dim sql" + "\r\n" + "\r\n");
            sb.Append("   Const ERR_HANDLING_BLOCK=\"IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END\"" + "\r\n" + "\r\n");

            return sb.ToString();
        }

        private static string VBScriptFooter()
        {
            return "End Sub 'FillBatchesCollection" + "\r\n" + "\r\n";
        }

        private static string RawVBScriptFromTSQLBatch(string TSQL, int BatchNum)
        {
            bool txtAdded = false;

            StringBuilder sb = new StringBuilder();

            string TSQLToUse = TSQL;

            // A batch containing the transaction-handling marker comment or the exact error check
            // text is not copied; its entry uses the ERR_HANDLING_BLOCK constant instead.
            if (TSQLToUse.IndexOf("-- TRANSACTION HANDLING", StringComparison.Ordinal) == -1
                && TSQLToUse.IndexOf("IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END", StringComparison.Ordinal) == -1)
            {
                //Add TSQL text
                foreach (string s in TSQLToUse.Split(Environment.NewLine.ToCharArray()))
                {
                    //Handle empty lines
                    if (s.Length > 0)
                    {
                        // No line break follows each statement; with CR LF, the empty item between
                        // CR and LF appends the break that separates the generated statements.
                        string tsql = s;
                        // The first line assigns sql, discarding text from an earlier batch, and
                        // later lines append to it with vbCrLf.
                        tsql = s.Replace("\"", "\"\"");
                        if (txtAdded)
                        { sb.Append("   sql=sql & \"" + tsql + "\" & vbCrLf"); }
                        else
                        { sb.Append("   sql=\"" + tsql + "\" & vbCrLf"); }
                        txtAdded = true;
                    }
                    else
                    {
                        //Add empty line
                        sb.Append(Environment.NewLine);
                    }
                }

                //Finnish it
                if (txtAdded)
                {
                    if (sb.Length > 0)
                    {
                        // The last line drops its trailing " & vbCrLf" (9 characters), so a
                        // one-line batch SELECT 1 gives sql="SELECT 1" with no line break added.
                        if (sb.ToString().EndsWith(" & vbCrLf", StringComparison.OrdinalIgnoreCase))
                        { sb.Remove(sb.Length - 9, 9); }
                    }

                    //Finisgh by adding new line for better look
                    sb.Append(Environment.NewLine);
                }

                // A batch with no text is not added, so the value of sql left from the previous
                // batch is not added again.
                if (txtAdded)
                { sb.Append(Environment.NewLine + "   objBatchesCollection.Add " + BatchNum + ", sql" + Environment.NewLine + "\r\n"); }
            }
            else
            {
                // The marker batch's own text is not written; the VBScript constant holds the
                // T-SQL that runs in its place.
                sb.Append(Environment.NewLine + "   objBatchesCollection.Add " + BatchNum + ", ERR_HANDLING_BLOCK" + "\r\n" + "\r\n");
            }

            return sb.ToString();
        }
    }
}
