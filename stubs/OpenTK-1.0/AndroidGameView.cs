// A plain stand-in of Xamarin.Android's OpenTK Android game view (OpenTK.Platform.Android) for running the app's own code
// under Mono: there is no GL surface, so OnLoad is never raised and Run, MakeCurrent and SwapBuffers do nothing. OpenTK's
// GL entry points are loaded from the machine's GLES 1 library (libglvnd's libGLESv1_CM.so.1), where no context is ever
// current, so the app's GL calls do nothing, as a device's do without a context.
using System;
using System.Runtime.InteropServices;
using Android.Content;
using Android.Runtime;
using Android.Util;
using OpenTK;
using OpenTK.Graphics;

namespace OpenTK.Platform.Android
{
    public class AndroidGameView : global::Android.Views.SurfaceView
    {
        // A GraphicsContext made for an outside context (handle 1, which OpenTK then takes as current) loads all of
        // OpenTK's bindings, ES11 among them, through its getAddress: dlsym on the GLES 1 library.
        static AndroidGameView()
        {
            var gles = dlopen("libGLESv1_CM.so.1", 2);
            var handle = new ContextHandle((IntPtr)1);
            new GraphicsContext(handle, name => dlsym(gles, name), () => handle);
        }
        [DllImport("libdl.so.2")] static extern IntPtr dlopen(string file, int mode);
        [DllImport("libdl.so.2")] static extern IntPtr dlsym(IntPtr library, string name);

        public AndroidGameView(Context context) : base(context) { }
        public AndroidGameView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AndroidGameView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public GraphicsMode GraphicsMode { get; set; }
        public GLVersion ContextRenderingApi { get; set; }
        public bool AutoSetContextOnRenderFrame { get; set; } = true;
        public bool RenderOnUIThread { get; set; } = true;
        public event EventHandler<FrameEventArgs> UpdateFrame;
        public event EventHandler<FrameEventArgs> RenderFrame;
        public event EventHandler<EventArgs> Load;
        public event EventHandler<EventArgs> Unload;
        protected virtual void OnLoad(EventArgs e) => Load?.Invoke(this, e);
        protected virtual void OnUnload(EventArgs e) => Unload?.Invoke(this, e);
        protected virtual void OnResize(EventArgs e) { }
        protected virtual void OnRenderFrame(FrameEventArgs e) => RenderFrame?.Invoke(this, e);
        protected virtual void OnUpdateFrame(FrameEventArgs e) => UpdateFrame?.Invoke(this, e);
        protected virtual void CreateFrameBuffer() { }
        protected virtual void DestroyFrameBuffer() { }
        public void Run() { }
        public void Run(double updatesPerSecond) { }
        public void Stop() { }
        public void Pause() { }
        public void Resume() { }
        public void MakeCurrent() { }
        public void SwapBuffers() { }
    }

    public class AndroidGraphicsMode : GraphicsMode
    {
        public AndroidGraphicsMode(ColorFormat color, int depth, int stencil, int samples, int buffers, bool stereo) : base(color, depth, stencil, samples, ColorFormat.Empty, buffers, stereo) { }
    }

    public enum GLVersion { ES1 = 1, ES2 = 2, ES3 = 3 }
}
