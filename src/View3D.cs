using System;
using System.Drawing;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace Repetrel
{
    /// <summary>
    /// The main window's 3-D view of the project: the bed as a 10 mm grid, and the tree's objects
    /// and the drawing panels through the composer's DrawAll3DObjects, lit so that material colours
    /// show. The camera orbits round a point on the bed: right drag turns it, middle drag pans,
    /// the wheel zooms. The mouse ray, button and button state go to the composer's
    /// VisualizationSetting, where the objects read them to pick. A left press on an object picks
    /// it, and dragging then moves the selection over the bed; a left drag elsewhere selects the
    /// objects the rectangle on the bed crosses (a click there clears the selection).
    /// </summary>
    public class View3D : GLControl
    {
        private const float FieldOfView = MathHelper.PiOver4;
        private readonly ProjectComposer composer;
        private Vector3 target, eye;
        private float yaw = -1.2f, pitch = 0.6f, distance;
        private Matrix4 view, projection;
        private Point last;
        private Vector3 downOnBed, onBed;
        private bool moving, selecting;
        private UndoRedoAction moveStart;

        public View3D(ProjectComposer composer)
        {
            this.composer = composer;
            target = new Vector3(composer.bedWidth / 2, composer.bedDepth / 2, 0);
            distance = 1.9f * Math.Max(composer.bedWidth, composer.bedDepth);
        }

        /// <summary>
        /// Asks for a repaint; any thread may ask.
        /// </summary>
        public void Redraw()
        {
            if (!IsHandleCreated || IsDisposed) return;
            if (InvokeRequired) BeginInvoke((Action)Invalidate);
            else Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Render();
            SwapBuffers();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        private void UpdateCamera()
        {
            eye = target + distance * new Vector3((float)(Math.Cos(pitch) * Math.Cos(yaw)), (float)(Math.Cos(pitch) * Math.Sin(yaw)), (float)Math.Sin(pitch));
            view = Matrix4.LookAt(eye, target, Vector3.UnitZ);
            projection = Matrix4.CreatePerspectiveFieldOfView(FieldOfView, Math.Max(1, Width) / (float)Math.Max(1, Height), distance / 100, distance * 100);
        }

        /// <summary>
        /// Draws the scene into the back buffer. The objects change GL state as they draw, so it is
        /// all set again each time.
        /// </summary>
        private void Render()
        {
            MakeCurrent();
            UpdateCamera();
            GL.Viewport(0, 0, Width, Height);
            GL.ClearColor(Color.FromArgb(235, 238, 242));
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadMatrix(ref projection);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref view);
            GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Normalize);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.Disable(EnableCap.CullFace);
            GL.Disable(EnableCap.ColorMaterial);
            GL.Enable(EnableCap.Lighting);
            GL.Enable(EnableCap.Light0);
            GL.LightModel(LightModelParameter.LightModelTwoSide, 1);
            // A white light from above the front left of the bed; set under the view matrix, so it
            // stays put while the camera turns.
            GL.Light(LightName.Light0, LightParameter.Position, new Vector4(-0.4f, -0.6f, 1, 0));
            GL.Light(LightName.Light0, LightParameter.Ambient, new Vector4(0.35f, 0.35f, 0.35f, 1));
            GL.Light(LightName.Light0, LightParameter.Diffuse, new Vector4(0.75f, 0.75f, 0.75f, 1));
            GL.Light(LightName.Light0, LightParameter.Specular, new Vector4(0.3f, 0.3f, 0.3f, 1));

            // The bed grid, and the selection rectangle while one is dragged, in plain colours.
            GL.Disable(EnableCap.Lighting);
            GL.LineWidth(1);
            GL.Color3(Color.FromArgb(160, 165, 175));
            GL.Begin(PrimitiveType.Lines);
            float w = composer.bedWidth, d = composer.bedDepth;
            for (float x = 0; x <= w; x += 10) { GL.Vertex3(x, 0, 0); GL.Vertex3(x, d, 0); }
            for (float y = 0; y <= d; y += 10) { GL.Vertex3(0, y, 0); GL.Vertex3(w, y, 0); }
            GL.End();
            if (selecting)
            {
                GL.Color3(Color.RoyalBlue);
                GL.Begin(PrimitiveType.LineLoop);
                GL.Vertex3(downOnBed.X, downOnBed.Y, 0.1f);
                GL.Vertex3(onBed.X, downOnBed.Y, 0.1f);
                GL.Vertex3(onBed.X, onBed.Y, 0.1f);
                GL.Vertex3(downOnBed.X, onBed.Y, 0.1f);
                GL.End();
            }
            GL.Enable(EnableCap.Lighting);

            composer.DrawAll3DObjects();
        }

        /// <summary>
        /// Puts the ray under the mouse, from the near to the far plane, into the composer's
        /// visualization settings, and keeps where it meets the bed.
        /// </summary>
        private void Aim(Point p)
        {
            UpdateCamera();
            Matrix4 inverse = Matrix4.Invert(view * projection);
            float x = 2f * p.X / Math.Max(1, Width) - 1, y = 1 - 2f * p.Y / Math.Max(1, Height);
            Vector4 near = Vector4.Transform(new Vector4(x, y, -1, 1), inverse);
            Vector4 far = Vector4.Transform(new Vector4(x, y, 1, 1), inverse);
            Vector3 start = near.Xyz / near.W, end = far.Xyz / far.W;
            composer.VisualizationSetting.EyeStartPoint = start;
            composer.VisualizationSetting.EyeEndPoint = end;
            if (start.Z != end.Z)
                onBed = start + (end - start) * (start.Z / (start.Z - end.Z));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            last = e.Location;
            Aim(e.Location);
            ObjectVisualizationSettingInfo setting = composer.VisualizationSetting;
            setting.MouseButtons = e.Button;
            setting.MouseStatus = MouseStatus.Down;
            setting.PickObjectByMouse = false;
            if (e.Button != MouseButtons.Left) return;
            downOnBed = onBed;
            MakeCurrent();
            if (composer.IsPickObjectByMouse())
            {
                moving = true;
                moveStart = composer.PushActionObjectMoveHistory(false);
                composer.ModifyXYZOffInitial();
            }
            else selecting = true;
            // The press is taken: no object picks itself while the mouse is dragged.
            setting.PickObjectByMouse = true;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Aim(e.Location);
            float dx = e.X - last.X, dy = e.Y - last.Y;
            last = e.Location;
            if (moving)
                composer.ModifyXYZOffsetsIncrementally(onBed.X - downOnBed.X, onBed.Y - downOnBed.Y, true);
            else if (e.Button == MouseButtons.Right)
            {
                yaw -= dx * 0.01f;
                pitch = MathHelper.Clamp(pitch + dy * 0.01f, -1.5f, 1.5f);
            }
            else if (e.Button == MouseButtons.Middle)
            {
                Vector3 forward = (target - eye).Normalized();
                Vector3 right = Vector3.Cross(forward, Vector3.UnitZ).Normalized(), up = Vector3.Cross(right, forward);
                float perPixel = 2 * distance * (float)Math.Tan(FieldOfView / 2) / Math.Max(1, Height);
                target += (up * dy - right * dx) * perPixel;
            }
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Aim(e.Location);
            ObjectVisualizationSettingInfo setting = composer.VisualizationSetting;
            setting.MouseButtons = e.Button;
            setting.MouseStatus = MouseStatus.Up;
            setting.PickObjectByMouse = false;
            // A press and release that moved nothing records nothing.
            if (moving && moveStart != null && composer.CanAddPushHistory(moveStart))
            {
                composer.actionObjectHistory.push(moveStart);
                composer.PushActionObjectMoveHistory();
            }
            if (selecting)
            {
                selecting = false;
                composer.SelectObjectFromRect(RectangleF.FromLTRB(Math.Min(downOnBed.X, onBed.X), Math.Min(downOnBed.Y, onBed.Y),
                    Math.Max(downOnBed.X, onBed.X), Math.Max(downOnBed.Y, onBed.Y)), true);
                setting.IsNeedSelection = true;
            }
            // The objects that pick on release (text) take the click in this pass.
            Render();
            if (setting.IsNeedSelection)
            {
                setting.IsNeedSelection = false;
                composer.selectMulitTreeNode();
            }
            moving = false;
            setting.MouseButtons = MouseButtons.None;
            setting.MouseStatus = MouseStatus.None;
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            distance *= e.Delta > 0 ? 0.85f : 1 / 0.85f;
            Invalidate();
        }
    }
}
