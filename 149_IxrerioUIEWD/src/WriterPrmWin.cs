using System;
using System.Windows.Forms;
using XV;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjReprice;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ClaimManager;
using Ixrerio.MP.Proj.Model.TaxJurisdiction;
using Ixrerio.MP.Proj.Presenter.TaxJurisdiction;
using Ixrerio.Rpt.XVAB;

namespace Ixrerio.UI.EWD
{
  /// <summary>
  /// Static entry points the Writer calls when an estimate's price list, jurisdiction or currency
  /// changes; none of them hold state between calls.
  /// </summary>
  public class WriterPrmWin
  {
    #region XV reprice

    /// <summary>
    /// Picks the valuation data class from the estimate's valuation type; any type not listed falls
    /// back to residential, but with its second flag false rather than true.
    /// </summary>
    public static XVData GetXVData( EDPL edpl )
    {
      XVData xvl;
      switch ( edpl.ED.Info.ValuationType ) {
        case ValuationType.Agricultural:
          xvl = new XVDataAgr( edpl.ED, true );
          break;
        case ValuationType.Commercial:
          xvl = new XVDataCmc( edpl.ED, true );
          break;
        case ValuationType.CondoAsBuilt:
          xvl = new XVDataAB( edpl.ED, true );
          break;
        case ValuationType.Residential:
          xvl = new XVDataRes( edpl.ED, true, true );
          break;
        case ValuationType.ManufacturedHome:
          xvl = new XVDataMH( edpl.ED, true );
          break;
        default:
          xvl = new XVDataRes( edpl.ED, false, true );
          break;
      }
      // Must load from the estimate before returning, since callers read FinalValuation from the
      // result straight away.
      xvl.ReadFromEstData();
      return xvl;
    }

    public static int XVRepriceProcess( IWin32Window parent, EDPL edpl, XVData xvData )
    {
      if ( xvData == null )
        return 0;

      //Check if the valuation has been done - Toss up a mesage if it has not been completed. 
      if ( !xvData.FinalValuationSectionsCompleted() && SysMath.CompareDoubles(xvData.FinalValuation, 0) == 0) {
        string message = Ixrerio.Data.XVRes.XVRC.GetStr("SECTIONS_NOT_FULLY_COMPLETED.__CALCULATEANYWAY?");
        if ( MessageBoxOld.YesNoQuestion( parent, message ) != System.Windows.Forms.DialogResult.Yes )
          return 0;
      }

      // The report is built inside Reprice, so WriteToEstData runs only after the report has been
      // generated.
      Reprice( parent, edpl, xvData );
      xvData.WriteToEstData();

      // Always returns 0, whether the user declined or the reprice ran.
      return 0;

    }

    public static void Reprice(IWin32Window parent, EDPL edpl, XVData xvData)
    {
      // Captured before CalculateFinalValuation overwrites it, so the report can show the before
      // and after values.
      double initial = xvData.FinalValuation;
      var notes = string.Empty;
      bool result = xvData.CalculateFinalValuation( edpl.PL, new XwWindow(parent.Handle), ref notes );
      double final = xvData.FinalValuation;

      var rp = new XVRepriceInfo {
        estCode = edpl.ED.Info.ProjCode,
        insured = edpl.ED.Client.Name,
        result = result,
        before = initial,
        after = final,
        notes = notes,
        policyNum = edpl.ED.Adm.CoverageLossInfo.Policy,
      };

      //This is what we will pass to the report generator
      var rpa = new XVRepriceInfoArray();
      rpa.Add(rp);

      // Subtotal descriptions are written before the report is built so that it picks them up.
      xvData.WriteSubTotalDescriptions();
      XVRepriceAB rep = new XVRepriceAB( rpa );
      Core.Interface.ITables.IReportTemplate report = edpl.ED.Xm8Tables.Core.ReportTemplate;
      // The shared report template takes the estimate's profile for this run.
      report.Profile = edpl.ED.Info.ProfileCode;
      string repName = Data.Res.RS.VALUATION_REPRICE;
      UI.PrintLib.PrintLibUI.GenerateReport( edpl.ED.Xm8State, repName, rep, 
        Core.Rpt.Data.PrintFormat.Preview, parent, "", false, false, null);
    }

    #endregion

    #region Equip-A-Claim repricing

