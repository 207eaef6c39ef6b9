/*
 * Checks whether the document open in the shared MissingArgs.WordApplication has the expected
 * formatting by saving it, unpacking the saved file into a freshly emptied work folder and reading
 * one XML part from it. ValidateWordDocumentXml finds two sibling nodes in that XML and compares a
 * fixed set of their attributes, text values and child attributes with decoded expected strings,
 * adding one point per match. Which checks run depends on StateHolder.AccessVersion, but both
 * paths are arranged so that only a perfect match totals 24. Only that full score, or a pass from
 * DocumentTaskCheck.IsTaskCompleted when none of the four option flags is set, is sent to
 * ResultReporter. On the flag path the run also closes the document, quits Word and clears
 * MissingArgs.ActiveDocument.
 */
using Microsoft.Office.Interop.Word;

using Microsoft.Office.Interop.Excel;

using System.Windows.Forms;


namespace Validation
{
    public partial class DocumentFormatChecker
    {
        /// <summary>
        /// Returns 1 only when a result is reported and ResultReporter.Report returns true. A
        /// failed guard, a missing node, a partial score or a rejected report returns 0. taskNumber
        /// is used only as the first argument to Report.
        /// </summary>
        public static int ValidateWordDocumentXml(int taskNumber)
        {
            // Running count of matched checks. It is replaced by 1 before reporting, so the
            // reported score is never the raw count.
            int score;

            // Holds the loaded XML part. A null from the loader ends the method with 0.
            MSXML.DOMDocument xmlDocument = null;

            // Reused for each child lookup under the current node, so each null test guards only
            // the lookup just before it.
            MSXML.IXMLDOMNode childNode = null;

            // Points first at the node selected with the argument decoded from 16172, and later at
            // the one selected with 16461. The second assignment replaces the first.
            MSXML.IXMLDOMNode node = null;

            score = 0;

            // The work folder is the shared local root plus a decoded suffix. The same path is
            // cleared here and later used as the extraction target.
            string folder = StateHolder.LocalRootPath;

            folder += StringTable.Decode( 258113);

            MaintenanceRunner.PrepareFolder( folder);

            // The recursive delete removes any earlier extraction. Exceptions are swallowed, such
            // as the one Directory.Delete throws when the folder does not exist yet, so a first
            // run continues.
            try
            {
                System.IO.Directory.Delete( folder, true);
            }

            catch
            {}

            // Creation failures are also ignored, so nothing here confirms that the folder exists
            // before extraction.
            try
            {
                System.IO.Directory.CreateDirectory( folder);
            }

            catch
            {}

            // Three nested guards follow. Word must have at least one open document, an active
            // document must be set, and that document must contain at least one inline shape.
            // Failing any of them skips straight to the final return 0.
            if ( MissingArgs.WordApplication.Documents.Count > 0)
            {
                if ( MissingArgs.ActiveDocument != null)
                {
                    if ( MissingArgs.ActiveDocument.InlineShapes.Count >= 1)
                    {
                        // Any one of the four option flags selects the full XML inspection. With
                        // all four false, the else branch uses the simpler DocumentTaskCheck path
                        // instead.
                        if ( UseAlternateWorkbookA || HideComments || IncludeNotes || CompactOutput)
                        {
                            // The full path is read before closing, because the document object is
                            // closed and cleared below and is not used again.
                            string documentPath = MissingArgs.ActiveDocument.FullName;

                            // Saving first puts the current edits on disk, since the checks read
                            // the saved file rather than the live Word object model.
                            MissingArgs.ActiveDocument.Save();

                            MemoryCleaner.Refresh();

                            // Close(false) and Quit(false) pass false as the save option, so
                            // nothing beyond the explicit Save above is written.
                            MissingArgs.ActiveDocument.Close( false);

                            MemoryCleaner.Refresh();

                            // Quitting ends the shared Word application, while
                            // MissingArgs.WordApplication itself is not reassigned here.
                            MissingArgs.WordApplication.Quit( false);

                            MemoryCleaner.Refresh();

                            // Cleared so the shared holder no longer refers to the closed document
                            // after Word has quit.
                            MissingArgs.ActiveDocument = null;

                            // Pauses three seconds after Word quits, before the command below runs
                            // and the saved file is unpacked.
                            System.Threading.Thread.Sleep( 3000);

                            MemoryCleaner.Refresh();

                            // Runs a decoded command through MaintenanceRunner before extraction.
                            // Its result is not checked.
                            MaintenanceRunner.RunCommand( StringTable.Decode( 713874));

                            MemoryCleaner.Refresh();

                            // ExtractPackage unpacks the saved document into the work folder and
                            // must return true. The entry at index 1 of the resulting Batch must
                            // also have Kind 1. Otherwise no checks run and the method returns 0.
                            if ( DynamicCallSites.ExtractPackage( documentPath, folder) && DynamicCallSites.Batch.Entries[1].Kind == 1)
                            {
                                // The XML path joins the work folder, a decoded path segment and
                                // the name of the file at index 1 of that same entry.
                                xmlDocument = DynamicCallSites.LoadXmlDocument( folder + StringTable.Decode( 1435047) + DynamicCallSites.Batch.Entries[1].Files[1].Name);

                                // A part that fails to load gives 0 at once, before any point is
                                // counted.
                                if ( xmlDocument == null)
                                {
                                    return 0;
                                }

                                // Score restarts at 0 here, so only the matches below count toward
                                // the total.
                                score = 0;

                                // Two document-level values are checked before the branch. Each is
                                // worth one point in both branches.
                                if ( DynamicCallSites.GetNodeValue( xmlDocument, StringTable.Decode( 1156748), StringTable.Decode( 360770)) == StringTable.Decode( 27395))
                                {
                                    score++;
                                }

                                if ( DynamicCallSites.GetNodeValue( xmlDocument, StringTable.Decode( 1156851), StringTable.Decode( 360770)) == StringTable.Decode( 1156958))
                                {
                                    score++;
                                }

                                // FindNode selects the first of two sibling nodes. The later
                                // lookup differs only in its last argument, decoded from 16461
                                // instead of 16172. If either node is missing, the method returns
                                // 0 even when points were already earned.
                                node = DynamicCallSites.FindNode( xmlDocument, StringTable.Decode( 371208), StringTable.Decode( 371293), StringTable.Decode( 1156977), StringTable.Decode( 360770), StringTable.Decode( 16172));

                                if ( node == null)
                                {
                                    return 0;
                                }

                                // When AccessVersion equals the string decoded from 1986, each
                                // node gets seven node-level checks and four child checks, so the
                                // maximum is 2 + 11 + 11 = 24. Otherwise each node gets seven
                                // checks and two child checks, giving 2 + 9 + 9 = 20, which is
                                // lifted to 24 at the end of that branch.
                                if ( StateHolder.AccessVersion == StringTable.Decode( 1986))
                                {
                                    // The seven checks on the first node are six attribute
                                    // comparisons plus one text value read through GetNodeValue. A
                                    // mismatch costs one point rather than ending the method.
                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1156988)) == StringTable.Decode( 1187767))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 371369)) == StringTable.Decode( 286309))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157050)) == StringTable.Decode( 1435072))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157124)) == StringTable.Decode( 413327))
                                    {
                                        score++;
                                    }

                                    // Unlike the neighbouring checks, this one reads a node value
                                    // under the current node rather than an attribute on it.
                                    if ( DynamicCallSites.GetNodeValue( node, StringTable.Decode( 1157201), StringTable.Decode( 360770)) == StringTable.Decode( 38012))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157272)) == StringTable.Decode( 1435105))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157346)) == StringTable.Decode( 380700))
                                    {
                                        score++;
                                    }

                                    // Four child lookups follow: two children under each of the
                                    // names decoded from 1157423 and 1157497, picked by the same
                                    // 16172 or 16461 argument used for the sibling nodes. Each
                                    // child's attribute decoded from 1157490 is compared, and a
                                    // missing child returns 0.
                                    childNode = DynamicCallSites.FindChildNode( node, StringTable.Decode( 1157423), StringTable.Decode( 1157474), StringTable.Decode( 1157483), StringTable.Decode( 16172));

                                    if ( childNode == null)
                                    {
                                        return 0;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( childNode, StringTable.Decode( 1157490)) == StringTable.Decode( 37275))
                                    {
                                        score++;
                                    }

                                    childNode = DynamicCallSites.FindChildNode( node, StringTable.Decode( 1157423), StringTable.Decode( 1157474), StringTable.Decode( 1157483), StringTable.Decode( 16461));

                                    if ( childNode == null)
                                    {
                                        return 0;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( childNode, StringTable.Decode( 1157490)) == StringTable.Decode( 37158))
                                    {
                                        score++;
                                    }

                                    // The 1157497 children of the first node expect different
                                    // values from those of the second node. The 1157423 children
                                    // expect the same pair on both nodes.
                                    childNode = DynamicCallSites.FindChildNode( node, StringTable.Decode( 1157497), StringTable.Decode( 1157474), StringTable.Decode( 1157483), StringTable.Decode( 16172));

                                    if ( childNode == null)
                                    {
                                        return 0;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( childNode, StringTable.Decode( 1157490)) == StringTable.Decode( 1156669))
                                    {
                                        score++;
                                    }

                                    childNode = DynamicCallSites.FindChildNode( node, StringTable.Decode( 1157497), StringTable.Decode( 1157474), StringTable.Decode( 1157483), StringTable.Decode( 16461));

                                    if ( childNode == null)
                                    {
                                        return 0;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( childNode, StringTable.Decode( 1157490)) == StringTable.Decode( 1156711))
                                    {
                                        score++;
                                    }

                                    // This is the second node, with up to 13 points already
                                    // counted. Its checks mirror the first node's, but the
                                    // expected values differ for the attributes decoded from
                                    // 1156988, 371369 and 1157272 and for the 1157497 children.
                                    node = DynamicCallSites.FindNode( xmlDocument, StringTable.Decode( 371208), StringTable.Decode( 371293), StringTable.Decode( 1156977), StringTable.Decode( 360770), StringTable.Decode( 16461));

                                    if ( node == null)
                                    {
                                        return 0;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1156988)) == StringTable.Decode( 1187503))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 371369)) == StringTable.Decode( 1109383))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157050)) == StringTable.Decode( 1435072))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157124)) == StringTable.Decode( 413327))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetNodeValue( node, StringTable.Decode( 1157201), StringTable.Decode( 360770)) == StringTable.Decode( 38012))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157272)) == StringTable.Decode( 1435138))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157346)) == StringTable.Decode( 380700))
                                    {
                                        score++;
                                    }

                                    childNode = DynamicCallSites.FindChildNode( node, StringTable.Decode( 1157423), StringTable.Decode( 1157474), StringTable.Decode( 1157483), StringTable.Decode( 16172));

                                    if ( childNode == null)
                                    {
                                        return 0;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( childNode, StringTable.Decode( 1157490)) == StringTable.Decode( 37275))
                                    {
                                        score++;
                                    }

                                    childNode = DynamicCallSites.FindChildNode( node, StringTable.Decode( 1157423), StringTable.Decode( 1157474), StringTable.Decode( 1157483), StringTable.Decode( 16461));

                                    if ( childNode == null)
                                    {
                                        return 0;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( childNode, StringTable.Decode( 1157490)) == StringTable.Decode( 37158))
                                    {
                                        score++;
                                    }

                                    childNode = DynamicCallSites.FindChildNode( node, StringTable.Decode( 1157497), StringTable.Decode( 1157474), StringTable.Decode( 1157483), StringTable.Decode( 16172));

                                    if ( childNode == null)
                                    {
                                        return 0;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( childNode, StringTable.Decode( 1157490)) == StringTable.Decode( 1156690))
                                    {
                                        score++;
                                    }

                                    childNode = DynamicCallSites.FindChildNode( node, StringTable.Decode( 1157497), StringTable.Decode( 1157474), StringTable.Decode( 1157483), StringTable.Decode( 16461));

                                    if ( childNode == null)
                                    {
                                        return 0;
                                    }

                                    // This is the last of the 24 possible points in this branch.
                                    // No bonus is added here, because a perfect count already
                                    // reaches 24.
                                    if ( DynamicCallSites.GetAttributeValue( childNode, StringTable.Decode( 1157490)) == StringTable.Decode( 291493))
                                    {
                                        score++;
                                    }
                                }
                                else
                                {
                                    // This branch keeps the same node layout but expects other
                                    // strings for the attributes decoded from 1156988, 1157050 and
                                    // 1157272. It never inspects the 1157423 children.
                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1156988)) == StringTable.Decode( 1187879))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 371369)) == StringTable.Decode( 286309))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157050)) == StringTable.Decode( 1435171))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157124)) == StringTable.Decode( 413327))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetNodeValue( node, StringTable.Decode( 1157201), StringTable.Decode( 360770)) == StringTable.Decode( 38012))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157272)) == StringTable.Decode( 1435204))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157346)) == StringTable.Decode( 380700))
                                    {
                                        score++;
                                    }

                                    // Only the two 1157497 children are checked for the first node
                                    // here, with the same expected values as in the other branch.
                                    childNode = DynamicCallSites.FindChildNode( node, StringTable.Decode( 1157497), StringTable.Decode( 1157474), StringTable.Decode( 1157483), StringTable.Decode( 16172));

                                    if ( childNode == null)
                                    {
                                        return 0;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( childNode, StringTable.Decode( 1157490)) == StringTable.Decode( 1156669))
                                    {
                                        score++;
                                    }

                                    childNode = DynamicCallSites.FindChildNode( node, StringTable.Decode( 1157497), StringTable.Decode( 1157474), StringTable.Decode( 1157483), StringTable.Decode( 16461));

                                    if ( childNode == null)
                                    {
                                        return 0;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( childNode, StringTable.Decode( 1157490)) == StringTable.Decode( 1156711))
                                    {
                                        score++;
                                    }

                                    // A missing second node still returns 0, even though up to 11
                                    // points may already be counted on this path.
                                    node = DynamicCallSites.FindNode( xmlDocument, StringTable.Decode( 371208), StringTable.Decode( 371293), StringTable.Decode( 1156977), StringTable.Decode( 360770), StringTable.Decode( 16461));

                                    if ( node == null)
                                    {
                                        return 0;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1156988)) == StringTable.Decode( 1187790))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 371369)) == StringTable.Decode( 1109392))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157050)) == StringTable.Decode( 1435171))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157124)) == StringTable.Decode( 413327))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetNodeValue( node, StringTable.Decode( 1157201), StringTable.Decode( 360770)) == StringTable.Decode( 38012))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157272)) == StringTable.Decode( 1435237))
                                    {
                                        score++;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( node, StringTable.Decode( 1157346)) == StringTable.Decode( 380700))
                                    {
                                        score++;
                                    }

                                    // The second node's 1157497 children expect the same values as
                                    // the second node in the other branch.
                                    childNode = DynamicCallSites.FindChildNode( node, StringTable.Decode( 1157497), StringTable.Decode( 1157474), StringTable.Decode( 1157483), StringTable.Decode( 16172));

                                    if ( childNode == null)
                                    {
                                        return 0;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( childNode, StringTable.Decode( 1157490)) == StringTable.Decode( 1156690))
                                    {
                                        score++;
                                    }

                                    childNode = DynamicCallSites.FindChildNode( node, StringTable.Decode( 1157497), StringTable.Decode( 1157474), StringTable.Decode( 1157483), StringTable.Decode( 16461));

                                    if ( childNode == null)
                                    {
                                        return 0;
                                    }

                                    if ( DynamicCallSites.GetAttributeValue( childNode, StringTable.Decode( 1157490)) == StringTable.Decode( 291493))
                                    {
                                        score++;
                                    }

                                    // A perfect run here totals 2 + 9 + 9 = 20. Adding 4 only in
                                    // that case makes it 24, so the shared test below treats both
                                    // branches alike. Any lower count stays below 24.
                                    if ( score == 20)
                                    {
                                        score += 4;
                                    }
                                }

                                // Only a full 24 is reported. A partial score falls through to the
                                // final return 0 without calling ResultReporter.
                                if ( score == 24)
                                {
                                    // The count is replaced by 1, so the reported score is 1 and
                                    // the third argument is the text of 1 + 11, that is "12".
                                    score = 1;

                                    // The return value of Report decides the result: true gives 1,
                                    // and false falls through to return 0.
                                    if ( ResultReporter.Report( taskNumber, score, ( score + 11).ToString().Trim()))
                                    {
                                        return 1;
                                    }
                                }
                            }
                        }

                        else
                        {
                            // With no option flag set, the XML is never inspected and Word stays
                            // open. Completion is decided wholly by
                            // DocumentTaskCheck.IsTaskCompleted.
                            if ( DocumentTaskCheck.IsTaskCompleted())
                            {
                                // score is still 0 on this path, so the increment makes it 1. The
                                // report then receives the same score and "12" text as the XML
                                // path.
                                score++;

                                if ( ResultReporter.Report( taskNumber, score, ( score + 11).ToString().Trim()))
                                {
                                    return 1;
                                }
                            }
                        }
                    }
                }
            }

            // Reached when a guard fails, extraction does not pass, the score falls short of 24,
            // the task check fails, or Report returns false.
            return 0;
        }
    }
}
