// Replaces DxfObject of the netDxf library (namespace netDxf): the common base of the blocks and
// entities that a layer's reference list holds.
namespace netDxf
{
    public abstract class DxfObject
    {
    }
}
