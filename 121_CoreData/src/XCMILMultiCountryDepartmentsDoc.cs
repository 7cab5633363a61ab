/*
 * Keeps one departments update document per country as children of a single container, ordered by
 * ascending country code, along with container attributes for format version, last download check
 * and throughput. Add inserts or replaces a country's entry and sets Country to it. Remove
 * recomputes Country from the first remaining child. GetCountryDepartments finds a country's entry
 * and can create it through Add, and GetCurrentCountryDepartmentsOrDefault builds on that by
 * choosing a build-dependent default country when none is set. The attributes are read and written
 * through the base ReadString, ReadLong, ReadDouble and Write calls under the tags declared at the
 * top.
 */
using System;
using Core.Sys;

namespace Core.Data
  {
  //---------------------------------------------------------------------------
  //---------------------------------------------------------------------------
  // Class Structure  
  //---------------------------------------------------------------------------
  //---------------------------------------------------------------------------

  public class XCMILMultiCountryDepartmentsDoc : XCMILBaseContainer<XCMILUpdateDepartmentsDoc>
  {
    //---------------------------------------------------------------------------
    //  "XCMIL_MULTI_COUNTRY_DEPARTMENTS"
    //---------------------------------------------------------------------------
    private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XCMIL_MULTI_COUNTRY_DEPARTMENTS");

    //---------------------------------------------------------------------------
    //   Attribute Tags
    //---------------------------------------------------------------------------
    private static readonly XMLTag ATTR_MIL_MAJOR_VERSION       = XMLTagStrings.GetTag("MILMajorVersion");
    private static readonly XMLTag ATTR_MIL_MINOR_VERSION       = XMLTagStrings.GetTag("MILMinorVersion");
    private static readonly XMLTag ATTR_LAST_DOWNLOAD_CHECK_DATE = XMLTagStrings.GetTag("LastDownloadCheckDate");
    private static readonly XMLTag ATTR_CURRENT_THROUGHPUT      = XMLTagStrings.GetTag("CurrentThroughput");
    private static readonly XMLTag ATTR_MAX_THROUGHPUT          = XMLTagStrings.GetTag("MaxThroughput");


    //---------------------------------------------------------------------------
    // Constructors
    //---------------------------------------------------------------------------

    public XCMILMultiCountryDepartmentsDoc() : base(TAG_ID)
    {
    // A new container has no country until its first child is added, and its format version starts
    // at 2.0.
    Country        = CountryType.UNKNOWN;
    MILMajorVersion = 2;
    MILMinorVersion = 0;
    } //ctor
    public XCMILMultiCountryDepartmentsDoc(XCMILMultiCountryDepartmentsDoc peer) : base(peer)
    {
    } //copy ctor
    public XCMILMultiCountryDepartmentsDoc(XactDoc parent) : base(parent, TAG_ID)
    {
      // When loaded under a parent document, Country is taken from the first child, which Add
      // keeps at the lowest country code, or is UNKNOWN when there are no children.
      Country = (Count > 0) ? this[0].Country : CountryType.UNKNOWN;
    }

    //---------------------------------------------------------------------------
    // XactDocContainer override
    //---------------------------------------------------------------------------
    protected override XMLTag EleTag { get { return (TAG_ID); } }

    //---------------------------------------------------------------------------
    // Assign 
    //---------------------------------------------------------------------------
    public void Assign(XCMILMultiCountryDepartmentsDoc peer)
    {
      // The cast makes the call resolve to the base container's Assign, so this overload does not
      // call itself.
      Assign((XactDocContainer<XCMILUpdateDepartmentsDoc>)peer);
    }

    /// <summary>
    /// Inserts the entry before the first child whose country code compares greater, which keeps
    /// children in ascending code order. A child with an equal code is replaced, so adding a
    /// country twice leaves one entry. For example, with children whose codes compare as 10 and 30,
    /// an entry comparing as 20 goes between them. Country is set to the added entry's country even
    /// when it lands in the middle.
    /// </summary>
    public void Add(XCMILUpdateDepartmentsDoc itemDoc)
    {
      // Sort by country code
      Country = itemDoc.Country;
      // tempDoc is the cursor that GetFirstChild and GetNextChild load with each child in turn;
      // the loop ends when GetNextChild returns false.
      var tempDoc = new XCMILUpdateDepartmentsDoc();
      if (GetFirstChild(tempDoc))
      {
        do
        {
          var compValue = CountryCode.GetCode(tempDoc.Country).CompareTo(CountryCode.GetCode(Country));
          if (compValue == 0)
          {
            // On an equal code, the new entry goes in the old one's place and the old one is
            // dropped.
            AddChildBefore(tempDoc, itemDoc);
            RemoveChild(tempDoc);
            return;
          }
          
          if (compValue > 0)
          {
            AddChildBefore(tempDoc, itemDoc);
            return;
          }

        } while (GetNextChild(tempDoc, tempDoc));
      }

      // Add to the end if we wouldn't have been caught in the process above
      AppendChild(itemDoc);
    }

    public void Remove(XCMILUpdateDepartmentsDoc itemDoc)
    {
      // Country follows the first remaining child, which has the lowest code, and falls back to
      // UNKNOWN once the container is empty.
      base.Remove(itemDoc);
      Country = (Count > 0) ? this[0].Country : CountryType.UNKNOWN;
    }

    //---------------------------------------------------------------------------
    // MILMajorVersion
    //---------------------------------------------------------------------------
    public int MILMajorVersion
    {
      get
        {
          int retVal;
          var data = ReadString(ATTR_MIL_MAJOR_VERSION);
          // A missing or non-numeric attribute reads as -1, so an unset version can be told apart
          // from a real one.
          if (!int.TryParse(data, out retVal))
            retVal = -1;
          return retVal;
        }
      set
        {
          Write(ATTR_MIL_MAJOR_VERSION, value.ToString());
        }
    }

    //---------------------------------------------------------------------------
    // MILMinorVersion
    //---------------------------------------------------------------------------
    public int MILMinorVersion
    {
      get
      {
        int retVal;
        var data = ReadString(ATTR_MIL_MINOR_VERSION);
        if (!int.TryParse(data, out retVal))
          retVal = -1;
        return retVal;
      }
      set
      {
        Write(ATTR_MIL_MINOR_VERSION, value.ToString());
      }
    }

    //---------------------------------------------------------------------------
    // LastDownloadCheckDate
    //---------------------------------------------------------------------------
    public DateTime LastDownloadCheckDate
    {
      get
      {
        var ticks = ReadLong(ATTR_LAST_DOWNLOAD_CHECK_DATE);
        // The value is stored as DateTime ticks; Kind is not kept, so the value comes back as
        // DateTimeKind.Unspecified.
        return (new DateTime(ticks));
      }
      set
      {
        var ticks = value.Ticks;
        Write(ATTR_LAST_DOWNLOAD_CHECK_DATE, ticks);
      }
    }

    //---------------------------------------------------------------------------
    // CurrentThroughput
    //---------------------------------------------------------------------------
    public double CurrentThroughput
    {
      get
      {
        return ReadDouble(ATTR_CURRENT_THROUGHPUT);
      }
      set
      {
        Write(ATTR_CURRENT_THROUGHPUT, value);
      }
    }

    //---------------------------------------------------------------------------
    // MaxThroughput
    //---------------------------------------------------------------------------
    public double MaxThroughput
    {
      get
      {
        return ReadDouble(ATTR_MAX_THROUGHPUT);
      }
      set
      {
        Write(ATTR_MAX_THROUGHPUT, value);
      }
    }

    //---------------------------------------------------------------------------
    // Default Country
    //---------------------------------------------------------------------------
    public XCMILUpdateDepartmentsDoc GetCurrentCountryDepartmentsOrDefault()
    {
      // With no country yet, a Global build defaults to UK and any other build to USA, and the
      // choice is stored in Country before the lookup.
      if (Country == CountryType.UNKNOWN)
      {
        Country = (BuildType.Product == BuildProductEnum.Global)
                    ? CountryType.UK
                    : CountryType.USA;
      }
      // add is true, so a missing entry is created and inserted, and a known country never yields
      // null here.
      return GetCountryDepartments(Country, true);
    }
    //---------------------------------------------------------------------------
    // Country departments
    //---------------------------------------------------------------------------
    public XCMILUpdateDepartmentsDoc GetCountryDepartments(CountryType country, bool add = false)
    {
      XCMILUpdateDepartmentsDoc retval = null;
      // UNKNOWN neither matches nor creates an entry, so it always yields null.
      if (country != CountryType.UNKNOWN)
      {
        if (Count > 0)
        {
          // Linear scan; the first child with the requested country wins.
          foreach (XCMILUpdateDepartmentsDoc departments in this)
          {
            if (departments.Country == country)
            {
              retval = departments;
              break;
            }
          }
        }

        if (retval == null && add)
        {
          // A new entry gets an empty instance ID and goes through Add, which sorts it into place
          // and also sets Country to it.
          retval = new XCMILUpdateDepartmentsDoc(country, String.Empty);
          Add(retval);
        }
      }

      return retval;
    }
  } //XCMILMultiCountryDepartmentsDoc

} //Core.Data
