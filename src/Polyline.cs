namespace Repetrel
{
    /// <summary>
    /// A polyline of a plot or a bitmap trace; the objects keep one as a working field.
    /// </summary>
    public class polyline
    {
    }
}
