namespace Core.Data
{
  using Core.Sys;

  public  class XVZipCodeDoc : XactDoc
  {
    public XVZipCodeDoc () :  base (TAG_NAME)
    {
    }

    public XVZipCodeDoc (XVZipCodeDoc peer) :  base (peer)
    {
    }

    public XVZipCodeDoc (XactDoc parent) :  base (parent, TAG_NAME)
    {
    }

    protected override XMLTag EleTag
    {
      get 
      {
        return TAG_NAME;
      }
    }

    public void Assign (XVZipCodeDoc peer)
    {
      base.Assign (peer);
    }

    public string StartZip
    {
      get 
      {
        return ReadString (ATTR_START_ZIP);
      }
      set 
      {
        Write (ATTR_START_ZIP, value);
      }
    }

    public string EndZip
    {
      get 
      {
        return ReadString (ATTR_END_ZIP);
      }
      set 
      {
        Write (ATTR_END_ZIP, value);
      }
    }

    public int ClimateCode
    {
      get 
      {
        return ReadInt (ATTR_CLIMATE_CODE);
      }
      set 
      {
        Write (ATTR_CLIMATE_CODE, value);
      }
    }

    public string SeismicZone
    {
      get 
      {
        return ReadString (ATTR_SEISMIC_ZONE);
      }
      set 
      {
        Write (ATTR_SEISMIC_ZONE, value);
      }
    }

    public int Accessibility
    {
      get 
      {
        return ReadInt (ATTR_ACCESSIBILITY);
      }
      set 
      {
        Write (ATTR_ACCESSIBILITY, value);
      }
    }

    public int FinishIndicator
    {
      get 
      {
        return ReadInt (ATTR_FINISH);
      }
      set 
      {
        Write (ATTR_FINISH, value);
      }
    }

    public int Supervision
    {
      get 
      {
        return ReadInt (ATTR_SUPERVISION);
      }
      set 
      {
        Write (ATTR_SUPERVISION, value);
      }
    }

    public string ArchitectFees
    {
      get 
      {
        return ReadString (ATTR_ARCH_FEES);
      }
      set 
      {
        Write (ATTR_ARCH_FEES, value);
      }
    }

    public int Overhead
    {
      get 
      {
        return ReadInt (ATTR_OVERHEAD);
      }
      set 
      {
        Write (ATTR_OVERHEAD, value);
      }
    }

    public int Profit
    {
      get 
      {
        return ReadInt (ATTR_PROFIT);
      }
      set 
      {
        Write (ATTR_PROFIT, value);
      }
    }

    public string PermitFees
    {
      get 
      {
        return ReadString (ATTR_PERMIT_FEES);
      }
      set 
      {
        Write (ATTR_PERMIT_FEES, value);
      }
    }

    static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag ("XV_ZIP_CODE");

    static private readonly XMLTag ATTR_START_ZIP = XMLTagStrings.GetTag ("startZip");

    static private readonly XMLTag ATTR_END_ZIP = XMLTagStrings.GetTag ("endZip");

    static private readonly XMLTag ATTR_CLIMATE_CODE = XMLTagStrings.GetTag ("climateCode");

    static private readonly XMLTag ATTR_SEISMIC_ZONE = XMLTagStrings.GetTag ("seismicZone");

    static private readonly XMLTag ATTR_ACCESSIBILITY = XMLTagStrings.GetTag ("accessibility");

    static private readonly XMLTag ATTR_FINISH = XMLTagStrings.GetTag ("finishIndicator");

    static private readonly XMLTag ATTR_SUPERVISION = XMLTagStrings.GetTag ("supervision");

    static private readonly XMLTag ATTR_ARCH_FEES = XMLTagStrings.GetTag ("architectFees");

    static private readonly XMLTag ATTR_OVERHEAD = XMLTagStrings.GetTag ("overhead");

    static private readonly XMLTag ATTR_PROFIT = XMLTagStrings.GetTag ("profit");

    static private readonly XMLTag ATTR_PERMIT_FEES = XMLTagStrings.GetTag ("permitFees");
  }
}
