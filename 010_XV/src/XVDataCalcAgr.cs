/*
 * Resolves variable names met during expression evaluation to numbers. AgrEvalHandler.EvalVar
 * uppercases a name, picks a branch by its first letter and reads the matching measurement from
 * the XVDataAgr it was built with. Names starting with IV_ go to
 * XVDataCalcUtils.EvalInputValExpression, which splits them into section, item and optional suffix
 * and reads the value from the input symbol tree. EvalSectionValue then applies percent scaling
 * and, when _walkingDebugIH is set, checks the item against that section's questions. A false
 * return tells the caller the name was not resolved.
 */
using System;
using Core.Sys;
using XV;

namespace XV
{
    public class AgrEvalHandler : EvalHandler
    {
        /// <summary>
        /// Source of every fixed measurement EvalVar returns.
        /// </summary>
        [NotNull]
        private XVDataAgr _xvData;

        /// <summary>
        /// Tree that IV_ names are looked up in.
        /// </summary>
        [NotNull]
        private ABSymbolTree3Doc _pInputData;

        public AgrEvalHandler([NotNull] XVDataAgr xvData, [NotNull] ABSymbolTree3Doc inputData) : base(EvaluatorFlags.NoFlags)
        {
            _xvData = xvData;

            _pInputData = inputData;
        }

        /// <summary>
        /// Most branches match only a prefix of the name after its first letter, so "ASFX" resolves
        /// like "ASF". Only D, H, W and a lone L need the whole name to be one letter.
        /// </summary>
        public override bool EvalVar([NotNull] string var, [NotNull] out object retValue)
        {
            // Set first so the out value is 0.0 whenever the name is not resolved.
            retValue = 0.0;

            string vUpper = var.ToUpper();

            // An empty name throws here, because there is no first character to index.
            switch (vUpper[0])
            {
                case 'A':
                    // If the name is just "A", a zero-length slice is compared with "SF", so the
                    // comparison is non-zero and nothing matches.
                    if (string.Compare(vUpper, 1, "SF", 0, 2) != 0)
                        break;
                    
                    double aboveGradeSF = _xvData.AboveGradeSF;
                    retValue = aboveGradeSF;

                    return true;

                case 'B':
                    if (string.Compare(vUpper, 1, "C", 0, 1) != 0)
                        break;
                    
                    double bushelCapacity = _xvData.BushelCapacity;
                    retValue = bushelCapacity;

                    return true;

                case 'D':
                    if (vUpper.Length != 1)
                        break;
                    
                    double diameter = _xvData.Diameter;
                    retValue = diameter;

                    return true;

                case 'E':
                    if (string.Compare(vUpper, 1, "PW", 0, 2) == 0)
                    {
                        double eaveWidth = _xvData.Perimeter;
                        retValue = eaveWidth;

                        return true;
                    }

                    if (string.Compare(vUpper, 1, "VH", 0, 2) == 0)
                    {
                        // With DimensionedBy "LWP" the eave height is the story height; otherwise
                        // it is the overall height.
                        var eaveHeight = string.Equals(_xvData.DimensionedBy, "LWP") ? _xvData.StoryHeight : _xvData.Height;
                        retValue = eaveHeight;

                        return true;
                    }

                    if (string.Compare(vUpper, 1, "WC", 0, 2) == 0)
                    {
                        double extWallFinishCalc = _xvData.ExteriorWallFinishCalculated;
                        retValue = extWallFinishCalc;

                        return true;
                    }
                    break;

                case 'H':
                    if (vUpper.Length != 1)
                        break;

                    double height = _xvData.Height;
                    retValue = height;

                    return true;

                case 'I':
                    if (string.Compare(vUpper, 1, "V_", 0, 2) != 0)
                        break;

                    // The tag passed on is already uppercase, so section and item lookups receive
                    // uppercase names.
                    bool bRet = XVDataCalcUtils.EvalInputValExpression(_xvData, _pInputData, vUpper, ref retValue);

                    return bRet;

                case 'L':
                    if (vUpper.Length == 1)
                    {
                        double length = _xvData.Length;
                        retValue = length;

                        return true;
                    }

                    // Loft is stored as a whole percent; for example, 25 becomes 0.25.
                    if (string.Compare(vUpper, 1, "OFT_PER", 0, 7) == 0)
                    {
                        double loftPer = _xvData.Loft;
                        loftPer /= 100;

                        retValue = loftPer;

                        return true;
                    }

                    break;

                case 'N':
                    // Any name whose second letter is W matches here. A bare "N" throws, because
                    // Substring(1, 1) needs a second character.
                    if (vUpper.Substring(1, 1) == "W")
                    {
                        double nwWalls = _xvData.NumberOfWalls;
                        retValue = nwWalls;

                        return true;
                    }

                    if (string.Compare(vUpper, 1, "UM_", 0, 3) == 0)
                    {
                        // Takes everything after "NUM_"; for example, "NUM_STORIES" gives
                        // "STORIES". The rest must match exactly, or the name falls through to
                        // false.
                        string storyOrUnit = vUpper.Substring(4);

                        switch (storyOrUnit)
                        {
                            case "STORIES":
                                double numStories = _xvData.NumberOfStories;
                                retValue = numStories;

                                return true;

                            case "UNITS":
                                double numUnits = _xvData.NumberOfUnits;
                                retValue = numUnits;

                                return true;
                        }
                    }

                    break;

                case 'S':
                    // Must come before the single-letter F test below. "SFR" also has F as its
                    // second letter and would otherwise return TotalSF.
                    if (string.Compare(vUpper, 1, "FR", 0, 2) == 0)
                    {
                        double roofAreaSF = _xvData.RoofingSquareFeet;
                        retValue = roofAreaSF;

                        return true;
                    }

                    double sfOfFloor;
                    // A bare "S" throws here, because Substring(1, 1) needs a second character.
                    if (vUpper.Substring(1, 1) == "F")
                    {
                        sfOfFloor = _xvData.TotalSF;
                        retValue = sfOfFloor;

                        return true;
                    }

                    if (string.Compare(vUpper, 1, "SF", 0, 2) == 0)
                    {
                        double concreteSF = _xvData.ConcreteSlabSF;
                        retValue = concreteSF;

                        return true;
                    }

                    if (string.Compare(vUpper, 1, "TH", 0, 2) == 0)
                    {
                        double storyHeight = _xvData.StoryHeight;
                        retValue = storyHeight;

                        return true;
                    }

                    break;

                case 'W':
                    if (vUpper.Length != 1)
                        break;

                    double width = _xvData.Width;
                    retValue = width;

                    return true;
            }

            // Unrecognised names end here, with retValue still 0.0.
            return false;
        }
    }

