/*
 * Lets the user turn the document's compass in steps of 22.5 degrees and previews it as a rotated
 * image. After the owning dialog calls Initialize, FormInit builds the group box, image and
 * slider, saves the starting rotation and sets the slider to match it. Each slider move writes
 * CompassRotation on the document at once and re-rotates the image. FormExit must therefore run
 * when the dialog closes: on cancel it puts the saved rotation back, and in either case it unhooks
 * the slider.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Windows.Media.Imaging;

using Sketch.Sys;
using Sketch.Busi;
using Sketch.UI.Logic;
using Sketch.Data.Res;
using Core.UI;
using Core.Sys;

namespace Sketch.UI
{
    public class ViewLegendPage : BasePropPage
    {
        /// <summary>
        /// Number of slider steps in a full turn; each step is 360 / 16 = 22.5 degrees, and the
        /// midpoint 8 means 0 degrees.
        /// </summary>
        private const int ROTATION_SLIDE_SIZE = 16;

        private ViewPropDlg _viewPropDlg;
        /// <summary>
        /// Rotation at the moment the page opened, restored by FormExit when the dialog is
        /// cancelled.
        /// </summary>
        private double _prevRotation;
        private BitmapImage _origImage;
        private Busi.View _pView;
        #region Initialization
        #region constructors / dialog set up
        /// <summary>
        /// default construct
        /// </summary>
        public ViewLegendPage()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }
        public void Initialize(BasePropDlg propDlg)
        {
            base.Initialize(propDlg);
            _origImage = RC.GetImageResource("illus.compass.png");
      
            _viewPropDlg = (ViewPropDlg)propDlg;
            // GetObj is cast straight to a view, so the dialog must already have resolved its
            // object before calling Initialize.
            _pView = (Busi.View)_viewPropDlg.GetObj();
           
            FormInit();

          }

       
        private void _trackRotateBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            int value = checked((int)_trackRotateBar.Value);
            // Maps slider value v to (8 - v) * 22.5 degrees: v = 0 gives 180, v = 4 gives 90, v =
            // 8 gives 0, v = 16 gives -180.
            double temp = (double)(checked(ROTATION_SLIDE_SIZE / 2 - value)) * 360 / ROTATION_SLIDE_SIZE;
            // Skips the write and the redraw when this step already matches the document's
            // rotation.
            if (!SysMath.DoubleEQ(temp, _viewPropDlg.GetDocument().CompassRotation))
            {
                _viewPropDlg.GetDocument().CompassRotation = temp;
                UpdateImage();
            }
        }
        public override void FormExit(bool commit)
        {
            if (commit)
            {
                _viewPropDlg.GetDocument().CompassRotation = _viewPropDlg.GetDocument().CompassRotation;
            } 
            else
            {
                // The slider writes to the document while the page is open, so cancelling must put
                // back the rotation captured in FormInit.
                _viewPropDlg.GetDocument().CompassRotation = this._prevRotation;   
            }
            // Detaching the handler stops later slider events from reaching the document; the null
            // check makes a second call do nothing.
            if (_trackRotateBar != null)
            {
                _trackRotateBar.ValueChanged-=new RoutedPropertyChangedEventHandler<double>(_trackRotateBar_ValueChanged);
                _trackRotateBar = null;
            }
        }


        public void UpdateImage()
        {
            double degrees = _viewPropDlg.GetDocument().CompassRotation;
            // The image turns the opposite way to the stored rotation, kept within 0..360: 90
            // becomes 270, -90 becomes 90, and 0 stays 0.
            if (degrees > 0)
            {
                degrees = 360 - degrees;
            }
            else
            {
                degrees = 0 - degrees;
            }
            // Rotates about the image centre, which is (64, 64) for the 128 by 128 image built in
            // CreateUI.
            _imageImg.RenderTransform = new System.Windows.Media.RotateTransform() { Angle = degrees, CenterX = _imageImg.Width * 0.5, CenterY = _imageImg.Height * 0.5 };
        }
     

        private void FormInit()
        {
            this.CreateUI();
            // Saved before the slider is set, because setting the slider can already change the
            // document's rotation.
            _prevRotation = _viewPropDlg.GetDocument().CompassRotation;
            _trackRotateBar.Minimum = 0;
            _trackRotateBar.Maximum = ROTATION_SLIDE_SIZE;
            // Inverse of the handler's mapping, truncated toward zero: 90 degrees gives 8 - 4 = 4,
            // and 30 degrees gives 8 - 1 = 7, which stands for 22.5 degrees.
            int value = checked(ROTATION_SLIDE_SIZE / 2 - (int)((_viewPropDlg.GetDocument().CompassRotation / 360) * ROTATION_SLIDE_SIZE));
            // CreateUI has already hooked ValueChanged, so if this changes the slider's value the
            // handler writes the snapped rotation back to the document.
            _trackRotateBar.Value = value;
            _origImage = (BitmapImage)_imageImg.Source;
            

            Busi.View pView = (Busi.View)_pView;
            List<Busi.View> viewList = new List<Busi.View>();
            // Takes the first view matching flag 0x0002 and copies its current level (View.LevelID) into
            // the edited view.
            pView.Document.GetViews(viewList, 0x0002);
            Busi.View pOpenView = viewList.Count > 0 ? viewList[0] : null;
            if (pOpenView != null)
            {
                pView.LevelID = pOpenView.LevelID;
            }

      
            UpdateImage();
     
        }
        private void CreateUI()
        {

            _groupBox = new Telerik.Windows.Controls.GroupBox();
            _groupBox.Header = RC.GetStr("COMPASS_ROTATION");
            _groupBox.Margin = new Thickness(0);
            _groupBox.Width = 220;
            _groupBox.Height = 200;

            _canvas = new Canvas( );
            _canvas.Margin = new Thickness(-6);
            _imageImg = new System.Windows.Controls.Image();
            _imageImg.Width = 128;
            _imageImg.Height = 128;
            _imageImg.HorizontalAlignment = HorizontalAlignment.Center;
            _imageImg.VerticalAlignment = VerticalAlignment.Top;
            _imageImg.Margin = new Thickness(50,20,0,0);
            _imageImg.Source = _origImage;
 
            _trackRotateBar = new RadSlider();
            _trackRotateBar.Width = 166;
            _trackRotateBar.Height = 20;
            _trackRotateBar.Margin = new Thickness(30, 156, 0, 0);
            _trackRotateBar.HorizontalAlignment = HorizontalAlignment.Center;
            _trackRotateBar.VerticalAlignment = VerticalAlignment.Top;
            _trackRotateBar.Minimum = 0;
            // Matches ROTATION_SLIDE_SIZE; steps of 1 keep the slider on whole 22.5 degree stops.
            _trackRotateBar.Maximum = 16;
            _trackRotateBar.SmallChange = 1;
            _trackRotateBar.LargeChange = 1;
            _trackRotateBar.ValueChanged+=new RoutedPropertyChangedEventHandler<double>(_trackRotateBar_ValueChanged);

            _canvas.Children.Add(_imageImg);
            _canvas.Children.Add(_trackRotateBar);

            _groupBox.Content = _canvas;

            LayoutRoot.Children.Add(_groupBox);
            
        }

        private Telerik.Windows.Controls.GroupBox _groupBox;
        private Canvas _canvas; 
        private System.Windows.Controls.Image _imageImg;
        private RadSlider _trackRotateBar;


        #endregion
    }
        #endregion
}