    // Called via events from the Writer, this whole process doesn't need to be in the UI, but the writer boffins insisted
    private static int RepriceProcess( IWin32Window parent, string oldPLCode, bool fromMIL, EDPL edpl )
    {
      EstData ed = edpl.ED;

      // Valuation projects skip the rights, price list and item checks below and get a repricing
      // report instead.
      if ( ed.Info.ProjType == ProjectType.Valuation )
        return XVRepriceProcess( parent, edpl, GetXVData( edpl ) );

      // The owner of the estimate needs RepriceEstimatesUser; anyone else needs RepriceEstimatesAll.
      if ( ed.Xm8State.UserCode == ed.Info.User ) {
        if ( !ed.Xm8State.IsAvailable( Core.Interface.ITables.AvailableEnum.RepriceEstimatesUser ) ) {
          MessageBoxOld.Warning( parent, Data.Res.RS.IXRERIO_INSUF_PRIV );
          return 0;
        }
      }
      else if ( !ed.Xm8State.IsAvailable( Core.Interface.ITables.AvailableEnum.RepriceEstimatesAll ) ) {
        MessageBoxOld.Warning( parent, Data.Res.RS.IXRERIO_INSUF_PRIV );
        return 0;
      }

      bool noPriceLists = !edpl.GetPLTable().AnyExist( edpl.PriceListProfileFilter );
      // A repricing from MIL may go ahead even when no price list matches the profile filter.
      if ( noPriceLists && !fromMIL ) {
        MessageBoxOld.Warning( parent, Data.Res.RS.CANNOT_REPRICE_WO_PRICE_LISTS );
        return 0;
      }

      if ( ed.SumItems.Count == 0 ) {
        MessageBoxOld.Warning(parent, Data.Res.RS.NO_ITEMS_TO_REPRICE);
        return 0;
      }

      RepriceParams reprPar = new RepriceParams( edpl );
      // A null oldPLCode falls back to the estimate's current price list code.
      reprPar.OrigPLCode = oldPLCode ?? edpl.GetPLCode();
      reprPar.Jurisdiction = edpl.ED.Prm.Jurisdiction;

      // If the pricelist attached to the estimate is not this one, then to allow for two more
      // repricing possibilities.
      if ( ed.Prm.PriceList.Length > 0 && string.Compare( ed.Prm.PriceList, oldPLCode, true ) != 0 )
        reprPar.PLCode = ed.Prm.PriceList;

      reprPar.FromMIL = fromMIL;

      if ( !RepriceDialog.ShowModal( parent, reprPar, edpl.GetAvailableCatsWithDesc() ) )
        return 0;

      // Last bit of user warning.
      string msg = Data.Res.RS.OPERATION_REPLACES_UNIT_PRICES;
      if ( MessageBoxOld.OKCancelQuestion( parent, msg ) != System.Windows.Forms.DialogResult.OK )
        return 0;

      // The restore point is saved only after every prompt has been accepted, so a cancel leaves
      // no restore point.
      edpl.SaveRestorePoint(Data.Res.RS.IXRERIO_REPRICE);

      using (Reprice reprice = new Reprice(edpl, reprPar))
        {
          int result = reprice.LaunchSingleEstReprice(parent);
          // The flag is cleared whatever the reprice result, so the estimate does not ask to
          // reprice again.
          ed.Prm.AskReprice = false;
         return result; 
        }
    }

    // Called via events from the Writer, this whole process doesn't need to be in the UI, but the writer boffins insisted
    // A lot of this code came from the old Reprice.cs in EacProj, but much less checking, since most never happens
    // with xwPrm.
    private static void RepriceCurrencyProcess(IWin32Window parent, string oldPLCode, EDPL edpl, string newCurSym)
    {
      EstData ed = edpl.ED;

      if ( ed.Info.ProjType == ProjectType.Valuation ) {
        XVRepriceProcess( parent, edpl, GetXVData( edpl ) );
        return;
      }

      RepriceParams reprPar = new RepriceParams( edpl );
      reprPar.OrigPLCode = oldPLCode ?? edpl.GetPLCode();
      // A currency change forces repricing on both price and description differences and skips
      // items that don't exist in the new list; unlike RepriceProcess, it does no rights or
      // item-count checks.
      reprPar.RepricePL = true;
      reprPar.RepricePriceDiffers = true;
      reprPar.RepriceDescDiffers = true;
      reprPar.SkipNotExist = true;
      reprPar.NewCurSym = newCurSym;

      // If the pricelist attached to the estimate is not this one, then to allow for two more
      // repricing possibilities.
      if ( ed.Prm.PriceList.Length > 0 && string.Compare( ed.Prm.PriceList, oldPLCode, true ) != 0 )
        reprPar.PLCode = ed.Prm.PriceList;

      if ( !RepriceDialog.ShowModal( parent, reprPar, edpl.GetAvailableCatsWithDesc() ) )
        return;

      edpl.SaveRestorePoint(Data.Res.RS.IXRERIO_REPRICE);

      using (Reprice reprice = new Reprice(edpl, reprPar))
        {
          reprice.LaunchSingleEstReprice(parent);
          ed.Prm.AskReprice = false;
        }
    }

