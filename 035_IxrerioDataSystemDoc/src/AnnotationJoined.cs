using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
    // The image annotations as Jalterel.Core.Pricelist's interfaces, which the project documents' images
    // (Ixrerio.Data.ProjDoc's ProjImageDoc and ItemImageDoc, through IImageDoc.AnnotationCollection) hand out.
    // Items is a live list over the child elements; CreateItem gives an unattached annotation to add to Items.

    public partial class AnnotationDoc : Jalterel.Core.Pricelist.IAnnotationDoc
    {
        // The two members Core.Data's copy of the annotation holds and this one lacked, under the same element names.
        private static readonly XMLTag TAG_OPACITY_J = XMLTagStrings.GetTag("Opacity");
        private static readonly XMLTag TAG_FONT_COLOR_J = XMLTagStrings.GetTag("FontColor");

        public double Opacity
        {
            get { return ReadDouble(TAG_OPACITY_J); }
            set { Write(TAG_OPACITY_J, value); }
        }

        /// <summary>
        /// Null while no font color is stored; setting null leaves the stored color as it is.
        /// </summary>
        public uint? FontColor
        {
            get { uint color; return ReadUInt(TAG_FONT_COLOR_J, out color) ? color : (uint?)null; }
            set { if (value.HasValue) Write(TAG_FONT_COLOR_J, value.Value); }
        }
    }

    public partial class AnnotationCollectionDoc : Jalterel.Core.Pricelist.IAnnotationCollectionDoc
    {
        public IList<Jalterel.Core.Pricelist.IAnnotationDoc> Items => new XactDocList<Jalterel.Core.Pricelist.IAnnotationDoc, AnnotationDoc>(this);
        public Jalterel.Core.Pricelist.IAnnotationDoc CreateItem() => new AnnotationDoc();
    }
}
