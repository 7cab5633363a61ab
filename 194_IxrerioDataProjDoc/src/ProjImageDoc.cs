/*
 * Wraps one IMAGE element of a project document. It adds an integer ID written with an IMG prefix,
 * a filter reference, and two flag attributes. The flags FromPhotoReport and IsGeneric are stored
 * as "1" or "0" strings through the private XpertString and IsGenString properties, which go to
 * the base ReadString and Write helpers. The other image fields are exposed through the interface
 * by forwarding to the base class, and a static helper builds description text from an address and
 * coordinates.
 */
using System;
using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
	public partial class ProjImageDoc : ImageDoc, IImageDoc
	{

		/// <summary>
		/// Element tag shared by the parameterless and parent constructors and returned by EleTag,
		/// so new and attached images use the same element name.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IMAGE");
		public static readonly XMLTag ATTR_FILTER_ID = XMLTagStrings.GetTag("filterID");
        /// <summary>
        /// Attribute holding the FromPhotoReport flag as text; only its public boolean wrapper is
        /// meant to be used.
        /// </summary>
        private static readonly XMLTag ATTR_XPERT = XMLTagStrings.GetTag("XPRT");
        private static readonly XMLTag ATTR_ISGEN = XMLTagStrings.GetTag("isGen");

        /// <summary>
        /// Prefix the base ID helpers use for the stored ID text; the schema pattern below expects
        /// it followed by digits.
        /// </summary>
        private const string ID_PREFIX = "IMG";

        public ProjImageDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Builds the image from an existing image by passing it to the base peer constructor.
        /// </summary>
        public ProjImageDoc(ProjImageDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Builds the image under the given parent element, using the IMAGE tag.
        /// </summary>
        public ProjImageDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public void Assign(ProjImageDoc peer)
        {
            base.Assign(peer);
        }

        public int ID
        {
            // The stored attribute is a string matching IMG plus digits, while the property
            // exposes it as an int; the prefix is handed to the base helpers for that conversion
            // in both directions.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Pattern = "IMG[0-9]+", Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return base.ReadIDAttribute(ProjImageDoc.IDPrefix);
            }
            set
            {
                base.WriteIDAttribute(ProjImageDoc.IDPrefix, value);
            }
        }

        public string FilterID
        {
            // Holds the reference as plain text; the schema expects PRE followed by digits, but
            // the setter writes any string unchanged.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Pattern = "PRE[0-9]+", Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return base.ReadString(ProjImageDoc.ATTR_FILTER_ID);
            }
            set
            {
                base.Write(ProjImageDoc.ATTR_FILTER_ID, value);
            }
        }

        public bool FromPhotoReport
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Only the exact text "1" counts as true; a missing attribute, "0" or any other
                // value reads as false.
                string s = XpertString;
                if (s == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                string s;
                if (value)
                {
                    // The setter always writes an explicit "1" or "0", so after any assignment the
                    // attribute is present.
                    s = "1";
                }
                else
                {
                    s = "0";
                }

                XpertString = s;
            }
        }

        public bool IsGeneric
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Follows the same rule as FromPhotoReport: only "1" is true.
                string s = IsGenString;
                if (s == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                string s;
                if (value)
                {
                    s = "1";
                }
                else
                {
                    s = "0";
                }
                IsGenString = s;
            }
        }

        [NotNull]
        public static string IDPrefix
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return ID_PREFIX; }
        }

        private string XpertString
        {
            // Kept private so callers go through the boolean FromPhotoReport, which limits written
            // values to "1" and "0".
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return base.ReadString(ProjImageDoc.ATTR_XPERT);
            }
            set
            {
                base.Write(ProjImageDoc.ATTR_XPERT, value);
            }
        }

        private string IsGenString
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return base.ReadString(ProjImageDoc.ATTR_ISGEN);
            }
            set
            {
                base.Write(ProjImageDoc.ATTR_ISGEN, value);
            }
        }

        /// <summary>
        /// The explicit interface members that follow each forward straight to the matching base
        /// property, adding no checks or conversions.
        /// </summary>
        string IImageDoc.Type
        {
            get { return base.Type; }
            set { base.Type = value; }
        }

        byte[] IImageDoc.ThumbnailImage
        {
            get { return base.ThumbnailImage; }
            set { base.ThumbnailImage = value; }
        }

        string IImageDoc.Desc
        {
            get { return base.Desc; }
            set { base.Desc = value; }
        }

        XWDateTime IImageDoc.DateTaken
        {
            get { return base.DateTaken; }
            set { base.DateTaken = value; }
        }

        string IImageDoc.TakenBy
        {
            get { return base.TakenBy; }
            set { base.TakenBy = value; }
        }

        double IImageDoc.Xscale
        {
            get { return base.Xscale; }
            set { base.Xscale = value; }
        }

        double IImageDoc.Yscale
        {
            get { return base.Yscale; }
            set { base.Yscale = value; }
        }

        double IImageDoc.Latitude
        {
            get { return base.Latitude; }
            set { base.Latitude = value; }
        }

        double IImageDoc.Longitude
        {
            get { return base.Longitude; }
            set { base.Longitude = value; }
        }

        double IImageDoc.Heading
        {
            get { return base.Heading; }
            set { base.Heading = value; }
        }

        public static string FormatAddressForDesc(string searchAddress, double lat, double lon)
        {
            // A null address gives an empty start; otherwise the address is followed by a newline
            // so the coordinates go on their own line.
            string desc = searchAddress == null ? "" : searchAddress + "\n";
            // Latitude and longitude both zero is treated as having no location, and the
            // coordinate text is skipped; if either is non-zero, both are added.
            if (lat != 0 || lon != 0)
            {
                // Both values are formatted with six decimals, for example lat 1.5 and lon -2
                // become "1.500000" and "-2.000000" before being passed to the resource text.
                desc += RS.PROJ_UI_AERIAL_LAT_LON(lat.ToString("F6"), lon.ToString("F6"));
            }

            return desc;
 		}

    }
}
