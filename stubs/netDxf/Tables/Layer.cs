// Replaces Layer of the netDxf library (namespace netDxf.Tables): an entry of the LAYER table.
namespace netDxf.Tables
{
    public class Layer
    {
        internal Layer(string name)
        {
            Name = name;
            Color = new AciColor(7, -1);
        }

        public string Name { get; }
        public AciColor Color { get; internal set; }
    }
}
