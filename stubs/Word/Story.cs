// Stand-in for the Word object model (Microsoft.Office.Interop.Word): the text of one story (the
// main text, a note, a header, a field code) with the character and paragraph properties of each
// character and the ranges anchored in it, kept in step when the text changes.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    internal class CharProps
    {
        public string FontName = "";
        public float Size = 11f;
        public int Bold, Italic, SmallCaps, Subscript, Superscript;
        public WdUnderline Underline;
        public WdColor Color = WdColor.wdColorAutomatic;
        public WdColorIndex ColorIndex = WdColorIndex.wdAuto;
        public WdColorIndex Highlight = WdColorIndex.wdAuto;
        public Dictionary<WdBorderType, Border> CharBorders = new Dictionary<WdBorderType, Border>();
        // Paragraph properties live on the paragraph mark, as in Word.
        public ParaProps Para = new ParaProps();

        public CharProps Copy()
        {
            CharProps c = (CharProps)MemberwiseClone();
            c.CharBorders = new Dictionary<WdBorderType, Border>();
            foreach (KeyValuePair<WdBorderType, Border> b in CharBorders) c.CharBorders[b.Key] = b.Value.Copy();
            c.Para = Para.Copy();
            return c;
        }
    }

    internal class ParaProps
    {
        public WdParagraphAlignment Alignment;
        public float FirstLineIndent, SpaceBefore;
        public Style Style;
        public Dictionary<WdBorderType, Border> Borders = new Dictionary<WdBorderType, Border>();
        public Shading Shading = new Shading();
        public List List;
        public int ListLevelNumber = 1;

        public ParaProps Copy()
        {
            ParaProps p = (ParaProps)MemberwiseClone();
            p.Borders = new Dictionary<WdBorderType, Border>();
            foreach (KeyValuePair<WdBorderType, Border> b in Borders) p.Borders[b.Key] = b.Value.Copy();
            p.Shading = Shading.Copy();
            return p;
        }
    }

    /// <summary>A stretch of a story that moves with the text, like a revision or a note mark.</summary>
    internal class Anchor
    {
        public int Start, End;
    }

    internal class Story
    {
        public readonly Document Document;
        public string Text = "";
        public List<CharProps> Props = new List<CharProps>();
        public List<Anchor> Anchors = new List<Anchor>();

        public Story(Document document, string text)
        {
            Document = document;
            Splice(0, 0, text ?? "");
        }

        public CharProps PropsAt(int position)
        {
            if (Props.Count == 0) return new CharProps();
            return Props[Math.Max(0, Math.Min(position, Props.Count - 1))];
        }

        /// <summary>Replaces [start, end) with text; new characters take the properties of the
        /// character before them, and anchors after the change move with it.</summary>
        public void Splice(int start, int end, string text)
        {
            CharProps model = start > 0 ? PropsAt(start - 1) : PropsAt(end);
            Text = Text.Substring(0, start) + text + Text.Substring(end);
            Props.RemoveRange(start, end - start);
            for (int i = 0; i < text.Length; i++) Props.Insert(start + i, model.Copy());
            int shift = text.Length - (end - start);
            foreach (Anchor a in Anchors)
            {
                if (a.Start >= end) a.Start += shift; else if (a.Start > start) a.Start = start;
                // Text put in at the very end of a stretch stays outside it.
                if (a.End > end || a.End == end && start < end) a.End += shift; else if (a.End > start) a.End = start;
                if (a.End < a.Start) a.End = a.Start;
            }
        }

        /// <summary>Word's word units: a run of letters or digits, or one other character, with
        /// the spaces after it; the paragraph mark and other marks stand alone.</summary>
        public List<int[]> Words()
        {
            List<int[]> words = new List<int[]>();
            int i = 0;
            while (i < Text.Length)
            {
                int wordStart = i;
                char c = Text[i];
                if (char.IsLetterOrDigit(c) || c == '_' || c == '\'')
                {
                    while (i < Text.Length && (char.IsLetterOrDigit(Text[i]) || Text[i] == '_' || Text[i] == '\'')) i++;
                }
                else
                {
                    i++;
                    if (c < ' ') { words.Add(new[] { wordStart, i }); continue; }
                    if (c == ' ') { while (i < Text.Length && Text[i] == ' ') i++; words.Add(new[] { wordStart, i }); continue; }
                }
                while (i < Text.Length && (Text[i] == ' ' || Text[i] == '\u00a0')) i++;
                words.Add(new[] { wordStart, i });
            }
            return words;
        }

        /// <summary>Paragraphs end with their mark; text after the last mark is a paragraph too.</summary>
        public List<int[]> Paragraphs()
        {
            List<int[]> paragraphs = new List<int[]>();
            int paragraphStart = 0;
            for (int i = 0; i < Text.Length; i++)
            {
                if (Text[i] == '\r') { paragraphs.Add(new[] { paragraphStart, i + 1 }); paragraphStart = i + 1; }
            }
            if (paragraphStart < Text.Length) paragraphs.Add(new[] { paragraphStart, Text.Length });
            return paragraphs;
        }

        public List<int[]> Units(WdUnits unit)
        {
            if (unit == WdUnits.wdCharacter)
            {
                List<int[]> chars = new List<int[]>();
                for (int i = 0; i < Text.Length; i++) chars.Add(new[] { i, i + 1 });
                return chars;
            }
            if (unit == WdUnits.wdParagraph) return Paragraphs();
            return Words();
        }

        /// <summary>The paragraph mark that carries the paragraph properties at position.</summary>
        public CharProps ParagraphAt(int position)
        {
            int mark = Text.IndexOf('\r', Math.Min(Math.Max(position, 0), Text.Length));
            return mark < 0 ? PropsAt(Text.Length - 1) : Props[mark];
        }
    }
}
