/*
 * Models a layer that owns groups plus loose objects. Every operation visits the groups first and
 * the loose objects second, handing work to ZalnotraGroupModel and the object models. Visibility
 * is checked here before drawing or hit testing, so hiding a layer hides everything under it.
 * Bounds are rebuilt by getSpace after each move or zoom. Save and Open share a binary layout that
 * the file model embeds between its layer markers, and Open sets each loaded group's and object's
 * Parent to this layer.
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
    public class ZalnotraLayerModel : ZalnotraModel
    {
        private List<ZalnotraGroupModel> m_groups = new List<ZalnotraGroupModel>();
        private List<ZalnotraObjectModel> m_objects = new List<ZalnotraObjectModel>();

        /// <summary>
        /// The Groups and Objects setters replace the list objects outright; callers holding the
        /// old list won't see later changes.
        /// </summary>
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

        public ZalnotraLayerModel() 
        {
            Type = ZALNOTRA_OBJECTTYPE.LAYER;
        }

        /// <summary>
        /// Probes groups before loose objects and returns the first hit, so where a group item and
        /// a loose object lie on the same ray the group item is picked. Returns null when the layer
        /// is hidden or nothing is hit.
        /// </summary>
        public ZalnotraModel HitTest3D(Vector3 eye_start, Vector3 eye_end, bool bSelect)
        {
            if (!Visible)
                return null;
            ZalnotraModel model = null;
            foreach (ZalnotraGroupModel group in Groups)
            {
                model = group.HitTest3D(eye_start, eye_end, bSelect );
                if (model != null)
                    return model;
            }
            foreach (ZalnotraObjectModel obj in Objects)
            {
                if (obj.HitTest3D(eye_start, eye_end, bSelect))
                    return obj;
            }
            return null;
        }
        /// <summary>
        /// A hidden layer skips all its children, including groups whose own Visible flag is set.
        /// </summary>
        public void Draw3D() 
        {
            if(!Visible)
                return;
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
        /// Groups are drawn before loose objects, so on a GDI+ surface loose objects paint over
        /// group content.
        /// </summary>
        public void Draw2D(Graphics g, PointF ptc, float scale)
        {
            if (!Visible)
                return;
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
        /// Checks this layer's UID, then each group (whose findObject also matches the group's own
        /// UID), then loose objects. Any non-null group result returns at once, so a miss returns
        /// null.
        /// </summary>
        public ZalnotraModel findObject(string uid)
        {
            ZalnotraModel model = null;
            if (UID == uid)
                return this;
            foreach (ZalnotraGroupModel group in Groups)
            {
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
        /// Reaches every node under the layer, because each group forwards the value to its own
        /// objects.
        /// </summary>
        public override void setValue(string param, object value)
        {
            base.setValue(param, value);
            foreach (ZalnotraGroupModel model in Groups)
                model.setValue(param, value);
            foreach (ZalnotraObjectModel model in Objects)
                model.setValue(param, value);
        }
        /// <summary>
        /// Each child's getSpace runs before its Space is merged, so the merged bounds are current.
        /// With no children the space is left as init sets it, and m_mch_translate then takes that
        /// space's center.
        /// </summary>
        public override void getSpace()
        {
            m_space.init();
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
            m_mch_translate = Space.Center;
        }
        /// <summary>
        /// Moves every child, then rebuilds bounds, because this layer's space is derived only from
        /// its children.
        /// </summary>
        public override void Move(ZalnotraVertex3 diff)
        {
            foreach (ZalnotraGroupModel model in m_groups)
                model.Move(diff);
            foreach (ZalnotraObjectModel model in m_objects)
                model.Move(diff);

            getSpace();
        }
        /// <summary>
        /// The default center is read once, before scaling, so groups and objects share it. Groups
        /// receive it explicitly, so they don't fall back to their own centers.
        /// </summary>
        public override void Zoom(ZalnotraVertex3 zoom, ZalnotraVertex3 center = null)
        {
            if (center == null)
                center = m_space.Center;
            foreach (ZalnotraGroupModel model in m_groups)
                model.Zoom(zoom, center);
            foreach (ZalnotraObjectModel model in m_objects)
                model.Zoom(zoom, center);
            getSpace();
        }
        /// <summary>
        /// Layout: name, base record, group count, object count, each group between start and end
        /// markers, one type int per object, then each object between markers. For 1 group and 2
        /// objects that is counts 1, 2, one marked group, two type ints and two marked objects.
        /// Open must read in this same order.
        /// </summary>
        public override bool Save(BinaryWriter writer)
        {
            writer.Write(m_name);
            base.Save(writer);
            
            writer.Write(m_groups.Count);
            writer.Write(m_objects.Count);

            foreach (ZalnotraGroupModel model in m_groups)
            {
                writer.Write(4473924);
                model.Save(writer);
                writer.Write(13421772);
            }

            foreach (ZalnotraObjectModel model in m_objects)
                writer.Write((int)model.Type);
            foreach (ZalnotraObjectModel model in m_objects)
            {
                writer.Write(5592405);
                model.Save(writer);
                writer.Write(12303291);
            }
            return true;
        }
        /// <summary>
        /// Reads Save's layout back, appending to the existing lists. The first start or end marker
        /// that doesn't match returns false, keeping whatever was already added.
        /// </summary>
        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            m_name = reader.ReadString();
            base.Open(reader);
            
            int groupNum = reader.ReadInt32();
            int objectNum = reader.ReadInt32();
            for (int i = 0; i < groupNum; i++)
            {
                if (reader.ReadInt32() != 4473924)
                    return false;
                ZalnotraGroupModel groupModel = new ZalnotraGroupModel();
                groupModel.Open(reader);
                // Set after the group's own Open, which has already made the group the Parent of
                // each of its objects.
                groupModel.Parent = this;
                m_groups.Add(groupModel);
                if (reader.ReadInt32() != 13421772)
                    return false;
            }
            // All object type codes are read before any body, matching the block Save writes after
            // the groups.
            List<ZALNOTRA_OBJECTTYPE> objTypeList = new List<ZALNOTRA_OBJECTTYPE>();
            for (int i = 0; i < objectNum; i++)
                objTypeList.Add((ZALNOTRA_OBJECTTYPE)reader.ReadInt32());

            foreach (ZALNOTRA_OBJECTTYPE type in objTypeList)
            {
                if (reader.ReadInt32() != 5592405)
                    return false;
                // Case bodies differ only by class: load, set this layer as Parent, resample
                // vertices, append.
                switch (type)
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
                // A body that reads a different number of bytes than Save wrote shows up here as a
                // marker mismatch and a false return.
                if (reader.ReadInt32() != 12303291)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Searches groups (the group itself, then its objects through the group's Delete), then
        /// loose objects. Removes only the first match and returns false when nothing matches.
        /// </summary>
        public bool Delete(string szuid)
        {
            foreach (ZalnotraGroupModel model in m_groups)
            {
                if (model.UID == szuid)
                {
                    // Returning right after Remove avoids resuming the foreach over a changed
                    // list, which List<T> enumerators reject with an exception.
                    m_groups.Remove(model);
                    return true;
                }
                if (model.Delete(szuid))
                {
                    return true;
                }
            }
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
        /// Adds moves to lst for all groups, then loose objects, in list order. Child results are
        /// ignored and true is always returned.
        /// </summary>
        public override bool convertGCodeVertexs(List<BeginEndMove3D> lst)
        {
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
