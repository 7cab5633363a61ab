/*
 * Stands in for the XC web client in unit tests by returning canned department documents, country
 * search maps and site domains instead of making requests. Tests first call the Set methods to
 * load data into private fields. The code under test then reads that data back through the
 * IXCRequestWebClient members; nothing is fetched, and the ICoreState argument is ignored.
 * Callbacks are invoked synchronously, before the method returns.
 */
using System;
using System.Collections.Generic;
using Core.Busi.XCMil;
using Core.Data;
using Core.Data.Search;
using Core.Data.XCMil;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.XCMil.UnitTests
{
    public class FakeXCRequestWebClient : IXCRequestWebClient
    {
        private XCMILUpdateDepartmentsDoc _updateDepartments;
        private XCMILUIDepartmentsDoc _uiDepartments;
        private System.Collections.Generic.Dictionary<CountryType, IntegratedSearchMappingMappingDoc> _integratedSearchCountryMaps;
        private System.Collections.Generic.IEnumerable<SiteDomain> _countryDomains;

        /// <summary>
        /// Builds one department entry per stub, with a file name ending in 00 followed by the
        /// 1-based index, so the first stub gets 001 and the tenth 0010. The whole list is then
        /// wrapped as the only item of a new XCMILUIDepartmentsDoc, replacing any earlier one.
        /// </summary>
        public void SetAllCountryDepartments(DepartmentStub[] departments, string instanceID, string source)
        {
            var uiDepartments = new XCMILDepartmentsDoc(CountryType.United_States /* irrelevant for this test */,
                instanceID);

            for (int z = 0; z < departments.Length; z++)
            {
                uiDepartments.Add(new XCMILUpdateDepartmentDoc(departments[z].ID, departments[z].Name, true, true,
                    departments[z].IsHierarchy, 100, 
                    String.Format("http://xc.vendor.example/data.030/{0}/XC_MIL_DEPARTMENT.00{1}", source, z + 1), ""));
            }
            _uiDepartments = new XCMILUIDepartmentsDoc {uiDepartments};
        }

        /// <summary>
        /// Builds the same entries as SetAllCountryDepartments, but keeps them directly as the
        /// download list that GetDownloadDepartmentList hands out.
        /// </summary>
        public void SetDownloadDepartmentList(DepartmentStub[] departments, string instanceID, string source)
        {
            _updateDepartments = new XCMILUpdateDepartmentsDoc(CountryType.United_States /* irrelevant for this test */,
                instanceID);

            for (int z = 0; z < departments.Length; z++)
            {
                _updateDepartments.Add(new XCMILUpdateDepartmentDoc(departments[z].ID, departments[z].Name, true, true,
                    departments[z].IsHierarchy, 100,
                    String.Format("http://xc.vendor.example/data.030/{0}/XC_MIL_DEPARTMENT.00{1}", source, z + 1), ""));
            }
        }

        public void SetIntegratedSearchMap(CountryType country, string integratedSearchMapAsXml)
        {
            var map = new IntegratedSearchMappingMappingDoc();
            // The map is stored only if the XML loads; on failure, any map set earlier for that
            // country stays, and a repeated country overwrites the old map.
            if (map.Load(System.Text.Encoding.UTF8.GetBytes(integratedSearchMapAsXml), false))
            {
                _integratedSearchCountryMaps[country] = map;
            }
        }

        public void SetIntegratedSearchDomains(IEnumerable<SiteDomain> countryDomains)
        {
            _countryDomains = countryDomains;
        }

        #region IXCRequestWebClient Members

        public bool GetAllCountryDepartments(DepartmentRequestType requestType, ICoreState coreState, [Core.Sys.NotNull] out XCMILUIDepartmentsDoc uiDepartments)
        {
            // Returns false with a null document until SetAllCountryDepartments has run.
            uiDepartments = _uiDepartments;
            return uiDepartments != null;
        }

        public bool GetDownloadDepartmentList(CountryType country, ICoreState coreState, [Core.Sys.NotNull] out XCMILUpdateDepartmentsDoc updateDepartments)
        {
            updateDepartments = _updateDepartments;
            var result = updateDepartments != null;
            // Stamps the requested country onto the one stored document, so every caller shares
            // that instance and sees the country of the latest call.
            if (result) updateDepartments.Country = country;
            return result;
        }

        public void GetIntegratedSearchMap(CountryType country, Core.Interface.ITables.ICoreState coreState, Action<bool, IntegratedSearchMappingMappingDoc> callback)
        {
            if (_integratedSearchCountryMaps.ContainsKey(country))
            {
                callback(true, _integratedSearchCountryMaps[country]);
            }
            else
            {
                callback(false, null);
            }
        }

        public void GetIntegratedSearchDomains(Core.Interface.ITables.ICoreState coreState, string siteName, Action<bool, IntegratedSearchDomains> callback)
        {
            IntegratedSearchDomains domains = new IntegratedSearchDomains();
            // _countryDomains is only assigned by SetIntegratedSearchDomains, so that must be
            // called first. Matching ignores case, and success is reported as true even when no
            // domain matches.
            foreach (var countryDomain in _countryDomains)
            {
                if (String.Equals(countryDomain.SiteName, siteName, StringComparison.CurrentCultureIgnoreCase))
                {
                    domains.Add(countryDomain);
                }
            }
            callback?.Invoke(true, domains);
        }

        #endregion

        public FakeXCRequestWebClient()
        {
            _integratedSearchCountryMaps = new Dictionary<CountryType, IntegratedSearchMappingMappingDoc>();
        }

        public class DepartmentStub
        {
            public string ID;
            public string Name;
            public bool IsHierarchy;
        }
    }
}
