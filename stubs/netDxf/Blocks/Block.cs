// Replaces Block of the netDxf library (namespace netDxf.Blocks): a BLOCK of the BLOCKS section
// with its entities; the model space ("*Model_Space") is a block too and holds the ENTITIES section.
using System.Collections.Generic;
using netDxf.Entities;

namespace netDxf.Blocks
{
    public class Block : DxfObject
    {
        internal Block(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public Vector3 Origin { get; internal set; }
        public List<EntityObject> Entities { get; } = new List<EntityObject>();

        internal string LayerName = "0";
    }
}
