// Stands in for the Excel object model's formatting objects (Microsoft.Office.Interop.Excel): Font,
// Interior, Borders and the conditional formats of a range. Colours follow Excel: Color is a BGR number
// (read back as a double) and ColorIndex an entry of the default 56-colour palette; setting one sets the
// other.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Excel's default palette and the link between Color and ColorIndex.</summary>
    internal static class Palette
    {
        private static readonly int[] Rgb =
        {
            0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF,
            0x800000, 0x008000, 0x000080, 0x808000, 0x800080, 0x008080, 0xC0C0C0, 0x808080,
            0x9999FF, 0x993366, 0xFFFFCC, 0xCCFFFF, 0x660066, 0xFF8080, 0x0066CC, 0xCCCCFF,
            0x000080, 0xFF00FF, 0xFFFF00, 0x00FFFF, 0x800080, 0x800000, 0x008080, 0x0000FF,
            0x00CCFF, 0xCCFFFF, 0xCCFFCC, 0xFFFF99, 0x99CCFF, 0xFF99CC, 0xCC99FF, 0xFFCC99,
            0x3366FF, 0x33CCCC, 0x99CC00, 0xFFCC00, 0xFF9900, 0xFF6600, 0x666699, 0x969696,
            0x003366, 0x339966, 0x003300, 0x333300, 0x993300, 0x993366, 0x333399, 0x333333
        };

        /// <summary>The Color number of a palette entry (1-based).</summary>
        public static double ColorOf(int index)
        {
            int rgb = Rgb[index - 1];
            return ((rgb >> 16) & 0xFF) + ((rgb >> 8) & 0xFF) * 256 + (rgb & 0xFF) * 65536;
        }

        /// <summary>The palette entry nearest to a Color number.</summary>
        public static int IndexOf(double color)
        {
            int c = (int)color;
            int r = c & 0xFF, g = (c >> 8) & 0xFF, b = (c >> 16) & 0xFF;
            int best = 1;
            double bestDistance = double.MaxValue;
            for (int i = 1; i <= Rgb.Length; i++)
            {
                int p = (int)ColorOf(i);
                double d = Math.Pow(r - (p & 0xFF), 2) + Math.Pow(g - ((p >> 8) & 0xFF), 2) + Math.Pow(b - ((p >> 16) & 0xFF), 2);
                if (d < bestDistance)
                {
                    bestDistance = d;
                    best = i;
                }
            }
            return best;
        }

        public static void SetColor(BagObject target, object value, string prefix = "")
        {
            double color = Convert.ToDouble(value);
            target.Set(prefix + "Color", color);
            target.Set(prefix + "ColorIndex", IndexOf(color));
        }

        public static void SetIndex(BagObject target, object value, double none, string prefix = "")
        {
            int index = Convert.ToInt32(value);
            target.Set(prefix + "ColorIndex", index);
            target.Set(prefix + "Color", index >= 1 && index <= 56 ? ColorOf(index) : none);
        }
    }

    public class Font : BagObject
    {
        internal Font(Func<bool, IEnumerable<Bag>> source)
            : base(source)
        {
        }

        internal Font()
        {
        }

        public dynamic Name { get => Get("Name", "Calibri"); set => Set("Name", Convert.ToString(value)); }
        public dynamic Size { get => Get("Size", 11.0); set => Set("Size", Convert.ToDouble(value)); }
        public dynamic Bold { get => Get("Bold", false); set => Set("Bold", Convert.ToBoolean(value)); }
        public dynamic Italic { get => Get("Italic", false); set => Set("Italic", Convert.ToBoolean(value)); }
        public dynamic Underline { get => Get("Underline", (int)XlUnderlineStyle.xlUnderlineStyleNone); set => Set("Underline", Convert.ToInt32(value)); }
        public dynamic Strikethrough { get => Get("Strikethrough", false); set => Set("Strikethrough", Convert.ToBoolean(value)); }
        public dynamic Superscript { get => Get("Superscript", false); set => Set("Superscript", Convert.ToBoolean(value)); }
        public dynamic Subscript { get => Get("Subscript", false); set => Set("Subscript", Convert.ToBoolean(value)); }
        public dynamic Color { get => Get("Color", 0.0); set => Palette.SetColor(this, value); }
        public dynamic ColorIndex { get => Get("ColorIndex", 1); set => Palette.SetIndex(this, value, 0.0); }
        public dynamic OutlineFont { get => Get("OutlineFont", false); set => Set("OutlineFont", Convert.ToBoolean(value)); }
        public dynamic Shadow { get => Get("Shadow", false); set => Set("Shadow", Convert.ToBoolean(value)); }

        /// <summary>The style name Excel shows for the bold and italic settings.</summary>
        public dynamic FontStyle
        {
            get
            {
                object bold = Bold, italic = Italic;
                if (bold == null || italic == null)
                {
                    return null;
                }
                return (bool)bold ? ((bool)italic ? "Bold Italic" : "Bold") : ((bool)italic ? "Italic" : "Regular");
            }
            set
            {
                string style = Convert.ToString(value);
                Bold = style.IndexOf("Bold", StringComparison.OrdinalIgnoreCase) >= 0;
                Italic = style.IndexOf("Italic", StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }
    }

    public class Interior : BagObject
    {
        internal Interior(Func<bool, IEnumerable<Bag>> source)
            : base(source)
        {
        }

        internal Interior()
        {
        }

        public dynamic Color
        {
            get => Get("Color", 16777215.0);
            set
            {
                Palette.SetColor(this, value);
                if (Get("Pattern", (int)XlPattern.xlPatternNone) is int p && p == (int)XlPattern.xlPatternNone)
                {
                    Set("Pattern", (int)XlPattern.xlPatternSolid);
                }
            }
        }

        public dynamic ColorIndex
        {
            get => Get("ColorIndex", (int)XlColorIndex.xlColorIndexNone);
            set
            {
                Palette.SetIndex(this, value, 16777215.0);
                Set("Pattern", Convert.ToInt32(value) == (int)XlColorIndex.xlColorIndexNone ? (int)XlPattern.xlPatternNone : (int)XlPattern.xlPatternSolid);
            }
        }

        public dynamic Pattern { get => Get("Pattern", (int)XlPattern.xlPatternNone); set => Set("Pattern", Convert.ToInt32(value)); }
        public dynamic PatternColor { get => Get("PatternColor", 0.0); set => Palette.SetColor(this, value, "Pattern"); }
        public dynamic PatternColorIndex { get => Get("PatternColorIndex", (int)XlColorIndex.xlColorIndexAutomatic); set => Palette.SetIndex(this, value, 0.0, "Pattern"); }
    }

    public class Border : BagObject
    {
        internal Border(Func<bool, IEnumerable<Bag>> source)
            : base(source)
        {
        }

        internal Border()
        {
        }

        public dynamic LineStyle { get => Get("LineStyle", (int)XlLineStyle.xlLineStyleNone); set => Set("LineStyle", Convert.ToInt32(value)); }
        public dynamic Weight { get => Get("Weight", (int)XlBorderWeight.xlThin); set => Set("Weight", Convert.ToInt32(value)); }
        public dynamic Color { get => Get("Color", 0.0); set => Palette.SetColor(this, value); }
        public dynamic ColorIndex { get => Get("ColorIndex", (int)XlColorIndex.xlColorIndexAutomatic); set => Palette.SetIndex(this, value, 0.0); }
    }

    /// <summary>
    /// The borders of a range. Cells share their edges as in Excel: a cell's bottom edge is the top edge
    /// of the cell below, its right edge the left edge of the cell to the right.
    /// </summary>
    public class Borders : Border, IEnumerable
    {
        private readonly Range range;

        internal Borders(Range range)
            : base(write => EdgeBags(range, 0, write))
        {
            this.range = range;
        }

        private static readonly int[] Outline =
        {
            (int)XlBordersIndex.xlEdgeLeft, (int)XlBordersIndex.xlEdgeTop, (int)XlBordersIndex.xlEdgeBottom, (int)XlBordersIndex.xlEdgeRight
        };

        /// <summary>The bags behind one border index of a range; index 0 means the four edges of every cell.</summary>
        internal static IEnumerable<Bag> EdgeBags(Range range, int index, bool write)
        {
            Area a = range.First;
            List<(int, int, int)> spots = new List<(int, int, int)>();
            const int top = (int)XlBordersIndex.xlEdgeTop, left = (int)XlBordersIndex.xlEdgeLeft;
            int maxCol = Math.Min(a.Col2, a.Col1 + 20000), maxRow = Math.Min(a.Row2, a.Row1 + 100000);
            switch (index)
            {
                case 0:
                    for (int r = a.Row1; r <= maxRow; r++)
                    {
                        for (int c = a.Col1; c <= maxCol; c++)
                        {
                            spots.Add((r, c, top));
                            spots.Add((r, c, left));
                            spots.Add((r + 1, c, top));
                            spots.Add((r, c + 1, left));
                        }
                    }
                    break;
                case (int)XlBordersIndex.xlEdgeTop:
                case (int)XlBordersIndex.xlEdgeBottom:
                    for (int c = a.Col1; c <= maxCol; c++)
                    {
                        spots.Add((index == top ? a.Row1 : a.Row2 + 1, c, top));
                    }
                    break;
                case (int)XlBordersIndex.xlEdgeLeft:
                case (int)XlBordersIndex.xlEdgeRight:
                    for (int r = a.Row1; r <= maxRow; r++)
                    {
                        spots.Add((r, index == left ? a.Col1 : a.Col2 + 1, left));
                    }
                    break;
                case (int)XlBordersIndex.xlInsideHorizontal:
                    for (int r = a.Row1 + 1; r <= maxRow; r++)
                    {
                        for (int c = a.Col1; c <= maxCol; c++)
                        {
                            spots.Add((r, c, top));
                        }
                    }
                    break;
                case (int)XlBordersIndex.xlInsideVertical:
                    for (int r = a.Row1; r <= maxRow; r++)
                    {
                        for (int c = a.Col1 + 1; c <= maxCol; c++)
                        {
                            spots.Add((r, c, left));
                        }
                    }
                    break;
                default:
                    for (int r = a.Row1; r <= maxRow; r++)
                    {
                        for (int c = a.Col1; c <= maxCol; c++)
                        {
                            spots.Add((r, c, index));
                        }
                    }
                    break;
            }
            if (spots.Count == 0)
            {
                return new[] { new Bag() };
            }
            return spots.Select(s => range.Sheet.CellAt(s.Item1, s.Item2, write)?.Border(s.Item3) ?? new Bag()).ToList();
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Border this[XlBordersIndex Index] => get_Item(Index);

        private Border get_Item(XlBordersIndex Index)
        {
            return new Border(write => EdgeBags(range, (int)Index, write));
        }

        public Border Item(XlBordersIndex Index) => get_Item(Index);

        public int Count => 6;

        public IEnumerator GetEnumerator()
        {
            foreach (int index in Outline.Concat(new[] { (int)XlBordersIndex.xlInsideVertical, (int)XlBordersIndex.xlInsideHorizontal }))
            {
                yield return get_Item((XlBordersIndex)index);
            }
        }
    }

    public enum XlFormatConditionOperator { xlLess = 6 }

    public enum XlFormatConditionType
    {
        xlCellValue = 1,
        xlExpression = 2,
        xlColorScale = 3,
        xlDatabar = 4,
        xlTop10 = 5,
        xlIconSets = 6,
        xlUniqueValues = 8,
        xlTextString = 9,
        xlBlanksCondition = 10,
        xlTimePeriod = 11,
        xlAboveAverageCondition = 12
    }

    /// <summary>What every kind of conditional format shares: the cells it applies to and its place in the list.</summary>
    public abstract class ConditionBase
    {
        internal Range AppliesToRange;

        public Range AppliesTo => AppliesToRange;
        public int Type { get; internal set; }

        public void Delete()
        {
            AppliesToRange.Sheet.Conditions.Remove(this);
        }

    }

    public class FormatCondition : ConditionBase
    {
        public dynamic Operator { get; set; }
        public string Formula1 { get; set; } = "";
        public string Formula2 { get; set; } = "";
        public Font Font { get; } = new Font();
        public Interior Interior { get; } = new Interior();
        public dynamic NumberFormat { get; set; }
        public string Text { get; set; } = "";
    }

    public class ColorScale : ConditionBase
    {
        public ColorScaleCriteria ColorScaleCriteria { get; } = new ColorScaleCriteria();
    }

    public class ColorScaleCriteria : ExcelList<ColorScaleCriterion>
    {
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public ColorScaleCriterion this[int Index] => Find(Index);
        public ColorScaleCriterion Item(int Index) => Find(Index);
    }

    public class ColorScaleCriterion
    {
        public int Index { get; internal set; }
        public dynamic Type { get; set; }
        public dynamic Value { get; set; }
        public FormatColor FormatColor { get; } = new FormatColor();
    }

    public class FormatColor
    {
        private double color;
        private XlColorIndex index = XlColorIndex.xlColorIndexAutomatic;

        public dynamic Color
        {
            get => color;
            set
            {
                color = Convert.ToDouble(value);
                index = (XlColorIndex)Palette.IndexOf(color);
            }
        }

        public XlColorIndex ColorIndex
        {
            get => index;
            set
            {
                index = value;
                if ((int)value >= 1 && (int)value <= 56)
                {
                    color = Palette.ColorOf((int)value);
                }
            }
        }

    }

    public class Databar : ConditionBase
    {
        public FormatColor BarColor { get; } = new FormatColor();
        public XlDataBarFillType BarFillType { get; set; } = XlDataBarFillType.xlDataBarFillGradient;
    }

    public class Top10 : ConditionBase
    {
        public XlTopBottom TopBottom { get; set; } = XlTopBottom.xlTop10Top;
        public int Rank { get; set; } = 10;
        public bool Percent { get; set; }
        public Font Font { get; } = new Font();
        public Interior Interior { get; } = new Interior();
    }

    public class UniqueValues : ConditionBase
    {
        public XlDupeUnique DupeUnique { get; set; } = XlDupeUnique.xlDuplicate;
        public Font Font { get; } = new Font();
        public Interior Interior { get; } = new Interior();
    }

    /// <summary>The conditional formats that touch a range, in priority order; new ones apply to the range.</summary>
    public class FormatConditions : IEnumerable
    {
        private readonly Range range;

        internal FormatConditions(Range range)
        {
            this.range = range;
        }

        private List<ConditionBase> Items => range.Sheet.Conditions
            .Where(c => c.AppliesToRange.AreaList.Any(a => range.AreaList.Any(b => Range.Overlaps(a, b)))).ToList();

        public int Count => Items.Count;

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public dynamic this[object Index] => Item(Index);

        public dynamic Item(object Index)
        {
            List<ConditionBase> items = Items;
            int position = Convert.ToInt32(Index);
            if (position < 1 || position > items.Count)
            {
                throw new System.Runtime.InteropServices.COMException("No conditional format " + position);
            }
            return items[position - 1];
        }

        private T AddRule<T>(T rule, XlFormatConditionType type) where T : ConditionBase
        {
            rule.AppliesToRange = range;
            rule.Type = (int)type;
            range.Sheet.Conditions.Add(rule);
            return rule;
        }

        public dynamic Add(XlFormatConditionType Type, object Operator = null, object Formula1 = null, object Formula2 = null,
            object String = null, object TextOperator = null, object DateOperator = null, object ScopeType = null)
        {
            return AddRule(new FormatCondition
            {
                Operator = ExcelList<Cell>.IsMissing(Operator) ? null : (object)Convert.ToInt32(Operator),
                Formula1 = FormulaText(Formula1),
                Formula2 = FormulaText(Formula2),
                Text = ExcelList<Cell>.IsMissing(String) ? "" : Convert.ToString(String)
            }, Type);
        }

        private static string FormulaText(object formula)
        {
            if (ExcelList<Cell>.IsMissing(formula))
            {
                return "";
            }
            string text = Convert.ToString(formula, System.Globalization.CultureInfo.InvariantCulture);
            return text.StartsWith("=") ? text : "=" + text;
        }

        public dynamic AddColorScale(int ColorScaleType)
        {
            ColorScale scale = AddRule(new ColorScale(), XlFormatConditionType.xlColorScale);
            for (int i = 1; i <= ColorScaleType; i++)
            {
                scale.ColorScaleCriteria.Items.Add(new ColorScaleCriterion { Index = i });
            }
            return scale;
        }

        public dynamic AddDatabar() => AddRule(new Databar(), XlFormatConditionType.xlDatabar);
        public dynamic AddTop10() => AddRule(new Top10(), XlFormatConditionType.xlTop10);
        public dynamic AddUniqueValues() => AddRule(new UniqueValues(), XlFormatConditionType.xlUniqueValues);

        public void Delete()
        {
            foreach (ConditionBase rule in Items)
            {
                range.Sheet.Conditions.Remove(rule);
            }
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }
}
