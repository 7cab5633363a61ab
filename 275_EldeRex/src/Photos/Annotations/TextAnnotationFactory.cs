/*
 * Creates text annotations and can be passed through an Android Parcel. The factory holds no
 * state, so writing it saves nothing and the parcel constructor reads nothing back.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace EldeRex.Photos.Annotations
{
    internal class TextAnnotationFactory : Java.Lang.Object, IAnnotationFactory
    {
        public TextAnnotationFactory()
        {

        }

        public TextAnnotationFactory(Parcel parcel)
        {

        }

        public IAnnotationDrawable CreateAnnotation(Color color, int width, PointF startPoint)
        {
            return new TextAnnotation(color, width, startPoint);
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {

        }

        /// <summary>
        /// Android finds a Parcelable's creator through a static Java field named CREATOR, which
        /// ExportField generates from this method.
        /// </summary>
        [ExportField("CREATOR")]
        public static TextAnnotationFactoryCreator InitializeCreator()
        {
            return new TextAnnotationFactoryCreator();
        }

        public class TextAnnotationFactoryCreator : Java.Lang.Object, IParcelableCreator
        {
            public Java.Lang.Object CreateFromParcel(Parcel source)
            {
                return new TextAnnotationFactory(source);
            }

            public Java.Lang.Object[] NewArray(int size)
            {
                // The array has the concrete element type, so Java-side casts to the factory array
                // type succeed.
                Java.Lang.Object[] array = new TextAnnotationFactory[size];
                return array;
            }
        }
    }
}
