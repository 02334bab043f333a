// Replaces Layers of the netDxf library (namespace netDxf.Collections): the layers of a document,
// in table order with layer "0" first, and the blocks and entities that lie on each.
using System;
using System.Collections;
using System.Collections.Generic;
using netDxf.Blocks;
using netDxf.Entities;
using netDxf.Tables;

namespace netDxf.Collections
{
    public class Layers : IEnumerable<Layer>
    {
        private readonly DxfDocument owner;
        private readonly List<Layer> list = new List<Layer>();

        internal Layers(DxfDocument owner)
        {
            this.owner = owner;
        }

        // Layer names compare without case, as in DXF.
        internal Layer Ensure(string name)
        {
            foreach (Layer layer in list)
            {
                if (string.Equals(layer.Name, name, StringComparison.OrdinalIgnoreCase))
                    return layer;
            }
            Layer added = new Layer(name);
            list.Add(added);
            return added;
        }

        /// <summary>
        /// The blocks whose BLOCK record names this layer, then the entities of every block that
        /// lie on it.
        /// </summary>
        public List<DxfObject> GetReferences(string name)
        {
            List<DxfObject> references = new List<DxfObject>();
            foreach (Block block in owner.BlockList)
            {
                if (string.Equals(block.LayerName, name, StringComparison.OrdinalIgnoreCase))
                    references.Add(block);
            }
            foreach (Block block in owner.BlockList)
            {
                foreach (EntityObject entity in block.Entities)
                {
                    if (string.Equals(entity.LayerName, name, StringComparison.OrdinalIgnoreCase))
                        references.Add(entity);
                }
            }
            return references;
        }

        public IEnumerator<Layer> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
