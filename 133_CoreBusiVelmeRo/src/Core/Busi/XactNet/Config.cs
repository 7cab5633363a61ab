/*
 * Turns numeric message IDs into display text, falling back to the ID's own digits when no text is
 * known. FindStringFromID maps each known ID to a member of RS and yields an empty string for any
 * other ID. The three public methods call it and treat an empty or null result as "not found".
 * GetResourceString returns the text as is, while GetResourceString2 and GetResourceString4 treat
 * the text for stringID as a composite format and fill its placeholders with the text for paramID.
 * GetResourceString4 also fills them with caller-supplied type and name values. All members are
 * static and keep no state.
 */
using Core.Data.Res;

namespace Core.Busi.XactNet
{
    public class Config
    {
        /// <summary>
        /// The result is never empty: an ID missing from the switch, say 12345, comes back as the
        /// text "12345".
        /// </summary>
        public static string GetResourceString(int stringID)
        {
            string resourceString = FindStringFromID(stringID);
            if (string.IsNullOrEmpty(resourceString))
                resourceString = stringID.ToString();
            return resourceString;
        }

        /// <summary>
        /// Both IDs go through the same lookup, and the text for paramID is the only argument given
        /// to string.Format. So the format for stringID may use only {0}: a text with {1} or
        /// higher, such as the three-placeholder text returned for 44017, makes string.Format throw
        /// FormatException.
        /// </summary>
        public static string GetResourceString2(int stringID, int paramID)
        {
            string formatString = FindStringFromID(stringID);
            if (string.IsNullOrEmpty(formatString))
                formatString = string.Concat(stringID, ": {0}");

            string param = FindStringFromID(paramID);
            if (string.IsNullOrEmpty(param))
                param = paramID.ToString();

            // A looked-up text with no placeholder comes back unchanged, because string.Format
            // ignores arguments that no placeholder uses.
            return string.Format(formatString, param);
        }

        /// <summary>
        /// A stringID of -1 means no format at all: the method returns only the text for paramID
        /// and ignores type and name. Otherwise, when name is not empty, type, name and the param
        /// text fill {0}, {1} and {2}. When name is empty, type and the param text fill {0} and
        /// {1}.
        /// </summary>
        public static string GetResourceString4(int stringID, int paramID, string type, string name)
        {
            // Stays empty only on the -1 path, where it is never passed to string.Format.
            string formatString = "";

            if (stringID != -1)
            {
                formatString = FindStringFromID(stringID);
                if (string.IsNullOrEmpty(formatString))
                {
                    // The fallback gets one placeholder per argument that will be passed. For
                    // example, an unknown 12345 with type "T", name "x" and an unknown paramID 7
                    // gives "12345: T x 7", and without a name it gives "12345: T 7".
                    formatString = string.Concat(stringID, ": ", (string.IsNullOrEmpty(name)) ? "{0} {1}" : "{0} {1} {2}");
                }
            }
            // The param is looked up even when stringID is -1, because on that path it is the
            // whole result.
            string param = FindStringFromID(paramID);
            if (string.IsNullOrEmpty(param))
                param = paramID.ToString();

            if (stringID == -1)
                return param;
            else if (!string.IsNullOrEmpty(name))
                return string.Format(formatString, type, name, param);

            return string.Format(formatString, type, param);
        }

