/*
 * Defines the 3D point and line-segment types and a converter that lets designers and code
 * serializers handle points. BeginEndMove3D pairs two Point3D ends; Invert, Clone and Offset build
 * new segments by copying coordinates, so results never share point objects with their source.
 * Point3D is a mutable class with public float fields. Its operators allocate a new point, while
 * Zero, FromPointF, FromVector3 and clone change an existing one. Point3DConverter turns a point
 * into list-separated text or a call to its three-float constructor, parses such text back, and
 * exposes X, Y and Z as editable properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using OpenTK;

namespace Repetrel
{
    [Serializable()]
    public class BeginEndMove3D
    {
        /// <summary>
        /// Each segment owns two fresh points, so editing one segment's ends never touches another
        /// segment.
        /// </summary>
        public Point3D start = new Point3D();
        public Point3D end = new Point3D();

        public double distance()
        {
            double distance = Math.Sqrt((start.X - end.X) * (start.X - end.X) + (start.Y - end.Y) * (start.Y - end.Y) + (start.Z - end.Z) * (start.Z - end.Z));
            return distance;
        }

        /// <summary>
        /// Returns a new segment with its ends swapped; this segment is left unchanged.
        /// </summary>
        public BeginEndMove3D Invert()
        {
            BeginEndMove3D bem = new BeginEndMove3D();
            bem.start.X = end.X;
            bem.start.Y = end.Y;
            bem.start.Z = end.Z;
            bem.end.X = start.X;
            bem.end.Y = start.Y;
            bem.end.Z = start.Z;
            return bem;
        }
        /// <summary>
        /// Copies only coordinates, so the new points start with empty AdjacentTriangles sets.
        /// </summary>
        public BeginEndMove3D Clone()
        {
            BeginEndMove3D bem = new BeginEndMove3D();
            bem.start.X = start.X;
            bem.start.Y = start.Y;
            bem.start.Z = start.Z;
            bem.end.X = end.X;
            bem.end.Y = end.Y;
            bem.end.Z = end.Z;
            return bem;
        }
        /// <summary>
        /// Returns a translated copy; both ends move by the same offset and this segment is left
        /// unchanged.
        /// </summary>
        public BeginEndMove3D Offset(Point3D offset)
        {
            BeginEndMove3D bem = new BeginEndMove3D();
            bem.start.X = start.X + offset.X;
            bem.start.Y = start.Y + offset.Y;
            bem.start.Z = start.Z + offset.Z;
            bem.end.X = end.X + offset.X;
            bem.end.Y = end.Y + offset.Y;
            bem.end.Z = end.Z + offset.Z;
            return bem;
        }

        public BeginEndMove3D() { }
    }   // end class BeginEndMove3D
   


    /// <summary>
    /// Because Point3D is a class, assignment shares one instance; copying a point needs the copy
    /// constructor or a segment's Clone.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(Point3DConverter))]
    public class Point3D
    {
        public float X = 0;
        public float Y = 0;
        public float Z = 0;

        /// <summary>
        /// Each point gets its own empty set. No constructor or operator here copies it, so derived
        /// points start with no adjacent triangles.
        /// </summary>
        public HashSet<Triangle> AdjacentTriangles { get; } = new HashSet<Triangle>();

        public Point3D()
        {
            X = 0;
            Y = 0;
            Z = 0;
        }

        /// <summary>
        /// Sentinel value built fresh on each call, with float.MinValue (the most negative finite
        /// float) in every coordinate.
        /// </summary>
        public static Point3D Empty
        {
            get { return new Point3D(float.MinValue, float.MinValue, float.MinValue); }
        }
        /// <summary>
        /// True when any single coordinate equals float.MinValue, not only when all three do.
        /// </summary>
        public bool   IsEmpty 
        { 
            get { return !(X != float.MinValue && Y != float.MinValue && Z != float.MinValue); }
        }

        /// <summary>
        /// Copies the three coordinates only; a null argument throws NullReferenceException.
        /// </summary>
        public  Point3D( Point3D pt )
        {
            X = pt.X;
            Y = pt.Y;
            Z = pt.Z;
        }
        public Point3D(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point3D(Vector3 v)
        {
            X = v.X;
            Y = v.Y;
            Z = v.Z;
        }

        public Point3D(PointF pt)
        {
            X = pt.X;
            Y = pt.Y;
            Z = 0;
        }
        /// <summary>
        /// Formats with the current culture and joins with bare commas. The converter's text form
        /// uses the list separator followed by a space.
        /// </summary>
        public override string ToString()
        {
            string retVal = X.ToString() + "," + Y.ToString() + "," + Z.ToString();
            return retVal;
        }

        public Vector3 ToVector3()
        {
            return new Vector3()   {  X = this.X, Y = this.Y, Z = this.Z};
        }

        public PointF ToPointF()
        {
            return new PointF() { X = this.X, Y = this.Y };
        }



        /// <summary>
        /// Ignores Z, measuring distance in the XY plane only.
        /// </summary>
        public static double Distance2D(Point3D v1, Point3D v2)
        {
            double retVal = Math.Sqrt((v1.X - v2.X) * (v1.X - v2.X) + (v1.Y - v2.Y) * (v1.Y - v2.Y));
            return retVal;
        }
        public static double Distance(Point3D v1, Point3D v2)
        {
            double retVal = Math.Sqrt((v1.X - v2.X) * (v1.X - v2.X) + (v1.Y - v2.Y) * (v1.Y - v2.Y) + (v1.Z - v2.Z) * (v1.Z - v2.Z));
            return retVal;
        }

        /// <summary>
        /// Direction in degrees from v1 to v2 in the XY plane. Vertical and horizontal cases return
        /// 90, 270, 0 or 180 directly, and identical points return 90. Otherwise the arctangent of
        /// the slope lies between -90 and 90, and 180 is subtracted when v2 lies to the left. For
        /// example, (0,0) to (-1,-1) gives 45 - 180 = -135, while (0,0) to (-1,0) gives 180.
        /// </summary>
        public static double Alpha(Point3D v1, Point3D v2)
        {
            if(v1.X == v2.X)
            {
                if (v1.Y <= v2.Y)
                    return 90.0;
                    return 270.0;

            }
            if (v1.Y == v2.Y)
            {
                if (v1.X <= v2.X)
                    return 0.0;
                return 180.0;
            }

            float k = (v2.Y - v1.Y) / (v2.X - v1.X);
            double alpha = Math.Atan(k) / Math.PI * 180;
            if (v2.X < v1.X)
                alpha -= 180;

            return alpha;
        }

        /// <summary>
        /// Midpoint of the two points in all three axes.
        /// </summary>
        public static Point3D Center(Point3D start,Point3D end)
        {
            Point3D pt = new Point3D();
            pt.X = (start.X + end.X) * 0.5f;
            pt.Y = (start.Y + end.Y) * 0.5f;
            pt.Z = (start.Z + end.Z) * 0.5f;
          
            return pt;
        }

        public static Point3D operator +(Point3D left, Point3D right)
        {
            Point3D retVal = new Point3D();
            retVal.X = left.X + right.X;
            retVal.Y = left.Y + right.Y;
            retVal.Z = left.Z + right.Z;
            return retVal;
        }
        /// <summary>
        /// Copies this point's coordinates into the argument, overwriting it; nothing is returned.
        /// </summary>
        public void clone(Point3D left)
        {
            left.X =X;
            left.Y =Y;
            left.Z =Z;
        }
        public static Point3D operator -(Point3D left, Point3D right)
        {
            Point3D retVal = new Point3D();
            retVal.X = left.X - right.X;
            retVal.Y = left.Y - right.Y;
            retVal.Z = left.Z - right.Z;
            return retVal;
        }

        /// <summary>
        /// Scales every component. Division by zero yields infinity or NaN under IEEE float rules
        /// rather than throwing.
        /// </summary>
        public static Point3D operator *(Point3D vx ,float r)
        {
            Point3D retVal = new Point3D();
            retVal.X = vx.X * r;
            retVal.Y = vx.Y * r;
            retVal.Z = vx.Z * r;
            return retVal;
        }

        public static Point3D operator /(Point3D vx, float r)
        {
            Point3D retVal = new Point3D();
            retVal.X = vx.X / r;
            retVal.Y = vx.Y / r;
            retVal.Z = vx.Z / r;

            return retVal;
        }

        /// <summary>
        /// Returns the component-wise product as a new point, not a scalar sum. For example,
        /// (1,2,3) with (4,5,6) gives (4,10,18).
        /// </summary>
        public static Point3D Dot(Point3D vx, Point3D vx1)
        {
            Point3D retVal = new Point3D();
            retVal.X = vx.X * vx1.X;
            retVal.Y = vx.Y * vx1.Y;
            retVal.Z = vx.Z * vx1.Z;

            return retVal;
        }

        /// <summary>
        /// Each result coordinate is the dot of (X, Y, Z, 1) with one matrix column. This matches
        /// OpenTK's row-vector layout, where translation sits in Row3. The fourth component is
        /// dropped, so there is no perspective divide.
        /// </summary>
        public Point3D TransForm(Matrix4 matrix)
        {
            Point3D retVal = new Point3D();
            Vector4 vx = new Vector4(ToVector3(), 1.0f);
            retVal.X = Vector4.Dot(matrix.Column0, vx);
            retVal.Y = Vector4.Dot(matrix.Column1, vx);
            retVal.Z = Vector4.Dot(matrix.Column2, vx);
            return retVal;
        }
        /// <summary>
        /// Exact float comparison of X and Y only; Z is ignored.
        /// </summary>
        public bool IsEqual(Point3D pt)
        {
            if (pt.X - X == 0 && pt.Y-Y == 0) return true;
            return false;

        }

        /// <summary>
        /// Adds the same scalar to all three components.
        /// </summary>
        public static Point3D operator +(Point3D vx, float r)
        {
            Point3D retVal = new Point3D();
            retVal.X = vx.X + r;
            retVal.Y = vx.Y + r;
            retVal.Z = vx.Z + r;

            return retVal;
        }

        public void Zero()
        {
            X = Y = Z = 0;
        }

        public void FromPointF(PointF pointF)
        {
            X = pointF.X;
            Y = pointF.Y;
            Z = 0;
        }

        public void FromVector3(Vector3 v)
        {
            X = v.X;
            Y = v.Y;
            Z = v.Z;
        }

        /// <summary>
        /// Checks only X and Y; a point with nonzero Z still counts as zero.
        /// </summary>
        public bool IsZero()
        {
            if(X == 0 && Y == 0)
                return true;
            return false;

        }
    }

    // Provides a conversion between String and Point3D types
    public class Point3DConverter : TypeConverter
    {
        #region Constructor

        /// <summary>
        /// Point3DConverter constructor
        /// </summary>
        public Point3DConverter()
        {
        }

        #endregion Constructor

        #region TypeConverter Implementation

        /// <summary>
        /// CanConvertFrom() - Returns whether or not this converter can convert from a given type
        /// to an instance of a Point3D
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Adds string as a source; any other type is left to the base converter.
            return (sourceType == typeof(System.String)) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// CanConvertTo() - Returns whether or not this converter can convert an instance of
        /// a Point3D to a given type
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // The base converter already allows string; this adds InstanceDescriptor, which code
            // serializers use.
            return (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) || base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// ConvertFrom() - Attempts to convert a given object to an instance of Point3D
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string s = value as string;
            if (s == null)
            {
                // Let the base class try to convert this type 
                return base.ConvertFrom(context, culture, value);
            }

            string userStr = s.Trim();
            // Blank or whitespace-only text yields null, not a zero point.
            if (userStr.Length == 0)
            {
                return null;
            }

            if (culture == null)
            {
                culture = System.Globalization.CultureInfo.CurrentCulture;
            }

            try
            {
                // Splits on only the first character of the culture's list separator. For a
                // culture whose separator is ",", "1,2,3" gives three tokens.
                char firstChar = culture.TextInfo.ListSeparator[0];
                // This array is used to store parameters of the parsing that occursgiven variations
                // on the input string.
                string[] tokens = userStr.Split(firstChar);

                float[] temp = new float[tokens.Length];

                // Now parse each of the strings
                TypeConverter fltconv = TypeDescriptor.GetConverter(typeof(float));
                for (int i = 0; i < temp.Length; ++i)
                {
                    // Each token is parsed with the float converter in the same culture; a bad
                    // token lands in the catch below.
                    temp[i] = (float)fltconv.ConvertFromString(context, culture, tokens[i]);
                }
                // With three values we can create a Point3D from these three coordinates.
                if (temp.Length == 3)
                {
                    // Only exactly three numbers make a point. For example, "1,2" parses but falls
                    // through and returns null without an exception.
                    return new Point3D(temp[0], temp[1],temp[2]);
                }
            }
            catch
            {
                // Any parse failure is replaced by this ArgumentException, which carries a fixed
                // message.
                throw new ArgumentException("TextParseFailedFormat");
            }

            // We wouldn't reach this code if we were able to parse the string correctly
            return null;
        }

        /// <summary>
        /// ConvertTo() - Attempts to convert an instance of Point3D to a given type
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }

            if (value is Point3D)
            {
                if (destinationType == typeof(String))
                {
                    Point3D point = (Point3D)value;

                    if (culture == null)
                    {
                        culture = System.Globalization.CultureInfo.CurrentCulture;
                    }

                    // Produces text such as "1, 2, 3" when the list separator is ",".
                    string separator = culture.TextInfo.ListSeparator + " ";
                    TypeConverter floatConverter = TypeDescriptor.GetConverter(typeof(float));
                    string[] propertyStrings = new string[3];

                    int i = 0;
                    propertyStrings[i++] = floatConverter.ConvertToString(context, culture, point.X);
                    propertyStrings[i++] = floatConverter.ConvertToString(context, culture, point.Y);
                    propertyStrings[i++] = floatConverter.ConvertToString(context, culture, point.Z);

                    return String.Join(separator, propertyStrings);
                }
                else if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                {
                    Point3D point = (Point3D)value;
                    // Points code generators at the (float, float, float) constructor, so a point
                    // is rebuilt as new Point3D(x, y, z).
                    System.Reflection.ConstructorInfo ctor = typeof(Point3D).GetConstructor(new Type[]{ typeof(float), typeof(float),typeof(float) } );
                    if (ctor != null)
                    {
                        return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor,
                                                       new object[]
                                                       {
                                               point.X, point.Y,point.Z
                                                       });
                    }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// CreateInstance() - Creates an instance of Point3D using a set of property values
        /// for the object
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            // Builds a point from edited sub-property values. All three values must be boxed
            // floats; a boxed double such as 1.0 throws ArgumentException.
            if (propertyValues == null)
            {
                throw new ArgumentNullException("propertyValues");
            }

            object valX = propertyValues["X"];
            object valY = propertyValues["Y"]; 
            object valZ = propertyValues["Z"];
            if (valX == null || valY == null || valZ == null || !(valX is float) || !(valY is float) || !(valZ is float))
            {
                throw new ArgumentException("PropertyValueInvalidEntry");
            }

            return new Point3D((float)valX, (float)valY, (float)valZ);
        }

        /// <summary>
        /// GetCreateInstanceSupported() - Determines if this object supports creating an instance
        /// with a set of property values
        /// </summary>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// GetProperties() - Returns the set of properties that Point3D exposes.  In this case, X, Y
        /// and Z are the exposed properties.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            //
            // These properties are exposed by way of the type's constructor, in the
            // order X, Y, Z.  Hence, the returned collection is sorted.
            //
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(new PropertyDescriptor[]
            {
                new FieldPropertyDescriptor(typeof(Point3D).GetField("X")),
                new FieldPropertyDescriptor(typeof(Point3D).GetField("Y")),
                new FieldPropertyDescriptor(typeof(Point3D).GetField("Z"))
            });

            return pdc.Sort(new string[] { "X", "Y", "Z" });
        }

        /// <summary>
        /// GetPropertiesSupported() - Determines if this object supports properties.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Reads and writes a public field through reflection. Values cannot be reset, are always
        /// reported as worth serializing, and raise a value-changed notification after each write.
        /// </summary>
        private sealed class FieldPropertyDescriptor : PropertyDescriptor
        {
            private readonly System.Reflection.FieldInfo fieldInfo;
            public FieldPropertyDescriptor(System.Reflection.FieldInfo fieldInfo) : base(fieldInfo.Name, null) { this.fieldInfo = fieldInfo; }
            public override Type ComponentType { get { return fieldInfo.DeclaringType; } }
            public override bool IsReadOnly { get { return false; } }
            public override Type PropertyType { get { return fieldInfo.FieldType; } }
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return fieldInfo.GetValue(component); }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { fieldInfo.SetValue(component, value); OnValueChanged(component, EventArgs.Empty); }
            public override bool ShouldSerializeValue(object component) { return true; }
        }

        #endregion TypeConverter Implementation
    }

}
