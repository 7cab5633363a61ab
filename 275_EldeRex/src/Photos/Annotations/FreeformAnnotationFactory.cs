/*
 * Builds FreeformAnnotation objects for whoever holds an IAnnotationFactory, and makes the factory
 * an Android Parcelable. It keeps no fields, so nothing is written to or read from the Parcel and
 * every rebuilt factory behaves the same.
 */
using System;
using Android.Graphics;
using Android.OS;
using Java.Interop;

namespace EldeRex.Photos.Annotations {
  internal class FreeformAnnotationFactory : Java.Lang.Object, IAnnotationFactory {
    #region Constructors
    public FreeformAnnotationFactory() {
    }

    public FreeformAnnotationFactory(Parcel parcel) {
    }
    #endregion

    #region Methods
    public IAnnotationDrawable CreateAnnotation(Color color, int width, PointF startPoint) {
      return new FreeformAnnotation(color, width, startPoint);
    }

    public int DescribeContents() {
      return 0;
    }

    public void WriteToParcel(Parcel dest, [Android.Runtime.GeneratedEnum] ParcelableWriteFlags flags) {
    }
    #endregion

    #region Creator

    /// <summary>
    /// Android looks up the Java field named CREATOR on a Parcelable class; this attribute exposes
    /// the returned creator as that field, whose CreateFromParcel and NewArray rebuild factories.
    /// </summary>
    [ExportField("CREATOR")]
    public static FreeformAnnotationFactoryCreator InitializeCreator() {
      return new FreeformAnnotationFactoryCreator();
    }

    public class FreeformAnnotationFactoryCreator : Java.Lang.Object, IParcelableCreator {
      public Java.Lang.Object CreateFromParcel(Parcel source) {
        return new FreeformAnnotationFactory(source);
      }

      public Java.Lang.Object[] NewArray(int size) {
        return new FreeformAnnotationFactory[size];
      }
    }
    #endregion
  }
}
