using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace Repetrel
{
    /// <summary>
    /// What the mesh, pick-and-place and text-message objects need of every action object.
    /// </summary>
    public partial class ActionObject
    {
        /// <summary>
        /// How opaque the object is drawn, 0 to 255. An object opened at less than 255 is a
        /// see-through reference part: it keeps its place in simple mode and is not selected
        /// when it is added to the tree.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public int Alpha { get; set; } = 255;

        /// <summary>
        /// Writes the object as XML of the given type; the font goes along as FontString.
        /// </summary>
        protected static void WriteObjectToXML(string fileName, ActionObject actionObject, Type type)
        {
            actionObject.FontString = new FontConverter().ConvertToInvariantString(actionObject.FONT);
            using (StreamWriter writer = new StreamWriter(fileName))
                new XmlSerializer(type).Serialize(writer, actionObject);
        }

        /// <summary>
        /// Reads an object of the given type back from its XML file, font included, and names
        /// the file as its own.
        /// </summary>
        protected static ActionObject ReadObjectFromXML(string fileName, Type type)
        {
            ActionObject actionObject;
            using (StreamReader reader = new StreamReader(fileName))
                actionObject = (ActionObject)new XmlSerializer(type).Deserialize(reader);
            if (!string.IsNullOrEmpty(actionObject.FontString))
                actionObject.FONT = (Font)new FontConverter().ConvertFromInvariantString(actionObject.FontString);
            actionObject.FULLFILENAME = fileName;
            return actionObject;
        }
    }
}
