// Replaces DxfDocument of the netDxf library (namespace netDxf): a drawing that loads from and
// saves to an ASCII DXF file. Its entities lie in the model space block; Layers lists the layers.
using System.Collections.Generic;
using System.IO;
using System.Text;
using netDxf.Blocks;
using netDxf.Collections;
using netDxf.Entities;

namespace netDxf
{
    public class DxfDocument
    {
        internal readonly List<Block> BlockList = new List<Block>();
        internal readonly Block ModelSpace = new Block("*Model_Space");
        internal readonly Block PaperSpace = new Block("*Paper_Space");

        public DxfDocument()
        {
            BlockList.Add(ModelSpace);
            BlockList.Add(PaperSpace);
            Layers = new Layers(this);
            Layers.Ensure("0");
        }

        public Layers Layers { get; }

        public void AddEntity(EntityObject entity)
        {
            Layers.Ensure(entity.LayerName);
            ModelSpace.Entities.Add(entity);
        }

        /// <summary>
        /// Reads an ASCII DXF file (R12 or later). Throws when the file is not in the group-code
        /// format.
        /// </summary>
        public static DxfDocument Load(string file)
        {
            return DxfReader.Read(file);
        }

        /// <summary>
        /// Writes the drawing as an ASCII DXF file of version AC1015 (R2000).
        /// </summary>
        public void Save(string file)
        {
            File.WriteAllText(file, DxfWriter.Write(this), Encoding.ASCII);
        }
    }
}
