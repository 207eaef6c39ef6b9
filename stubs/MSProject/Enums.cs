// Stand-in for Microsoft Project's COM object model (Microsoft.Office.Interop.MSProject): the enumerations
// the checks name, with only the members they name.
namespace Microsoft.Office.Interop.MSProject
{
    public enum PjResourceTypes
    {
        pjResourceTypeMaterial = 0,
        pjResourceTypeWork = 1,
        pjResourceTypeCost = 2
    }

    // The checks compare a column's field by its number (any number can be held) or by the name pjTaskCPI.
    public enum PjField
    {
        pjTaskCPI
    }

    public enum PjAlignment
    {
        pjLeft = 0,
        pjCenter = 1
    }

    public enum PjColor
    {
        pjYellow = 2
    }

    public enum PjViewScreen
    {
        pjTaskDetailsForm = 10
    }

    public enum PjViewType
    {
        pjTable,
        pjResourceUsage
    }

    public enum PjWindowState
    {
        pjNormal,
        pjMinimized
    }
}