    public static void PriceListChanged( string oldPLCode, string plCode, IWin32Window parent, EDPL edpl )
    {
      // An estimate with no items is never offered a reprice.
      if ( edpl.ED.SumItems.Count > 0 )
        if ( UserWantsToRepriceEstimate( plCode, false, parent, edpl ) )
          RepriceProcess( parent, oldPLCode, false, edpl );
    }

    public static bool UserWantsToRepriceEstimate( string pl, bool modifiedPL, IWin32Window parent, EDPL edpl )
    {
      // Taxes other than sales tax and the modified stamp are updated before the question, even if
      // the user then answers No.
      edpl.SetTaxesExceptSalesFromPL( edpl.PL );
      UpdatePLModified( edpl );
      if ( modifiedPL )
        return MessageBoxOld.YesNoQuestion( parent, Data.Res.RS.EW2_PL_MOD_REPRICE( pl ) )
              == System.Windows.Forms.DialogResult.Yes;

      return MessageBoxOld.YesNoQuestion( parent, Data.Res.RS.EW2_PL_REPRICE( pl ) )
        == System.Windows.Forms.DialogResult.Yes;
    }

    public static void UpdatePLModified( EDPL edpl )
    {
      IPriceList plt = edpl.ED.Xm8Tables.PriceList;
      PriceListRecord plr;
      // If the code is not found in the table, PriceListModified keeps its previous value.
      if ( plt.Get( edpl.ED.PLCode, out plr ) )
        edpl.ED.Prm.PriceListModified = plr.Modified;
    }

    //
    // The following purges most(!) of the legacy xwPrm crap.
    // Yes 'most' -- some of it is sticking around while under observation.
    // Do NOT rely too much on being able to repopulate pl-based parameters after calling this function.
    // It also doesn't set parameters, but simply asks the edpl to handle this.
    //    
    static private void NoPriceList( EDPL edpl, WriterDelegates wrDel )
    {
      // Detaches the price list: it decides which checkpoint list to keep, clears the list,
      // jurisdiction and stamp, and flags the change.
      if ( edpl.IgnorePLCheck )
        return;

      string chkPl = edpl.ED.Prm.CheckPointPriceList;

      // Don't abandon checkpoint price lists if user opens a PL as estimate.
      //
      // Exception: (OX-2290) Trailer estimates for brokers open price lists as estimates,
      //    but we want to reflect the estimate originator's price list in the checkpoint.
      //    allow cpl to be changed if the estimate is an assignment.
      if ( chkPl.Length != 0 && chkPl == edpl.ED.Prm.PriceList && !edpl.ED.Info.IsAsgn )
        chkPl = "";

      // Should we use CheckPoint PL if we just abandoned PL?
      //
      // Exception: (OX-2290) Trailer estimates for brokers open price lists as estimates,
      //    but we want to reflect the estimate originator's price list in the checkpoint.
      //    allow cpl to be changed if the estimate is an assignment.
      else if ( edpl.CheckPointPL != null )
      {
        // The checkpoint is dropped only when it differs from the current list, no longer exists
        // under the profile filter, and the estimate is not an assignment.
        if ( edpl.PL == null || edpl.PL.PLDoc.PLInfo.Name != edpl.CheckPointPL.PLDoc.PLInfo.Name )
        {
          IPriceList plt = edpl.ED.Xm8Tables.PriceList;
          if ( plt != null && !plt.Exists (edpl.PriceListProfileFilter, edpl.CheckPointPL.PLDoc.PLInfo.Name) && !edpl.ED.Info.IsAsgn )
            chkPl = "";
        }
      }
      // OneContentRule - do not signal abandoned Pricelist when Checkpoint and PL are not differentiated
      //   the opening of Estimate, but for other scenerios there is requirement to differentiate
      //   PL and Checkpoint Price list
      else if ( !edpl.ED.Info.IsAsgn )
        chkPl = "";

      // chkPl now what checkpoint should be.
      edpl.ED.Prm.CheckPointPriceList = chkPl;

      edpl.ED.Prm.PriceList = string.Empty;
      edpl.ED.Prm.Jurisdiction = string.Empty;
      edpl.ED.Prm.PLStamp = string.Empty;

      // Sales taxes are still set from the old list before it is detached, while edpl.PL can still
      // be read.
      if ( edpl.PL != null )
        edpl.SetSalesTaxesFromPL( edpl.PL, true );

      edpl.RestrictToPriceList();

      edpl.ED.ProjectAuditTrailFromTo( AuditType.Pl, "", "", "", "", "" );

      if ( wrDel != null )
        wrDel.SetChanges( EstChangeFlags.PriceList );
    }

