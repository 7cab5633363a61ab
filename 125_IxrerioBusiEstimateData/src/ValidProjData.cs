using System;
using System.Linq;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Class to hold various static methods to validate project data entered by, or received from another program.
    /// centralized in order to allow flexibility in formatting and data element requirements for different customers.
    /// </summary>
    public static class ValidProjData
    {
        #region Project Name
        /// <summary>
        /// Evaluates if a project name is empty or only spaces characters.
        /// With the export link available the name must fill the claim estimate mask.
        /// Otherwise, the name just can't be empty or only spaces characters.
        /// </summary>
        public static Boolean IsValidProjName(string name, IXm8State xm8State)
        {

            // Fails first on the general data-transfer check, before any mask rule is applied.
            if (ValidData.IsValidForDataTransfer(name) == false)
            {
                return false;
            }

            // Project name must fill the claim estimate mask.
            if (xm8State.IsAvailable(AvailableEnum.EdExportLink) == true)
            {
                string mask = RS.CLAIM_EST_MASK;
                mask = mask.Replace("-", "");
                // Dashes are not counted and one character of slack is allowed. For a 10-character
                // mask with 2 dashes, 8 remain and the name needs at least 7 characters.
                Int32 minLen = mask.Length - 1;
                if (name.Length >= minLen)
                {
                    return true;
                }
                return false;
            }

            // Without the export link, any single letter or digit makes the name valid.
            for (int i = 0, n = name.Length; i < n; i++)
            {
                if (Char.IsLetterOrDigit(name[i]))
                {
                    return true;;
                }
            }
            return false;
        }

        /// <summary>
        /// Evaluate if the Project Name is the current format that a Custom project uses by default.
        /// </summary>
        public static bool IsProjNameCurrentFormat(string name, IXm8State xm8State)
        {
            // Ignore project name format unless the export link is available.
            if (xm8State.IsAvailable(AvailableEnum.EdExportLink) == false)
            {
                return true;
            }

            string mask = RS.CLAIM_EST_MASK;

            int maskLen = mask.Length;
            int nameLen = name.Length;
            // Accepts lengths from maskLen-2 to maskLen. For a 10-character mask, that is names of
            // 8 to 10 characters.
            if (nameLen < maskLen - 2 || nameLen > maskLen)
            {
                return false; // If the name is not exactly the same as the mask, it is either
                // an unknown custom format or has already been converted to the current format.
            }

            for (int i = 0; i < maskLen && i < nameLen; ++i)
            {
                if (i >= nameLen)
                {
                    continue;
                }

                char maskChar = mask[i];
                // Mask codes: 'A' is a letter, 'T' a letter or digit, 'n' a digit. Any other mask
                // character must appear literally.
                switch (maskChar)
                {
                    case 'A':
                        {
                            if (Char.IsLetter(name[i]) == false)
                            {
                                return false;
                            }
                            break;
                        }
                    case 'T':
                        {
                            if (Char.IsLetterOrDigit(name[i]) == false)
                            {
                                return false;
                            }
                            break;
                        }
                    case 'n':
                        {
                            if (Char.IsDigit(name[i]) == false)
                            {
                                return false;
                            }
                            break;
                        }
                    default:
                        {
                            if (name[i] != maskChar)
                            {
                                return false;
                            }
                            break;
                        }
                }
            }
            return true;
        }

        /// <summary>
        /// changes the project name format to a format the customer desires.
        /// </summary>
        public static bool SetProjNameCurrentFormat(ref string name, IXm8State xm8State)
        {
            // Ignore project name format unless the export link is available.
            if (xm8State.IsAvailable(AvailableEnum.EdExportLink) == false)
            {
                return true;
            }

            string mask = RS.CLAIM_EST_MASK;

            string newName = name;
            // Dashes are removed first, then each literal mask character is inserted at its
            // position. Each insert shifts the rest of the name right so it lines up with the next
            // mask position.
            newName = newName.Replace("-", "");
            int maskLen = mask.Length;
            int nameLen = newName.Length;

            for (int i = 0; i < nameLen && i < maskLen; i++)
            {
                char maskChar = mask[i];
                switch (maskChar)
                {
                    case 'A':
                        {
                            if (Char.IsLetter(newName[i]) == false)
                            {
                                // On false, name is left unchanged.
                                return false;
                            }
                            break;
                        }
                    case 'T':
                        {
                            if (Char.IsLetterOrDigit(newName[i]) == false)
                            {
                                return false;
                            }
                            break;
                        }
                    case 'n':
                        {
                            if (Char.IsDigit(newName[i]) == false)
                            {
                                return false;
                            }
                            break;
                        }
                    default:
                        {
                            String maskItem = new String(maskChar, 1);
                            newName = newName.Insert(i, maskItem);
                            nameLen++;
                            break;
                        }
                }
            }

            name = newName;
            return true;
        }

        /// <summary>
        /// Named by 041's ECS workflow managers (SolveLio, profile "2T"), which no version of this class held. A SolveLio
        /// project is named by its claim number, so the rule is the SolveLio claim number format of 172's
        /// MultipleAdminDownloadImport.IsValidSolveLioClaimNumber: "NN-XXXX-XXX" with an optional 12th letter or digit
        /// (two digits, dashes at indexes 2 and 7, letters or digits elsewhere).
        /// </summary>
        public static bool CheckIsValidSolveLioProjectName(string name)
        {
            if (name == null || name.Length < 11 || name.Length > 12)
            {
                return false;
            }
            if (name[2] != '-' || name[7] != '-')
            {
                return false;
            }
            if (!Char.IsDigit(name, 0) || !Char.IsDigit(name, 1))
            {
                return false;
            }
            for (int i = 3; i < name.Length; i++)
            {
                if (i != 7 && !Char.IsLetterOrDigit(name, i))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Adjuster Code
        /// <summary>
        /// Evaluate if the Adjuster Code is conforming to the required format of the network.
        /// </summary>
        public static Boolean IsValidEstimateCode(String code)
        {
            // Part 1 needs at least 2 non-blank characters and part 2 at least 4 once spaces are
            // removed. Part 3 needs its first 3 characters to be non-blank. Any part that is not
            // present is not checked.
            String[] splitCode = code.Split(new char[] { '-' });
            if (splitCode.Length > 0)
            {
                String part1 = splitCode[0];
                part1 = part1.Trim();
                if (part1.Length < 2)
                {
                    return false;
                }
            }
            if (splitCode.Length > 1)
            {
                String part2 = splitCode[1];
                part2 = part2.Replace(" ", "");
                if (part2.Length < 4)
                {
                    return false;
                }
            }
            if (splitCode.Length > 2)
            {
                String part3 = splitCode[2];
                Char[] part3Arr = part3.ToCharArray();
                if (part3Arr.Length < 3)
                {
                    return false;
                }
                if (part3Arr[0] == ' ' || part3Arr[1] == ' ' || part3Arr[2] == ' ')
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Claim Number
        /// <summary>
        /// Evaluates if a Claim Number required by the database is entered.
        /// </summary>
        public static RequiredInputStatus CheckValidClaimNum(String claimNum, IXm8State xm8State, Boolean isAsgn)
        {
            Boolean claimNumRequired =  isAsgn ? xm8State.IsAvailable(AvailableEnum.AssignmentClaimStandard) : xm8State.IsAvailable(AvailableEnum.EstimateClaimStandard);
            if(claimNumRequired)
            {
                if (xm8State.IsAvailable(AvailableEnum.EdExportLink))
                {
                    // With the export link, the claim number must have at least 9 characters and
                    // no spaces. Without it, only an all-blank value fails.
                    int len = claimNum.Length;
                    if (len == 0)
                    {
                        return RequiredInputStatus.EMPTY;
                    }
                    if (len < 9)
                    {
                        return RequiredInputStatus.INCOMPLETE;
                    }
                    if (claimNum.IndexOf(' ') >= 0)
                    {
                        return RequiredInputStatus.INCOMPLETE;
                    }
                }
                else
                {
                    if (claimNum.Trim().Length == 0)
                    {
                        return RequiredInputStatus.EMPTY;
                    }
                }
            }
            return RequiredInputStatus.OK;
        }
        #endregion

        #region Policy Number
        /// <summary>
        /// Evaluates if a Policy Number required by the database is entered.
        /// </summary>
        public static RequiredInputStatus CheckValidPolicyNum(String policyNum, IXm8State xm8State, Boolean isAsgn, Boolean isValuation)
        {
            Boolean polyNumRequired;
            // Valuations always require a policy number, whatever the profile settings.
            if (isValuation)
            {
                polyNumRequired = true;
            }
            else if (isAsgn)
            {
                polyNumRequired = xm8State.IsAvailable(AvailableEnum.AssignmentSystemPolicyNumber);
            }
            else
            {
                polyNumRequired = xm8State.IsAvailable(AvailableEnum.EstimatePolicyNumberStandard);
            }

            if(polyNumRequired)
            {
                String tpPolicyNum = policyNum.Trim();
                if (tpPolicyNum.Length == 0)
                {
                    return RequiredInputStatus.EMPTY;
                }
                // Minimum policy number length for this profile.
                if (xm8State.ProfileCode == "2T")
                {
                    if (tpPolicyNum.Length < 8)
                    {
                        return RequiredInputStatus.INCOMPLETE;
                    }
                }
            }
            return RequiredInputStatus.OK;
        }
        #endregion

        #region Catastrophe Code
        /// <summary>
        /// Evaluates if a Catastrophe Code required by the database is entered.
        /// </summary>
        public static RequiredInputStatus CheckValidCatastrophe(String catastrophe, IXm8State xm8State, ProjectType projectType)
        {
            // Reinspections always require a catastrophe code. Other project types need it only
            // when the feature is available and the defaults demand it.
            if((xm8State.IsAvailable(AvailableEnum.CatastropheCode) && xm8State.ProjDefaults.CatastropheRequired)
                || projectType == ProjectType.Reinspection)
            {
                if (catastrophe == null || catastrophe.Trim().Length == 0)
                {
                    return RequiredInputStatus.EMPTY;
                }
            }
            return RequiredInputStatus.OK;
        }
        #endregion

        #region AFO
        /// <summary>
        /// Evaluates if an AFO that someone typed in is complete.
        /// </summary>
        public static RequiredInputStatus CheckValidAFO(string afo, IXm8State xm8State)
        {
            // An empty AFO is OK. Only 1 or 2 characters count as incomplete.
            if ((xm8State.IsAvailable(AvailableEnum.AFORequired) && afo.Length > 0 && afo.Length < 3))
            {
                return RequiredInputStatus.INCOMPLETE;
            }
            return RequiredInputStatus.OK;
        }
        #endregion
    }
}
