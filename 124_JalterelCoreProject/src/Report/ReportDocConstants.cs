/*
 * Holds the string constants shared by the report document code: report and image names,
 * definition names with their descriptions, token tags and attributes, token class names and
 * default section names. ReportDoc2TokenBase.GetTypeXmlName returns the NAME_TAG values. TAG_NAME,
 * TAG_DESC and TAG_KEY equal the XmlAttribute names on its Name, Description and Key properties,
 * so changing one side alone makes them disagree. All members are const, so the values are
 * compiled into every assembly that uses them, and those assemblies must be rebuilt after a
 * change.
 */
using System;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Project.Report
{
    /// <summary>
    /// Internal Document Constants.
    /// </summary>
    public class ReportDocConstants
    {
        #region Constant Definitions
        /// <summary>
        /// RPT_SKETCH has the same text as DEF_NAME_SKETCH and TOKEN_TAG_SKETCH, so comparing
        /// strings cannot tell these three apart.
        /// </summary>
        public const string RPT_IMG_1PG_P = "1PG_PORTRAIT";
        public const string RPT_IMG_1PG_P_D = "1PG_PORTRAIT_DETAIL";
        public const string RPT_IMG_1PG_P_D_S = "1PG_PORTRAIT_DETAIL_SEP";
        public const string RPT_IMG_1PG_L = "1PG_LNDSCP";
        public const string RPT_IMG_1PG_L_D = "1PG_LNDSCP_DETAIL";
        public const string RPT_IMG_1PG_L_D_S = "1PG_LNDSCP_DETAIL_SEP";
        public const string RPT_IMG_2PG_P = "2PG_PORTRAIT";
        public const string RPT_IMG_2PG_P_D = "2PG_PORTRAIT_DETAIL";
        public const string RPT_IMG_2PG_P_D_S = "2PG_PORTRAIT_DETAIL_SEP";
        public const string RPT_IMG_4PG_L = "4PG_LNDSCP";
        public const string RPT_IMG_4PG_L_D_S = "4PG_LNDSCP_DETAIL_SEP";
        public const string RPT_IMG_8PG_P = "8PG_PORTRAIT";
        public const string RPT_IMG_8PG_P_D_S = "8PG_PORTRAIT_DETAIL_SEP";
        public const string RPT_SKETCH = "SKETCH";
        public const string RPT_TAKEOFF = "TAKEOFFS";
        public const string RPT_SKETCH_ROOF_ANNOTATIONS = "ROOF_ANNOTATIONS";

        /// <summary>
        /// Each DEF_NAME value except NONE has a DEF_DESC counterpart below that carries its
        /// readable description.
        /// </summary>
        public const string DEF_NAME_NONE = "NONE";
        public const string DEF_NAME_ESTIMATE = "ESTIMATE";
        public const string DEF_NAME_CLAIMMANAGER = "CLAIMMANAGER";
        public const string DEF_NAME_VALUATION = "VALUATION";
        public const string DEF_NAME_PRICELIST = "PRICELIST";
        public const string DEF_NAME_SKETCH = "SKETCH";
        public const string DEF_NAME_IMAGE = "IMAGE";
        public const string DEF_NAME_WORKORDER = "WORKORDER";
        public const string DEF_NAME_WO_BIDCOMPARISON = "BIDCOMPARISON";
        public const string DEF_NAME_M_EST_CLAIMMANAGER = "MERGED ESTIMATE/CLAIMMANAGER";
        public const string DEF_DESC_ESTIMATE = "Estimate Definition";
        public const string DEF_DESC_CLAIMMANAGER = "ClaimManager Definition";
        public const string DEF_DESC_VALUATION = "Valuation Definition";
        public const string DEF_DESC_PRICELIST = "PriceList Definition";
        public const string DEF_DESC_SKETCH = "Sketch Definition";
        public const string DEF_DESC_IMAGE = "Image Definition";
        public const string DEF_DESC_WORKORDER = "Work Order Definition";
        public const string DEF_DESC_WO_BIDCOMPARISON = "Work Order Bid Comparison Definition";
        public const string DEF_DESC_M_EST_CLAIMMANAGER = "Merged Estimate/ClaimManager Definition";

        ///<summary>Token tag name.</summary>
        public const string TOKEN_TAG_TEXT = "TEXT";
        /// <summary>
        /// Every tag here except WATERMARK_EVEN has a matching CLASS_*_TOKEN name further down.
        /// </summary>
        public const string TOKEN_TAG_NUMERIC = "NUMERIC";
        public const string TOKEN_TAG_DATE = "DATE";
        public const string TOKEN_TAG_TIME = "TIME";
        public const string TOKEN_TAG_DATETIME = "DATETIME";
        public const string TOKEN_TAG_CHECK = "CHECK";
        public const string TOKEN_TAG_LINE = "LINE";
        public const string TOKEN_TAG_LABEL = "LABEL";
        public const string TOKEN_TAG_GRAPHIC = "GRAPHIC";
        public const string TOKEN_TAG_CONTROL = "CONTROL";
        public const string TOKEN_TAG_WATERMARK = "WATERMARK";
        public const string TOKEN_TAG_WATERMARK_EVEN = "WATERMARK_EVEN";
        public const string TOKEN_TAG_SKETCH = "SKETCH";
        
        ///<summary>Token attribute.</summary>
        public const string TAG_NAME = "Name";
        /// <summary>
        /// Desc and K are the short attribute names that ReportDoc2TokenBase writes for Description
        /// and Key. TAG_TEXT matches no attribute on that base class.
        /// </summary>
        public const string TAG_DESC = "Desc";
        public const string TAG_KEY = "K";
        public const string TAG_TEXT = "Text";

        ///<summary>Token xml tags.</summary>
        public const string NAME_TAG_TEMPLATE = "TEMPLATE";
        /// <summary>
        /// GetTypeXmlName returns S for sections, T for tokens and TEMPLATE for ReportDoc2
        /// instances that are not designers.
        /// </summary>
        public const string NAME_TAG_SECTION = "S";
        public const string NAME_TAG_TOKEN = "T";

        ///<summary>Token class names.</summary>
        public const string CLASS_SECTION = "Section";
        public const string CLASS_TOKEN = "Token";
        public const string CLASS_TEXT_TOKEN = "TextToken";
        public const string CLASS_LABEL_TOKEN = "LabelToken";
        public const string CLASS_LINE_TOKEN = "LineToken";
        public const string CLASS_DATE_TOKEN = "DateToken";
        public const string CLASS_TIME_TOKEN = "TimeToken";
        public const string CLASS_CHECK_TOKEN = "CheckToken";
        public const string CLASS_DATETIME_TOKEN = "DateTimeToken";
        public const string CLASS_NUMERIC_TOKEN = "NumericToken";
        public const string CLASS_GRAPHIC_TOKEN = "GraphicToken";
        public const string CLASS_WATERMARK_TOKEN = "WatermarkToken";
        public const string CLASS_CONTROL_TOKEN = "ControlToken";
        public const string CLASS_SKETCH_TOKEN = "SketchToken";

        ///<summary>Default section names.</summary>
        public const string DEF_SEC_BODY = "BODY";
        public const string DEF_SEC_HEADER = "HEADER";
        public const string DEF_SEC_FOOTER = "FOOTER";
        public const string DEF_SEC_LOOKUP = "LOOKUP";
        #endregion Constant Definitions
    }
}