    static public bool JurisdictionExists( EDPL edpl, string jur )
    {
      Ixrerio.Data.PLDoc.JurisdictionDoc jurDoc;
      if ( edpl.PL == null || !edpl.PL.PLDoc.Jurisdictions.Get( jur, out jurDoc ) )
        return false;
      return true;
    }

    // If the estimate does not have a PL set this adds one and updates all the related profile things
    static public bool ChangePriceList( EDPL edpl, string plCode, WriterDelegates wrDel, IWin32Window parent, out bool currencyChanged )
    {
      return ChangePriceList(edpl, plCode, null, wrDel, parent, false, string.Empty, out currencyChanged);
    }
    /// <summary>
    /// Returns false when the new list can't be locked, its currency is refused or restricting to
    /// it fails; in each case the old lock is restored or the estimate is left with no list.
    /// </summary>
    static public bool ChangePriceList( EDPL edpl, string plCode, ZipCodeJurisdictions zipJurisdictions, WriterDelegates wrDel, IWin32Window parent, bool changeDefJur, string oldJuris, out bool currencyChanged )
    {
      currencyChanged = false;
      if (wrDel != null) wrDel.SetChanges( EstChangeFlags.PriceList );
      edpl.ED.Changed = true;

      Core.Data.CurrencyDoc newCurrencyDoc = null;
      bool reprice = false;
      EstData ed = edpl.ED;
      bool plChanged = false; // changed pl Name
      string oldPLCode = ed.PLCode;
      string[] alreadyOpen;
      bool badJurisdiction = false;
      // For the same code, the list is reopened and the method returns early only if the current
      // jurisdiction is set and still valid for the zip jurisdictions; otherwise it goes on to
      // choose a jurisdiction.
      if ( plCode == oldPLCode )
      {
        if ( String.IsNullOrEmpty( plCode ) )
          return true;
        
        edpl.PL = edpl.BaseXactOpenPl( ed.PLCode, ed.Prm.PLFilterSelection );
        
        if ( (ed.Prm.Jurisdiction.Length > 0) && ((zipJurisdictions == null) || zipJurisdictions.Jurisdictions.Contains(ed.Prm.Jurisdiction)) )
          return true;
      }
      else
      {
        // Unlock the old PL if we had one opened
        if ( ed.PLCode.Length > 0 && edpl.PL != null )
          ed.Xm8Tables.PriceList.Unlock( ed.PLCode );

        // An empty code means removing the price list, which is not counted as a failure.
        if ( plCode.Length == 0 )
        {
          NoPriceList( edpl, wrDel );
          ed.Prm.UsingTaxableDefaultsPricelist = true;
          return true;
        }

        /* in xwc.cpp comment:
          * 1.  Own is checkpoint
          * NO LOCK - Do nothing
          * 2.  ChkPnt = Backdoor
          * NO LOCK - Do nothing
          * 3.  Backdoor = Switcheroo
          * NO LOCK - Do nothing
          * 4.  Switcheroo = ChkPnt
          * NO LOCK - Do nothing
          *
          * 5.  Own/backdoor = Normal
          * LOCK - Lock Normal
          * 6.  Normal = ChkPnt (or Backdoor)
          * LOCK - Lock Normal
          * 7.  Backdoor = Normal (or Own)
          * LOCK - Lock Normal
          * 8.  Normal = Backdoor (or Own)
          * LOCK - Lock Normal
          */
        if ( ed.ChkPntPLCode.Length == 0 || ed.ChkPntPLCode.Length != 0 && ed.ChkPntPLCode != plCode && ed.Xm8Tables.PriceList.Exists( null, ed.ChkPntPLCode ) )
          if ( !ed.Xm8Tables.PriceList.Lock( plCode, Core.Interface.ITables.LockTypeEnum.Normal, null, out alreadyOpen ) )
          {
            MessageBoxOld.WarningNoParent( Ixrerio.Data.Res.RS.IDS_ERR_PL_ALREADY_OPENED( plCode, string.Join( ", ", alreadyOpen ) ) );
            if ( ed.PLCode.Length > 0 && edpl.PL != null )
              ed.Xm8Tables.PriceList.Lock( ed.PLCode, Core.Interface.ITables.LockTypeEnum.Normal, null, out alreadyOpen );
            return false;
          }

        // On refusal, the new lock is released and the old one taken again, so the lock state is
        // the same as before the call.
        if ( !CurrencyIsValidForNewPL( edpl, parent, plCode, out newCurrencyDoc, out reprice ) )
        {
          ed.Xm8Tables.PriceList.Unlock( plCode );
          if ( ed.PLCode.Length > 0 ) // oldPL could've been empty, since we want the blank to change
            ed.Xm8Tables.PriceList.Lock( ed.PLCode, Core.Interface.ITables.LockTypeEnum.Normal, null, out alreadyOpen );
          else
          {
            NoPriceList( edpl, wrDel );
            ed.Prm.UsingTaxableDefaultsPricelist = true;
          }
          
          return false;
        }

        ed.Prm.PriceList = plCode;

        if ( !edpl.RestrictToPriceList() || edpl.PL == null)
        {
          NoPriceList( edpl, wrDel );
          return false;
        }

        ed.Prm.PLStamp = edpl.PL.PLDoc.PLInfo.AssignmentStamp.Trim();

        UpdatePLModified( edpl );

        plChanged = true;
      }

      // If we changed price list or
      // even if pricelist wasn't changed, since estimate might have multiple jurisdictions.

      if ( zipJurisdictions == null || plChanged )
        if ( edpl.PL != null )
          zipJurisdictions = edpl.GetZipJurisdictions();

      int zcLength = zipJurisdictions == null ? 0 : zipJurisdictions.Jurisdictions == null ? 0 : zipJurisdictions.Jurisdictions.Count;
      // A single candidate is used only if the list defines it; otherwise the current jurisdiction
      // stays.
      string sjur = zcLength == 1 ? zipJurisdictions.Jurisdictions.ToArray()[0] : string.Empty;

      // More than one candidate lets the user pick; cancelling leaves the taxes unset from the
      // list.
      if ( zcLength > 1 )
      {
        string jur;
        if ( JurisdictionSmartList( parent, edpl, zipJurisdictions, oldJuris, out jur) )
          ed.Prm.Jurisdiction = jur;
        else
          badJurisdiction = true;
      }
      else if ( zcLength == 1 )
      {
        if ( JurisdictionExists(edpl,sjur) )
          ed.Prm.Jurisdiction = sjur;
      }
      else if ( plCode == ed.Xm8State.ProjDefaults.PriceList && !changeDefJur )
        ed.Prm.Jurisdiction = ed.Xm8State.ProjDefaults.PriceListJurisdiction; // only set jur, not change, if same pl as defaults and not from default dialog.
      else
      {
        // With no candidates, the list's primary or only jurisdiction is used, and failing that
        // the user picks one.
        string pJur = edpl.PL != null ? edpl.PL.PLDoc.Jurisdictions.PrimaryOrOnly : null;
        if ( pJur != null )
        {
          ed.Prm.Jurisdiction = pJur;
          // The defaults are saved only when the call came from the defaults dialog; the save's
          // error text is not used afterwards.
          if ( changeDefJur ) // set data in memory only
          {
            ed.Xm8State.ProjDefaults.PriceListJurisdiction = pJur;
            string ignore;
            ed.Xm8State.SaveProjectDefaultsDoc( out ignore );
          }
        }
        else
        {
          // For this to even be called, at least they didn't change pls.
          string jur;
          if (JurisdictionSmartList(parent, edpl, null, oldJuris, out jur))
          {
            ed.Prm.Jurisdiction = jur;
            edpl.ED.UIExchange.EDCommRefreshAll();
            if ( changeDefJur ) // set data in memory only
            {
              ed.Xm8State.ProjDefaults.PriceListJurisdiction = jur;
              string ignore;
              ed.Xm8State.SaveProjectDefaultsDoc( out ignore );
            }
          }
          else // select jurisdiction was aborted, so they want tp leave price list as is.
            badJurisdiction = true;
        }
      }

      if ( edpl.PL != null && !badJurisdiction )
        edpl.SetTaxesFromPL( edpl.PL, true );

      ed.ProjectAuditTrailFromTo( AuditType.Pl, oldPLCode, plCode, "", "", "" );


      // When the checkpoint becomes the current list, the modified stamp and the list display are
      // refreshed.
      if ( edpl.PL != null && EDPL.SetCheckpointPLtoPL( ed.Xm8State, ed, edpl.PL.PLDoc.PLInfo.FendanexPricing ) )
      {
        UpdatePLModified( edpl );
        if (wrDel != null)
          wrDel.UpdatePLSL();
      }

      if (edpl.CheckPointPL == null)
        OpenChkPntPriceList(edpl);

      // Pricelist essentially always require jurisdiction selection
      ed.UserConfirmedEmptyPL = true;

      edpl.ResetValidCategoriesCache();

      if (ed.UIExchange != null)
        ed.UIExchange.EDCommNewPricelistSelected( plCode );

      // A non-null currency doc means the currency changed. A repriceable switch (both currencies
      // set and items present) runs the currency reprice; otherwise the normal reprice prompt is
      // offered.
      if (newCurrencyDoc != null) // if not null this comes from a new pl
      {
        if ( reprice )
          RepriceCurrencyProcess( parent, oldPLCode, edpl, newCurrencyDoc.Symbol );
        else
          PriceListChanged( oldPLCode, plCode, parent, edpl );

        if (wrDel != null)
          wrDel.ChangeCurrency( newCurrencyDoc );
        currencyChanged = true;
      }
      else
      {
        // When the currency is unchanged, the currency ID is still reset from the checkpoint or
        // current list.
        SetCurrencyID( edpl );
        PriceListChanged( oldPLCode, plCode, parent, edpl );
      }
      ed.SketchDocument.UpdateTakeOff();
      ed.SketchDocument.UpdateGroupingBecauseHasConverted();
      return true;
    }

