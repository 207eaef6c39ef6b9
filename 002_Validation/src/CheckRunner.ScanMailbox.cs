/*
 * Runs one check for a task and reports a score to ResultReporter.Report. Shared state in
 * StateHolder picks the path: Kind chooses between a mail scan and a document property check, and
 * AccessVersion and Variant narrow the document path further. The mail path walks the items of
 * folders whose names match one of two expected names, and sets k to 2 at the first item whose
 * subject and first recipient match. The document path opens an item through ItemPropertyReader
 * and raises k to 1 when two of its properties equal the values set for the current variant. The
 * method returns 1 when Report accepts the result and 0 otherwise.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Validation
{
    internal partial class CheckRunner
    {
        /// <summary>
        /// Whatever the path, Report is called once at the end. k reaches 2 on the mail path and 1
        /// on the document path, and is reported as 0 when nothing matches.
        /// </summary>
        public static int ScanMailbox(int taskNumber)
        {
            // The handler is taken off before it is added, so repeated calls attach it once.
            pollTimer.Tick -= OnPollTick;
            pollTimer.Tick += OnPollTick;
            // d indexes folders and e indexes items. q holds the reader's Open result, s and v
            // hold the two property values, and k is the score passed to Report.
            var d = 0;
            var e = 0;
            var k = 0;
            var q = 0;
            var s = "";
            var v = "";
            // A Kind other than Mail or Document runs no check and reports k = 0.
            if (StateHolder.Kind == Difficulty.ExcelKind.Mail)
            {
                // The log is cleared on each mail scan, so entries from an earlier call don't
                // carry over.
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                for (d = 0; d < StateHolder.Folders.Length; d++)
                {
                    // The folder name is lowercased before it is compared, so it matches only when
                    // a decoded name equals that lowercased form. Folders matching neither name
                    // are skipped without touching their items.
                    if (!((StateHolder.Folders[d].Name.ToLower() == StringTable.Decode(766183)) || (StateHolder.Folders[d].Name.ToLower() == StringTable.Decode(766196))))
                        continue;
                    // An item that throws is skipped, and the scan goes on with the next item in
                    // the same folder. A k already set to 2 is never reset here.
                    try
                    {
                        e = 0;
                        // Count is evaluated again on each pass, so the bound follows the folder's
                        // current item count.
                        while (e < System.Linq.Enumerable.Count(StateHolder.Folders[d].Items))
                        {
                            try
                            {
                            // The access version is tested for every item. Under any other version
                            // no item can match, so each folder is walked to its end and k stays
                            // 0.
                            if (StateHolder.AccessVersion == StringTable.Decode(17179))
                            {
                                if (StateHolder.Folders[d].Items[e].Subject.Contains(StringTable.Decode(767410)))
                                {
                                    // Only the first entry of To is checked against the expected
                                    // display name.
                                    if (StateHolder.Folders[d].Items[e].To[0].DisplayName.Contains(StringTable.Decode(178411)))
                                    {
                                        k = 2;
                                        // This break leaves the item loop only, and the k == 2
                                        // test after the loop then stops the folder loop as well.
                                        break;
                                    }
                                }
                            }
                            }
                            catch { }
                            e++;
                        }
                        // Once a hit is found, the later folders are not scanned.
                        if (k == 2)
                            break;
                    }
                    catch { }
                }
            }
            else
            if (StateHolder.Kind == Difficulty.ExcelKind.Document)
            {
                // Document checks are grouped first by access version and then by Variant. Each
                // group opens one item, reads the same two properties and compares them without
                // regard to case against expected values for that variant.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    if (StateHolder.Variant == Difficulty.PrinterStates.First)
                    {
                        // A new reader is created in each branch.
                        var reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778558), false);
                        // The second path is tried only when the first Open returns exactly 0. A
                        // negative result skips both the fallback and the property check, just as
                        // a 0 from the fallback does.
                        if (q == 0) q = reader.Open(StringTable.Decode(778591), false);
                        // Only a positive handle is read. For example, if Open returns 0 twice, q
                        // stays 0, no property is read and k remains 0.
                        if (q > 0)
                        {
                            s = reader.GetProperty(q, StringTable.Decode(327271));
                            v = reader.GetProperty(q, StringTable.Decode(644631));
                            // Both sides are lowercased, so the property values may differ in
                            // case. Both comparisons must hold for k to go from 0 to 1, and since
                            // each path reads one item, k cannot pass 1 here.
                            if (s.ToLower() == StringTable.Decode(779447).ToLower())
                                if (v.ToLower() == StringTable.Decode(779552).ToLower())
                                    k++;
                        }
                    }
                    else
                    if (StateHolder.Variant == Difficulty.PrinterStates.Second)
                    {
                        // The Second variant and the fallback branch after it compare against the
                        // same two expected values.
                        var reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778558), false);
                        if (q == 0) q = reader.Open(StringTable.Decode(778591), false);
                        if (q > 0)
                        {
                            s = reader.GetProperty(q, StringTable.Decode(327271));
                            v = reader.GetProperty(q, StringTable.Decode(644631));
                            if (s.ToLower() == StringTable.Decode(779603).ToLower())
                                if (v.ToLower() == StringTable.Decode(779704).ToLower())
                                    k++;
                        }
                    }
                    else
                    {
                        var reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778558), false);
                        if (q == 0) q = reader.Open(StringTable.Decode(778591), false);
                        if (q > 0)
                        {
                            s = reader.GetProperty(q, StringTable.Decode(327271));
                            v = reader.GetProperty(q, StringTable.Decode(644631));
                            if (s.ToLower() == StringTable.Decode(779603).ToLower())
                                if (v.ToLower() == StringTable.Decode(779704).ToLower())
                                    k++;
                        }
                    }
                }
                else
                if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    if (StateHolder.Variant == Difficulty.PrinterStates.First)
                    {
                        var reader = new ItemPropertyReader();
                        // This group opens the second path directly, with no fallback.
                        q = reader.Open(StringTable.Decode(778591), false);
                        if (q > 0)
                        {
                            s = reader.GetProperty(q, StringTable.Decode(327271));
                            v = reader.GetProperty(q, StringTable.Decode(644631));
                            if (s.ToLower() == StringTable.Decode(779721).ToLower())
                                if (v.ToLower() == StringTable.Decode(779552).ToLower())
                                    k++;
                        }
                    }
                    else
                    if (StateHolder.Variant == Difficulty.PrinterStates.Second)
                    {
                        var reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778591), false);
                        if (q > 0)
                        {
                            s = reader.GetProperty(q, StringTable.Decode(327271));
                            v = reader.GetProperty(q, StringTable.Decode(644631));
                            // As in the first group, Second and the fallback branch share the same
                            // expected values.
                            if (s.ToLower() == StringTable.Decode(779822).ToLower())
                                if (v.ToLower() == StringTable.Decode(779704).ToLower())
                                    k++;
                        }
                    }
                    else
                    {
                        var reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778591), false);
                        if (q > 0)
                        {
                            s = reader.GetProperty(q, StringTable.Decode(327271));
                            v = reader.GetProperty(q, StringTable.Decode(644631));
                            if (s.ToLower() == StringTable.Decode(779822).ToLower())
                                if (v.ToLower() == StringTable.Decode(779704).ToLower())
                                    k++;
                        }
                    }
                }
                else
                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    if (StateHolder.Variant == Difficulty.PrinterStates.First)
                    {
                        var reader = new ItemPropertyReader();
                        // This group opens a path of its own, again with no fallback.
                        q = reader.Open(StringTable.Decode(778974), false);
                        if (q > 0)
                        {
                            s = reader.GetProperty(q, StringTable.Decode(327271));
                            v = reader.GetProperty(q, StringTable.Decode(644631));
                            if (s.ToLower() == StringTable.Decode(779915).ToLower())
                                if (v.ToLower() == StringTable.Decode(779552).ToLower())
                                    k++;
                        }
                    }
                    else
                    if (StateHolder.Variant == Difficulty.PrinterStates.Second)
                    {
                        var reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778974), false);
                        if (q > 0)
                        {
                            s = reader.GetProperty(q, StringTable.Decode(327271));
                            v = reader.GetProperty(q, StringTable.Decode(644631));
                            // Unlike the other groups, Second and the fallback branch here expect
                            // different first values but the same second value.
                            if (s.ToLower() == StringTable.Decode(780030).ToLower())
                                if (v.ToLower() == StringTable.Decode(779704).ToLower())
                                    k++;
                        }
                    }
                    else
                    {
                        var reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778974), false);
                        if (q > 0)
                        {
                            s = reader.GetProperty(q, StringTable.Decode(327271));
                            v = reader.GetProperty(q, StringTable.Decode(644631));
                            if (s.ToLower() == StringTable.Decode(780137).ToLower())
                                if (v.ToLower() == StringTable.Decode(779704).ToLower())
                                    k++;
                        }
                    }
                }
            }
            // The third argument is twelve times k as text. For example, k = 2 gives "24", k = 1
            // gives "12" and k = 0 gives "0".
            if (ResultReporter.Report(taskNumber, k, (k + k + k + k + k + k + k + k + k + k + k + k).ToString().Trim()))
                return 1;
            else
                return 0;
        }
    }
}
