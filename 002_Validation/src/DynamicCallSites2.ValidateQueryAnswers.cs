/*
 * Scores a task by checking that a database file exists and that three SQL queries against it
 * return expected values. The file path is built from StateHolder.DatabasePath, decoded segments
 * and databaseFileName, with the suffix and connection-string prefix chosen by the same four mode
 * flags. If neither file form exists, failure 2437 is recorded and the count stays 0. Otherwise an
 * ADODB connection runs the queries, and 2436 is marked passed only when all three match. In Kind2
 * or batch runs, an error-free result is replaced by a stored score and sent through
 * ResultReporter.
 */
using System.IO;
using ADODB;

namespace Validation {
    internal partial class DynamicCallSites2 {

        public static int ValidateQueryAnswers( int taskIndex ) {
            string errors = "";
            int passCount = 0;
            string sql = "";
            object recordsAffected = null;
            // The suffix depends on whether any of the four mode flags is set; the connection
            // string below repeats the same test, so the two must stay in step.
            string workbookSource = StateHolder.DatabasePath +
                          StringTable.Decode( 115500 ) +
                          databaseFileName +
                          StringTable.Decode( 1005 ) +
                          ( MaintenanceRunner.Choose( IsCompactMode ||
                                                      IsRepairMode ||
                                                      IsLegacyFormat ||
                                                      IsAuditMode,
                                                      StringTable.Decode( 172839 ),
                                                      StringTable.Decode( 172850 ) ) );
            bool opened = OpenDatabase( workbookSource );
            MemoryCleaner.Refresh();
            // Either file form satisfies this check, but the connection below picks its form by
            // the mode flags, not by which file was found here.
            if (File.Exists(StateHolder.DatabasePath +
                             StringTable.Decode(115500) +
                             databaseFileName +
                             StringTable.Decode(115531)) ||
                File.Exists(StateHolder.DatabasePath +
                        StringTable.Decode(115500) +
                        databaseFileName +
                         StringTable.Decode(150668))) {
                MaintenanceRunner.MarkPassed(2437, true, false );
            
            #region 数据库

            ADODB.Connection connection = new ADODB.Connection();
            ADODB.Recordset recordset = null;
            bool attached = AttachApplication( ref DynamicCallSites3.Application2 );

            // ADO timeouts are in seconds, and adUseClient makes Execute return a client-side
            // cursor.
            connection.ConnectionTimeout = 30;
            connection.CommandTimeout = 30;
            connection.CursorLocation = CursorLocationEnum.adUseClient;

            if (IsCompactMode || IsRepairMode || IsLegacyFormat || IsAuditMode) {
                connection.ConnectionString = StringTable.Decode(118748) +
                                                                          StateHolder.DatabasePath +
                                                                        StringTable.Decode( 115500 ) +
                                                                        databaseFileName +
                                                                        StringTable.Decode( 115531 );
            } else {
                connection.ConnectionString = StringTable.Decode( 175842 ) +
                                                                          StateHolder.DatabasePath +
                                                                          StringTable.Decode( 115500 ) +
                                                                          databaseFileName +
                                                                          StringTable.Decode( 150668 );
            }
            // The empty user and password leave credentials to the connection string; -1 is
            // adOptionUnspecified, so the open is synchronous.
            connection.Open("", "", "", -1);

            // Each of the three checks below adds at most one, so the count ranges from 0 to 3.
            passCount = 0;

            sql = StringTable.Decode(175933);
            recordset = connection.Execute(sql, out recordsAffected, -1);
            // Only the first row is read, and an empty result leaves the check unscored.
            if (recordset.EOF == false)
            {
                // This is an ordinal string comparison, so the field must match the decoded text
                // exactly, including case and spacing.
                if (recordset.Fields[StringTable.Decode( 1724 )].Value.ToString() == StringTable.Decode(176165))
                {
                    passCount++;
                }
            }
            recordset = null;

            sql = StringTable.Decode(176172);
            recordset = connection.Execute(sql, out recordsAffected, -1);
            if (recordset.EOF == false)
            {
                // The ToInt result must equal exactly 45 for this check to score, so any other
                // value, including one the conversion falls back to, fails it.
                if (MaintenanceRunner.ToInt( recordset.Fields[StringTable.Decode( 1724 )].Value.ToString() ) == 45)
                {
                    passCount++;
                }
            }
            recordset = null;

            sql = StringTable.Decode(176406);
            recordset = connection.Execute(sql, out recordsAffected, -1);
            if (recordset.EOF == false)
            {
                // It reads the same field as the other queries, and here the integer form must be
                // 0.
                if (MaintenanceRunner.ToInt( recordset.Fields[StringTable.Decode( 1724 )].Value.ToString()) == 0)
                {
                    passCount++;
                }
            }
            recordset = null;
            
            connection.Close();
            connection = null;

            // The checks are all-or-nothing: two passes give passCount 2, which records failure
            // 2436 but still leaves 2 as the count returned later.
            if (passCount != 3) {
                errors += MaintenanceRunner.FailMessage( 2436,
                                                             false,
                                                             false,
                                                                 -1 );
            } else {
                MaintenanceRunner.MarkPassed(2436, true, false );
            }

            #endregion
        } else {
                // This is reached when neither file form exists; passCount is still its initial 0.
                errors += MaintenanceRunner.FailMessage( 2437,
                                                             false,
                                                             false,
                                                                 -1 );
        }

        // This zeroes any positive count whether or not errors were recorded, so with the flag set
        // every path that reaches the end returns 0.
        if (passCount > 0 &&
               DynamicCallSites3.ConfigConstants.ResetCountOnFail) {
                passCount = 0;
            }

        MaintenanceRunner.CloseOfficeSessions();
            //返回错误信息
            if (StateHolder.Kind2 == StringTable.Decode(175247) ||
                StateHolder.IsBatch) {
                // Only this branch discards the check count for the stored Score, and Report's
                // success decides between that score and 0.
                if (errors == "" && !DynamicCallSites3.ConfigConstants.ResetCountOnFail) {
                    passCount = DynamicBinder.Entries[StateHolder.ResultIndex].Score;
                    if (ResultReporter.Report( taskIndex, passCount, passCount.ToString() + errors )) {
                        return passCount;
                    }
                    return 0;
                }
                // When errors exist, they are passed through FinalizeErrors before the method
                // returns the raw passCount.
                errors = MaintenanceRunner.FinalizeErrors( errors, ref MaintenanceRunner.SharedFlags );
                MaintenanceRunner.CloseOfficeSessions();
            }

            // Outside Kind2 and batch runs the accumulated errors are not returned; callers see
            // only the count.
            MaintenanceRunner.CloseOfficeSessions();

            return passCount;
        }

    }
}
