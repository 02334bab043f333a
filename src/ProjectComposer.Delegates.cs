/*
 * Declares the callback delegate types used by ProjectComposer and several helpers.
 * Reflection.CopyProperties copies public property values from one object to another through
 * reflection. SortActionObjectAlgorithm orders ActionObjects along X or Y by the corner of their
 * bounding rectangle. SplitPlane sizes a square plane from an object's extent and computes the
 * plane's four corners in world space. It also draws the plane as a thin slab made from a
 * unit-cube mesh. Call SetParam first, because UpdatePoints() and Draw read the actionObject and
 * Width/Length values that SetParam stores.
 */
namespace Repetrel {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using CodeFull.Graphics3D;
    using Utils;
    using OpenTK;
    using OpenTK.Graphics.OpenGL;

    public partial class ProjectComposer : UserControl {
        /// <summary>
        /// Static, so one list is shared by every ProjectComposer instance.
        /// </summary>
        public static List<Mesh> PLYMeshes = new List<Mesh>();

        public delegate void SlicerDelegate(string command, Point3D ptCenter, bool bPrusa = false);

        public delegate void stringDelegate(string command);

        public delegate void paramDelegate(string name, object value);

        public delegate void switchView2D3D(bool Is2D3D);

        // double float delegate
        public delegate void DoubleFlaotDelegate(float X, float Y);

        public delegate string FirstJumpDriveDelegate();

        public delegate bool ComplexBoolDelagate(int Value);

        public delegate void boolDelegate(bool bChecked);

        public delegate string stringReturnableDelegate();

        public delegate void intDelegate(int desiredPageIndex);

        public delegate void simpleDelegate();

        public delegate void StatusDelegate(
            bool[] headUsed,
            long EstimatedTime,
            long CalculateTime,
            double FilamentLength,
            double TravelLength);

        public delegate string GetStringDelegate();

        public delegate bool BooleanDelegate();

        public delegate HeadType SimpleHeadTypeDelegate(int index);

        public delegate void UpdateHeadPanelDelegate(int index);

        public delegate bool SimpleBoolDelagate();

        public delegate int SimpleIntDelegate(int value);

        public delegate List<string> RequestStringList();

        public delegate bool
            BoolArrayDelagate(bool[] booleanArray, string objectFilename);

        private static bool _writeOffsets = false;
    }

    #region Reflection

    public static class Reflection {
        /// <summary>
        ///     Shallow copy properties from one object to another
        /// </summary>
        /// <param name="destination"></param>
        public static void CopyProperties(this object source, object destination) {
            // If any this null throw an exception
            if (source == null || destination == null)
                throw new Exception("Source or/and Destination Objects are null");
            // Getting the Types of the objects
            var typeDest = destination.GetType();
            var typeSrc = source.GetType();

            // Iterate the Properties of the source instance and  
            // populate their destination counterparts  
            var srcProps = typeSrc.GetProperties();
            foreach (var srcProp in srcProps) {
                if (!srcProp.CanRead) continue;
                var targetProperty = typeDest.GetProperty(srcProp.Name);
                if (targetProperty == null) continue;
                if (!targetProperty.CanWrite) continue;
                // GetSetMethod(true) also returns non-public setters. As a result, public
                // properties with internal or protected setters are still written, and only
                // private setters are skipped.
                if (targetProperty.GetSetMethod(true) == null || targetProperty.GetSetMethod(true).IsPrivate) continue;
                if ((targetProperty.GetSetMethod(true).Attributes & MethodAttributes.Static) != 0) continue;
                // The types must be assignment-compatible with no conversion. For example, an int
                // source property is not copied into a long target property, because long is not
                // assignable from int.
                if (!targetProperty.PropertyType.IsAssignableFrom(srcProp.PropertyType)) continue;

                // Passed all tests, lets set the value  
                targetProperty.SetValue(destination, srcProp.GetValue(source, null), null);
            }
        }
    }

    #endregion Reflection

    public class SortActionObjectAlgorithm : IComparer<ActionObject> {
        public bool IsVertical = false;

