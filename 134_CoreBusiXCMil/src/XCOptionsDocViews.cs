// Added for the build (not a file of the original): ICoreState, as built (Core.Interface.ITables, 232),
// hands out the options documents of Core.Data (XCOptionsDoc, XCSearchOptionsDoc), while this part was
// written against their later form in Core.Data.XCMil (068), which stores the same "XCOptions" and
// "XCSearchOptions" elements and adds the search cultures, the downloadable countries and their update
// times. These extension properties read and write those members through a Core.Data.XCMil document
// that refers to the same element (CloneReferenceFrom, as XCMilUpdateMgr.XCOptions reads the stored
// options), so what they write lands in the options the core state keeps.
using System.Collections.Generic;
using Core.Data.XCMil;
using Core.Sys;

namespace Core.Busi.XCMil
{
    internal static class XCOptionsDocViews
    {
        private static Core.Data.XCMil.XCOptionsDoc View(Core.Data.XCOptionsDoc doc)
        {
            var view = new Core.Data.XCMil.XCOptionsDoc();
            view.CloneReferenceFrom(doc, false);
            return view;
        }

        private static Core.Data.XCMil.XCSearchOptionsDoc View(Core.Data.XCSearchOptionsDoc doc)
        {
            var view = new Core.Data.XCMil.XCSearchOptionsDoc();
            view.CloneReferenceFrom(doc, false);
            return view;
        }

        extension(Core.Data.XCOptionsDoc doc)
        {
            public CountryType[] SelectedDownloadCountries
            {
                get { return View(doc).SelectedDownloadCountries; }
            }

            public List<MilDownloadable> MILDownloadables
            {
                get { return View(doc).MILDownloadables; }
                set { View(doc).MILDownloadables = value; }
            }

            public XWDateTime DownloadableCountriesLastUpdate
            {
                get { return View(doc).DownloadableCountriesLastUpdate; }
                set { View(doc).DownloadableCountriesLastUpdate = value; }
            }
        }

        extension(Core.Data.XCSearchOptionsDoc doc)
        {
            public List<MilSearchCultures> MILSearchCultures
            {
                get { return View(doc).MILSearchCultures; }
                set { View(doc).MILSearchCultures = value; }
            }

            public XWDateTime SearchCulturesLastUpdate
            {
                get { return View(doc).SearchCulturesLastUpdate; }
                set { View(doc).SearchCulturesLastUpdate = value; }
            }
        }
    }
}