        /// <summary>
        /// Returns string.Empty for any ID without a case, which is how the callers detect a
        /// missing text. RS members that take arguments are given the literal strings "{0}", "{1}"
        /// and "{2}". Wherever they insert their arguments into the message, the returned text
        /// therefore carries those markers for the callers' string.Format to fill later.
        /// </summary>
        private static string FindStringFromID(int stringID)
        {
            switch (stringID)
            {
                // Cases that return an RS member without arguments give text with no placeholders
                // of its own. Such text suits GetResourceString, or a format call in which the
                // param argument is simply not shown.
                case 23000:
                    return RS.ERR_23000;

                case 23001:
                    // One placeholder, the shape that GetResourceString2 fills with its single
                    // param argument.
                    return RS.ERR_23001("{0}");

                case 23002:
                    return RS.ERR_23002;

                case 23003:
                    return RS.ERR_23003;

                case 23007:
                    return RS.ERR_23007;

                case 23008:
                    return RS.ERR_23008;

                case 23009:
                    return RS.ERR_23009;

                case 23010:
                    return RS.ERR_23010;

                case 23011:
                    return RS.ERR_23011;

                case 23012:
                    return RS.ERR_23012;

                case 23013:
                    return RS.ERR_23013;

                case 44000:
                    return RS.ERR_44000("{0}");

                case 44001:
                    return RS.ERR_44001;

                case 44002:
                    return RS.ERR_44002("{0}");

                case 44003:
                    return RS.ERR_44003("{0}");

                case 44004:
                    return RS.ERR_44004("{0}");

                case 44005:
                    return RS.ERR_44005("{0}");

                case 44006:
                    return RS.ERR_44006;

                case 44007:
                    return RS.ERR_44007("{0}");

                case 44008:
                    return RS.ERR_44008("{0}");


                case 44009:
                    return RS.ERR_44009("{0}");

                case 44010:
                    return RS.ERR_44010;

                case 44011:
                    return RS.ERR_44011;

                case 44012:
                    return RS.ERR_44012;

                case 44013:
                    return RS.ERR_44013;

                case 44014:
                    return RS.ERR_44014("{0}");

                case 44015:
                    return RS.ERR_44015;

                case 44016:
                    return RS.ERR_44016("{0}");

                case 44017:
                    // Three placeholders, matching GetResourceString4 with a non-empty name, which
                    // passes type, name and param as {0}, {1} and {2}.
                    return RS.ERR_44017("{0}", "{1}", "{2}");

                case 44018:
                    return RS.ERR_44018("{0}");

                case 44019:
                    return RS.ERR_44019;

                case 44020:
                    return RS.ERR_44020;

                case 44021:
                    return RS.ERR_44021;

                case 44022:
                    return RS.ERR_44022("{0}");

                case 44023:
                    return RS.ERR_44023("{0}");

                case 44024:
                    // Two placeholders, matching GetResourceString4 with an empty name, which
                    // passes type and param as {0} and {1}.
                    return RS.ERR_44024("{0}", "{1}");

                case 44025:
                    return RS.ERR_44025("{0}");

                case 44026:
                    return RS.ERR_44026;

                case 44027:
                    return RS.ERR_44027("{0}");

                case 44100:
                    // From here down, only 44214 passes a placeholder; every other case returns an
                    // RS member taken without arguments.
                    return RS.ERR_44100;

                case 44104:
                    return RS.ERR_44104;

                case 44122:
                    return RS.ERR_44122;

                case 44124:
                    return RS.ERR_44124;

                case 44135:
                    return RS.ERR_44135;

                case 44136:
                    return RS.ERR_44136;

                case 44137:
                    return RS.ERR_44137;

                case 44138:
                    return RS.ERR_44138;

                case 44139:
                    return RS.ERR_44139;

                case 44140:
                    return RS.ERR_44140;

                case 44141:
                    return RS.ERR_44141;

                case 44142:
                    return RS.ERR_44142;

                case 44143:
                    return RS.ERR_44143;

                case 44145:
                    return RS.ERR_44145;

                case 44146:
                    return RS.ERR_44146;

                case 44147:
                    return RS.ERR_44147;

                case 44148:
                    return RS.ERR_44148;

                case 44149:
                    return RS.ERR_44149;

                case 44150:
                    return RS.ERR_44150;

                case 44151:
                    return RS.ERR_44151;

                case 44152:
                    return RS.ERR_44152;

                case 44153:
                    return RS.ERR_44153;

                case 44154:
                    return RS.ERR_44154;

                case 44155:
                    return RS.ERR_44155;

                case 44156:
                    return RS.ERR_44156;

                case 44157:
                    return RS.ERR_44157;

                case 44158:
                    return RS.ERR_44158;

                case 44159:
                    return RS.ERR_44159;

                case 44160:
                    return RS.ERR_44160;

                case 44161:
                    return RS.ERR_44161;

                case 44163:
                    return RS.ERR_44163;

                case 44164:
                    return RS.ERR_44164;

                case 44165:
                    return RS.ERR_44165;

                case 44166:
                    return RS.ERR_44166;

                case 44167:
                    return RS.ERR_44167;

                case 44191:
                    return RS.ERR_44191;

                case 44192:
                    return RS.ERR_44192;

                case 44193:
                    return RS.ERR_44193;

                case 44199:
                    return RS.ERR_44199;

                case 44200:
                    return RS.ERR_44200;

                case 44201:
                    return RS.ERR_44201;

                case 44202:
                    return RS.ERR_44202;

                case 44203:
                    return RS.ERR_44203;

                case 44204:
                    return RS.ERR_44204;

                case 44205:
                    return RS.ERR_44205;

                case 44206:
                    return RS.ERR_44206;

                case 44207:
                    return RS.ERR_44207;

                case 44208:
                    return RS.ERR_44208;

                case 44209:
                    return RS.ERR_44209;

                case 44210:
                    return RS.ERR_44210;

                case 44211:
                    return RS.ERR_44211;

                case 44212:
                    return RS.ERR_44212;

                case 44213:
                    return RS.ERR_44213;

                case 44214:
                    // The only case in the 44100 and higher range whose text carries a {0} to be
                    // filled by the callers.
                    return RS.ERR_44214("{0}");

                case 44215:
                    return RS.ERR_44215;

                case 44216:
                    return RS.ERR_44216;

                case 44219:
                    return RS.ERR_44219;

                case 44220:
                    return RS.ERR_44220;

                case 44221:
                    return RS.ERR_44221;

                case 44222:
                    return RS.ERR_44222;

                case 44223:
                    return RS.ERR_44223;

                case 44224:
                    return RS.ERR_44224;

                case 44225:
                    return RS.ERR_44225;

                case 44226:
                    return RS.ERR_44226;

                case 44227:
                    return RS.ERR_44227;

                case 44228:
                    return RS.ERR_44228;

                case 44229:
                    return RS.ERR_44229;

                case 44230:
                    return RS.ERR_44230;

                case 44231:
                    return RS.ERR_44231;

                case 44232:
                    return RS.ERR_44232;

                case 44233:
                    return RS.ERR_44233;

                case 44234:
                    return RS.ERR_44234;

                case 44235:
                    return RS.ERR_44235;

                case 44236:
                    return RS.ERR_44236;

                case 44237:
                    return RS.ERR_44237;

                case 44238:
                    return RS.ERR_44238;

                case 44239:
                    return RS.ERR_44239;

                case 44240:
                    return RS.ERR_44240;

                case 44241:
                    return RS.ERR_44241;

                case 44242:
                    return RS.ERR_44242;

                case 44243:
                    return RS.ERR_44243;

                case 44244:
                    return RS.ERR_44244;

                case 44245:
                    return RS.ERR_44245;

                case 44246:
                    return RS.ERR_44246;

                case 44247:
                    return RS.ERR_44247;

                case 44249:
                    return RS.ERR_44249;

                case 44250:
                    return RS.ERR_44250;

                case 44251:
                    return RS.ERR_44251;

                case 44252:
                    return RS.ERR_44252;

                case 44253:
                    return RS.ERR_44253;

                case 44254:
                    return RS.ERR_44254;

                case 44255:
                    return RS.ERR_44255;

                case 44256:
                    return RS.ERR_44256;

                case 44257:
                    return RS.ERR_44257;

                case 44258:
                    return RS.ERR_44258;

                case 44260:
                    return RS.ERR_44260;

                case 44261:
                    return RS.ERR_44261;

                case 44262:
                    return RS.ERR_44262;

                case 44263:
                    return RS.ERR_44263;

                case 44270:
                    return RS.ERR_44270;

                case 44271:
                    return RS.ERR_44271;

                case 44272:
                    return RS.ERR_44272;

                case 44273:
                    return RS.ERR_44273;

                case 44274:
                    return RS.ERR_44274;

                case 44275:
                    return RS.ERR_44275;

                case 44276:
                    return RS.ERR_44276;

                case 44277:
                    return RS.ERR_44277;

                case 44278:
                    return RS.ERR_44278;

                case 44279:
                    return RS.ERR_44279;

                case 44280:
                    return RS.ERR_44280;

                case 44281:
                    return RS.ERR_44281;

                case 44282:
                    return RS.ERR_44282;

                case 44283:
                    return RS.ERR_44283;

                case 44284:
                    return RS.ERR_44284;

                case 44285:
                    return RS.ERR_44285;

                case 44286:
                    return RS.ERR_44286;

                case 44287:
                    return RS.ERR_44287;

                case 44288:
                    return RS.ERR_44288;

                case 44289:
                    return RS.ERR_44289;

                case 44290:
                    return RS.ERR_44290;

                case 44291:
                    return RS.ERR_44291;

                case 44292:
                    return RS.ERR_44292;

                case 44293:
                    return RS.ERR_44293;

                case 44294:
                    return RS.ERR_44294;

                case 44295:
                    return RS.ERR_44295;

                case 44296:
                    return RS.ERR_44296;

                case 44297:
                    return RS.ERR_44297;

                case 44298:
                    return RS.ERR_44298;

                case 44299:
                    return RS.ERR_44299;

                case 44300:
                    return RS.ERR_44300;

                case 44301:
                    return RS.ERR_44301;

                case 44400:
                    // These last cases follow the same pattern; an ID between the listed ones,
                    // such as 44406, has no case and falls through to the empty result.
                    return RS.ERR_44400;

                case 44401:
                    return RS.ERR_44401;

                case 44402:
                    return RS.ERR_44402;

                case 44403:
                    return RS.ERR_44403;

                case 44404:
                    return RS.ERR_44404;

                case 44405:
                    return RS.ERR_44405;

                case 44420:
                    return RS.ERR_44420;

                case 44421:
                    return RS.ERR_44421;

                case 44422:
                    return RS.ERR_44422;

                case 44430:
                    return RS.ERR_44430;

                case 44431:
                    return RS.ERR_44431;

            }

            // Reached for every ID not listed above, including -1. GetResourceString4 never looks
            // up -1 as a stringID but still sends its paramID here.
            return string.Empty;
        }
    }
}
