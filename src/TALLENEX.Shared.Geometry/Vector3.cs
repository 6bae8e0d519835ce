namespace TALLENEX.Shared.Geometry
{
    /// <summary>
    /// A point or offset in space; Cell and DstvContour name it in an alias and call none of its
    /// members.
    /// </summary>
    public class Vector3
    {
    }
}
