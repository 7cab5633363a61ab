using System;
using System.Diagnostics; 
using System.Linq;

namespace System
{
    /// <summary>
    /// Debug helpers whose calls the compiler drops unless DEBUG is defined.
    /// </summary>
    public static class DebugUtil
    {
        /// <summary>
        /// Compare the image with the annotated image, writing to the console window if they match or not.
        /// Conditional on the DEBUG build configuration being enabled.
        /// </summary>
        /// <param name="image">The Image data.</param>
        /// <param name="annotationImage">The Annotation Image data.</param>
        /// <param name="context">The context represents COMPARE or SKETCHVIEW</param>
        [Conditional("DEBUG")]
        public static void CompareImage(byte[] image, byte[] annotationImage, string context)
        {
            if (image == null)
            {
                Console.WriteLine("{0} Image is NULL.", context);
                return;
            }
            if (annotationImage == null)
            {
                Console.WriteLine("{0} Annotation image is NULL.", context);
                return;
            }

            // Byte-by-byte comparison; arrays of different lengths are always reported as
            // different.
            bool isIdentical = image.SequenceEqual(annotationImage);

            Console.WriteLine("{0} Image and Annotation Image are {1}", context, isIdentical ? "EQUAL" : "DIFFERENT");
        }
    }
}
