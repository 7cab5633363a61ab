/*
 * Creates ArrowAnnotation objects on request and lets the factory itself travel in an Android
 * Parcel. The factory has no state: WriteToParcel writes nothing and the Parcel constructor reads
 * nothing, so CreateFromParcel rebuilds an equivalent factory.
 */
using System;
using Android.Graphics;
using Android.OS;
using Java.Interop;

namespace EldeRex.Photos.Annotations {
  internal class ArrowAnnotationFactory : Java.Lang.Object, IAnnotationFactory {
    #region Constructors
    public ArrowAnnotationFactory() {
    }

    public ArrowAnnotationFactory(Parcel parcel) {
    }
    #endregion

    #region Methods
    public IAnnotationDrawable CreateAnnotation(Color color, int width, PointF startPoint) {
      return new ArrowAnnotation(color, width, startPoint);
    }

    public int DescribeContents() {
      return 0;
    }

    public void WriteToParcel(Parcel dest, [Android.Runtime.GeneratedEnum] ParcelableWriteFlags flags) {
    }
    #endregion

    #region Creator

    /// <summary>
    /// ExportField publishes this method's return value as the static Java CREATOR field, which
    /// Android reads to rebuild the factory from a Parcel.
    /// </summary>
    [ExportField("CREATOR")]
    public static ArrowAnnotationFactoryCreator InitializeCreator() {
      return new ArrowAnnotationFactoryCreator();
    }

    public class ArrowAnnotationFactoryCreator : Java.Lang.Object, IParcelableCreator {
      public Java.Lang.Object CreateFromParcel(Parcel source) {
        return new ArrowAnnotationFactory(source);
      }

      public Java.Lang.Object[] NewArray(int size) {
        return new ArrowAnnotationFactory[size];
      }
    }
    #endregion
  }
}
