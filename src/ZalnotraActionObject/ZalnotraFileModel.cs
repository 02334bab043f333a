/*
 * Holds the top of a drawing tree: a file owns its layers, loose groups and loose objects. Each
 * operation here walks those three lists in that order and hands the work to the children.
 * Drawing, hit testing, lookup, property changes, moves, zooms and G-code conversion all cascade
 * through ZalnotraLayerModel and ZalnotraGroupModel down to the object models. Bounds are rebuilt
 * bottom-up by getSpace after every move or zoom. Save and Open share one binary layout. In it
 * each child record sits between a start and an end marker, and object type codes come as a block
 * ahead of the object bodies, so Open can pick the class to build.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using AForge;
using OpenTK;
namespace Repetrel.ZalnotraActionObject
{
    public class ZalnotraFileModel : ZalnotraModel
    {
        /// <summary>
        /// Written and read as a 4-byte int right after the name, so the enum's numeric values are
        /// part of the stored layout.
        /// </summary>
        private ZALNOTRA_FILETYPE m_filetype;
        /// <summary>
        /// Backs LayerCount only. Save and Open work from m_layers.Count and a local count, and
        /// nothing shown here copies either into this field.
        /// </summary>
        private int m_layerNum;
        private List<ZalnotraLayerModel> m_layers = new List<ZalnotraLayerModel>();
        private List<ZalnotraGroupModel> m_groups = new List<ZalnotraGroupModel>();
        private List<ZalnotraObjectModel> m_objects = new List<ZalnotraObjectModel>();
        /// <summary>
        /// ReadOnly(true) keeps the value visible in a PropertyGrid but not editable there, while
        /// Browsable(false) on the members below hides them from the grid entirely.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public ZALNOTRA_FILETYPE FileType { get { return m_filetype; } set { m_filetype = value; } }
        [System.ComponentModel.Browsable(false)]
        public int LayerCount
        {
            get { return m_layerNum; }
            set { m_layerNum = value; }
        }
        /// <summary>
        /// The setters on Layers, Groups and Objects replace the list object itself, so a reference
        /// taken earlier keeps pointing at the old list.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<ZalnotraLayerModel> Layers
        {
            get { return m_layers; }
            set { m_layers = value; }
        }
        [System.ComponentModel.Browsable(false)]
        public List<ZalnotraGroupModel> Groups
        {
            get { return m_groups; }
            set { m_groups = value; }
        }
        [System.ComponentModel.Browsable(false)]
        public List<ZalnotraObjectModel> Objects
        {
            get { return m_objects; }
            set { m_objects = value; }
        }

        public ZalnotraFileModel() 
        {
            Type = ZALNOTRA_OBJECTTYPE.FILE;
        }
        /// <summary>
        /// Draws layers, then groups, then loose objects. No Visible check is made at this level;
        /// each layer and group checks its own flag before drawing.
        /// </summary>
        public void Draw3D() 
        {
            foreach (ZalnotraLayerModel layer in Layers) 
            {
                layer.Draw3D();
            }
            foreach (ZalnotraGroupModel group in Groups) 
            {
                group.Draw3D();
            }
            foreach (ZalnotraObjectModel obj in Objects) 
            {
                obj.Draw3D(false);
            }
        }
        /// <summary>
        /// On a GDI+ Graphics later draws paint over earlier ones, so loose objects end up on top
        /// of layer and group content. ptc and scale go unchanged to every child.
        /// </summary>
        public void Draw2D(Graphics g, PointF ptc, float scale) 
        {
            foreach (ZalnotraLayerModel layer in Layers) 
            {
                layer.Draw2D(g, ptc, scale);
            }
            foreach (ZalnotraGroupModel group in Groups) 
            {
                group.Draw2D(g, ptc, scale);
            }
            foreach (ZalnotraObjectModel obj in Objects) 
            {
                obj.Draw2D(g, ptc, scale, false);
            }
        }
        /// <summary>
        /// Returns the first model hit along the ray from eye_start to eye_end, probing layers,
        /// then groups, then loose objects. The first non-null result wins, so where a layer item
        /// and a loose object lie on the same ray, the layer item is picked. Layers and groups
        /// return the hit model, while objects return a bool, hence the two styles below.
        /// </summary>
        public ZalnotraModel HitTest3D(Vector3 eye_start, Vector3 eye_end, bool bSelect)
        {
            // A hidden file returns null without probing any child, which hides every layer, group
            // and object under it from picking.
            if( !Visible)
                return null;
            ZalnotraModel model = null;
            foreach (ZalnotraLayerModel layer in Layers) 
            {
                model = layer.HitTest3D(eye_start, eye_end, bSelect);
                if (model != null)
                    return model;
            }
            foreach (ZalnotraGroupModel group in Groups) 
            {
                model = group.HitTest3D(eye_start, eye_end, bSelect);
                if (model != null) 
                {
                    return model;
                }
            }
            foreach (ZalnotraObjectModel obj in Objects) 
            {
                if (obj.HitTest3D(eye_start, eye_end, bSelect)) 
                {
                    return obj;
                }
            }

            return null;
        }
        /// <summary>
        /// Depth-first search by UID: this node, then each layer and its subtree, then each group
        /// and its objects, then loose objects. Every non-null result returns at once, so reaching
        /// the end means model is still null and null is returned.
        /// </summary>
        public ZalnotraModel findObject(string uid)
        {
            ZalnotraModel model = null;
            if (UID == uid)
                return this;
            foreach (ZalnotraLayerModel layer in Layers)
            {
                // The layer's own findObject also matches its own UID; this check just returns
                // before descending.
                if (layer.UID == uid)
                    return layer;
                model = layer.findObject(uid);
                if (model != null)
                    return model;
            }
            foreach (ZalnotraGroupModel group in Groups)
            {
                if (group.UID == uid)
                    return group;
                model = group.findObject(uid);
                if (model != null)
                    return model;
            }
            foreach (ZalnotraObjectModel obj in Objects)
            {
                if (obj.UID == uid)
                    return obj;
            }

            return model;
        }
        /// <summary>
        /// Applies the parameter to this node and then to every child. Layers and groups forward it
        /// to their own children, so one call on the file reaches every node in the tree.
        /// </summary>
        public override void setValue(string param, object value)
        {
            base.setValue(param,value);
            foreach (ZalnotraLayerModel model in Layers)
                    model.setValue(param,value);
            foreach (ZalnotraGroupModel model in Groups)
                model.setValue(param,value);
            foreach (ZalnotraObjectModel model in Objects)
                model.setValue(param,value);
        }
        /// <summary>
        /// Rebuilds the bounding space from scratch. init clears the old bounds, and each child
        /// recomputes its own space before it is merged, so the merged value is current. resample
        /// then widens this node's space to cover it. With no children the space stays as init
        /// leaves it.
        /// </summary>
        public override void getSpace()
        {
            m_space.init();
            foreach (ZalnotraLayerModel model in m_layers)
            {
                model.getSpace();
                Space.resample(model.Space);
            }
            foreach (ZalnotraGroupModel model in m_groups)
            {
                model.getSpace();
                Space.resample(model.Space);
            }
            foreach (ZalnotraObjectModel model in m_objects)
            {
                model.getSpace();
                Space.resample(model.Space);
            }

            // m_mch_translate follows the new center, so it is only current after getSpace has
            // run.
            m_mch_translate = Space.Center;
        }
        /// <summary>
        /// Shifts every child by diff, then rebuilds this file's bounds, because the children's new
        /// positions only reach Space through getSpace.
        /// </summary>
        public override void Move(ZalnotraVertex3 diff) 
        {
            foreach (ZalnotraLayerModel model in m_layers)
                model.Move(diff);
            foreach (ZalnotraGroupModel model in m_groups)
                model.Move(diff);
            foreach (ZalnotraObjectModel model in m_objects)
                model.Move(diff);
                        
            getSpace();
        }
        /// <summary>
        /// The default center is read from m_space before any child changes, so every layer, group
        /// and object scales about the same point. Passing it on explicitly also stops layers and
        /// groups from falling back to their own centers. base.Zoom gets null rather than the
        /// chosen center, and the bounds are rebuilt afterwards.
        /// </summary>
        public override void Zoom(ZalnotraVertex3 zoom, ZalnotraVertex3 center = null)
        {
            if (center == null)
                center = m_space.Center;
            base.Zoom(zoom,null);
            foreach (ZalnotraLayerModel model in m_layers)
                model.Zoom(zoom, center);
            foreach (ZalnotraGroupModel model in m_groups)
                model.Zoom(zoom, center);
            foreach (ZalnotraObjectModel model in m_objects)
                model.Zoom(zoom, center);
            getSpace();
        }
		/// <summary>
		/// Layout: name as a length-prefixed BinaryWriter string, file type as an int, the base
		/// record, then the layer, group and object counts. Each layer and group record sits
		/// between its own start and end marker ints, then comes one type int per object, then each
		/// object between markers. For 2 layers, 0 groups and 3 objects that is counts 2, 0, 3, two
		/// marked layer records, three type ints and three marked object records. Open reads
		/// exactly this order, so any change here must be mirrored there.
		/// </summary>
		public override bool Save(BinaryWriter writer)
        {
            writer.Write(Name);
            writer.Write((int)m_filetype);          //4 bytes
            
            base.Save(writer);

            writer.Write(m_layers.Count);           // 4 bytes
            writer.Write(m_groups.Count);           // 4 bytes
            writer.Write(m_objects.Count);          // 4 bytes
            
            foreach (ZalnotraLayerModel model in m_layers)
            {
                writer.Write(3355443);      // 4 bytes
                model.Save(writer);
                // Each saved child's Parent is set to this file as part of saving.
                model.Parent = this;
                writer.Write(14540253);    // 4 bytes
            }

            foreach (ZalnotraGroupModel model in m_groups)
            {
                writer.Write(4473924);       // 4 bytes
                model.Save(writer);
                model.Parent = this;
                writer.Write(13421772);      // 4 bytes
            }

            // All type codes go out before any object body, so Open can read the whole list first
            // and know which class to construct for each object record.
            foreach (ZalnotraObjectModel model in m_objects)
                writer.Write((int)model.Type);      // 4 bytes
            
            foreach (ZalnotraObjectModel model in m_objects)
            {
                writer.Write(5592405);    // 4 bytes
                model.Save(writer);
                model.Parent = this;
                writer.Write(12303291);    // 4 bytes
            }

            return true;
        }
		
        /// <summary>
        /// Reads the layout Save writes, appending to the existing lists rather than replacing
        /// them. It returns false at the first start or end marker that doesn't match. Children
        /// read before that point stay in the lists, so a failed load leaves a partly filled model.
        /// The three counts are used as read.
        /// </summary>
        public bool Open(BinaryReader reader)
        {
            // Read order must match Save: name, file type, then the base record.
            m_name = reader.ReadString();
            m_filetype = (ZALNOTRA_FILETYPE)reader.ReadInt32();

            base.Open(reader);

            // The counts come in the order Save writes them: layers, groups, objects.
            int layerNum = reader.ReadInt32();            
            int groupNum = reader.ReadInt32();
            int objectNum = reader.ReadInt32();

            for (int i = 0; i < layerNum; i++)
            {
                if (reader.ReadInt32() != 3355443)
                    return false;
                ZalnotraLayerModel layerModel = new ZalnotraLayerModel();
                layerModel.Open(reader);
                // Unlike ZalnotraLayerModel.Open, which sets Parent on its groups, this loop leaves
                // the layer's Parent unset; Save sets it later.
                m_layers.Add(layerModel);
                // The end marker after each layer catches a layer body that read a different
                // number of bytes than Save wrote.
                if(reader.ReadInt32() != 14540253)
                    return false;
            }
            for (int i = 0; i < groupNum; i++)
            {
                if (reader.ReadInt32() != 4473924)
                    return false;
                ZalnotraGroupModel groupModel = new ZalnotraGroupModel();
                groupModel.Open(reader);
                m_groups.Add(groupModel);
                if (reader.ReadInt32() != 13421772)
                    return false;
            }
            // The type block sits between the group records and the object records, so it is read
            // in full before the first object marker.
            List<ZALNOTRA_OBJECTTYPE> objTypeList = new List<ZALNOTRA_OBJECTTYPE>();
            for (int i = 0; i < objectNum; i++)
                objTypeList.Add((ZALNOTRA_OBJECTTYPE)reader.ReadInt32());

            foreach (ZALNOTRA_OBJECTTYPE type in objTypeList)
            {
                if (reader.ReadInt32() != 5592405)
                    return false;
                // Every case follows the same steps: construct the class for the type code, read
                // its body, set this file as Parent, call resampleVertexs, then append. A type
                // code with no case reads no body for that record, so the end-marker check runs on
                // the bytes right after the start marker.
                switch(type)
                {
                    case ZALNOTRA_OBJECTTYPE.POINT:
                        ZalnotraObjectModelPoint modelPT = new ZalnotraObjectModelPoint();
                        modelPT.Open(reader);
                        modelPT.Parent = this;
                        modelPT.resampleVertexs();
                        m_objects.Add(modelPT);
                        break;
                    case ZALNOTRA_OBJECTTYPE.LINE:
                        ZalnotraObjectModelLine modelLine = new ZalnotraObjectModelLine();
                        modelLine.Open(reader);
                        modelLine.Parent = this;
                        modelLine.resampleVertexs();
                        m_objects.Add(modelLine);
                        break;
                    case ZALNOTRA_OBJECTTYPE.MLINE:
                        ZalnotraObjectModelMLine modelMLine = new ZalnotraObjectModelMLine();
                        modelMLine.Open(reader);
                        modelMLine.Parent = this;
                        modelMLine.resampleVertexs();
                        m_objects.Add(modelMLine);
                        break;
                    case ZALNOTRA_OBJECTTYPE.POLYLINE:
                        ZalnotraObjectModelPolyline modelPolyline = new ZalnotraObjectModelPolyline();
                        modelPolyline.Open(reader);
                        modelPolyline.Parent = this;
                        modelPolyline.resampleVertexs();
                        m_objects.Add(modelPolyline);
                        break;
                    case ZALNOTRA_OBJECTTYPE.LWPOLYLINE:
                        ZalnotraObjectModelLwPolyline modelLwPolyline = new ZalnotraObjectModelLwPolyline();
                        modelLwPolyline.Open(reader);
                        modelLwPolyline.Parent = this;
                        modelLwPolyline.resampleVertexs();
                        m_objects.Add(modelLwPolyline);
                        break;
                    case ZALNOTRA_OBJECTTYPE.WIPEOUT:
                        ZalnotraObjectModelWipeOut modelWipeOut = new ZalnotraObjectModelWipeOut();
                        modelWipeOut.Open(reader);
                        modelWipeOut.Parent = this;
                        modelWipeOut.resampleVertexs();
                        m_objects.Add(modelWipeOut);
                        break;
                    case ZALNOTRA_OBJECTTYPE.SOLID:
                        ZalnotraObjectModelSolid modelSolid = new ZalnotraObjectModelSolid();
                        modelSolid.Open(reader);
                        modelSolid.Parent = this;
                        modelSolid.resampleVertexs();
                        m_objects.Add(modelSolid);
                        break;
                    case ZALNOTRA_OBJECTTYPE.SPLINE:
                        ZalnotraObjectModelSpline modelSpline = new ZalnotraObjectModelSpline();
                        modelSpline.Open(reader);
                        modelSpline.Parent = this;
                        modelSpline.resampleVertexs();
                        m_objects.Add(modelSpline);
                        break;
                    case ZALNOTRA_OBJECTTYPE.HATCH:
                        ZalnotraObjectModelHatch modelHatch = new ZalnotraObjectModelHatch();
                        modelHatch.Open(reader);
                        modelHatch.Parent = this;
                        modelHatch.resampleVertexs();
                        m_objects.Add(modelHatch);
                        break;
                    case ZALNOTRA_OBJECTTYPE.CIRCLE:
                        ZalnotraObjectModelCircle modelCircle = new ZalnotraObjectModelCircle();
                        modelCircle.Open(reader);
                        modelCircle.Parent = this;
                        modelCircle.resampleVertexs();
                        m_objects.Add(modelCircle);
                        break;
                    case ZALNOTRA_OBJECTTYPE.ARC:
                        ZalnotraObjectModelArc modelArc = new ZalnotraObjectModelArc();
                        modelArc.Open(reader);
                        modelArc.Parent = this;
                        modelArc.resampleVertexs();
                        m_objects.Add(modelArc);
                        break;
                    case ZALNOTRA_OBJECTTYPE.ELLIPSE:
                        ZalnotraObjectModelEllipse modelEllipse = new ZalnotraObjectModelEllipse();
                        modelEllipse.Open(reader);
                        modelEllipse.Parent = this;
                        modelEllipse.resampleVertexs();
                        m_objects.Add(modelEllipse);
                        break;
                    case ZALNOTRA_OBJECTTYPE.TEXT:
                        ZalnotraObjectModelText modelText = new ZalnotraObjectModelText();
                        modelText.Open(reader);
                        modelText.Parent = this;
                        modelText.resampleVertexs();
                        m_objects.Add(modelText);
                        break;
                    case ZALNOTRA_OBJECTTYPE.MTEXT:
                        ZalnotraObjectModelMText modelMText = new ZalnotraObjectModelMText();
                        modelMText.Open(reader);
                        modelMText.Parent = this;
                        modelMText.resampleVertexs();
                        m_objects.Add(modelMText);
                        break;
                }
                // Checked after each object body, so a body that reads too few or too many bytes
                // surfaces here as a false return.
                if (reader.ReadInt32() != 12303291)
                    return false;
            }
            return true;
        }
		/// <summary>
		/// Removes the first node whose UID matches. It searches each layer (the layer itself, then
		/// inside it through the layer's Delete), then each group the same way, then loose objects.
		/// Only one node is removed even if UIDs repeat; false means nothing matched.
		/// </summary>
		public bool Delete(string szuid)
        {
            // delete layers
            foreach (ZalnotraLayerModel model in m_layers)
            {
                if (model.UID == szuid)
                {
                    // Returning right after Remove is needed, because resuming a foreach over a
                    // List<T> after changing it throws InvalidOperationException.
                    m_layers.Remove(model);
                    return true;
                }
                if (model.Delete(szuid))
                {
                    return true;
                }
            }
            // delete groups
            foreach (ZalnotraGroupModel model in m_groups)
            {
                if (model.UID == szuid)
                {
                    m_groups.Remove(model);
                    return true;
                }
                if (model.Delete(szuid))
                {
                    return true;
                }
            }
            // delete objects
            foreach (ZalnotraObjectModel model in m_objects)
            {
                if (model.UID == szuid)
                {
                    m_objects.Remove(model);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Appends moves for the whole tree into the shared lst in layer, group, loose-object
        /// order, so that order becomes the order of the resulting moves. Children's return values
        /// are ignored and the result is always true.
        /// </summary>
        public override bool convertGCodeVertexs(List<BeginEndMove3D> lst)
        {
            foreach (ZalnotraLayerModel model in m_layers)
            {
                model.convertGCodeVertexs(lst);
            }
            foreach (ZalnotraGroupModel model in m_groups)
            {
                model.convertGCodeVertexs(lst);
            }
            foreach (ZalnotraObjectModel model in m_objects)
            {
                model.convertGCodeVertexs(lst);
            }
            return true;
        }
	}
}
