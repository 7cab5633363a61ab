/*
 * Pairs a frame material enum value with a display name and a persisted code in an immutable
 * holder, and turns J-bar type values into code strings looked up by key through RC.GetStr. The
 * two classes share no state, and nothing here needs a call order.
 */
using Sketch.Data.Res;
using Sketch.Utils;

namespace Sketch.Interface
{
    public class MLID
    {
        private readonly FRAME_MATERIAL_ID _id;
        private readonly string _UIName;
        /// <summary>
        /// Set only in the constructor; the PersistName property returns this same field.
        /// </summary>
        public readonly string _persistName;

        /// <summary>
        /// Stores all three arguments unchecked, so null strings pass through; the code argument
        /// becomes the persisted name.
        /// </summary>
        public MLID(FRAME_MATERIAL_ID id, string uiName, string code)
        {
            _id = id;
            _UIName = uiName;
            _persistName = code;
        }

        public string UIName
        {
            get { return _UIName; }
        }

        public string PersistName
        {
            get { return _persistName; }
        }

        public FRAME_MATERIAL_ID ID
        {
            get { return _id; }
        }
    }

    public class SketchOptionsConversion
    {

        /// <summary>
        /// Each listed J-bar value has its own resource key; for example, JBar47 looks up
        /// "SKFM_JBAR47_CODE".
        /// </summary>
        public static string GetJBarCodeForConversion(JBarTypeID id)
        {
            switch (id)
            {
                case JBarTypeID.JBar42:
                {
                    return RC.GetStr("SKFM_JBAR42_CODE");
                }
                case JBarTypeID.JBar43:
                {
                    return RC.GetStr("SKFM_JBAR43_CODE");
                }
                case JBarTypeID.JBar44:
                {
                    return RC.GetStr("SKFM_JBAR44_CODE");
                }
                case JBarTypeID.JBar47:
                {
                    return RC.GetStr("SKFM_JBAR47_CODE");
                }
                case JBarTypeID.JBar52:
                {
                    return RC.GetStr("SKFM_JBAR52_CODE");
                }
                case JBarTypeID.JBar53:
                {
                    return RC.GetStr("SKFM_JBAR53_CODE");
                }                
                case JBarTypeID.JBar54:
                {
                    return RC.GetStr("SKFM_JBAR54_CODE");
                }
                case JBarTypeID.JBar57:
                {
                    return RC.GetStr("SKFM_JBAR57_CODE");
                }

                // Any J-bar value without a case returns an empty string, not an exception.
                default:
                {
                    return "";
                }
            }
        }
    }

}
