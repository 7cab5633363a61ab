/*
 * Builds and parses a fixed-width claim download record of 364 characters.
 * AdminDownloadInfo.ToString writes the fields in a set order, starting with DOWNLOAD_PREFIX, and
 * pads each with spaces or cuts it to its width. AdminDownload looks up a claim file by claim
 * number and reads its full text. CreateSFEstimate then walks the same layout from left to right,
 * cutting each field off the front of a working copy, and fills a new EstimateDoc with project,
 * client, coverage and loss data. The AddAddress and AddPhone helpers share that working copy by
 * ref, so their calls must follow the field order.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using System.Collections.Generic;

namespace Ixrerio.Busi.DataTransfer
{
    public class AdminDownloadInfo
    {
        /// <summary>
        /// Marker that must open every record; CreateSFEstimate rejects input whose first eight
        /// characters differ.
        /// </summary>
        internal const string DOWNLOAD_PREFIX = "XWAREA00";
        public string OldSysID;
        public string ClaimNum;
        public string SignOnID;
        public string InsuredFirstName;
        public string InsuredLastName;
        public string InsuredSSN;
        public string HomeStreet;
        public string HomeCity;
        public string HomeState;
        public string HomeZip;
        public string HomePhone;
        public string BusinessPhone;
        public string PropertyStreet;
        public string PropertyCity;
        public string PropertyState;
        public string PropertyZip;
        public string Policy;
        public string Deductible;
        public string Agent;
        public string DateOfLoss;
        public string DateReported;
        public string DateReceived;
        public string Tol;
        public string Unused1;
        public string Unused2;
        public string Unused3;
        public string Unused4;
        public string Unused5;
        public string Unused6;
        public string Unused7;
        public string Unused8;
        public string Unused9;
        public string Unused10;
        public string CatCode;
        public string Unused11;
        public string SystemID;

        /// <summary>
        /// The field order and widths here must match the offsets that CreateSFEstimate removes.
        /// The widths sum to 364, and the ten Unused fields together take the 94 reserved
        /// characters it skips.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            var str = new StringBuilder();

            Append(DOWNLOAD_PREFIX, 8, str);
            Append(OldSysID, 8, str);
            Append(ClaimNum, 11, str);
            Append(SignOnID, 5, str);
            Append(InsuredFirstName, 10, str);
            Append(InsuredLastName, 20, str);
            Append(InsuredSSN, 9, str);
            Append(HomeStreet, 30, str);
            Append(HomeCity, 15, str);
            Append(HomeState, 2, str);
            Append(HomeZip, 10, str);
            Append(HomePhone, 10, str);
            Append(BusinessPhone, 10, str);
            Append(PropertyStreet, 30, str);
            Append(PropertyCity, 15, str);
            Append(PropertyState, 2, str);
            Append(PropertyZip, 10, str);
            Append(Policy, 9, str);
            Append(Deductible, 4, str);
            Append(Agent, 4, str);
            Append(DateOfLoss, 8, str);
            Append(DateReported, 8, str);
            Append(DateReceived, 8, str);
            Append(Tol, 10, str);
            Append(Unused1, 14, str);
            Append(Unused2, 14, str);
            Append(Unused3, 5, str);
            Append(Unused4, 4, str);
            Append(Unused5, 10, str);
            Append(Unused6, 14, str);
            Append(Unused7, 14, str);
            Append(Unused8, 5, str);
            Append(Unused9, 4, str);
            Append(Unused10, 10, str);
            Append(CatCode, 2, str);
            Append(Unused11, 2, str);
            Append(SystemID, 10, str);

            return str.ToString();
        }

        /// <summary>
        /// Writes exactly length characters: null becomes all spaces, shorter text is padded on the
        /// right and longer text is cut. With length 5, "AB" gives "AB   " and "ABCDEFG" gives
        /// "ABCDE".
        /// </summary>
        private static void Append([CanBeNull] string text, int length, [NotNull] StringBuilder str)
        {
            if (text == null)
            {
                str.Append(string.Empty.PadRight(length));
                return;
            }

            if (text.Length > length)
                str.Append(text.Substring(0, length));
            else
                str.Append(text.PadRight(length));
        }
    }

    public static class AdminDownload
    {
        /// <summary>
        /// Strips hyphens, pipe characters and whitespace, so "12-345 67" becomes "1234567"; null
        /// or empty input is returned unchanged.
        /// </summary>
        [CanBeNull]
        public static string GetUnformattedClaim([CanBeNull] string claimNum)
        {
            return string.IsNullOrEmpty(claimNum) ? claimNum : Regex.Replace(claimNum, @"[-|\s]", string.Empty);
        }

        /// <summary>
        /// This will read the estimate file for the given Claim Number.
        /// </summary>
        /// <param name="claimNum">The claim number</param>
        /// <param name="messageStr">If successful it will be empty, otherwise it will hold an appropriate error message</param>
        /// <param name="estimate">If successful it is the contents of the estimate file.</param>
        /// <returns>Returns true is successful, otherwise false</returns>
        public static bool GetEstimateFromClaimNumber([CanBeNull] string claimNum, [NotNull] out string messageStr, [NotNull] out string estimate)
        {
            estimate = string.Empty;

            // The test-claim check sees the claim number before its separators are removed.
            if (ImportECS.IsTestClaim(claimNum))
            {
                messageStr = "Dummy record not handle here";
                return false;
            }

            try
            {
                claimNum = GetUnformattedClaim(claimNum);
                if (string.IsNullOrEmpty(claimNum))
                {
                    messageStr = "Claim number is empty";
                    return false;
                }

                // The path is relative, so the file is looked up in the process's current
                // directory, named by the stripped claim number.
                var file = $"{claimNum}.xml";
                if (!System.IO.File.Exists(file))
                {
                    messageStr = RS.ADMIN_DOWNLOAD_CLAIM_NUMBER_NOT_FOUND(claimNum) ?? "Claim number not found";
                    return false;
                }

                estimate = System.IO.File.ReadAllText(file);
                messageStr = string.Empty;
                return true;
            }
            catch (Exception e)
            {
                // Any exception while checking or reading the file is reported through messageStr
                // instead of being thrown.
                messageStr = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns an empty string on success, else a message, and estDoc stays null when the file
        /// can't be read. The file's full text is passed on as the fixed-width record, so
        /// exceptions raised by CreateSFEstimate while parsing reach the caller.
        /// </summary>
        public static string AddEstimateFromClaimNumber([NotNull] IXm8State xm8State, string claimNum, string profile, string projName, bool isMultiple, out EstimateDoc estDoc)
        {
            estDoc = null;

            string messageStr;
            string estimate;
            if (!GetEstimateFromClaimNumber(claimNum, out messageStr, out estimate))
                return messageStr;

            return CreateSFEstimate(xm8State, estimate, profile, projName, out estDoc);
        }

        /// <summary>
        /// Returns an empty string on success or an error message. estDoc stays null when the
        /// prefix is wrong or the project already exists; otherwise it is created before the
        /// remaining fields are read. Input shorter than 364 characters makes Substring or Remove
        /// throw, and so do non-numeric deductible or date fields, since nothing here catches them.
        /// </summary>
        internal static string CreateSFEstimate([NotNull] IXm8State xm8State, string admDlObj, string profile, string projName, out EstimateDoc estDoc)
        {
            estDoc = null;
            // A ProjectType of 1 on the last-used profile makes this a valuation project.
            var isValProj = xm8State.ProfileLastUsed.ProjectType == 1;

            var tmpDlObj = admDlObj;
            var s = tmpDlObj.Substring(0, 8);
            tmpDlObj = tmpDlObj.Remove(0, 8);
            if (s != AdminDownloadInfo.DOWNLOAD_PREFIX)
                return RS.ADMIN_DOWNLOAD_EST_INCORRECT_FORMAT;

            var est = xm8State.Xm8Tables.Estimate;
            // Checked before the estimate document is created, so a clash leaves estDoc null.
            if (est.Exists(profile, projName))
                return RS.IDS_ERR_PROJ_CODE_EXISTS(projName);

            // Create a estimate doc
            estDoc = new EstimateDoc();

            // Skips the eight-character OldSysID field; the prefix was already removed above.
            tmpDlObj = tmpDlObj.Remove(0, 8);
            var claimNum = tmpDlObj.Substring(0, 11);
            tmpDlObj = tmpDlObj.Remove(0, 11);

            // Project
            var projInfo = estDoc.Info;
            if (isValProj)
            {
                projInfo.ProjType = ProjectType.Valuation;
                projInfo.ValuationType = (ValuationType)xm8State.ProfileLastUsed.ValuationType;

                // Calculate a valuation ID based on time
                var dt = DateTime.Now;
                // Ticks count 100-nanosecond intervals, so the ID is a long decimal string that
                // differs only for calls made in different ticks.
                estDoc.XNetInfo.ValuationID = dt.Ticks.ToString();
            }

            projInfo.ProfileCode = "2T";
            projInfo.AppType = ApplicationType.Project;

            EDPL.EDPL.FillEstimateDefaults(projName, estDoc, xm8State);

            // Read after FillEstimateDefaults, so the download time takes whatever creation time
            // that call left on the project.
            estDoc.Info.DateTimeDownload = projInfo.DateTimeCreated;

            var adm = estDoc.Adm;
            var coveragelossInfo = adm.CoverageLossInfo;
            coveragelossInfo.Claim = claimNum;
            projInfo.Status = ProjectStatus.Downloaded;

            var client = new ClientDoc(estDoc.Contacts);

            // Skips the five-character SignOnID field.
            tmpDlObj = tmpDlObj.Remove(0, 5);
            // Some modifications. Since the First and Last name are interchanged. 
            // So look at old CSSInsuredFN in ClientDoc to be firstname.
            var firstname = tmpDlObj.Substring(0, 10);
            tmpDlObj = tmpDlObj.Remove(0, 10);
            var lastname = tmpDlObj.Substring(0, 20);
            tmpDlObj = tmpDlObj.Remove(0, 20);
            // Builds "last, first" from the trimmed fields, e.g. last "LAST" and first "FIRST"
            // give "LAST, FIRST".
            var fullName = lastname.Trim();
            if (firstname.Length != 0)
            {
                fullName += ", ";
                fullName += firstname.Trim();
            }
            // A name already present on the client is kept.
            if (client.Name.Length == 0)
                client.Name = fullName;

            // SSN 9
            tmpDlObj = tmpDlObj.Remove(0, 9);

            // Home must be added before Property, because AddAddress falls back to the Home
            // address when the property state or zip is blank. Each address call consumes 57
            // characters and each phone call 10.
            AddAddress(ref client, "Home", false, ref tmpDlObj);
            AddPhone(ref client, "Home", ref tmpDlObj);
            AddPhone(ref client, "Business", ref tmpDlObj);
            AddAddress(ref client, "Property", true, ref tmpDlObj);

            // Copies the filled client back into the estimate's contacts.
            estDoc.Contacts.Client.Assign(client);

            // Policy number
            coveragelossInfo.SetPolicyUnformatted(true, tmpDlObj.Substring(0, 9));
            tmpDlObj = tmpDlObj.Remove(0, 9);

            //Deductible 4
            s = tmpDlObj.Substring(0, 4);
            tmpDlObj = tmpDlObj.Remove(0, 4);
            if (s.Trim().Length != 0)
            {
                double df = Convert.ToDouble(s);

                CoverageDoc firstCov = null;
                // An existing first coverage gets the deductible only if its own is still 0. With
                // no coverage, a new structural coverage holding the deductible is added as the
                // first.
                if (coveragelossInfo.Coverages.GetFirst(false, out firstCov))
                {
                    if (firstCov.Deductible == 0d)
                    {
                        firstCov.Deductible = df;
                    }
                }
                else
                {
                    var newCov = new CoverageDoc
                                   {
                                       Deductible = df,
                                       Name = string.Empty,
                                       Type = CovBaseType.Structural
                                   };
                    firstCov = newCov;
                    // First coverage.
                    coveragelossInfo.Coverages.AddCoverage(null, firstCov);
                }
            }

            // Agent 4
            adm.AgentCode = tmpDlObj.Substring(0, 4);
            tmpDlObj = tmpDlObj.Remove(0, 4);

            // DateOfLoss 8
            s = tmpDlObj.Substring(0, 8);
            tmpDlObj = tmpDlObj.Remove(0, 8);
            // Dates are laid out month, day, year: characters 0-1 give the month, 2-3 the day and
            // 4-7 the year.
            adm.DateOfLoss = new XWDateTime(Convert.ToInt32(s.Substring(4, 4)),
                                            Convert.ToInt32(s.Substring(0, 2)),
                                            Convert.ToInt32(s.Substring(2, 2)));
            
            // DateReported 8: This was empty. So it's not used now.
            tmpDlObj = tmpDlObj.Remove(0, 8);

            // DateReceived 8
            s = tmpDlObj.Substring(0, 8);
            tmpDlObj = tmpDlObj.Remove(0, 8);
            adm.DateReceived = new XWDateTime(Convert.ToInt32(s.Substring(4, 4)),
                                              Convert.ToInt32(s.Substring(0, 2)),
                                              Convert.ToInt32(s.Substring(2, 2)));

            // TOL 10
            s = tmpDlObj.Substring(0, 10);
            tmpDlObj = tmpDlObj.Remove(0, 10);
            // The TOL slice is stored with its padding, and only when it is non-blank and no code
            // is set yet.
            if (s.Trim().Length != 0 && coveragelossInfo.TOL.Code.Length == 0)
                coveragelossInfo.TOL.Code = s;

            // Some reserved entries 94
            tmpDlObj = tmpDlObj.Remove(0, 94);

            // Cat code 2
            coveragelossInfo.Catastrophe = tmpDlObj.Substring(0, 2);

            // The first removal drops the cat code just read; the second skips the two-character
            // Unused11 field.
            tmpDlObj = tmpDlObj.Remove(0, 2);
            tmpDlObj = tmpDlObj.Remove(0, 2);

            // SystemID
            s = tmpDlObj.Substring(0, 10);
            var sSystemId = s.Trim();
            // A blank SystemID leaves the address, assignment code and system ID untouched.
            if (sSystemId.Length != 0)
            {
                projInfo.XactnetAddr = Core.Busi.SmartObjects.SmartObject.XactNetHome;
                projInfo.AsgnCode = "SFADASG";
                projInfo.SystemID = sSystemId;
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads street 30, city 15, state 2 and zip 10 from the front of tmpDlObj and advances it
        /// by 57 characters; the fields keep their space padding.
        /// </summary>
        private static void AddAddress([NotNull] ref ClientDoc client, [NotNull] string addrType, bool setPrimary, [NotNull] ref string tmpDlObj)
        {
            AddressDoc addrNew = new AddressDoc { };

            // Set primary
            if (setPrimary)
                addrNew.Primary = true;

            // Set type
            addrNew.Type = addrType;

            // Street 30
            addrNew.Street = tmpDlObj.Substring(0, 30);
            tmpDlObj = tmpDlObj.Remove(0, 30);

            // City 15
            addrNew.City = tmpDlObj.Substring(0, 15);
            tmpDlObj = tmpDlObj.Remove(0, 15);

            // State 2
            addrNew.State = tmpDlObj.Substring(0, 2);
            tmpDlObj = tmpDlObj.Remove(0, 2);

            // Get the country
            addrNew.Country = Core.Data.State.GuessCountryFromStateAbbrev(Core.Data.CountryProductType.DLPro, CountryType.USA,
                                                                     addrNew.State);

            // Zip 10
            addrNew.PostalUnformatted = tmpDlObj.Substring(0, 10);
            tmpDlObj = tmpDlObj.Remove(0, 10);
            

            // A property address with a blank state or zip is replaced by a copy of the Home
            // address, retyped as Property and keeping the primary flag. This happens only when
            // Home has both a state and a zip; otherwise the partial property address is kept.
            if (addrType == "Property")
            {
                if (addrNew.State.Trim().Length == 0 || addrNew.PostalUnformatted.Trim().Length == 0)
                {
                    AddressDoc addrHome;
                    if (client.Addresses.Get("Home", out addrHome))
                    {
                        if (addrHome.State.Trim().Length != 0 && addrHome.PostalUnformatted.Trim().Length != 0)
                        {
                            AddressDoc newAddrObj = new AddressDoc(addrHome)
                                                        {
                                                            Type = addrType,
                                                            Primary = setPrimary
                                                        };

                            addrNew = newAddrObj;
                        }
                    }
                }
            }

            // Add this
            client.Addresses.Add(addrNew);
        }

        /// <summary>
        /// Takes the next 10 characters, padding included, as an unformatted phone of the given
        /// type and advances tmpDlObj past them.
        /// </summary>
        private static void AddPhone([NotNull] ref ClientDoc client, [NotNull] string phoneType, [NotNull] ref string tmpDlObj)
        {
            PhoneDoc newAddrObj = new PhoneDoc { Type = phoneType };

            // Phone 10
            var phone = tmpDlObj.Substring(0, 10);
            tmpDlObj = tmpDlObj.Remove(0, 10);

            newAddrObj.PhoneUnformatted = phone;

            client.ContactMethods.AddPhone(newAddrObj);
        }


    }
}
