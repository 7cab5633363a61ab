/*
 * Hands out RectangleAnnotation objects through IAnnotationFactory and can itself be put into an
 * Android Parcel. With no fields, it writes nothing when parcelled and reads nothing back, so
 * CreateFromParcel yields a factory that works like the original.
 */
using System;
using Android.Graphics;
using Android.OS;
using Java.Interop;

namespace EldeRex.Photos.Annotations {
  internal class RectangleAnnotationFactory : Java.Lang.Object, IAnnotationFactory {
    #region Constructors
    public RectangleAnnotationFactory() {
    }

    public RectangleAnnotationFactory(Parcel parcel) {
    }
    #endregion

    #region Methods
    public IAnnotationDrawable CreateAnnotation(Color color, int width, PointF startPoint) {
      return new RectangleAnnotation(color, width, startPoint);
    }

    public int DescribeContents() {
      return 0;
    }

    public void WriteToParcel(Parcel dest, [Android.Runtime.GeneratedEnum] ParcelableWriteFlags flags) {
    }
    #endregion

    #region Creator

    /// <summary>
    /// This static method supplies the Java CREATOR field that Android needs to turn a Parcel back
    /// into a RectangleAnnotationFactory.
    /// </summary>
    [ExportField("CREATOR")]
    public static RectangleAnnotationFactoryCreator InitializeCreator() {
      return new RectangleAnnotationFactoryCreator();
    }

    public class RectangleAnnotationFactoryCreator : Java.Lang.Object, IParcelableCreator {
      public Java.Lang.Object CreateFromParcel(Parcel source) {
        return new RectangleAnnotationFactory(source);
      }

      public Java.Lang.Object[] NewArray(int size) {
        return new RectangleAnnotationFactory[size];
      }
    }
    #endregion
  }
}
