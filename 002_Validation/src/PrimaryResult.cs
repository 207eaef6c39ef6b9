using System.Windows.Controls;

namespace Validation
{
    /// <summary>The result view of a question of a question of categories 1, 2, 4, 5 and 7, for the entry at EntryIndex.</summary>
    public partial class PrimaryResult : UserControl
    {
        public int EntryIndex;
    }
}
