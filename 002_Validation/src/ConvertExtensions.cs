/*
 * Extension methods that coerce any object to bool, int or double, catching conversion exceptions
 * and falling back to false or 0, plus helpers for scaling by 2.54, tolerance comparison,
 * inclusive range checks and list shuffling. ToBool calls ToInt first, so any value ToInt maps to
 * a nonzero number counts as true before Convert.ToBoolean is tried.
 */
using System.Linq;

namespace Validation//Validation名前空間
{
    #region extensions関連    
    /// <summary>オブジェクト型の拡張</summary>
    public static class ConvertExtensions
    {
        /// <summary>ブール値にして返す</summary>
        public static bool ToBool(this object value)
        {
            if (value == null) return false;
            // ToInt returns 0 instead of throwing on failure, so a failed conversion just falls
            // through to the next attempt.
            try { if (value.ToInt() != 0) return true; }
            catch { }
            //ここまできたらいけそう
            try { return System.Convert.ToBoolean(value); }
            catch
            {
                // Reached only when Convert.ToBoolean throws; the text is lowercased and trimmed
                // before being compared.
                string text = value.ToString().ToLower().Trim();
                if (text.Equals(StringTable.Decode(22598))
                 || text.Equals(StringTable.Decode(16172))) return false;
                return true;//何が入っていてもfalse以外はtrue扱いで
            }
        }

        /// <summary>int値にして返す</summary>
        public static int ToInt(this object value)
        {
            if (value == null) return 0;
            // Lowercases but does not trim, so surrounding spaces make this match fail where
            // ToBool's would succeed.
            if (value.ToString().ToLower().Equals(StringTable.Decode(22598))) return 0;
            if (value.ToString().ToLower().Equals(StringTable.Decode(22618))) return 1;
            // A double rounds to the nearest even integer, e.g. 2.5 gives 2, while a string such
            // as "3.7" throws and yields 0.
            try { return System.Convert.ToInt32(value); }
            catch { }
            return 0;
        }

        /// <summary>double値にして返す</summary>
        public static double ToDouble(this object value)
        {
            if (value == null) return 0;
            try { return System.Convert.ToDouble(value); }
            catch { }
            return 0;
        }

        /// <summary>単位換算してデータ格納しやすくする</summary>
        public static double ToCentimeters(this double value)
        {
            return value * 2.54;
        }
        //インチを元の数値に戻す
        public static double ToInches(this double value)
        {
            return value / 2.54;
        }

        /// <summary>doubleなら誤差をなんとなく補正して比較できるようにする</summary>
        public static bool IsApproximately(this double value, double other, double tolerance = 0.001)
        {
            // Strict comparison, so a difference exactly equal to the tolerance returns false.
            return (System.Math.Abs(value - other) < tolerance);
        }

        //数値が二つの値の範囲に入っているかどうか
        public static bool IsInRange(this object value, double min, double max)
        {
            if (value == null) return false;
            try
            {
                double number = System.Convert.ToDouble(value);
                // Both bounds are inclusive; if min exceeds max, no number passes.
                return (number >= min && number <= max);
            }
            catch { }
            return false;//条件にあてはまる値ではなかった場合
        }
        
        /// <summary>リストをランダムに入れ替えます</summary>
        public static System.Collections.Generic.List<T> Shuffle<T>(this System.Collections.Generic.List<T> list)
        {
            var random = new System.Random();
            // Builds and returns a new list from random sort keys, leaving the original list
            // unchanged.
            return System.Linq.Enumerable.OrderBy(list, item => random.Next()).ToList();
        }
    }
    #endregion
}
