using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Core.UI;

using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;

namespace Ixrerio.UI.Low
{
    public partial class SketchImagePopupView : SketchImagePopupViewWrapper
    {             
        public static SketchImagePopupView Instance;

        public SketchImagePopupView() 
            : base()
        {           
            InitializeComponent();            
        }

        /// <summary>
        /// One shared window is reused across calls; a new one is built only after the previous one
        /// has closed.
        /// </summary>
        public static void ModelessDisplayInit(Point loc, byte[] imageBytes)
        {
            if (Instance == null)
            {
                SketchImagePopupModel dataModel = new SketchImagePopupModel();                
                SketchImagePopupPresenter presenter = new SketchImagePopupPresenter(dataModel);

                // The close handler clears Instance, so the next call builds a fresh window.
                presenter.WindowClosedEvent += InstanceClosed;

                Instance = new SketchImagePopupView();
                Instance.Initialize(presenter);
            }

            // The image, size, topmost state and position are reset on every call, including
            // reuse.
            Instance._presenter.Image = imageBytes;
            Instance.Topmost = true;
            Instance._zoomBox.Height = 600;
            Instance._zoomBox.Width = 600;
            Instance.SetLocation(loc);
            Instance.Focus();
            Instance.Show();
        }

        public static void CloseDisplay()
        {
            if (Instance != null)
            {
                Instance.Close();
            }
        }

        static void InstanceClosed(SketchImagePopupModel model)
        {
            Instance = null;
        }

        public void SetLocation(Point loc)
        {
            // Manual startup location is required for Top and Left to take effect.
            WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
            Top = loc.Y;
            Left = loc.X;
        }
        
    }
}
