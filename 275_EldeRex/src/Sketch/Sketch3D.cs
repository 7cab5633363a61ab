/*
 * An OpenGL ES 1 view that draws the current workspace document through the workspace controller's
 * engine. Touches go to a SketchTouch made by Initialize. OnResize stores the viewport size and
 * calls StartAnimating. StartAnimating initializes and clears the GL renderer, draws the document
 * once and renders one frame. After that, each RenderFrame event calls DoRender, which redraws the
 * document and presents it. StopAnimating pauses the view and releases the framebuffer so a later
 * start can set it up again.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.ES11;
using OpenTK.Platform.Android;
using Shared.Util;
using Sketch.Sys;
using Sketch.UI.Logic;
using EldeRex.AndroidShared;

namespace EldeRex.Sketch
{
   // used to interface the opengl interaction with the rest of the view
   public class Sketch3D : AndroidGameView
   {
      /// <summary>
      /// The controller is looked up on each access, so it follows whichever project model is
      /// current.
      /// </summary>
      static WorkspaceController WkspController => ModelManager.CurrentProjectModel.WorkspaceController;

      UIInfo _uiInfo = new UIInfo();

      int viewportWidth;
      int viewportHeight;
      private SketchTouch _touch;

      public Sketch3D(Context context, IAttributeSet attrs) : base(context, attrs)
      {
      }

      protected Sketch3D(IntPtr doNotUse, JniHandleOwnership transfer) : base(doNotUse, transfer)
      {
      }

      /// <summary>
      /// Until this is called, OnTouchEvent passes every event straight to the base view.
      /// </summary>
      public void Initialize(ISketchTouch touch)
      {
         _touch = new SketchTouch(WkspController, _uiInfo, Context, touch);
      }

      public override bool OnTouchEvent(MotionEvent e)
      {
         if (_touch != null)
         {
            if (_touch.HandleMotionEvent(e))
            {
               var ren = (WkspController.Engine as RenderOpengl);
               var bgColor = new Color4(1f, 1f, 1f, 0f);
               // After a handled gesture the GL renderer is cleared to transparent white so the
               // next frame redraws from nothing. Other engines are not cleared here.
               ren?.Clear(bgColor.ToArgb());
               return true;
            }
         }
         return base.OnTouchEvent(e);
      }

      protected override void OnLoad(EventArgs e)
      {
         base.OnLoad(e);
         UpdateFrame += (object sender, FrameEventArgs ex) =>
         {
         };
         RenderFrame += (object sender, FrameEventArgs ex) =>
         {
            DoRender();
         };
         // Starts the view's frame loop; from then on each RenderFrame event redraws through
         // DoRender.
         Run(20);
      }

      protected override void OnResize(EventArgs e)
      {
         viewportHeight = Height;
         viewportWidth = Width;
         // StartAnimating returns early while either size is zero or less, so a resize with real
         // dimensions is what lets it proceed.
         StartAnimating();
      }

      protected override void CreateFrameBuffer()
      {
         // Setup first tries the default graphics mode, then an empty colour format with no depth,
         // stencil or samples, and throws only if both attempts fail.
         ContextRenderingApi = GLVersion.ES1;
         try
         {
            Log.Verbose("GLCube", "Loading with default settings");
            // if you don't call this, the context won't be created
            base.CreateFrameBuffer();
            return;
         }
         catch (Exception e)
         {
            Log.Verbose("GLCube", "{0}", e);
         }
         try
         {
            Log.Verbose("GLCube", "Loading with custom Android settings (low mode)");
            GraphicsMode = new AndroidGraphicsMode(OpenTK.Graphics.ColorFormat.Empty, 0, 0, 0, 0, false);
            base.CreateFrameBuffer();
            return;
         }
         catch (Exception e)
         {
            Log.Verbose("GLCube", "{0}", e);
         }
         throw new Exception("Can't load egl, aborting");
      }

      public bool IsAnimating { get; private set; }

      public void StartAnimating()
      {
         if (IsAnimating) return;
         if (viewportWidth <= 0 || viewportHeight <= 0) return;
         if (!(WkspController.Engine is RenderBase3d)) return;

         RenderOpengl ren = (WkspController.Engine as RenderOpengl);
         if (ren != null)
         {
            ren.Initialize();
            var bgColor = new Color4(1f, 1f, 1f, 0f);
            ren.Clear(bgColor.ToArgb());
            WkspController.DrawDoc(WkspController.Engine);

            //need to render a frame or the opengl texture doesnt know about the newly drawn lines/text until the user interacts
            DoRender();

            // This is set only when the engine is a RenderOpengl, so for other engines a later
            // resize tries again.
            IsAnimating = true;
         }
      }

      public void StopAnimating()
      {
         if (!IsAnimating) return;
         Pause();
         // IsAnimating is reset after the framebuffer is destroyed, so the next StartAnimating
         // runs the full setup again.
         DestroyFrameBuffer();
         IsAnimating = false;
      }

      bool DrawDocToBg()
      {
         // A 2D engine returns false here, which makes DoRender skip every GL call.
         if (WkspController == null || WkspController.Engine is RenderBase2d) return false;
         WkspController.ConfigureEngine(WkspController.Engine);
         WkspController.Engine.Start();
         var p = DrawProps.GetDrawProp(DrawingProps.BACKGROUND_3D) as DrawProps;
         // The engine is configured and started before it is cleared with the 3D background fill
         // colour. It is finished only after the current edit operation and the document have been
         // drawn.
         WkspController.Engine.Clear(p.FillColor);
         WkspController.CurrentEditOpPaint(_uiInfo);
         WkspController.DrawDoc(WkspController.Engine);
         WkspController.Engine.Finish();
         return true;
      }

      void DoRender()
      {
         if (DrawDocToBg())
         {
            RenderOpengl opengl = (WkspController.Engine as RenderOpengl);

            // The GL context is made current before the renderer draws, and SwapBuffers then shows
            // the finished frame.
            MakeCurrent();
            opengl.RenderFrame();
            SwapBuffers();
         }
      }
   }
}
