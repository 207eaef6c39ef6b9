using System.Windows.Controls;

namespace Validation
{
    /// <summary>The result view of a question of a question of category 3, for the entry at EntryIndex.</summary>
    public partial class SecondaryResult : UserControl
    {
        public int EntryIndex;
    }
}
