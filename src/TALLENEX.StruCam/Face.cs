using System.ComponentModel;

namespace TALLENEX.StruCam
{
    /// <summary>
    /// The face of a section that an item lies on. Each Description is the DSTV face letter written
    /// to the file; Top and Bottom are the two sides of the web, OS and NS the two flanges.
    /// </summary>
    public enum Face
    {
        Undefined,
        [Description("v")]
        Web,
        [Description("h")]
        BackWeb,
        [Description("o")]
        TopFlange,
        [Description("u")]
        BottomFlange,
        [Description("v")]
        Top,
        [Description("h")]
        Bottom,
        [Description("o")]
        OS,
        [Description("u")]
        NS
    }
}
