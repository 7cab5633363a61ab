/*
 * Works as a Telerik RadImageEditor tool that crops to a fixed 500 by 120 area centered on the
 * image, shrunk to the image when the image is smaller. AttachUI takes the editor and preview
 * panel from the init info, places the crop adorner and watches it for changes; GetCommand and
 * GetContext then give the editor a crop command with the adorner's rectangle, and DetachUI undoes
 * the hookup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Media.Imaging;
using Telerik.Windows.Media.Imaging.Commands;
using Telerik.Windows.Media.Imaging.Tools;
using Telerik.Windows.Media.Imaging.Tools.UI;

namespace Ixrerio.UI.Low.TelerikTools
    {
    public class FixedSizeCropTool : ITool
        {
        /// <summary>
        /// Upper bounds for the crop area; ResetSettings uses the image's own width or height
        /// instead when that is smaller.
        /// </summary>
        private const int SignatureWidth = 500;
        private const int SignatureHeight = 120;
        private readonly CropAdorner cropAdorner;
        private RadImageEditor imageEditor;
        private bool isDirty;
        private Panel previewPanel;

        public FixedSizeCropTool()
            {
            this.cropAdorner = new CropAdorner();
            }

        public bool IsPreviewOverlay
            {
            get { return true; }
            }

        public bool AffectsLayout
            {
            get { return false; }
            }

        public IImageCommand GetCommand()
            {
            return ImageCommands.Crop;
            }

        public object GetContext()
            {
            System.Windows.Rect rect = this.cropAdorner.CropRect;
            // Each value of the adorner's rectangle is rounded to the nearest whole number because
            // the crop context takes integers.
            return new CropCommandContext(
                (int)Math.Round(rect.X),
                (int)Math.Round(this.cropAdorner.CropRect.Y),
                (int)Math.Round(this.cropAdorner.CropRect.Width),
                (int)Math.Round(this.cropAdorner.CropRect.Height));
            }

        public UIElement GetSettingsUI()
            {
            // Returning null gives the tool no settings panel.
            return null;
            }

        public void ResetSettings()
            {
            if (this.imageEditor != null && this.imageEditor.HasImage)
                {
                // Example: an 800 by 600 image gives a 500 by 120 box at X 150, Y 240; a 300 by
                // 100 image gives a 300 by 100 box at 0, 0. Integer division rounds the offsets
                // down.
                int width = this.imageEditor.Image.Width >= SignatureWidth ? SignatureWidth : this.imageEditor.Image.Width;
                int height = this.imageEditor.Image.Height >= SignatureHeight ? SignatureHeight : this.imageEditor.Image.Height;

                this.cropAdorner.CropRect = new System.Windows.Rect((this.imageEditor.Image.Width / 2) - (width / 2),
                    (this.imageEditor.Image.Height / 2) - (height / 2), width, height);
                // Cleared after the rectangle is placed, so a reset leaves the tool clean even
                // when the placement itself raised CropRectChanged.
                this.isDirty = false;
                }
            }

        public void AttachUI(ToolInitInfo previewInitInfo)
            {
            this.previewPanel = previewInitInfo.PreviewPanel;
            this.imageEditor = previewInitInfo.ImageEditor;
            // The editor must be stored before ResetSettings runs, since ResetSettings places
            // nothing while imageEditor is null.
            this.cropAdorner.ImageEditor = this.imageEditor;
            StyleManager.SetThemeFromParent(this.cropAdorner, this.imageEditor);

            // Alpha 0 makes the adorner's border fully transparent.
            this.cropAdorner.BorderBrush = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
            this.ResetSettings();
            // Subscribed only after ResetSettings, so the initial placement does not mark the tool
            // dirty.
            this.cropAdorner.CropRectChanged += this.cropAdorner_CropRectChanged;
            this.previewPanel.Children.Add(this.cropAdorner);
            }

        public void DetachUI()
            {
            this.cropAdorner.CropRectChanged -= this.cropAdorner_CropRectChanged;
            this.imageEditor = null;
            // Clears every child of the preview panel, not only the crop adorner.
            this.previewPanel.Children.Clear();
            this.previewPanel = null;
            }

        public bool IsDirty
            {
            get
                {
                return this.isDirty;
                }
            }

        private void cropAdorner_CropRectChanged(object sender, EventArgs e)
            {
            // Any change of the crop rectangle reported by the adorner marks the tool dirty until
            // the next ResetSettings.
            this.isDirty = true;
            }
        }
    }
