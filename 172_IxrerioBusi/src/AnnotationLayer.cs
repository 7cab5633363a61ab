/*
 * Holds one layer's rotation angle, width, height and the collection of annotations it carries.
 */
using System.Collections.Generic;

namespace Ixrerio.Busi
{
    public class AnnotationLayer
    {
        public double AngleOfRotation { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public ICollection<Annotation> AnnotationCollection { get; set; }
    }
}
