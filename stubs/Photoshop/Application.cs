// Stands in for Photoshop's application object, which cannot run here. The program drives it late-bound
// (EntryPruner.PhotoshopApp is dynamic), so it is the same by-name object as the CAD stand-in: Open,
// ActiveDocument, Visible, DisplayDialogs and the rest answer from what the caller put in. Creating it
// with new, as EntryPruner.CreatePhotoshop does, gives the stand-in.
namespace Photoshop
{
    public class Application : Cad.CadObject
    {
    }
}
