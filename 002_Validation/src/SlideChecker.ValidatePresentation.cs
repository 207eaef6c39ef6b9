/*
 * Grades the open presentation by saving it, closing PowerPoint, unpacking the saved file into a
 * scratch folder and counting expected values in the XML parts it contains. A first pass over one
 * part awards up to 11 points per matching child element. Only a first-pass total of exactly 22 or
 * 16 triggers a second pass over another part, which turns the score into 1 or 0. The final score
 * goes to ResultReporter.Report, and the method returns 1 only when that call succeeds. It reads
 * shared state from SlideColorizer, StateHolder and the SlideChecker check flags, so a
 * presentation must already be open and active when it runs.
 */
using System;
using System.Threading;

namespace Validation
{
    internal partial class SlideChecker
    {
        /// <summary>
        /// Returns 1 only when a score was computed and ResultReporter.Report accepted it. Returns
        /// 0 when no presentation is open, when reporting fails, or on any early exit. An early
        /// exit skips the report entirely, including any points counted so far.
        /// </summary>
        public static int ValidatePresentation(int taskId)
        {
            string extractFolder = "";
            // The scratch folder is the shared output folder with a fixed decoded suffix appended,
            // so every call reuses the same location.
            extractFolder = string.Concat(StateHolder.OutputFolder, StringTable.Decode(258113));
            // The folder is prepared, then deleted and recreated empty, so files from an earlier
            // extraction cannot be read by this run. Both the delete and the create swallow every
            // exception, so a folder that is missing or locked does not stop grading here.
            MaintenanceRunner.PrepareFolder(extractFolder);
            try
            {
                System.IO.Directory.Delete(extractFolder, true);
            }
            catch (Exception)
            {
            }
            try
            {
                System.IO.Directory.CreateDirectory(extractFolder);
            }
            catch (Exception)
            {
            }
            // score collects points from both passes, and i is the child index reused by both
            // loops. document, root and node hold the current XML part, its selected container
            // node and the nested node being tested.
            int score = 0;
            int i = 0;
            MSXML.DOMDocument document = null;
            MSXML.IXMLDOMNode root = null;
            MSXML.IXMLDOMNode node = null;
            // With no presentation open, nothing is graded or reported and the method falls
            // through to return 0.
            if (SlideColorizer.PowerPointApp.Presentations.Count > 0)
            {
                score = 0;
                if (SlideColorizer.ActivePresentation != null)
                {
                    // File-based grading runs when at least one of the four check flags is set.
                    // Otherwise the else-if branch below decides a single point without touching
                    // any file.
                    if (SlideChecker.ShadowCheckEnabled || SlideChecker.SlideCheckEnabled || SlideChecker.ShapeCheckEnabled || SlideChecker.ExportCheckEnabled)
                    {
                        // Saving first makes the file on disk match the current edits. The path is
                        // captured before Close, because the presentation object is dropped right
                        // afterwards.
                        SlideColorizer.ActivePresentation.Save();
                        string presentationPath = SlideColorizer.ActivePresentation.FullName;
                        SlideColorizer.ActivePresentation.Close();
                        // PowerPoint is quit and the active presentation reference cleared before
                        // the file is read. A one-second pause and a memory refresh sit between
                        // quitting and extraction.
                        SlideColorizer.PowerPointApp.Quit();
                        SlideColorizer.ActivePresentation = null;
                        SlideColorizer.ActivePresentation = null;
                        Thread.Sleep(1000);
                        MemoryCleaner.Refresh();
                        // Both conditions must hold: extraction must succeed and the entry at
                        // index 1 must have Kind 1. If either fails, the block is skipped, score
                        // stays 0, and 0 is still reported.
                        if (DynamicCallSites.ExtractPackage(presentationPath, extractFolder) && DynamicCallSites.Batch.Entries[1].Kind == 1)
                        {
                            // The first part's path is built from the extract folder, a decoded
                            // subpath and the name of the first file listed for entry 1. A null
                            // result means the part could not be loaded.
                            document = DynamicCallSites.LoadXmlDocument(string.Concat(extractFolder, StringTable.Decode(1156725), DynamicCallSites.Batch.Entries[1].Files[1].Name));
                            if (document == null)
                            {
                                return 0;
                            }
                            // selectSingleNode takes an XPath-style query. If the query finds
                            // nothing, grading stops with 0 and no report is sent.
                            root = document.selectSingleNode(StringTable.Decode(1162433));
                            if (root == null)
                            {
                                return 0;
                            }
                            i = 0;
                            // Visits indices 0 through length-1. When the container has no
                            // children, the loop never runs and score stays 0.
                            while (i <= root.childNodes.length - 1)
                            {
                                // Only children with this element name are scored. Every other
                                // child is passed over.
                                if (root.childNodes.get_item(i).nodeName == StringTable.Decode(371293))
                                {
                                    // The prefix depends on StateHolder.AccessVersion: two known
                                    // values each map to their own prefix, and any other value,
                                    // including an empty one, gets the third. Several expected
                                    // attribute values are this prefix with a fixed suffix
                                    // appended, so they change with the version.
                                    string prefix = "";
                                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                    {
                                        prefix = StringTable.Decode(404727);
                                    }
                                    else
                                    {
                                        if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                        {
                                            prefix = StringTable.Decode(278457);
                                        }
                                        else
                                        {
                                            prefix = StringTable.Decode(278474);
                                        }
                                    }
                                    // The same attribute selects one of two scoring variants, here
                                    // and in the else branch. A child whose attribute matches
                                    // neither value adds nothing. Each variant makes exactly 11
                                    // checks worth one point apiece.
                                    if (DynamicCallSites.GetAttributeValue(root.childNodes.get_item(i), StringTable.Decode(371369)) == StringTable.Decode(324187))
                                    {
                                        if (DynamicCallSites.GetAttributeValue(root.childNodes.get_item(i), StringTable.Decode(1156988)) == string.Concat(prefix, StringTable.Decode(1157630)))
                                        {
                                            score++;
                                        }
                                        if (DynamicCallSites.GetAttributeValue(root.childNodes.get_item(i), StringTable.Decode(1157050)) == string.Concat(prefix, StringTable.Decode(1157575)))
                                        {
                                            score++;
                                        }
                                        if (DynamicCallSites.GetAttributeValue(root.childNodes.get_item(i), StringTable.Decode(1157124)) == StringTable.Decode(413327))
                                        {
                                            score++;
                                        }
                                        // This check compares a value read through two decoded
                                        // path arguments against a fixed string, rather than
                                        // reading an attribute directly on the child.
                                        if (DynamicCallSites.GetNodeValue(root.childNodes.get_item(i), StringTable.Decode(1157201), StringTable.Decode(360770)) == StringTable.Decode(38012))
                                        {
                                            score++;
                                        }
                                        node = null;
                                        // A nested node is located by four decoded arguments. The
                                        // next lookup differs only in its last argument, so the
                                        // two lookups test sibling entries. If either is missing,
                                        // the method returns 0 at once and discards the points
                                        // already counted.
                                        node = DynamicCallSites.FindChildNode(root.childNodes.get_item(i), StringTable.Decode(1157423), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(16172));
                                        if (node == null)
                                        {
                                            return 0;
                                        }
                                        if (DynamicCallSites.GetAttributeValue(node, StringTable.Decode(1157490)) == StringTable.Decode(37158))
                                        {
                                            score++;
                                        }
                                        node = null;
                                        node = DynamicCallSites.FindChildNode(root.childNodes.get_item(i), StringTable.Decode(1157423), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(16461));
                                        if (node == null)
                                        {
                                            return 0;
                                        }
                                        if (DynamicCallSites.GetAttributeValue(node, StringTable.Decode(1157490)) == StringTable.Decode(37586))
                                        {
                                            score++;
                                        }
                                        // The expected suffix here is the one that differs from
                                        // the matching check in the second variant.
                                        if (DynamicCallSites.GetAttributeValue(root.childNodes.get_item(i), StringTable.Decode(1157272)) == string.Concat(prefix, StringTable.Decode(1157641)))
                                        {
                                            score++;
                                        }
                                        if (DynamicCallSites.GetAttributeValue(root.childNodes.get_item(i), StringTable.Decode(1157346)) == StringTable.Decode(413327))
                                        {
                                            score++;
                                        }
                                        if (DynamicCallSites.GetNodeValue(root.childNodes.get_item(i), StringTable.Decode(1172924), StringTable.Decode(360770)) == StringTable.Decode(38012))
                                        {
                                            score++;
                                        }
                                        node = null;
                                        // This pair of lookups uses a different first argument
                                        // from the pair above, selecting a second group. Each
                                        // lookup checks the same attribute against its own
                                        // expected value.
                                        node = DynamicCallSites.FindChildNode(root.childNodes.get_item(i), StringTable.Decode(1157497), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(16172));
                                        if (node == null)
                                        {
                                            return 0;
                                        }
                                        if (DynamicCallSites.GetAttributeValue(node, StringTable.Decode(1157490)) == StringTable.Decode(964559))
                                        {
                                            score++;
                                        }
                                        node = null;
                                        node = DynamicCallSites.FindChildNode(root.childNodes.get_item(i), StringTable.Decode(1157497), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(16461));
                                        if (node == null)
                                        {
                                            return 0;
                                        }
                                        if (DynamicCallSites.GetAttributeValue(node, StringTable.Decode(1157490)) == StringTable.Decode(1172995))
                                        {
                                            score++;
                                        }
                                    }
                                    else
                                    {
                                        // Mirrors the first variant check for check. It differs
                                        // only in the expected values at the first attribute test,
                                        // the prefixed attribute test further down, and the last
                                        // two nested-node tests.
                                        if (DynamicCallSites.GetAttributeValue(root.childNodes.get_item(i), StringTable.Decode(371369)) == StringTable.Decode(324196))
                                        {
                                            if (DynamicCallSites.GetAttributeValue(root.childNodes.get_item(i), StringTable.Decode(1156988)) == string.Concat(prefix, StringTable.Decode(1157662)))
                                            {
                                                score++;
                                            }
                                            if (DynamicCallSites.GetAttributeValue(root.childNodes.get_item(i), StringTable.Decode(1157050)) == string.Concat(prefix, StringTable.Decode(1157575)))
                                            {
                                                score++;
                                            }
                                            if (DynamicCallSites.GetAttributeValue(root.childNodes.get_item(i), StringTable.Decode(1157124)) == StringTable.Decode(413327))
                                            {
                                                score++;
                                            }
                                            if (DynamicCallSites.GetNodeValue(root.childNodes.get_item(i), StringTable.Decode(1157201), StringTable.Decode(360770)) == StringTable.Decode(38012))
                                            {
                                                score++;
                                            }
                                            node = null;
                                            node = DynamicCallSites.FindChildNode(root.childNodes.get_item(i), StringTable.Decode(1157423), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(16172));
                                            if (node == null)
                                            {
                                                return 0;
                                            }
                                            if (DynamicCallSites.GetAttributeValue(node, StringTable.Decode(1157490)) == StringTable.Decode(37158))
                                            {
                                                score++;
                                            }
                                            node = null;
                                            node = DynamicCallSites.FindChildNode(root.childNodes.get_item(i), StringTable.Decode(1157423), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(16461));
                                            if (node == null)
                                            {
                                                return 0;
                                            }
                                            if (DynamicCallSites.GetAttributeValue(node, StringTable.Decode(1157490)) == StringTable.Decode(37586))
                                            {
                                                score++;
                                            }
                                            if (DynamicCallSites.GetAttributeValue(root.childNodes.get_item(i), StringTable.Decode(1157272)) == string.Concat(prefix, StringTable.Decode(1157596)))
                                            {
                                                score++;
                                            }
                                            if (DynamicCallSites.GetAttributeValue(root.childNodes.get_item(i), StringTable.Decode(1157346)) == StringTable.Decode(413327))
                                            {
                                                score++;
                                            }
                                            if (DynamicCallSites.GetNodeValue(root.childNodes.get_item(i), StringTable.Decode(1172924), StringTable.Decode(360770)) == StringTable.Decode(38012))
                                            {
                                                score++;
                                            }
                                            node = null;
                                            node = DynamicCallSites.FindChildNode(root.childNodes.get_item(i), StringTable.Decode(1157497), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(16172));
                                            if (node == null)
                                            {
                                                return 0;
                                            }
                                            if (DynamicCallSites.GetAttributeValue(node, StringTable.Decode(1157490)) == StringTable.Decode(114291))
                                            {
                                                score++;
                                            }
                                            node = null;
                                            node = DynamicCallSites.FindChildNode(root.childNodes.get_item(i), StringTable.Decode(1157497), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(16461));
                                            if (node == null)
                                            {
                                                return 0;
                                            }
                                            if (DynamicCallSites.GetAttributeValue(node, StringTable.Decode(1157490)) == StringTable.Decode(373846))
                                            {
                                                score++;
                                            }
                                        }
                                    }
                                }
                                // The index advances for every child, scored or not, so each child
                                // is visited once.
                                i++;
                            }
                            // Each scoring child adds at most 11 points, so 22 is reached, for
                            // example, by two fully matching children, while 16 is also accepted.
                            // Any other total skips the second pass and is reported unchanged.
                            if (score == 22 || score == 16)
                            {
                                document = null;
                                // The second part's path comes from the extract folder plus a
                                // fixed decoded subpath. It does not depend on the batch entry
                                // listing.
                                document = DynamicCallSites.LoadXmlDocument(string.Concat(extractFolder, StringTable.Decode(1153960)));
                                if (document == null)
                                {
                                    return 0;
                                }
                                root = null;
                                root = document.selectSingleNode(StringTable.Decode(1173000));
                                if (root == null)
                                {
                                    return 0;
                                }
                                // Resets the count so the second pass is judged on its own points
                                // only.
                                score = 0;
                                i = 0;
                                while (i <= root.childNodes.length - 1)
                                {
                                    // Each matching child can add at most 3 points. Reaching the
                                    // threshold of 11 below therefore needs at least four matching
                                    // children.
                                    if (root.childNodes.get_item(i).nodeName == StringTable.Decode(1173146))
                                    {
                                        if (DynamicCallSites.GetNodeValue(root.childNodes.get_item(i), StringTable.Decode(731063), StringTable.Decode(1173157)) == StringTable.Decode(1173174))
                                        {
                                            score++;
                                        }
                                        if (DynamicCallSites.GetNodeValue(root.childNodes.get_item(i), StringTable.Decode(1173197), StringTable.Decode(1173361)) == StringTable.Decode(1173374))
                                        {
                                            score++;
                                        }
                                        // Either of two values earns this point. The node value is
                                        // read twice, once for each comparison.
                                        if (DynamicCallSites.GetNodeValue(root.childNodes.get_item(i), StringTable.Decode(1173407), StringTable.Decode(1173645)) == StringTable.Decode(1173660) || DynamicCallSites.GetNodeValue(root.childNodes.get_item(i), StringTable.Decode(1173407), StringTable.Decode(1173645)) == StringTable.Decode(1173681))
                                        {
                                            score++;
                                        }
                                    }
                                    i++;
                                }
                                // Collapses the second-pass count to a single point: 11 or more
                                // gives 1, and anything less gives 0.
                                if (score >= 11)
                                {
                                    score = 0;
                                    score++;
                                }
                                else
                                {
                                    score = 0;
                                }
                            }
                        }
                    }
                    else if (DynamicCallSites.IsTrue())
                    {
                        // With no check flag set, PowerPoint stays open and nothing is extracted.
                        // IsTrue alone decides whether the score becomes 1.
                        score++;
                    }
                    // The third argument is thirteen times the score as text, so a score of 1
                    // sends "13" and a score of 0 sends "0". Only a true result from Report makes
                    // the method return 1.
                    if (ResultReporter.Report(taskId, score, (score + score + score + score + score + score + score + score + score + score + score + score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            // Reached when no presentation is open, when no presentation is active, or when Report
            // returns false.
            return 0;
        }
    }
}
