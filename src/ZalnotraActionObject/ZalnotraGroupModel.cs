/*
 * Models a group: a flat list of drawing objects plus an origin. Drawing, hit testing, property
 * changes, moves, zooms and G-code conversion are forwarded to each object in list order. A group
 * holds no nested groups, so its lookup and delete look only one level down. Bounds are rebuilt by
 * getSpace after every move or zoom. Save and Open share a binary layout that the layer and file
 * models embed between their own group markers.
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
    public class ZalnotraGroupModel : ZalnotraModel
    {
        private List<ZalnotraObjectModel> m_objects = new List<ZalnotraObjectModel>();
        /// <summary>
        /// Set by Open or through the Origin setter; Save writes its X, Y and Z components
        /// directly.
        /// </summary>
        private ZalnotraVertex3 m_origin;
        [System.ComponentModel.Browsable(false)]
        public List<ZalnotraObjectModel> Objects
        {
            get { return m_objects; }
            set { m_objects = value; }
        }
        /// <summary>
        /// Setting it stores the value and pushes it to every object currently in the list via
        /// changeOrigin. Objects added afterwards don't receive it through this path.
        /// </summary>
        [System.ComponentModel.DisplayName("Origin Position")]
        [System.ComponentModel.Category("General Information")]
        [System.ComponentModel.TypeConverter(typeof(HyVetex3Converter))]
        public ZalnotraVertex3 Origin
        {
            get { return m_origin; }
            set
            {
                m_origin = value;
                changeOrigin(value);
            }
        }

        public ZalnotraGroupModel()
        {
            Type = ZALNOTRA_OBJECTTYPE.GROUP;
        }
        /// <summary>
        /// A hidden group draws nothing; otherwise objects are drawn in list order.
        /// </summary>
        public void Draw3D()
        {
            if (!Visible)
                return;
            foreach (ZalnotraObjectModel obj in Objects)
            {
                obj.Draw3D(false);
            }
        }
        /// <summary>
        /// On a GDI+ surface later objects in the list paint over earlier ones.
        /// </summary>
        public void Draw2D(Graphics g, PointF ptc, float scale)
        {
            if (!Visible)
                return;
            foreach (ZalnotraObjectModel obj in Objects)
            {
                obj.Draw2D(g, ptc, scale, false);
            }
        }
        /// <summary>
        /// Returns the first object, in list order, whose own test reports a hit, or null when the
        /// group is hidden or nothing is hit. The group itself is never returned as the hit.
        /// </summary>
        public ZalnotraModel HitTest3D(Vector3 eye_start, Vector3 eye_end, bool bSelect)
        {
            if (!Visible)
                return null;
            foreach (ZalnotraObjectModel obj in Objects)
            {
                if (obj.HitTest3D(eye_start, eye_end, bSelect))
                    return obj;
            }
            return null;
        }
        /// <summary>
        /// Matches this group's UID, then direct objects only. model is never assigned, so a miss
        /// returns null.
        /// </summary>
        public ZalnotraModel findObject(string uid)
        {
            ZalnotraModel model = null;
            if (UID == uid)
                return this;
            foreach (ZalnotraObjectModel obj in Objects)
            {
                if (obj.UID == uid)
                    return obj;
            }
            return model;
        }
        /// <summary>
        /// Sets the parameter on the group and then on each of its objects, so a group-level change
        /// also lands on every member.
        /// </summary>
        public override void setValue(string param, object value)
        {
            base.setValue(param, value);
            foreach (ZalnotraObjectModel model in Objects)
                model.setValue(param, value);
        }
        /// <summary>
        /// Passes origin to each object as given. It doesn't update m_origin, so a direct call
        /// leaves Origin as it was.
        /// </summary>
        public void changeOrigin(ZalnotraVertex3 origin)
        {
            foreach (ZalnotraObjectModel obj in Objects)
            {
                obj.changeOrigin(origin);
            }
        }
        /// <summary>
        /// Same rebuild as the layer and file models: clear, let each object recompute, widen to
        /// cover it, then move m_mch_translate to the new center.
        /// </summary>
        public override void getSpace()
        {
            m_space.init();
            foreach (ZalnotraObjectModel model in m_objects)
            {
                model.getSpace();
                Space.resample(model.Space);
            }            
            m_mch_translate = Space.Center;
        }
        /// <summary>
        /// Moves each object by diff and then rebuilds bounds; m_origin is not shifted by this.
        /// </summary>
        public override void Move(ZalnotraVertex3 diff)
        {
            foreach (ZalnotraObjectModel model in m_objects)
                model.Move(diff);

            getSpace();
        }
        /// <summary>
        /// The center defaults to m_space.Center, read before any object changes, so all objects
        /// scale about one shared point. The file model calls base.Zoom, but this method does not.
        /// </summary>
        public override void Zoom(ZalnotraVertex3 zoom, ZalnotraVertex3 center = null)
        {
            if (center == null)
                center = m_space.Center;
            foreach (ZalnotraObjectModel model in m_objects)
                model.Zoom(zoom, center);
            getSpace();
        }
        /// <summary>
        /// Layout: name, base record, origin X, Y, Z, object count, one type int per object, then
        /// each object between start and end marker ints. For 2 objects that is count 2, two type
        /// ints and two marked object records. Open reads it back in the same order.
        /// </summary>
        public override bool Save(BinaryWriter writer)
        {
            writer.Write(Name);
            base.Save(writer);

            writer.Write(m_origin.X);
            writer.Write(m_origin.Y);
            writer.Write(m_origin.Z);
            writer.Write(m_objects.Count);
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
        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            m_name = reader.ReadString();
            base.Open(reader);

            // C# evaluates arguments left to right, so the three reads fill X, Y and Z in the
            // order Save wrote them. Assigning the field skips the Origin setter, so loading
            // doesn't call changeOrigin.
            m_origin = new ZalnotraVertex3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
            // The type codes come as one block before the bodies; with a count of 0 both loops are
            // skipped and only the header is consumed.
            int objectNum = reader.ReadInt32();
            List<ZALNOTRA_OBJECTTYPE> objTypeList = new List<ZALNOTRA_OBJECTTYPE>();
            for (int i = 0; i < objectNum; i++)
                objTypeList.Add((ZALNOTRA_OBJECTTYPE)reader.ReadInt32());
            // Each record must open with the start marker and close with the end marker. The first
            // mismatch returns false, and objects already added stay in m_objects.
            foreach (ZALNOTRA_OBJECTTYPE type in objTypeList)
            {
                if (reader.ReadInt32() != 5592405)
                    return false;
                // Each case builds the concrete class, loads it, sets this group as Parent,
                // resamples its vertices and appends it. The Parent is set before resampleVertexs
                // runs.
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
                if (reader.ReadInt32() != 12303291)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Removes the first direct object with a matching UID and returns true. Returning right
        /// after Remove keeps the foreach from moving on over the changed list, which would throw.
        /// </summary>
        public bool Delete(string szuid)
        {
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
        /// Appends each object's moves to lst in list order; object results are ignored and true is
        /// always returned.
        /// </summary>
        public override bool convertGCodeVertexs(List<BeginEndMove3D> lst)
        {

            foreach (ZalnotraObjectModel model in m_objects)
            {
                model.convertGCodeVertexs(lst);
            }
            return true;
        }

    }
}
