/*
 * Defines the geometry primitives and the object tree behind a machining document: a float 3D
 * vertex with arithmetic operators, an axis-aligned bounding box, a plain edge record, a base
 * model and the root document that owns file models. Property setters on the base model route
 * through the virtual setValue, so a subclass such as the document can fan a change out to its
 * children. Bounding boxes are rebuilt bottom-up: the document resets its own box, asks each file
 * to recompute, then merges the result. Saving and loading share one binary stream, and their
 * marker words and field order must match exactly.
 */
using Repetrel.Panel;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace Repetrel.ZalnotraActionObject
{
    /// <summary>
    /// Mutable float vertex. Every operator builds and returns a new instance and leaves its
    /// operands unchanged.
    /// </summary>
    [TypeConverter(typeof(HyVetex3Converter))]
    public class ZalnotraVertex3
    {
        private float x;
        private float y;
        private float z;
        public float X
        {
            get { return x; }
            set { x = value; }
        }
        public float Y
        {
            get { return y; }
            set { y = value; }
        }
        public float Z
        {
            get { return z; }
            set { z = value; }
        }
        /// <summary>
        /// Joins the three components with commas, using each float's default ToString formatting.
        /// </summary>
        public override string ToString()
        {
            return x.ToString() + "," + y.ToString() + "," + z.ToString();
        }
        public OpenTK.Vector3 ToVector3()
        {
            return new OpenTK.Vector3(x, y, z);
        }
        public ZalnotraVertex3()
        {
            x = 0.0F;
            y = 0.0F;
            z = 0.0F;
        }
        public ZalnotraVertex3(float mx, float my, float mz)
        {
            x = mx;
            y = my;
            z = mz;
        }
        /// <summary>
        /// Full 3D Euclidean distance computed in double; e.g. (0,0,0) to (3,4,0) gives 5.
        /// </summary>
        static public double distance(ZalnotraVertex3 v1, ZalnotraVertex3 v2)
        {
            double dist = Math.Sqrt((v1.X - v2.X) * (v1.X - v2.X) + (v1.Y - v2.Y) * (v1.Y - v2.Y) + (v1.Z - v2.Z) * (v1.Z - v2.Z));
            return dist;
        }
        static public ZalnotraVertex3 operator +(ZalnotraVertex3 left, ZalnotraVertex3 right)
        {
            ZalnotraVertex3 res = new ZalnotraVertex3();
            res.X = left.X + right.X;
            res.Y = left.Y + right.Y;
            res.Z = left.Z + right.Z;
            return res;
        }
        static public ZalnotraVertex3 operator -(ZalnotraVertex3 left, ZalnotraVertex3 right)
        {
            ZalnotraVertex3 res = new ZalnotraVertex3();
            res.X = left.X - right.X;
            res.Y = left.Y - right.Y;
            res.Z = left.Z - right.Z;
            return res;
        }
        static public ZalnotraVertex3 operator *(ZalnotraVertex3 vx, float r)
        {
            ZalnotraVertex3 res = new ZalnotraVertex3();
            res.X = vx.X * r;
            res.Y = vx.Y * r;
            res.Z = vx.Z * r;
            return res;
        }
        /// <summary>
        /// Divides each component by r. Float division by zero yields infinity or NaN rather than
        /// throwing an exception.
        /// </summary>
        static public ZalnotraVertex3 operator /(ZalnotraVertex3 vx, float r)
        {
            ZalnotraVertex3 res = new ZalnotraVertex3();
            res.X = vx.X / r;
            res.Y = vx.Y / r;
            res.Z = vx.Z / r;
            return res;
        }
        /// <summary>
        /// Returns the component-wise product as a vertex, not a scalar sum; e.g. (1,2,3) and
        /// (4,5,6) give (4,10,18).
        /// </summary>
        static public ZalnotraVertex3 Dot(ZalnotraVertex3 vx, ZalnotraVertex3 vx1)
        {
            ZalnotraVertex3 res = new ZalnotraVertex3();
            res.X = vx.X * vx1.X;
            res.Y = vx.Y * vx1.Y;
            res.Z = vx.Z * vx1.Z;
            return res;
        }
        /// <summary>
        /// Adds the same scalar to all three components.
        /// </summary>
        static public ZalnotraVertex3 operator +(ZalnotraVertex3 vx, float r)
        {
            ZalnotraVertex3 res = new ZalnotraVertex3();
            res.X = vx.X + r;
            res.Y = vx.Y + r;
            res.Z = vx.Z + r;
            return res;
        }
    }
    /// <summary>
    /// Axis-aligned bounding box. X1, Y1 and Z1 hold the minimums, X2, Y2 and Z2 the maximums, and
    /// Center caches their midpoint.
    /// </summary>
    public class ZalnotraSpace3
    {
        private float x1;
        private float y1;
        private float z1;
        private float x2;
        private float y2;
        private float z2;

        public float X1
        {
            get { return x1; }
            set { x1 = value; }
        }
        public float Y1
        {
            get { return y1; }
            set { y1 = value; }
        }
        public float Z1
        {
            get { return z1; }
            set { z1 = value; }
        }

        public float X2
        {
            get { return x2; }
            set { x2 = value; }
        }
        public float Y2
        {
            get { return y2; }
            set { y2 = value; }
        }
        public float Z2
        {
            get { return z2; }
            set { z2 = value; }
        }
        public ZalnotraVertex3 Center
        {
            get;
            set;
        }
        /// <summary>
        /// The zeroing is overwritten at once by init, so a new box starts in the empty state.
        /// </summary>
        public ZalnotraSpace3()
        {
            x1 = 0.0F;
            y1 = 0.0F;
            z1 = 0.0F;
            x2 = 0.0F;
            y2 = 0.0F;
            z2 = 0.0F;
            init();
        }
        /// <summary>
        /// Sets an inverted empty box (minimum 1e7, maximum -1e7) so the first resample adopts the
        /// other box's bounds outright. Until then Width, Height and Depth each read 2e7, and
        /// Center is reset to the origin.
        /// </summary>
        public void init()
        {
            x1 = 1e7F;
            y1 = 1e7F;
            z1 = 1e7F;
            x2 = -1e7F;
            y2 = -1e7F;
            z2 = -1e7F;
            Center = new ZalnotraVertex3(0, 0, 0);
        }

        /// <summary>
        /// Compares all six bounds with exact float equality. Center is not compared.
        /// </summary>
        public bool equal(ZalnotraSpace3 s)
        {
            if (x1 == s.X1 && y1 == s.Y1 && z1 == s.Z1 && x2 == s.X2 && y2 == s.Y2 && z2 == s.Z2)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Grows this box to enclose s and recomputes Center; e.g. an empty box merged with x 0..10
        /// gives x1 0, x2 10 and Center.X 5. When the bounds already match, Center is left as it
        /// was.
        /// </summary>
        public void resample(ZalnotraSpace3 s)
        {
            if (equal(s)) return;
            x1 = x1 < s.x1 ? x1 : s.x1;
            y1 = y1 < s.y1 ? y1 : s.y1;
            z1 = z1 < s.z1 ? z1 : s.z1;

            x2 = x2 > s.x2 ? x2 : s.x2;
            y2 = y2 > s.y2 ? y2 : s.y2;
            z2 = z2 > s.z2 ? z2 : s.z2;
            Center = new ZalnotraVertex3((x1 + x2) / 2, (y1 + y2) / 2, (z1 + z2) / 2);
        }

        /// <summary>
        /// Width measures X, Height measures Z and Depth measures Y.
        /// </summary>
        public float Width
        {
            get { return Math.Abs(x1 - x2); }
        }
        public float Height
        {
            get { return Math.Abs(z1 - z2); }
        }
        public float Depth
        {
            get { return Math.Abs(y1 - y2); }
        }

        /// <summary>
        /// Returns the midpoint of the points' bounding box, not their average; x values 0, 1 and
        /// 10 give X 5. An empty list leaves the sentinels in place, so each component is (1e7 +
        /// -1e7) / 2 = 0.
        /// </summary>
        public static ZalnotraVertex3 GetCenterOfVectors(List<OpenTK.Vector3> list)
        {
            ZalnotraVertex3 vertex3 = new ZalnotraVertex3();
            float MX1 = 1e7F;
		    float MY1 = 1e7F;
		    float MZ1 = 1e7F;
		    float MX2 = -1e7F;
		    float MY2 = -1e7F;
		    float MZ2 = -1e7F;
            foreach (OpenTK.Vector3 vf in list)
            {
                MX1 = MX1 < vf.X ? MX1 : vf.X;
                MX2 = MX2 > vf.X ? MX2 : vf.X;
                MY1 = MY1 < vf.Y ? MY1 : vf.Y;
                MY2 = MY2 > vf.Y ? MY2 : vf.Y;
                MZ1 = MZ1 < vf.Z ? MZ1 : vf.Z;
                MZ2 = MZ2 > vf.Z ? MZ2 : vf.Z;
            }
            vertex3.X = (MX1 + MX2) / 2;
            vertex3.Y = (MY1 + MY2) / 2;
            vertex3.Z = (MZ1 + MZ2) / 2;
            return vertex3;
        }
    }
    /// <summary>
    /// Plain storage for one hatch boundary edge. No member validates or derives anything, so the
    /// code that reads an edge decides which fields matter for a given Type.
    /// </summary>
    public class ZalnotraEdge
    {
        ZalnotraVertex3 m_start;
        ZalnotraVertex3 m_end;
        ZALNOTRA_HATCHEDGETYPE m_type;
        ZalnotraVertex3 m_center;
        ZalnotraVertex3 m_endMajorAxis;
        float m_minorRate;
        float m_startAngle;
        float m_endAngle;
        float m_radius;
        bool m_isClosed;
        public ZalnotraVertex3 Start
        {
            get { return m_start; }
            set { m_start = value; }
        }
        public ZalnotraVertex3 End
        {
            get { return m_end; }
            set { m_end = value; }
        }
        public ZALNOTRA_HATCHEDGETYPE Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
        public ZalnotraVertex3 Center
        {
            get { return m_center; }
            set { m_center = value; }
        }
        public ZalnotraVertex3 EndMajorAxis
        {
            get { return m_endMajorAxis; }
            set { m_endMajorAxis = value; }
        }
        public float MinorRate
        {
            get { return m_minorRate; }
            set { m_minorRate = value; }
        }
        public float StartAngle
        {
            get { return m_startAngle; }
            set { m_startAngle = value; }
        }
        public float EndAngle
        {
            get { return m_endAngle; }
            set { m_endAngle = value; }
        }
        public float Radius
        {
            get { return m_radius; }
            set { m_radius = value; }
        }
        public bool Closed
        {
            get
            {
                return m_isClosed;
            }
            set { m_isClosed = value; }
        }

        /// <summary>
        /// Starts as an empty list, and the setter replaces the reference.
        /// </summary>
        List<ZalnotraVertex3> m_controlVertexs = new List<ZalnotraVertex3>();
        public List<ZalnotraVertex3> ControlVertexs
        {
            get { return m_controlVertexs; }
            set { m_controlVertexs = value; }
        }
    }
    /// <summary>
    /// Base node of the object tree. The DisplayName and Category attributes group properties for
    /// designers such as the WinForms PropertyGrid, while Browsable(false) hides the tree links,
    /// selection state and bounding box from them.
    /// </summary>
    public class ZalnotraModel
    {
        /* Object Params */
        [DisplayName("Name"), CategoryAttribute("General Information")]
        public string Name
        {
            get { return m_name; }
            // Name, Type and UID assign their field directly without calling setValue, unlike the
            // view and machining properties, so a subclass override never sees these changes.
            set
            {
                m_name = value;
            }
        }
        [DisplayName("Type"), ReadOnly(true), CategoryAttribute("General Information")]
        public ZALNOTRA_OBJECTTYPE Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
        [Browsable(false)]
        public string UID
        {
            get { return m_uid; }
            set { m_uid = value; }
        }
        protected string m_name = "";
        ZALNOTRA_OBJECTTYPE m_type;
        string m_uid;
        ZALNOTRA_LINEWIDTH m_linewidth;
        ZALNOTRA_LINETYPE m_linetype;
        ZalnotraModel m_parent;
        /* View Params */
        [DisplayName("Color"), CategoryAttribute("General Information")]
        public System.Drawing.Color Color
        {
            get { return m_color; }
            // Stores the field, then calls the virtual setValue. The base stores the value again,
            // but an override such as the document's can forward it to its files. LineWidth,
            // LineType, Power, Speed, Material, Visible and Ghost follow the same pattern.
            set
            {
                m_color = value;
                setValue("Color", value);
            }
        }


        [DisplayName("Line Width"), CategoryAttribute("General Information"), TypeConverter(typeof(HyLineWeightConverter))]
        public ZALNOTRA_LINEWIDTH LineWidth
        {
            get { return m_linewidth; }
            set
            {
                m_linewidth = value;
                setValue("LineWidth", value);
            }
        }
        [DisplayName("Line Type"), CategoryAttribute("General Information")]
        public ZALNOTRA_LINETYPE LineType
        {
            get { return m_linetype; }
            set
            {
                m_linetype = value;
                setValue("LineType", value);
            }
        }
        [DisplayName("Power"), CategoryAttribute("Machining Paramaters")]
        public float Power
        {
            get { return m_power; }
            set
            {
                m_power = value;
                setValue("Power", value);
            }
        }
        [DisplayName("Speed"), CategoryAttribute("Machining Paramaters")]
        public float Speed
        {
            get { return m_speed; }
            set
            {
                m_speed = value;
                setValue("Speed", value);
            }
        }
        [DisplayName("Material"), CategoryAttribute("Machining Paramaters")]
        public string Material
        {
            get { return m_material; }
            set
            {
                m_material = value;
                setValue("Material", value);
            }
        }

        [DisplayName("Translate"), CategoryAttribute("Machining Paramaters"), TypeConverter(typeof(HyVetex3Converter))]
        public ZalnotraVertex3 Machine_Translate
        {
            get { return m_mch_translate; }
            // Machine_Translate, Machine_Rotation and Machine_Scale store the vertex reference,
            // then call SetActionMatrix before transMatrix. Both are empty here, so the order only
            // matters to subclasses that override them. Changing a component on the vertex
            // returned by the getter runs neither call.
            set
            {
                m_mch_translate = value;
                SetActionMatrix();
                transMatrix();
            }
        }
        [DisplayName("Rotation"), CategoryAttribute("Machining Paramaters"), TypeConverter(typeof(HyVetex3Converter))]
        public ZalnotraVertex3 Machine_Rotation
        {
            get { return m_mch_rotation; }
            set
            {
                m_mch_rotation = value;
                SetActionMatrix();
                transMatrix();
            }
        }
        [DisplayName("Scale"), CategoryAttribute("Machining Paramaters")]
        public ZalnotraVertex3 Machine_Scale
        {
            get { return m_mch_scale; }
            set
            {
                m_mch_scale = value;
                SetActionMatrix();
                transMatrix();
            }
        }
        [DisplayName("Visible"), CategoryAttribute("General Information")]
        public bool Visible
        {
            get { return m_isVisible; }
            set
            {
                m_isVisible = value;
                setValue("Visible", value);
            }
        }
        [DisplayName("Ghost"), CategoryAttribute("General Information")]
        public bool Ghost
        {
            get { return m_isGhost; }
            set
            {
                m_isGhost = value;
                setValue("Ghost", value);
            }
        }
        [Browsable(false)]
        public ZalnotraSpace3 Space
        {
            // Read-only reference. Callers update the box in place through getSpace, init and
            // resample.
            get { return m_space; }
        }
        [Browsable(false)]
        public ZalnotraModel Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }
        [Browsable(false)]
        public System.Windows.Forms.TreeNode TNode
        {
            get { return m_treeNode; }
            set { m_treeNode = value; }
        }
        [Browsable(false)]
        public bool Hitted
        {
            get { return m_bHitted; }
            set { m_bHitted = value; }
        }
        [Browsable(false)]
        public bool Selected
        {
            get { return m_bSelected; }
            set { m_bSelected = value; }
        }
        /// <summary>
        /// Assigns the fields directly and bypasses setValue, so overrides of setValue are not
        /// notified.
        /// </summary>
        public virtual void setInitParam(string uid, System.Drawing.Color color, ZALNOTRA_LINEWIDTH linewidth, ZALNOTRA_LINETYPE linetype)
        {
            m_uid = uid;
            m_color = color;
            m_linetype = linetype;
            m_linewidth = linewidth;
        }
        /// <summary>
        /// Climbs Parent links starting from Parent rather than this object and returns the topmost
        /// ancestor, the node whose Parent is null.
        /// </summary>
        public ZalnotraModel getDocModel()
        {
            ZalnotraModel doc = Parent;
            while (doc.Parent != null)
            {
                doc = doc.Parent;
            }
            return doc;
        }
        /// <summary>
        /// Hooks for subclasses. These base implementations do nothing, like getSpace, Move, Zoom
        /// and Rotate below.
        /// </summary>
        public virtual void SetActionMatrix()
        {

        }
        public virtual void transMatrix()
        {
        }
        /// <summary>
        /// Stores a value by property name and ignores unknown names. Each case unboxes to an exact
        /// type, so a boxed double passed for Power throws InvalidCastException instead of
        /// converting. Selected can be set here even though its property setter does not call this
        /// method.
        /// </summary>
        public virtual void setValue(string param, object value)
        {
            switch(param)
            {
                case("Color"):
                    m_color = (System.Drawing.Color)value;
                    break;
                case("LineWidth"):
                    m_linewidth = (ZALNOTRA_LINEWIDTH)value;
                    break;
                case("LineType"):
                    m_linetype = (ZALNOTRA_LINETYPE)value;
                    break;
                case("Visible"):
                    m_isVisible = (bool)value;
                    break;
                case("Ghost"):
                    m_isGhost = (bool)value;
                    break;
                case("Power"):
                    m_power = (float)value;
                    break;
                case("Speed"):
                    m_speed = (float)value;
                    break;
                case("Material"):
                    m_material = (string)value;
                    break;
                case("Selected"):
                    m_bSelected = (Boolean)value;
                    break;
            }
        }
        public virtual void getSpace()
        {
        }
        public virtual void Move(ZalnotraVertex3 diff)
        {
        }
        public virtual void Zoom(ZalnotraVertex3 zoom, ZalnotraVertex3 center = null)
        {
        }
        public virtual void Rotate(ZalnotraVertex3 rotate, ZalnotraVertex3 center = null)
        {
        }
        /// <summary>
        /// Writes the common header in a fixed order: type, UID, ARGB color, line width and line
        /// type as Int32, then Power and Speed as single, then Material. Open must read the same
        /// sequence. BinaryWriter prefixes each string with its length.
        /// </summary>
        public virtual bool Save(System.IO.BinaryWriter writer)
        {
            writer.Write((Int32)Type);
            writer.Write(m_uid);
            Int32 argb = m_color.ToArgb();
            writer.Write(Color.ToArgb());
            writer.Write((Int32)LineWidth);
            writer.Write((Int32)LineType);
            writer.Write(Power);
            writer.Write(Speed);
            writer.Write(Material);
            return true;
        }
        /// <summary>
        /// With bNew, the stored values replace this object's fields. Otherwise the same fields are
        /// read and discarded so the stream still moves past them to the next record.
        /// </summary>
        public virtual bool Open(System.IO.BinaryReader reader, bool bNew = true)
        {
            if (bNew)
            {
                m_type = (ZALNOTRA_OBJECTTYPE)reader.ReadInt32();
                m_uid = (string)reader.ReadString();
                m_color = System.Drawing.Color.FromArgb((Int32)reader.ReadInt32());
                m_linewidth = (ZALNOTRA_LINEWIDTH)reader.ReadInt32();
                m_linetype = (ZALNOTRA_LINETYPE)reader.ReadInt32();
                m_power = (float)reader.ReadSingle();
                m_speed = (float)reader.ReadSingle();
                m_material = reader.ReadString();
            }
            else
            {
                reader.ReadInt32();
                reader.ReadString();
                reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadSingle();
                reader.ReadSingle();
                reader.ReadString();
            }
            return true;
        }

        /// <summary>
        /// Base objects contribute no moves and report success.
        /// </summary>
        public virtual bool convertGCodeVertexs(List<BeginEndMove3D> lst)
        {
            return true;
        }
        /// <summary>
        /// A new model defaults to white, zero power and speed, material HIPS, unit scale, visible
        /// and not ghosted.
        /// </summary>
        System.Drawing.Color m_color = System.Drawing.Color.White;
        float m_power = 0.0F;
        float m_speed = 0.0F;
        string m_material = "HIPS";
        /*object position*/
        protected ZalnotraVertex3 m_mch_translateOrg = new ZalnotraVertex3();
        protected ZalnotraVertex3 m_mch_translate = new ZalnotraVertex3();
        protected ZalnotraVertex3 m_mch_rotationOrg = new ZalnotraVertex3(0.0F, 0.0F, 0.0F);
        protected ZalnotraVertex3 m_mch_rotation = new ZalnotraVertex3(0.0F, 0.0F, 0.0F);
        protected ZalnotraVertex3 m_mch_scale = new ZalnotraVertex3(1.0F, 1.0F, 1.0F);
        bool m_isVisible = true;
        bool m_isGhost = false;
        protected ZalnotraSpace3 m_space = new ZalnotraSpace3();
        System.Windows.Forms.TreeNode m_treeNode;

        /*user params*/
        bool m_bSelected = false;
        bool m_bHitted = false;
    };
    /// <summary>
    /// Root of the tree, identified by UID "root". It owns the file models and forwards drawing,
    /// hit tests, lookups, edits and G-code conversion to them in list order.
    /// </summary>
    public class ZalnotraDocModel : ZalnotraModel
    {
        [Browsable(false)]
        public List<ZalnotraFileModel> Files
        {
            get { return m_files; }
            set { m_files = value; }
        }
        List<ZalnotraFileModel> m_files = new List<ZalnotraFileModel>();
        public ZalnotraDocModel()
            : base()
        {
            Name = "Zalnotra Doc";
            UID = "root";
            Type = ZALNOTRA_OBJECTTYPE.DOC;
        }
        /// <summary>
        /// A file whose Visible is false is skipped, along with everything beneath it.
        /// </summary>
        public void Draw3D()
        {
            foreach (ZalnotraFileModel mf in m_files)
            {
                if (!mf.Visible) continue;
                mf.Draw3D();
            }
        }
        public void Draw2D(System.Drawing.Graphics g, System.Drawing.PointF ptc, float scale)
        {
            foreach (ZalnotraFileModel mf in m_files)
            {
                if (!mf.Visible) continue;
                mf.Draw2D(g, ptc, scale);
            }
        }
        /// <summary>
        /// Returns the first hit in file order, so an earlier file wins when several are hit.
        /// Invisible files are still tested.
        /// </summary>
        public ZalnotraModel HitTest3D(OpenTK.Vector3 eye_start, OpenTK.Vector3 eye_end, bool bSelect)
        {
            ZalnotraModel res = null;
            foreach (ZalnotraFileModel mf in m_files)
            {
                res = mf.HitTest3D(eye_start, eye_end, bSelect);
                if (res != null)
                    return res;
            }
            return res;
        }
        /// <summary>
        /// Checks the document's own UID first, then asks each file's findObject in turn. Returns
        /// null when nothing matches.
        /// </summary>
        public ZalnotraModel findObject(string uid)
        {
            ZalnotraModel objRes = null;
            if (UID == uid) return this;
            foreach (ZalnotraFileModel mf in m_files)
            {
                objRes = mf.findObject(uid);
                if (objRes != null) return objRes;
            }

            return objRes;
        }
        /// <summary>
        /// The property setters call this virtual method, so setting Color or Power on the document
        /// also sets it on every file.
        /// </summary>
        public override void setValue(string param, object value)
        {
            base.setValue(param, value);
            foreach(ZalnotraFileModel mf in Files)
                mf.setValue(param, value);
        }
        /// <summary>
        /// Resets the box to empty before merging, so it shrinks when content shrinks. Each file
        /// recomputes its own Space first, so the merge uses fresh bounds.
        /// </summary>
        public override void getSpace()
        {
            Space.init();
            foreach (ZalnotraFileModel mf in m_files)
            {
                mf.getSpace();
                Space.resample(mf.Space);
            }
        }
        /// <summary>
        /// Moves each file, then rebuilds the document box because the files' bounds have changed.
        /// </summary>
        public override void Move(ZalnotraVertex3 diff)
        {
            foreach (ZalnotraFileModel mf in m_files)
                mf.Move(diff);
            getSpace();
        }
        /// <summary>
        /// Scales each file about the document's Center as it stood before the zoom, which the last
        /// getSpace set. The center argument is not consulted, and the box is rebuilt afterwards.
        /// </summary>
        public override void Zoom(ZalnotraVertex3 zoom, ZalnotraVertex3 center = null)
        {
            base.Zoom(zoom, null);
            foreach (ZalnotraFileModel mf in m_files)
                mf.Zoom(zoom, m_space.Center);
            getSpace();
        }
        /// <summary>
        /// Layout: Int32 magic 0x7654, Int32 version 1, the name, marker 0x111111, the base header
        /// and the file count, then each file framed by 0x222222 and 0xEEEEEE, ending with
        /// 0xFFFFFF. Open checks these markers in the same order, so any change here must be
        /// mirrored there. FileMode.Create overwrites an existing file.
        /// </summary>
        public bool Save(string filepath)
        {
            using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(System.IO.File.Open(filepath, System.IO.FileMode.Create)))
            {
                // The magic is an int literal, so Write emits four bytes, matching ReadInt32 in
                // Open.
                writer.Write(0x7654);
                writer.Write((Int32)1);
                writer.Write(m_name);
                writer.Write((Int32)0x111111);
                base.Save(writer);
                // The count comes before the files so Open knows how many framed records to read.
                writer.Write(m_files.Count);
                foreach(ZalnotraFileModel fm in Files)
                {
                    writer.Write((Int32)0x222222);
                    fm.Save(writer);
                    writer.Write((Int32)0xEEEEEE);
                }
                writer.Write((Int32)0xFFFFFF);
            }
            return true;
        }
        /// <summary>
        /// Clears only the file list. The name and base fields keep their values.
        /// </summary>
        public void reset()
        {
            m_files.Clear();
        }
        /// <summary>
        /// Returns false if the file is missing or any magic or marker word does not match. With
        /// bNew false, the current files are kept and the stored files are appended, while the
        /// stored name and header are read but not applied.
        /// </summary>
        public bool Open(string filepath, bool bNew = true)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(filepath);
            if (!fi.Exists)
            {
                return false;
            }
            if(bNew)
                m_files.Clear();
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(System.IO.File.Open(filepath, System.IO.FileMode.Open)))
            {
                /*获取文件类型*/
                int nType = reader.ReadInt32();
                if (nType != 0x7654)
                    return false;
                // The version is read to advance the stream, and no branch depends on its value.
                Int32 version = reader.ReadInt32();
                if (bNew)
                    m_name = reader.ReadString();
                else
                    reader.ReadString();
                int nMark = reader.ReadInt32();
                if (nMark != 0x111111)
                    return false;
                base.Open(reader, bNew);
                int nLayerCount = reader.ReadInt32();
                for (int i = 0; i < nLayerCount; i++)
                {
                    nMark = reader.ReadInt32();
                    if (nMark != 0x222222)
                        return false;
                    ZalnotraFileModel file = new ZalnotraFileModel();
                    // Each file parses its own record with bNew defaulting to true, and a false
                    // result aborts the whole load. Files added before such a failure stay in
                    // m_files.
                    bool bRes = file.Open(reader);
                    if (!bRes)
                        return false;
                    // Setting Parent lets getDocModel, called from deeper nodes, climb to this
                    // document.
                    file.Parent = this;
                    m_files.Add(file);
                    nMark = reader.ReadInt32();
                    if (nMark != 0xEEEEEE)
                        return false;
                }
                nMark = reader.ReadInt32();
                if (nMark != 0xFFFFFF)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Searches the files in order. A file whose UID matches is removed from the list;
        /// otherwise the search recurses through that file's Delete. Returning right after Remove
        /// means the foreach never resumes over the modified list.
        /// </summary>
        public bool Delete(string szuid)
        {
            foreach (ZalnotraFileModel fl in Files)
            {
                if( fl.UID == szuid)
                {
                    return Files.Remove(fl);
                }
                else if(fl.Delete(szuid))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Every file appends to the same list in file order. The result is always true, whatever
        /// each file returns.
        /// </summary>
        public override bool convertGCodeVertexs(List<BeginEndMove3D> lst)
        {
            foreach (ZalnotraFileModel mf in m_files)
            {
                mf.convertGCodeVertexs(lst);
            }
            return true;
        }
    }
}