    public static class XVDataCalcUtils
    {
        /// <summary>
        /// Always stores val, scaled when percent is "PER", into retValue, even when it returns
        /// false. With _walkingDebugIH off the result is always true.
        /// </summary>
        public static bool EvalSectionValue([NotNull] XVData xvData, double val, [NotNull] string tag, [NotNull] string percent, [NotNull] string sectionTag, [NotNull] ref object retValue)
        {
            // Only the exact suffix "PER" scales; for example, 15 becomes 0.15.
            if (percent == "PER")
                val /= 100;

            retValue = val;

            if (xvData._walkingDebugIH)
            {
                // A zero value counts as valid only when tag equals the Tag of a question in the
                // named section. An unknown section (index -1) or no matching question gives
                // false.
                if (SysMath.IsZero(val))
                {
                    //Check to see if 0% or 0.0, the tag is listed in the section of questions, if it does, display the question error
                    //if it doesnt then return error as we do not want item with value of 0 flagging questions when we didnt visit that info house section
                    int sectionIdx = xvData.GetQuestionSectionIndex(sectionTag);

                    //Just in case the XML file does not have that section listed keep old i error, it shouldnt happen anyway
                    if (sectionIdx > -1)
                    {
                        Questions qsts = xvData.GetQuestions(sectionIdx);

                        int questionCount = qsts.Count;
                        for (int i = 0; i < questionCount; ++i)
                        {
                            if (tag == qsts[i].Tag)
                                return true;
                        }
                    }

                    return false;
                }

                // A non-zero value with a suffix other than "PER" is rejected, while an empty
                // suffix or "PER" passes.
                if (!(String.Equals(percent, "PER")) && percent.Length > 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Evaluates expression of IV_ssssss_xxx or IV_ssssss_xxx_PER
        /// IV_ - tells that the input item is used
        /// ssssss - this is a section name as defined in the XML file
        /// xxx - item name as defined in the XML
        /// PER - optional, means that the value is a percent and is divided by 100
        /// </summary>
        public static bool EvalInputValExpression([NotNull] XVData xvData, [NotNull] ABSymbolTree3Doc inputData, [NotNull] string var, [NotNull] ref object retValue)
        {
            //Remove the identifier IV_ we arent going to bother storing it, so the tags are SECTION_LM3_2 or SECTION_BrickVeneer_8
            string tag = var.Substring(3);

            // The first underscore ends the section name, so a name with no underscore after IV_
            // is rejected and retValue is left as the caller set it.
            int firstHit = tag.IndexOf('_');
            if (firstHit == -1)
                return false;

            string sectionTag = tag.Substring(0, firstHit);

            // The second underscore starts the suffix. For example, "ROOF_PITCH_PER" gives section
            // ROOF, item PITCH and suffix PER. Any later underscores stay in the suffix, so
            // "A_B_C_PER" gives suffix "C_PER", which is not scaled.
            int secondHit = tag.IndexOf('_', firstHit + 1);

            string actTag;
            string percent = "";
            if (secondHit == -1)
            {
                //There's no percent suffix so the rest is the actual tag
                actTag = tag.Substring(firstHit + 1);
            }
            else
            {
                actTag = tag.Substring(firstHit + 1, secondHit - (firstHit + 1));
                percent = tag.Substring(secondHit + 1);
            }

            //Get the actual data now
            double val = XVData.GetInputDataPoint(inputData, sectionTag, actTag);

            bool bRet;
            // The bare item tag, not the full name, is what EvalSectionValue compares with the
            // question tags.
            bRet = EvalSectionValue(xvData, val, actTag, percent, sectionTag, ref retValue);

            return bRet;
        }
    }
}