        /// <summary>
        /// Sorts in ascending order of the LeftFrontTop coordinate. Y is used when IsVertical is
        /// set, and X otherwise. For example, X values of 5 and 12 give -1, so a comes first.
        /// </summary>
        public int Compare(ActionObject a, ActionObject b) {
            if (a == null || b == null) {
                // A null on either side counts as equal to anything, so nulls do not get a fixed
                // position in the sorted order.
                return 0;
            }

            var a_rect = a.GetRect(true);
            var b_rect = b.GetRect(true);

            var nRet = 0;

            if (IsVertical) {
                if (a_rect.LeftFrontTop.Y < b_rect.LeftFrontTop.Y) {
                    nRet = -1;
                } else if (a_rect.LeftFrontTop.Y == b_rect.LeftFrontTop.Y) {
                    // Equal coordinates return 0. List.Sort is not stable, so tied objects may
                    // swap places.
                    nRet = 0;
                } else {
                    nRet = 1;
                }
            } else {
                if (a_rect.LeftFrontTop.X < b_rect.LeftFrontTop.X) {
                    nRet = -1;
                } else if (a_rect.LeftFrontTop.X == b_rect.LeftFrontTop.X) {
                    nRet = 0;
                } else {
                    nRet = 1;
                }
            }

            return nRet;
        }
    }

    public class SplitPlane {
        public bool IsPreview { get; set; } = false;

        public string RotateAxis { get; set; }
        public string TransAxis { get; set; }
        public float Offset { get; set; }
        public float Angle { get; set; }
        public Color Color { get; set; }

        public Point3D ptCenter { get; set; } = new Point3D();
        public float Width = 0f;
        public float Length = 0f;
        public float Height = 0f;
        /// <summary>
        /// The four corners of the plane, recomputed in world coordinates by UpdatePoints.
        /// </summary>
        private Point3D[] points = new Point3D[4];
        public ActionObject actionObject = null;

        private StlObject planeStl = new StlObject();

        public SplitPlane()
        {
            points[0] = new Point3D();
            points[1] = new Point3D();
            points[2] = new Point3D();
            points[3] = new Point3D();

            // Semi-transparent green, with alpha 100 of 255.
            Color = Color.FromArgb(100, 0, 128, 0);

            var stlData = Properties.Resources.unitcube;

            // The embedded unit-cube resource is parsed as ASCII STL text. Draw scales it into the
            // plane.
            planeStl.LoadModel(Encoding.ASCII.GetString(stlData));
        }

        public void Reset() {
            points[0].X = points[0].Y = points[0].Z = 0f;
            points[1].X = points[1].Y = points[1].Z = 0f;
            points[2].X = points[2].Y = points[2].Z = 0f;
            points[3].X = points[3].Y = points[3].Z = 0f;

            // "A" matches no case in the rotation switches, so after a reset no rotation is
            // applied until RotateAxis is set to "X" or "Y". Width, Length, Height and
            // actionObject are left as they were.
            RotateAxis = "A";
            TransAxis = "Z";
            Offset = 0f;
            Angle = 0f;
        }

        public void SetParam(ActionObject obj) {
            var ptCenter = obj.CenterPoint();
            var ptLeftTop = obj.LeftTopPoint();

            actionObject = obj;
            this.ptCenter = ptCenter;

            float x = obj.XMax - obj.XMin;
            float y = obj.YMax - obj.YMin;
            float z = obj.ZMax - obj.ZMin;

            var fMax = Math.Max(x, Math.Max(y, z));

            // The plane side is twice the object's largest extent. For example, extents of 10, 40
            // and 25 give 80 for Width, Length and Height.
            Width = fMax * 2.0f;
            Length = fMax * 2.0f;
            Height = fMax * 2.0f;
        }

        public bool UpdatePoints() {
            // Uses the object stored by SetParam and returns false if none has been set.
            return UpdatePoints(actionObject);
        }