    #region Manage ChkPnt Price List

    public static bool OpenChkPntPriceList(EDPL edpl)
    {
      // An empty checkpoint, or one equal to the current list, needs nothing opened.
      if (edpl.ED.ChkPntPLCode.Length == 0 || edpl.ED.ChkPntPLCode == edpl.ED.PLCode)
        return true; // return true since this is not a failure

      Ixrerio.Data.PLDoc.PLDoc plDoc = EDPL.OpenPL(edpl.ED.ChkPntPLCode, edpl.ED.Xm8State);
      if (plDoc == null)
        return false;

      edpl.CheckPointPL = new PriceList(plDoc);

      string[] ignorePls;
      // The lock result and the list of holders are ignored here.
      edpl.ED.Xm8Tables.PriceList.Lock(edpl.ED.ChkPntPLCode, Core.Interface.ITables.LockTypeEnum.Normal, null, out ignorePls);
      return true;
    }

    #endregion

    #endregion

    private static void SetCurrencyID( EDPL edpl )
    {
      // The checkpoint list's currency takes priority over the current list's; with neither, the
      // currency is 0.
      if ( edpl.CheckPointPL != null )
        edpl.ED.Info.Currency = edpl.CheckPointPL.PLDoc.PLInfo.Currency;
      else if ( edpl.PL != null )
        edpl.ED.Info.Currency = edpl.PL.PLDoc.PLInfo.Currency;
      else
        edpl.ED.Info.Currency = 0;
    }

