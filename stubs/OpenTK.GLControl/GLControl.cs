// Replaces GLControl of the OpenTK.GLControl library (namespace OpenTK): a Windows Forms control that
// carries an OpenTK 2.0 OpenGL context on its own window. The context lives as long as the window
// handle: it is made and made current before HandleCreated and Load are raised, and destroyed with
// the handle. Paint is raised for drawing; the host calls MakeCurrent and SwapBuffers itself.
// Under Mono's X11 Windows Forms the control's X window is created with the visual of the context's
// pixel format; display, screen, root and client window come from Mono's XplatUIX11 and Hwnd (found
// by reflection). Elsewhere (Windows) the context is made on the window handle.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform;

namespace OpenTK
{
    public class GLControl : UserControl
    {
        private const BindingFlags Internal = BindingFlags.NonPublic | BindingFlags.Static;

        private readonly GraphicsMode mode;
        private readonly Type x11;  // Mono's XplatUIX11 when Windows Forms runs on X11, else null
        private GraphicsContext context;
        private IWindowInfo windowInfo;
        private IntPtr visualInfo, colormap;
        private bool vsync;

        public GLControl() : this(null)
        {
        }

        public GLControl(GraphicsMode mode)
        {
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = false;
            // Native X11/WGL, not SDL2: the context goes on a window Windows Forms made.
            Toolkit.Init(new ToolkitOptions { Backend = PlatformBackend.PreferNative });
            this.mode = mode ?? GraphicsMode.Default;
            Assembly forms = typeof(Control).Assembly;
            Type driver = forms.GetType("System.Windows.Forms.XplatUIX11");
            if (driver != null && driver.IsInstanceOfType(forms.GetType("System.Windows.Forms.XplatUI").GetField("driver", Internal).GetValue(null)))
                x11 = driver;
        }

        public IGraphicsContext Context
        {
            get
            {
                EnsureHandle();
                return context;
            }
        }

        public bool VSync
        {
            get { return vsync; }
            set
            {
                vsync = value;
                if (context != null)
                {
                    context.MakeCurrent(windowInfo);
                    context.SwapInterval = value ? 1 : 0;
                }
            }
        }

        public void MakeCurrent()
        {
            EnsureHandle();
            context.MakeCurrent(windowInfo);
        }

        public void SwapBuffers()
        {
            EnsureHandle();
            context.SwapBuffers();
        }

        // The read buffer (the back buffer, unless the host chose another) as a top-down bitmap.
        public Bitmap GrabScreenshot()
        {
            MakeCurrent();
            var bitmap = new Bitmap(ClientSize.Width, ClientSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            BitmapData data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.WriteOnly, bitmap.PixelFormat);
            GL.PixelStore(PixelStoreParameter.PackAlignment, 4);  // the bitmap's rows are padded to 4 bytes
            GL.ReadPixels(0, 0, bitmap.Width, bitmap.Height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, PixelType.UnsignedByte, data.Scan0);
            bitmap.UnlockBits(data);
            bitmap.RotateFlip(RotateFlipType.RotateNoneFlipY);
            return bitmap;
        }

        private void EnsureHandle()
        {
            if (!IsHandleCreated)
                CreateHandle();
        }

        private object X11Field(string name)
        {
            return x11.GetField(name, Internal).GetValue(null);
        }

        // On X11 the context comes first: its pixel format names the visual the window must have.
        // Mono makes the client window with XplatUIX11.CustomVisual/CustomColormap when both are set.
        protected override void CreateHandle()
        {
            if (x11 == null)
            {
                base.CreateHandle();
                return;
            }
            var display = (IntPtr)X11Field("DisplayHandle");
            var screen = (int)X11Field("ScreenNo");
            var root = (IntPtr)X11Field("RootWindow");
            context = new GraphicsContext(mode, Utilities.CreateX11WindowInfo(display, screen, IntPtr.Zero, root, IntPtr.Zero));
            if (visualInfo == IntPtr.Zero)
            {
                var template = new XVisualInfo { VisualID = context.GraphicsMode.Index.Value, Screen = screen };
                int count;
                visualInfo = XGetVisualInfo(display, VisualIDMask | VisualScreenMask, ref template, out count);
            }
            var info = (XVisualInfo)Marshal.PtrToStructure(visualInfo, typeof(XVisualInfo));
            // Mono creates the client window with its parent's depth; another depth would not do.
            if (info.Depth != XDefaultDepth(display, screen))
            {
                base.CreateHandle();
                return;
            }
            if (colormap == IntPtr.Zero)
                colormap = XCreateColormap(display, root, info.Visual, 0);
            FieldInfo customVisual = x11.GetField("CustomVisual", Internal), customColormap = x11.GetField("CustomColormap", Internal);
            object oldVisual = customVisual.GetValue(null), oldColormap = customColormap.GetValue(null);
            customVisual.SetValue(null, info.Visual);
            customColormap.SetValue(null, colormap);
            try
            {
                base.CreateHandle();
            }
            finally
            {
                customVisual.SetValue(null, oldVisual);
                customColormap.SetValue(null, oldColormap);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            if (x11 == null)
            {
                windowInfo = Utilities.CreateWindowsWindowInfo(Handle);
                context = new GraphicsContext(mode, windowInfo);
            }
            else
            {
                Type hwnd = typeof(Control).Assembly.GetType("System.Windows.Forms.Hwnd");
                object window = hwnd.GetMethod("ObjectFromHandle", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { Handle });
                var client = (IntPtr)hwnd.GetProperty("ClientWindow").GetValue(window, null);
                windowInfo = Utilities.CreateX11WindowInfo((IntPtr)X11Field("DisplayHandle"), (int)X11Field("ScreenNo"), client, (IntPtr)X11Field("RootWindow"), visualInfo);
            }
            context.MakeCurrent(windowInfo);
            context.LoadAll();  // the GL entry points; needs the context current
            if (vsync)
                context.SwapInterval = 1;
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (context != null)
            {
                context.Dispose();
                context = null;
            }
            windowInfo = null;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!disposing || x11 == null)
                return;
            if (colormap != IntPtr.Zero)
                XFreeColormap((IntPtr)X11Field("DisplayHandle"), colormap);
            if (visualInfo != IntPtr.Zero)
                XFree(visualInfo);
            colormap = visualInfo = IntPtr.Zero;
        }

        private const int VisualIDMask = 1, VisualScreenMask = 2;

        [StructLayout(LayoutKind.Sequential)]
        private struct XVisualInfo
        {
            public IntPtr Visual;
            public IntPtr VisualID;
            public int Screen;
            public int Depth;
            public int Class;
            public IntPtr RedMask, GreenMask, BlueMask;
            public int ColormapSize;
            public int BitsPerRgb;
        }

        [DllImport("libX11")]
        private static extern IntPtr XGetVisualInfo(IntPtr display, int mask, ref XVisualInfo template, out int count);

        [DllImport("libX11")]
        private static extern int XDefaultDepth(IntPtr display, int screen);

        [DllImport("libX11")]
        private static extern IntPtr XCreateColormap(IntPtr display, IntPtr window, IntPtr visual, int alloc);

        [DllImport("libX11")]
        private static extern int XFreeColormap(IntPtr display, IntPtr colormap);

        [DllImport("libX11")]
        private static extern int XFree(IntPtr data);
    }
}
