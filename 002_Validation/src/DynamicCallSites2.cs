/*
 * Scores one table in the attached Access database against one of three expected layouts, and
 * passes the total to ResultReporter.Report along with a digit string built from it.
 * StateHolder.AccessVersion chooses the layout. ValidateSchema reads the shared
 * DynamicCallSites3.Application2 object and walks the tables of the first database in its first
 * DAO workspace. It looks for the table whose lowercased name equals a decoded expected name. That
 * table earns one point per matching field name, type, attribute and size across exactly three
 * fields, and up to six more from its one or two indexes, for at most 18. StringTable.Decode
 * supplies every expected string, and DynamicCallSites.GetIndexFieldName is consulted only when
 * the table has a single index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Access.Dao;
using Microsoft.Office.Interop.Access;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Scores one schema task and hands the points to ResultReporter. Returns 1 only when a
        /// database application is attached and ResultReporter.Report accepts the result; in every other
        /// case it returns 0 and nothing is reported.
        /// </summary>
        public static int ValidateSchema(int taskNumber)
        {
            // tableIndex is shared by all three version loops. Each loop sets it before reading
            // it, so it needs no initial value.
            int tableIndex;
            // points is the running tally. Each version branch sets it to 0 once, before its loop,
            // and never per table. If more than one table name matched, their points would add
            // together.
            int points = 0;
            // score only receives points after all branches finish. It is what Report sees and
            // what the check string is built from.
            int score = 0;
            // Every read below goes through Application2. When it is null, the method skips all
            // scoring and reporting and falls through to the final return 0.
            if (DynamicCallSites3.Application2 != null)
            {
                // The three version tests run in order and at most one branch runs. If the version
                // equals none of the decoded strings, points stays 0 and a score of 0 is still
                // passed to Report below.
                if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    points = 0;
                    // Walks every TableDef from 0 through Count - 1 inclusive, re-evaluating the
                    // full DBEngine.Workspaces[0].Databases[0] chain on each access. With no
                    // tables the body never runs and the score stays 0.
                    for (tableIndex = 0;tableIndex <= DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs.Count - 1;tableIndex++)
                    {
                        // Both sides are lowercased, so the table name matches regardless of case.
                        // Tables whose names differ add nothing.
                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Name.ToLower() == StringTable.Decode(36699).ToLower())
                        {
                            // Exactly three fields are required, and this guard keeps Fields[0] to
                            // Fields[2] in range. A table with two or four fields earns nothing at
                            // all, not even for its indexes, because the index checks sit inside
                            // this block.
                            if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields.Count == 3)
                            {
                                // Each of the next twelve checks adds one point: three names,
                                // three type codes, three attribute values and three sizes. They
                                // are compared position by position, so a correct field in the
                                // wrong position fails its checks. Example: with all else right
                                // but the second field sized 255, the field part gives 11 of 12.
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[0]).Name.ToLower() == StringTable.Decode(36712).ToLower())
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[1]).Name.ToLower() == StringTable.Decode(36729).ToLower())
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[2]).Name.ToLower() == StringTable.Decode(36748).ToLower())
                                {
                                    points++;
                                }

                                // Type codes must equal 4, 10 and 4 for fields 0, 1 and 2 exactly.
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[0]).Type == 4)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[1]).Type == 10)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[2]).Type == 4)
                                {
                                    points++;
                                }

                                // Attributes are compared for exact equality with 17, 2 and 1, so
                                // any extra attribute bit set on a field loses that point.
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[0]).Attributes == 17)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[1]).Attributes == 2)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[2]).Attributes == 1)
                                {
                                    points++;
                                }

                                // Sizes must be exactly 4, 50 and 4, matching the type positions
                                // above.
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[0]).Size == 4)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[1]).Size == 50)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[2]).Size == 4)
                                {
                                    points++;
                                }

                                // With two indexes this section adds up to six points, bringing
                                // the table to at most 18. An index count other than one or two
                                // adds nothing from the index sections.
                                if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes.Count == 2)
                                {
                                    // The collection order of the two indexes is not fixed, so the
                                    // block first checks where the primary index sits. The primary
                                    // flag itself is worth a point at either position.
                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1].Primary == true)
                                    {
                                        points++;
                                        // In this arrangement index 1 holds the primary key. Its
                                        // Unique and Required flags are read, and index 0 is
                                        // checked for not being Required.
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1].Unique == true)
                                        {
                                            points++;
                                        }
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1].Required == true)
                                        {
                                            points++;
                                        }
                                        // The non-primary index earns this point only when its
                                        // Required flag is false.
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Required == false)
                                        {
                                            points++;
                                        }

                                        // Only the index name is lowercased here and the decoded
                                        // value is used as it is. The point therefore depends on
                                        // the decoded text already being lowercase.
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1].Name.ToLower() == StringTable.Decode(36773))
                                        {
                                            points++;
                                        }
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Name.ToLower() == StringTable.Decode(36794))
                                        {
                                            points++;
                                        }
                                    }
                                    else
                                    {
                                        // This path is reached whenever index 1 is not primary,
                                        // and it treats index 0 as the primary one. If neither
                                        // index is primary, the table can still earn the Unique,
                                        // Required and name points below.
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Primary == true)
                                        {
                                            points++;
                                        }
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Unique == true)
                                        {
                                            points++;
                                        }
                                        // Required on the index treated as primary, paired with
                                        // the Required == false check on the other index just
                                        // after.
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Required == true)
                                        {
                                            points++;
                                        }
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1].Required == false)
                                        {
                                            points++;
                                        }

                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Name.ToLower() == StringTable.Decode(36794))
                                        {
                                            points++;
                                        }
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1].Name.ToLower() == StringTable.Decode(36794))
                                        {
                                            points++;
                                        }
                                    }
                                }


                                // The Count == 2 and Count == 1 blocks are exclusive. Here the
                                // three checks give up to 3 points and 3 more are added
                                // unconditionally, so this path also tops out at 6 and a complete
                                // table reaches 18 either way.
                                if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes.Count == 1)
                                {
                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Primary == true)
                                    {
                                        points++;
                                    }
                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Unique == true)
                                    {
                                        points++;
                                    }
                                    // The compared name is what DynamicCallSites.GetIndexFieldName
                                    // returns for this index and position 0, not the index's own
                                    // Name. Only that result is lowercased.
                                    if ((DynamicCallSites.GetIndexFieldName(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0], 0)).ToLower() == StringTable.Decode(36794))
                                    {
                                        points++;
                                    }
                                    // These 3 points need no check beyond having exactly one
                                    // index. A single index that is neither primary nor unique and
                                    // has a different name still yields 3.
                                    points += 3;
                                }
                            }
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    points = 0;
                    // Same table walk as the first branch. This branch differs in its decoded
                    // names and in how it reads two indexes.
                    for (tableIndex = 0;tableIndex <= DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs.Count - 1;tableIndex++)
                    {
                        // The decoded table name is not lowercased here, unlike the first branch.
                        // A match needs that text to be lowercase already, and the field-name
                        // checks below compare the same way.
                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Name.ToLower() == StringTable.Decode(36811))
                        {
                            // Same three-field guard as the first branch. It also gates this
                            // branch's index scoring.
                            if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields.Count == 3)
                            {
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[0]).Name.ToLower() == StringTable.Decode(36828))
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[1]).Name.ToLower() == StringTable.Decode(36861))
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[2]).Name.ToLower() == StringTable.Decode(36886))
                                {
                                    points++;
                                }

                                // Expected type codes, attributes and sizes are identical to the
                                // first branch; only the expected names differ.
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[0]).Type == 4)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[1]).Type == 10)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[2]).Type == 4)
                                {
                                    points++;
                                }

                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[0]).Attributes == 17)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[1]).Attributes == 2)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[2]).Attributes == 1)
                                {
                                    points++;
                                }

                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[0]).Size == 4)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[1]).Size == 50)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[2]).Size == 4)
                                {
                                    points++;
                                }

                                // This branch takes the primary key to be at position 1 when that
                                // index is flagged primary, and at position 0 otherwise.
                                if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes.Count == 2)
                                {
                                    // primaryPosition is 1 when index 1 is flagged primary and 0
                                    // otherwise. Example: index 0 primary and index 1 not gives 0;
                                    // neither primary also gives 0, and the Primary check just
                                    // below then misses its point.
                                    int primaryPosition = (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1].Primary == true) ? 1 : 0;
                                    // When primaryPosition is 1, this repeats the test that set it
                                    // and earns the point.
                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[primaryPosition].Primary == true)
                                    {
                                        points++;
                                    }
                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[primaryPosition].Unique == true)
                                    {
                                        points++;
                                    }
                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[primaryPosition].Required == true)
                                    {
                                        points++;
                                    }
                                    // 1 - primaryPosition selects the other index: 0 when the
                                    // primary sits at 1, and 1 otherwise. That index must have
                                    // Required false.
                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1 - primaryPosition].Required == false)
                                    {
                                        points++;
                                    }

                                    if ((DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0]).Fields.ToString().ToLower() == StringTable.Decode(36917))
                                    {
                                        points++;
                                    }
                                    if ((DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1]).Fields.ToString().ToLower() == StringTable.Decode(36917))
                                    {
                                        points++;
                                    }

                                }


                                // Single-index scoring works as in the first branch, including the
                                // 3 unconditional points. It is exclusive with the two-index block
                                // above.
                                if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes.Count == 1)
                                {
                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Primary == true)
                                    {
                                        points++;
                                    }
                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Unique == true)
                                    {
                                        points++;
                                    }
                                    // Compared with the same decoded value as the first field's
                                    // name check, so the helper's lowercased result must equal
                                    // that expected field name.
                                    if ((DynamicCallSites.GetIndexFieldName(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0], 0)).ToLower() == StringTable.Decode(36828))
                                    {
                                        points++;
                                    }
                                    // Unconditional, as in the first branch, so a one-index table
                                    // can still reach 18.
                                    points += 3;
                                }


                            }
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    points = 0;
                    // Third layout, walked the same way over the first database's tables.
                    for (tableIndex = 0;tableIndex <= DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs.Count - 1;tableIndex++)
                    {
                        // As in the second branch, the decoded table name is used without
                        // lowercasing. The field-name checks below lowercase both sides, as in the
                        // first branch.
                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Name.ToLower() == StringTable.Decode(36952))
                        {
                            if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields.Count == 3)
                            {
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[0]).Name.ToLower() == StringTable.Decode(36965).ToLower())
                                {
                                    points++;
                                }
                                // Field 1 is compared with the same decoded name the first branch
                                // uses, while fields 0 and 2 have names of their own in this
                                // branch.
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[1]).Name.ToLower() == StringTable.Decode(36729).ToLower())
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[2]).Name.ToLower() == StringTable.Decode(36980).ToLower())
                                {
                                    points++;
                                }

                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[0]).Type == 4)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[1]).Type == 10)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[2]).Type == 4)
                                {
                                    points++;
                                }

                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[0]).Attributes == 17)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[1]).Attributes == 2)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[2]).Attributes == 1)
                                {
                                    points++;
                                }

                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[0]).Size == 4)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[1]).Size == 50)
                                {
                                    points++;
                                }
                                if (((Field)DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[2]).Size == 4)
                                {
                                    points++;
                                }

                                // Same two arrangements as the first branch, differing only in the
                                // decoded index names.
                                if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes.Count == 2)
                                {
                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1].Primary == true)
                                    {
                                        points++;
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1].Unique == true)
                                        {
                                            points++;
                                        }
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1].Required == true)
                                        {
                                            points++;
                                        }
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Required == false)
                                        {
                                            points++;
                                        }

                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1].Name.ToLower() == StringTable.Decode(36773))
                                        {
                                            points++;
                                        }
                                        // Index 0's name is checked against Decode(37013), the
                                        // same value the single-index path below compares with.
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Name.ToLower() == StringTable.Decode(37013))
                                        {
                                            points++;
                                        }
                                    }
                                    else
                                    {
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Primary == true)
                                        {
                                            points++;
                                        }
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Unique == true)
                                        {
                                            points++;
                                        }
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Required == true)
                                        {
                                            points++;
                                        }
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1].Required == false)
                                        {
                                            points++;
                                        }

                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Name.ToLower() == StringTable.Decode(37013))
                                        {
                                            points++;
                                        }
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[1].Name.ToLower() == StringTable.Decode(37013))
                                        {
                                            points++;
                                        }
                                    }
                                }


                                // Single-index path for this layout: up to 3 checked points plus 3
                                // unconditional ones.
                                if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes.Count == 1)
                                {
                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Primary == true)
                                    {
                                        points++;
                                    }
                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0].Unique == true)
                                    {
                                        points++;
                                    }
                                    // The helper's result for position 0 is lowercased and
                                    // compared with the decoded value used for index names in this
                                    // branch.
                                    if ((DynamicCallSites.GetIndexFieldName(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[0], 0)).ToLower() == StringTable.Decode(37013))
                                    {
                                        points++;
                                    }
                                    points += 3;
                                }
                            }
                        }
                    }
                }


                // Runs after whichever branch applied. When no version matched or no table
                // matched, points is still 0 here.
                score = points;

                // Report receives the task number, the score and a check string of eight decimal
                // numbers concatenated without separators: score times 9, 8, 1, 10, 8, 10, 3 and
                // 8. Example: score 18 gives 162, 144, 18, 180, 144, 180, 54, 144, so
                // "1621441818014418054144"; score 0 gives "00000000". Report's return value alone
                // decides the result.
                if (ResultReporter.Report(taskNumber, score, (Convert.ToString(score * 9) + Convert.ToString(score * 8) + Convert.ToString(score) + Convert.ToString(score * 10) + Convert.ToString(score * 8) + Convert.ToString(score * 10) + Convert.ToString(score * 3) + Convert.ToString(score * 8)).Trim()))
                {
                    // 1 is returned only on this path, where Report returned true.
                    return 1;
                }
            }
            // Reached when Application2 is null, or when Report was called and returned false.
            return 0;
        }
    }
}