    private static bool CurrencyIsValidForNewPL( EDPL edpl, IWin32Window parent, string plCode,
      out Core.Data.CurrencyDoc plCurDoc, out bool reprice )
    {
      reprice = false;
      plCurDoc = null;

      int projCurrency = edpl.ED.Info.Currency;
      int plCurrency = edpl.ED.Xm8Tables.PriceList.GetCurrency( plCode );
      int chkPointCurrency = string.IsNullOrEmpty(edpl.ED.ChkPntPLCode) 
        ? plCurrency 
        : edpl.ED.Xm8Tables.PriceList.GetCurrency( edpl.ED.ChkPntPLCode );

      // A negative checkpoint currency skips the paste check.
      if ( !Core.Data.CurrencyDoc.IsValidForPaste( plCurrency, chkPointCurrency ) && chkPointCurrency >= 0 )
      {
        MessageBoxOld.Warning( parent, Data.Res.RS.CURRENCY_CHK_MATCH );
        return false;
      }

      if ( plCurrency != projCurrency )
      {
        // An unknown currency ID falls back to entry 0 in the currency table.
        if ( !edpl.ED.Xm8State.CurrencyInfo.Currencies.Get( plCurrency, out plCurDoc ) )
          edpl.ED.Xm8State.CurrencyInfo.Currencies.Get( 0, out plCurDoc ); // defaults

        // Just changing from one unknown currency to another
        // Don't nag, but allow the change
        if ( plCurrency == 0 || projCurrency == 0 )
        {
          if ( System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol == plCurDoc.Symbol )
          {
            plCurDoc = null;
            return true;
          }
        }
        else if ( edpl.ED.SumItems.Count > 0 )
        {
          Core.Data.CurrencyDoc curDoc;
          if ( !edpl.ED.Xm8State.CurrencyInfo.Currencies.Get( projCurrency, out curDoc ) )
            edpl.ED.Xm8State.CurrencyInfo.Currencies.Get( 0, out curDoc ); // defaults

          // The user is asked only when both currencies are known; a known to unknown change
          // reprices without asking.
          if ( !plCurDoc.IsUnknown && !curDoc.IsUnknown )
            if ( MessageBoxOld.YesNoQuestion( parent,
              Data.Res.RS.CURRENCY_CHANGE( plCode, plCurDoc.Description, curDoc.Description ) ) == DialogResult.No )
              return false;

          reprice = true;
        }
      }
      return true;
    }

