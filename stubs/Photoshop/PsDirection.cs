// Stands in for Photoshop's PsDirection enumeration (the direction Document.FlipCanvas flips in).
namespace Photoshop
{
    public enum PsDirection
    {
        psHorizontal = 1,
        psVertical = 2
    }
}
