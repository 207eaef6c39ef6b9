namespace Validation
{
    /// <summary>Puts formulas into the form the checks compare them in.</summary>
    public static class FormulaParser
    {
        /// <summary>A formula as compared: upper case, without spaces outside quoted text.</summary>
        public static string Normalize(string formula)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            bool quoted = false;
            foreach (char ch in formula ?? "")
            {
                if (ch == '"')
                    quoted = !quoted;
                if (!quoted && char.IsWhiteSpace(ch))
                    continue;
                result.Append(quoted ? ch : char.ToUpperInvariant(ch));
            }
            return result.ToString();
        }
    }
}
