// A plain stand-in of the Android Image Cropper binding (Com.Theartofdev.Edmodo.Cropper) for running the app's own code
// under Mono: the crop view keeps its bitmap, rotation and crop rectangle (the whole image unless set).
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Com.Theartofdev.Edmodo.Cropper
{
    public class CropImageView : Android.Widget.FrameLayout
    {
        Bitmap bitmap;
        Rect crop;
        public CropImageView(Context context) : base(context) { }
        public CropImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void SetImageBitmap(Bitmap bitmap) { this.bitmap = bitmap; crop = null; }
        public void SetImageUriAsync(Android.Net.Uri uri) => SetImageBitmap(BitmapFactory.DecodeFile(uri.Path));
        public int RotatedDegrees { get; set; }
        public Rect WholeImageRect => bitmap == null ? null : new Rect(0, 0, bitmap.Width, bitmap.Height);
        public Rect CropRect { get => crop ?? WholeImageRect; set => crop = value; }
        public Bitmap CroppedImage => bitmap == null || CropRect == null ? null : Bitmap.CreateBitmap(bitmap, CropRect.Left, CropRect.Top, CropRect.Width(), CropRect.Height());
        public void SetGuidelines(Guidelines guidelines) { }
        public void RotateImage(int degrees) => RotatedDegrees = (RotatedDegrees + degrees) % 360;
        public void SetAspectRatio(int aspectRatioX, int aspectRatioY) { }
        public bool FixAspectRatio { get; set; }
        public sealed class Guidelines : Java.Lang.Object
        {
            public static readonly Guidelines Off = new Guidelines(), OnTouch = new Guidelines(), On = new Guidelines();
        }
    }

    public static class CropImage { }
}
