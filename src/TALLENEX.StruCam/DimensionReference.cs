using System.ComponentModel;

namespace TALLENEX.StruCam
{
    /// <summary>
    /// What a position is measured from. Each Description is the DSTV reference code written to the
    /// file, the inverse of DstvUtility.ConvertReferenceCodeToDimensionalReference.
    /// </summary>
    public enum DimensionReference
    {
        [Description(" ")]
        None,
        [Description("o")]
        Origin,
        [Description("s")]
        StartPoint,
        [Description("u")]
        PreviousPoint
    }
}