    private static bool JurisdictionsExistInPriceList(EDPL edpl)
    {
      return edpl.PL != null && edpl.PL.PLDoc.Jurisdictions.Count > 0;
    }

    public static bool JurisdictionSmartList(IWin32Window parent, EDPL edpl, ZipCodeJurisdictions zipJurisdictions, string oldJuris, out string jur)
    {
      jur = string.Empty;
      //if this is not called then we know user confirmed is not needed
      edpl.ED.UserConfirmedEmptyJuris = true;
      if (!edpl.ED.PriceListAvailable)
      {
        MessageBoxOld.Warning(parent, Data.Res.RS.EW2_NO_JURIS(edpl.ED.PLCode));
        return false;
      }
      // A list with no jurisdictions warns the user but still returns true, leaving jur empty.
      if (!JurisdictionsExistInPriceList(edpl))
      {
        MessageBoxOld.Warning(parent, Data.Res.RS.EW2_NO_JURIS(edpl.ED.PLCode));
        return true;
      }

      bool retval = false;
      var plists = new TaxJurisdictionSLModel(edpl, edpl.ED.Xm8State, edpl.PL.PLDoc.PLInfo.Name, oldJuris,
        edpl.ED.Prm.SalesTaxes, zipJurisdictions, Core.MP.Model.SmartListModel.SLFlags.SL_NONE) { DisableCancel = true }; // NoNone: the none row is opt-in (SL_USE_NONE_ITEM)
      var plistPresenter = new TaxJurisdictionSLPresenter(plists);
      var plistDialog = new UI.Proj.TaxJurisdictionSLView();
      plistDialog.SetOwner(parent);
      plistDialog.Initialize(plistPresenter);
      plistDialog.ShowDialog();

      if (plists.DialogResult == Core.MP.Model.Result.OK)
      {
        jur = plists.Jurisdictions.Text;  // may be multiple jurisdictions split by ";"
        // NoJurisdiction is set when the user picks nothing or the "none" entry.
        edpl.ED.Prm.NoJurisdiction = jur.Length == 0 || jur == Core.Data.Strings.NoneString;
        retval = true;
      }
      plists.CleanUpMemory();
      return retval;
    }

    internal delegate bool CanConnectHandler( IXm8State xm8State );
    internal delegate bool IsRegisteredHandler( IXm8State xm8State );
    internal delegate void ShowConnectionWarningHandler( IXm8State xm8State, XWDateTime now, XWDateTime connectBy );
  }
}
