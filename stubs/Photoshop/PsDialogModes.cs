// Stands in for Photoshop's PsDialogModes enumeration (which dialogs Application.DisplayDialogs lets show).
namespace Photoshop
{
    public enum PsDialogModes
    {
        psDisplayAllDialogs = 1,
        psDisplayErrorDialogs = 2,
        psDisplayNoDialogs = 3
    }
}
