using System;
using System.Diagnostics;
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// This class holds the set of department info for each country the user has any department definitions for the AND
    /// it holds the country currently in use and the set of departments for the currently-selected country.
    /// This information can be determined from the set of departments that contains departments for the current country.
    /// It is replicated in the document to make it more convenient for it to be accessed quickly.
    /// </summary>
    public class XCMILUIDepartmentsDoc : XCMILBaseContainer<XCMILDepartmentsDoc>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public XCMILUIDepartmentsDoc() 
            : base(TAG_ID)
        { Country = CountryType.UNKNOWN; }

        /// <summary>
        /// peer constructor
        /// </summary>
        public XCMILUIDepartmentsDoc([NotNull]XCMILUIDepartmentsDoc peer)
            : base(peer) 
        {}

        /// <summary>
        /// Rooted constructor
        /// </summary>
        public XCMILUIDepartmentsDoc([NotNull]XactDoc parent)
            : base(parent, TAG_ID) 
        { Country = Count > 0 ? this[0].Country : CountryType.UNKNOWN; }

        private readonly static XMLTag TAG_ID = XMLTagStrings.GetTag("XCMIL_LOCAL_UI_DEPARTMENTS");

        /// <summary> EleTag </summary>
        protected override XMLTag EleTag
        { get { return TAG_ID; } }

        /// <summary>
        /// Assign - overloaded function so I can call the correct base class function
        /// </summary>
        public void Assign([NotNull]XCMILUIDepartmentsDoc peer)
        { base.Assign(peer); }

        /// <summary>
        ///  This function adds the new DepartmentsDoc to the appropriate place in the set, that is,
        ///  it adds it in the proper country location (removing any existing one for that country).
        ///  Countries are added in country-ID order.
        /// </summary>
        public void Add([NotNull]XCMILDepartmentsDoc newDepartmentsDoc)
        {
            // The current country follows the last added set, even when it lands in the middle of
            // the order.
            Country = newDepartmentsDoc.Country;

            // Used as a cursor: GetFirstChild and GetNextChild fill this same instance with each
            // child in turn.
            XCMILDepartmentsDoc childDoc = new XCMILDepartmentsDoc();
            if (GetFirstChild(childDoc))
            {
                do
                {
                    // Order is by country code, not by the enum value, so sets stay sorted the way
                    // the codes compare.
                    int comparison = CountryCode.GetCode(childDoc.Country).CompareTo(CountryCode.GetCode(Country));
                    if (comparison > 0)
                    {
                        // We've completely passed the position where this should go, so just insert it.
                        AddChildBefore(childDoc, newDepartmentsDoc);
                        // Stopping here keeps the set sorted; every later child has a larger code.
                        return;
                    }
                    else if(comparison == 0)
                    {
                        // Found the position for this country! Replace the old Departments Doc.
                        AddChildBefore(childDoc, newDepartmentsDoc);
                        // The new set goes in before the old one is removed, so the cursor still
                        // points at a live child when the insertion is made.
                        RemoveChild(childDoc);
                        return;
                    }
                } while (GetNextChild(childDoc, childDoc));
            }

            // If we reached this point we didn't find an existing position for this guy,
            // so lets insert it at the end.
            AppendChild(newDepartmentsDoc);
        }

        /// <summary>
        /// This function removes the departments doc from the set, and sets the country to the new default.
        /// </summary>
        public new void Remove([NotNull]XCMILDepartmentsDoc departmentDoc)
        {
            base.Remove(departmentDoc);
            // After a removal the current country falls back to the first set, or Unknown when
            // none are left, so it never names a removed country.
            Country = Count > 0 ? this[0].Country : CountryType.UNKNOWN;
        }

        /// <summary>
        /// Country property
        /// </summary>
        public new CountryType Country
        {
            // The value lives in the base container; this wrapper only makes the setter private so
            // callers must go through Add, Remove or SetCountry.
            get { return base.Country; }
            private set { base.Country = value; }
        }

        /// <summary>
        /// Country setter
        /// </summary>
        public bool SetCountry(CountryType country)
        {
            // A country with no department set is refused and the current country is left as it
            // was.
            bool countryFound = false;
            foreach (XCMILDepartmentsDoc doc in this)
            {
                if (doc.Country == country)
                {
                    countryFound = true; // found the country - set it
                    Country = country;
                    break;
                }
            }
            return countryFound;
        }

        /// <summary>
        /// CurrentCountryDepartments
        /// </summary>
        [CanBeNull]
        public XCMILDepartmentsDoc CurrentCountryDepartments()
        { return GetCountryDepartments(Country); }

        /// <summary>
        /// Get CountryDepartments
        /// </summary>
        [CanBeNull]
        public XCMILDepartmentsDoc GetCountryDepartments(CountryType country)
        {
            XCMILDepartmentsDoc countryDepartments = null;
            // Unknown never matches, even if a child carries it; null comes back for Unknown, an
            // empty set or no match.
            if (country != CountryType.UNKNOWN && Count > 0)
            {
                foreach (XCMILDepartmentsDoc departmentsDoc in this)
                {
                    if(departmentsDoc.Country == country)
                    {
                        countryDepartments = departmentsDoc;
                        break;
                    }
                }
            }
            return countryDepartments;
        }

        /// <summary>
        /// Notify this set that we should update its countries to match those specified in
        /// the given updatedUIData packet.  This includes adding new countries if we don't have
        /// countries for it yet, and removing any country sets that the new UIData does not
        /// have.
        /// </summary>
        /// <param name="updatedUIDepartments">
        /// The UIDepartments object that the Next packet has sent to us
        /// </param>
        public bool SynchronizeCountries([CanBeNull]XCMILUIDepartmentsDoc updatedUIDepartments)
        {
            // The base Synchronize runs first; only if it succeeds are the per-country sets
            // merged.
            if (!Synchronize(updatedUIDepartments, false))
            {
                Debug.Assert(false, "Synchronize failed");
                return false;
            }

            // Add all countries from updated local UI department into here, overriding
            // any country sets we already have if we have them.
            foreach (XCMILDepartmentsDoc depDoc in updatedUIDepartments)
            {
                // Null children are skipped on both sides, so a partly filled update does not stop
                // the merge.
                if (null == depDoc)
                    continue;

                bool countryExists = false;
                foreach (XCMILDepartmentsDoc curDepDoc in this)
                {
                    if (null == curDepDoc)
                        continue;

                    if (depDoc.Country == curDepDoc.Country)
                    {
                        countryExists = true;
                        // An existing country is merged in place rather than replaced, so local
                        // changes to its departments are kept where the merge allows.
                        curDepDoc.Synchronize(depDoc);
                        break;
                    }
                }

                // If we didn't already have an entry for this country, flag all default departments to be added
                // and then add it. Note that all we add is a countries with the default set of departments.
                if (!countryExists)
                {
                    // For a new country only the default departments are flagged for action; the
                    // rest stay in the set but do nothing.
                    foreach (XCMILDepartmentDoc depiDoc in depDoc)
                    { depiDoc.DoAction = depiDoc.IsXCDefault; }
                    // Now verything we don't want to send down is flagged to do nothing.
                    Add(depDoc);
                }
            }

            // Remove any countries we have in here, that the update package doesn't have
            for (int iCurCountry = Count - 1; iCurCountry >= 0; --iCurCountry)
            {
                // The loop runs backwards because Remove shrinks the set; going forwards would
                // skip the entry after each removed one.
                XCMILDepartmentsDoc curDepDoc = this[iCurCountry];
                if (null == curDepDoc)
                    continue;

                bool countryExists = false;
                // Null children are skipped here too, as in the adding loop above.
                foreach (XCMILDepartmentsDoc depDoc in updatedUIDepartments)
                {
                    if (null != depDoc && curDepDoc.Country == depDoc.Country)
                    {
                        countryExists = true;
                        break;
                    }
                }
                if (!countryExists)
                    Remove(curDepDoc);
            }
            return true;
        }
    }
}
