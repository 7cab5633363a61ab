/*
 * Base for a single measurement record, keeping its identifier, provider name, import date,
 * sketch-imported flag and multi-building index as XML attributes of its element. The identifier
 * is stored as text with a fixed prefix and exposed as an integer through ID. Measurements and
 * IsProperty are held only in private fields here, not in the element, and are virtual so derived
 * records can store them elsewhere. DateImported is offered both as an XWDateTime and, through the
 * interface, as a plain DateTime.
 */
using Core.Data;
using Core.Sys;
using Core.Sys.ScaledXML;
using System;

using Jalterel.Core.Project.SystemDoc;

namespace Ixrerio.Data.SystemDoc {

    public class MeasurementDoc : Core.Sys.XactDocs.XactDocContained, IMeasurementDoc
    {
        protected static readonly XMLTag ATTR_ID                = XMLTagStrings.GetTag("id");
        protected static readonly XMLTag ATTR_PROVIDER_NAME     = XMLTagStrings.GetTag("providerName");
        protected static readonly XMLTag ATTR_DATE_IMPORTED     = XMLTagStrings.GetTag("dateImported");
        protected static readonly XMLTag ATTR_SKETCH_IMPORTED   = XMLTagStrings.GetTag("sketchImported");
        protected static readonly XMLTag ATTR_SKETCH_ISPROPERTY = XMLTagStrings.GetTag("isProperty");
        static private readonly XMLTag ATTR_MULTI_BLD_INX       = XMLTagStrings.GetTag("multiBuildInx");

        /// <summary>
        /// Every stored identifier starts with this text; ID strips and prepends it, and the schema
        /// pattern on IDString expects it.
        /// </summary>
        protected const string ID_PREFIX = "ROOF";

        private byte[]          _measurements; // temporary measurement storage only

        private bool            _isProperty;

        public MeasurementDoc(XMLTag tagName)
            : base(tagName)
        {
        }

        public MeasurementDoc(Core.Sys.XactDocs.XactDocContained peer)
            : base(peer)
        {
        }

        #region IMeasurementDoc Members

        DateTime IMeasurementDoc.DateImported {
            get {
                return DateImported.DateTime;
            }
            set {
                // Wraps the DateTime in an XWDateTime saved in DateTime format before writing the
                // attribute; the getter unwraps the stored XWDateTime.
                DateImported = new XWDateTime(value, SaveFormat.DateTime);
            }
        }

        #endregion

        public int ID {
            [SchemaMethod(ExcludeFromSchema = true)]
            get {
                string  idstr = IDString;

                // An empty id attribute yields 0. Otherwise the prefix is dropped by its length
                // without checking its text and the rest is parsed, so ROOF12 gives 12; a
                // remainder that is not a number makes Convert.ToInt32 throw.
                if ( idstr.Length == 0 )
                    return 0;

                string  idValStr = idstr.Substring(IDPrefix.Length);
                return Convert.ToInt32(idValStr);
            }
            set {
                // Setting 7 stores ROOF7; a negative value such as -3 stores ROOF-3, which the
                // getter parses back to -3 but which the schema pattern does not match.
                IDString = IDPrefix + value;
            }
        }

        protected string IDString {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Pattern = "ROOF[0-9]+", Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadString(ATTR_ID);
            }
            set {
                Write(ATTR_ID, value);
            }
        }

        protected static string IDPrefix {
            [SchemaMethod(ExcludeFromSchema = true)]
            get {
                return ID_PREFIX;
            }
        }

        public virtual byte[] Measurements {
            // this method excluded from schema because measurements values are contained
            // in external files
            [SchemaMethod(ExcludeFromSchema = true)]
            get {
                // Only the in-memory copy is returned; nothing is read from the element's
                // attributes here.
                return _measurements;
            }
            set {
                _measurements = value;
            }
        }

        public virtual bool IsProperty {
            [SchemaMethod(ExcludeFromSchema = true)]
            get {
                // This flag lives only in the object and is not written to the element here;
                // derived records override it.
                return _isProperty;
            }
            set {
                _isProperty = value;
            }
        }

        public string ProviderName {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadString(ATTR_PROVIDER_NAME);
            }
            set {
                Write(ATTR_PROVIDER_NAME, value);
            }
        }

        public XWDateTime DateImported {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadDateTime(ATTR_DATE_IMPORTED);
            }
            set {
                Write(ATTR_DATE_IMPORTED, value);
            }
        }

        public bool SketchImported {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadBool(ATTR_SKETCH_IMPORTED);
            }
            set {
                Write(ATTR_SKETCH_IMPORTED, value);
            }
        }

        public string MultiBldInx {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadString(ATTR_MULTI_BLD_INX);
            }
            set {
                Write(ATTR_MULTI_BLD_INX, value);
            }
        }
    }
}
