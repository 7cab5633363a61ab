/*
 * Presents one agreed appraisal report as a typed view over an XML element named
 * AGREED_APP_REPORT, with each property bound to one tag. Reads and writes go through the XactDoc
 * base helpers (ReadBool, ReadString, ReadDate, ReadEditorText and the matching writes), so no
 * values are cached in fields here. The tags are resolved once into static fields and shared by
 * every instance. The explicit interface member converts the stored XWDateTime due date to and
 * from a plain System.DateTime. The default and positional constructors name the element with
 * TAG_NAME, while the copy constructor takes everything from the peer.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
    /// <summary>Agreed appraisal report document.</summary> 
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AgreedAppReportDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IAgreedAppReportDoc
    {
        /// <summary>
        /// The interface exposes the due date as System.DateTime. The getter unwraps the XWDateTime
        /// held by NextReportDue, and the setter wraps the incoming value with SaveFormat.Date
        /// before storing it through the same dateDue attribute.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ClaimDoc.IAgreedAppReportDoc.NextReportDue { get { return NextReportDue.DateTime; } set { NextReportDue = new XWDateTime(value, SaveFormat.Date); } }

        /// <summary>
        /// Element name passed to the base by the default and positional constructors. The copy
        /// constructor does not use it and relies on the peer instead.
        /// </summary>
        internal static readonly XMLTag TAG_NAME            = XMLTagStrings.GetTag("AGREED_APP_REPORT");
        /// <summary>
        /// The encEst, encPhoto and encOther1–3 tags are boolean enclosure flags. Each descOther
        /// tag holds the free-text label for the matching encOther flag.
        /// </summary>
        internal static readonly XMLTag ATTR_ENC_EST        = XMLTagStrings.GetTag("encEst");
        internal static readonly XMLTag ATTR_ENC_PHOTO      = XMLTagStrings.GetTag("encPhoto");
        internal static readonly XMLTag ATTR_ENC_OTHER1     = XMLTagStrings.GetTag("encOther1");
        /// <summary>
        /// Pairs with ATTR_ENC_OTHER1. The flag and its description are separate attributes, so
        /// setting one does not change the other.
        /// </summary>
        internal static readonly XMLTag ATTR_ENC_OTHER1_DESC= XMLTagStrings.GetTag("descOther1");
        internal static readonly XMLTag ATTR_ENC_OTHER2     = XMLTagStrings.GetTag("encOther2");
        internal static readonly XMLTag ATTR_ENC_OTHER2_DESC= XMLTagStrings.GetTag("descOther2");
        internal static readonly XMLTag ATTR_ENC_OTHER3     = XMLTagStrings.GetTag("encOther3");
        internal static readonly XMLTag ATTR_ENC_OTHER3_DESC= XMLTagStrings.GetTag("descOther3");
        internal static readonly XMLTag ATTR_CAUSE_LOSS     = XMLTagStrings.GetTag("causeLoss");
        /// <summary>
        /// The AppraisalNote property is stored under the attribute name "appraisal", not under a
        /// name derived from the property.
        /// </summary>
        internal static readonly XMLTag ATTR_APP_NOTE       = XMLTagStrings.GetTag("appraisal");
        internal static readonly XMLTag ATTR_APP_PER_WORKSHEET = XMLTagStrings.GetTag("appWorksheetAttached");
        internal static readonly XMLTag ATTR_TO_BE_DONE     = XMLTagStrings.GetTag("toBeDone");
        /// <summary>
        /// Backs both NextReportDue and the explicit interface due date, so a write through either
        /// path changes the same attribute.
        /// </summary>
        internal static readonly XMLTag ATTR_DATE_REP_DUE   = XMLTagStrings.GetTag("dateDue");
        /// <summary>
        /// Unlike the other tags, this one names a child element and is accessed through the
        /// editor-text helpers rather than as an attribute.
        /// </summary>
        internal static readonly XMLTag ATTR_ADD_COMMENTS   = XMLTagStrings.GetTag("addComments");
        internal static readonly XMLTag ATTR_REPORT_NUM     = XMLTagStrings.GetTag("reportNumber");
        /// <summary>
        /// The photo count is stored and returned as a string, so nothing here checks that it is
        /// numeric.
        /// </summary>
        internal static readonly XMLTag ATTR_NUM_PHOTOS     = XMLTagStrings.GetTag("numPhotos");
        internal static readonly XMLTag ATTR_APP_OTHER      = XMLTagStrings.GetTag("appOther");

        /// <summary>Constructor / Default.</summary>
        public AgreedAppReportDoc() : 
            base(TAG_NAME) 
        {
        }

        /// <summary>Constructor / Copy.</summary>
        public AgreedAppReportDoc(AgreedAppReportDoc peer) : 
            base(peer)
        {
        }

        /// <summary>Constructor / Positional.</summary>
        public AgreedAppReportDoc(XactDoc parent) : 
            base(parent, TAG_NAME)
        {
        }

        /// <summary>Enclose estimate.</summary>
        public bool EnclosedEstimate
        {
            // Schema metadata on the getter: an optional boolean attribute flagged for review. The
            // same pattern repeats for the other flag properties.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_ENC_EST); }
            set { base.Write(ATTR_ENC_EST, value);    }
        }

        /// <summary>Enclose photo.</summary>
        public bool EnclosedPhoto
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_ENC_PHOTO); }
            set { base.Write(ATTR_ENC_PHOTO, value);    }
        }

        /// <summary>Enclose other1.</summary>
        public bool EnclosedOther1
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_ENC_OTHER1); }
            set { base.Write(ATTR_ENC_OTHER1, value);    }
        }

        /// <summary>Enclose other2.</summary>
        public bool EnclosedOther2
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_ENC_OTHER2); }
            set { base.Write(ATTR_ENC_OTHER2, value);    }
        }

        /// <summary>Enclose other3.</summary>
        public bool EnclosedOther3
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_ENC_OTHER3); }
            set { base.Write(ATTR_ENC_OTHER3, value);    }
        }

        /// <summary>Enclose other description1.</summary>
        public string EnclosedOther1Desc
        {
            // String attributes such as this one are read and written as raw text, with no
            // trimming or validation at this level.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadString(ATTR_ENC_OTHER1_DESC); }
            set { base.Write(ATTR_ENC_OTHER1_DESC, value);      }
        }

        /// <summary>Enclose other description2.</summary>
        public string EnclosedOther2Desc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadString(ATTR_ENC_OTHER2_DESC); }
            set { base.Write(ATTR_ENC_OTHER2_DESC, value);      }
        }

        /// <summary>Enclose other description3.</summary>
        public string EnclosedOther3Desc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadString(ATTR_ENC_OTHER3_DESC); }
            set { base.Write(ATTR_ENC_OTHER3_DESC, value);      }
        }

        /// <summary>Cause of loss.</summary>
        public string CauseOfLoss
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadString(ATTR_CAUSE_LOSS); }
            set { base.Write(ATTR_CAUSE_LOSS, value);      }
        }

        /// <summary>Appraisal note.</summary>
        public string AppraisalNote
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadString(ATTR_APP_NOTE); }
            set { base.Write(ATTR_APP_NOTE, value);      }
        }

        /// <summary>To be done.</summary>
        public string ToBeDone
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadString(ATTR_TO_BE_DONE); }
            set { base.Write(ATTR_TO_BE_DONE, value);      }
        }

        /// <summary>Additional comments.</summary>
        public string AdditionalComments
        {
            // Declared as an optional child element (zero or one occurrence), which matches the
            // ReadEditorText and WriteEditorText calls below.
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return base.ReadEditorText(ATTR_ADD_COMMENTS); }
            set { base.WriteEditorText(ATTR_ADD_COMMENTS, value);      }
        }

        /// <summary>Appraisal worksheet additional flag.</summary>
        public bool AppraisalPerWkshtAttached
        {
            // Flags that an appraisal worksheet is attached. It is stored under
            // appWorksheetAttached, separately from the appOther flag further down.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_APP_PER_WORKSHEET); }
            set { base.Write(ATTR_APP_PER_WORKSHEET, value);    }
        }

        /// <summary>Next report due date.</summary>
        public XWDateTime NextReportDue
        {
            // Declared as a date attribute. The value travels as XWDateTime through ReadDate and
            // Write, with no conversion here.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDate(ATTR_DATE_REP_DUE); }
            set { base.Write(ATTR_DATE_REP_DUE, value);    }
        }

        /// <summary>Report number.</summary>
        public string ReportNumber
        {
            // Report numbers are kept as strings, so leading zeros or non-digit characters are
            // stored as given.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadString(ATTR_REPORT_NUM); }
            set { base.Write(ATTR_REPORT_NUM, value);      }
        }

        /// <summary>Number of photos attached to report.</summary>
        public string NoPhotos
        {
            // Typed as a string in the schema as well, so a count such as "12" is stored as text
            // and any arithmetic is left to callers.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadString(ATTR_NUM_PHOTOS); }
            set { base.Write(ATTR_NUM_PHOTOS, value);      }
        }

        /// <summary>Appraisal worksheet.</summary>
        public bool AppraisalOther
        {
            // Reads and writes the appOther attribute. The summary text does not change which tag
            // the property uses.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_APP_OTHER); }
            set { base.Write(ATTR_APP_OTHER, value);    }
        }
    }
}