        public bool UpdatePoints(ActionObject obj) {
            if (obj == null) return false;

            // Only STL and STEP objects are handled. Any other type returns false and leaves the
            // corners unchanged.
            if (!((obj.actionType == ActionType.STLFile) || (obj.actionType == ActionType.STEPFIle))) {
                return false;
            }

            ptCenter = obj.CenterPoint();

            // Corners start as a square centred on the origin in the z=0 plane. With Width =
            // Length = 80 they are (-40,-40,0), (40,-40,0), (40,40,0) and (-40,40,0).
            points[0].X = -Width / 2f;
            points[0].Y = -Length / 2f;
            points[0].Z = 0f;

            points[1].X = 0f + Width / 2f;
            points[1].Y = 0f - Length / 2f;
            points[1].Z = 0f;

            points[2].X = 0f + Width / 2f;
            points[2].Y = 0f + Length / 2f;
            points[2].Z = 0f;

            points[3].X = 0f - Width / 2f;
            points[3].Y = 0f + Length / 2f;
            points[3].Z = 0f;

            // The GL matrix changes made between this push and PopMatrix are undone by the pop.
            // The corners come only from the Matrix4 maths.
            GL.PushMatrix();
            GL.Scale(Width / 2f, Length / 2f, 1f);

            GL.Translate(ptCenter.X, ptCenter.Y, Offset);
            var transOffsetMatrix = Matrix4.CreateTranslation(ptCenter.X, ptCenter.Y, Offset);
            // Starts from the identity. It is then multiplied by the rotation and then the
            // translation, so under OpenTK's row-vector convention each corner is rotated about
            // the origin first and moved second.
            var transRotationMatrix = Matrix4.CreateScale(1);

            switch (RotateAxis) {
                case "X":
                    transRotationMatrix *=
                        Matrix4.CreateRotationX(Angle * MathHelper.Pi / 180f);
                    GL.Rotate(Angle, Vector3d.UnitX);
                    break;
                case "Y":
                    transRotationMatrix *=
                        Matrix4.CreateRotationY(Angle * MathHelper.Pi / 180f);
                    GL.Rotate(Angle, Vector3d.UnitY);
                    break;
            }

            var translation = ptCenter.ToVector3();
            // The plane centre is the object centre shifted by Offset along TransAxis. Any other
            // value leaves it at the centre.
            switch (TransAxis) {
                case "X":
                    translation.X += Offset;
                    break;
                case "Y":
                    translation.Y += Offset;
                    break;
                case "Z":
                    translation.Z += Offset;
                    break;
            }

            transRotationMatrix *= Matrix4.CreateTranslation(translation);

            // Taking the dot product with each column computes the row vector times the matrix.
            // With Angle 0, centre (10,20,5), TransAxis "Z" and Offset 3, corner (-40,-40,0)
            // becomes (-30,-20,8).
            for (var i = 0; i < 4; i++) {
                var vec4 = new Vector4(new Vector3(points[i].X, points[i].Y, points[i].Z), 1.0f);
                points[i].X = Vector4.Dot(transRotationMatrix.Column0, vec4);
                points[i].Y = Vector4.Dot(transRotationMatrix.Column1, vec4);
                points[i].Z = Vector4.Dot(transRotationMatrix.Column2, vec4);
            }

            GL.PopMatrix();
            return true;
        }

        public void Draw() {
            // Draws nothing unless preview is enabled and an object has been set.
            if (!IsPreview) return;

            if (actionObject == null) return;

            // The position is recomputed from the object's current centre and does not use the
            // corner array.
            var position = actionObject.CenterPoint().ToVector3();
            switch (TransAxis) {
                case "X":
                    position.X += Offset;
                    break;
                case "Y":
                    position.Y += Offset;
                    break;
                case "Z":
                    position.Z += Offset;
                    break;
            }

            // The rotation is passed in degrees on the selected axis only. Any other RotateAxis
            // gives no rotation.
            var rotation = new Vector3();
            switch (RotateAxis) {
                case "X":
                    rotation.X = Angle;
                    break;
                case "Y":
                    rotation.Y = Angle;
                    break;
            }

            // A 0.1 depth flattens the unit cube into a thin slab of Width by Length.
            var scale = new Vector3(Width, Length, 0.1f);
            planeStl.Draw(Color, position, rotation, scale);

            GL.End();
        }
    }

    internal class ProjectFile {
        /// <summary>
        /// Each ProjectFile starts with its own empty collection.
        /// </summary>
        public SerializableTreeCollection treeCollection = new SerializableTreeCollection();
    }
}
