/*
 * Checks whether the first table in the active Word document uses an expected table style, and
 * reports a 0 or 1 score through ResultReporter. Both methods build a dictionary of expected names
 * keyed by version, then pick an entry with StateHolder.AccessVersion. They then compare the table
 * style's type, base style name, own name and font name against that entry. They differ only in
 * the expected base style names and the offset added to the reported value.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace Validation
{
    public partial class DocumentFormatChecker
    {
        public static int ValidateTableStyleOffset54(int questionId)
        {
            int score = 0;
            // Each key maps to three names in order: the base style, the style itself and the
            // font. The first two keys share identical values, and the third differs only in the
            // base style.
            Dictionary<string, string[]> expected = new Dictionary<string, string[]>();
            expected.Add(StringTable.Decode(1986), new[] { StringTable.Decode(1553570), StringTable.Decode(92486), StringTable.Decode(133709) });
            expected.Add(StringTable.Decode(36425), new[] { StringTable.Decode(1553570), StringTable.Decode(92486), StringTable.Decode(133709) });
            expected.Add(StringTable.Decode(17179), new[] { StringTable.Decode(1553625), StringTable.Decode(92486), StringTable.Decode(133709) });
            // Tables[1] is one-based in Word, so this is the document's first table.
            var style = MissingArgs.ActiveDocument.Tables[1].Style as Style;
            var baseStyle = style.BaseStyle as Style;
            if (style.Type == WdStyleType.wdStyleTypeTable)
            {
                // Indexing with StateHolder.AccessVersion throws KeyNotFoundException for any
                // value other than the three keys added above. A null base style gives a score of
                // 0.
                if (baseStyle != null && baseStyle.NameLocal == expected[StateHolder.AccessVersion][0])
                {
                    if (style.NameLocal == expected[StateHolder.AccessVersion][1])
                    {
                        if (style.Font.Name == expected[StateHolder.AccessVersion][2])
                        {
                            // All four checks must pass together, so score ends as either 0 or 1.
                            score++;
                        }
                    }
                }
            }
            // The third argument is score plus 54, e.g. "55" on a pass and "54" on a fail. The
            // method returns 1 only when Report returns true.
            if (ResultReporter.Report(questionId, score, (score + 54).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int ValidateTableStyleOffset2(int questionId)
        {
            int score = 0;
            Dictionary<string, string[]> expected = new Dictionary<string, string[]>();
            // This uses the same three-name layout as the previous method, with different base
            // style names.
            expected.Add(StringTable.Decode(1986), new[] { StringTable.Decode(1553688), StringTable.Decode(92486), StringTable.Decode(133709) });
            expected.Add(StringTable.Decode(36425), new[] { StringTable.Decode(1553688), StringTable.Decode(92486), StringTable.Decode(133709) });
            expected.Add(StringTable.Decode(17179), new[] { StringTable.Decode(1553737), StringTable.Decode(92486), StringTable.Decode(133709) });
            var style = MissingArgs.ActiveDocument.Tables[1].Style as Style;
            var baseStyle = style.BaseStyle as Style;
            if (style.Type == WdStyleType.wdStyleTypeTable)
            {
                if (baseStyle != null && baseStyle.NameLocal == expected[StateHolder.AccessVersion][0])
                {
                    if (style.NameLocal == expected[StateHolder.AccessVersion][1])
                    {
                        if (style.Font.Name == expected[StateHolder.AccessVersion][2])
                        {
                            score++;
                        }
                    }
                }
            }
            // Here the offset is 2, so a pass sends "3" and a fail sends "2".
            if (ResultReporter.Report(questionId, score, (score + 2).ToString()))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Holds a key/value pair with flags that mark it as the first or last entry.
        /// </summary>
        public struct StyleEntry
        {
            public string Key;
            public string Value;
            public bool IsFirst;
            public bool IsLast;
        }
    }
}
