/*
 * Builds a grid of EBRCB, fraud-language and SDCP codes for each state entry that
 * State.GetCountryInfo lists for Canada and the USA, filtered to one policy type, and can publish
 * those settings. The constructor sets the list flags and builds the columns. GetData is reached
 * through FillSmartList. It rebuilds the shared DataList: first from Items, then from PCA
 * selection records fetched asynchronously. It returns only entries whose policy string equals
 * PolicyString, as EbrcbSlRow rows whose column names must match the columns added here. Static
 * helpers fetch one PCA document by type and code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.MP.XactNet;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.Proj.Model
{
  public class EBRCBSettingsModel : SmartListModel
  {
    /// <summary>
    /// Set once in the constructor; when true, InitSmartList adds SL_READ_ONLY to the list flags.
    /// </summary>
    private readonly bool _readOnly;
    /// <summary>
    /// Column objects are created in InitializeColumns only while still null, so they are reused if
    /// set beforehand.
    /// </summary>
    internal SmartListColumn StateSlc = null;
    internal SmartListColumn EbrcbSlc = null;
    internal SmartListColumn FraudSlc = null;
    internal SmartListColumn SDCPSlc = null;
    internal SmartListColumn CountrySlc = null;
    /// <summary>
    /// Working set shared by the seeding step and the async callback in GetData, which clears and
    /// refills it on every call.
    /// </summary>
    public readonly EbrcbInfo DataList = new EbrcbInfo();
    /// <summary>
    /// Fields are mutable so the Assign methods of EbrcbInfo can change codes in place on stored
    /// entries.
    /// </summary>
    internal class EbrcbItemClass
    {
      internal string Fraud;
      internal string SDCP;
      internal string Ebrcb;

      internal EbrcbItemClass(string fraud, string sdcp, string ebrcb)
      {
        Fraud = fraud;
        SDCP = sdcp;
        Ebrcb = ebrcb;
      }
    }
    /// <summary>
    /// One grid entry; State together with PolicyString is the key EbrcbInfo uses for Add and Find,
    /// while Country is carried along but never compared.
    /// </summary>
    internal class EbrcbClass
    {
      internal string State;
      internal CountryType Country;
      internal string PolicyString;
      internal EbrcbItemClass Info;

      internal EbrcbClass(string state, CountryType country, string policy, EbrcbItemClass info)
      {
        State = state;
        Country = country;
        PolicyString = policy;
        Info = info;
      }
    }

    /// <summary>
    /// Ordered entry list in which Add replaces, rather than duplicates, an entry with the same
    /// State and PolicyString.
    /// </summary>
    public class EbrcbInfo
    {
      private readonly List<EbrcbClass> _ebrcbList = new List<EbrcbClass>();
      internal void Add(EbrcbClass newItem)
      {
        // Replaces the first match at its own index, so list order is kept; with no match the new
        // entry is appended at the end.
        for (int i = 0; i < _ebrcbList.Count; i++)
        {
          EbrcbClass item = _ebrcbList[i];
          if (item.State == newItem.State && item.PolicyString == newItem.PolicyString)
          {
            _ebrcbList.RemoveAt(i);
            _ebrcbList.Insert(i, newItem);
            return;
          }
        }

        _ebrcbList.Add(newItem);
      }

      /// <summary>
      /// On a miss it returns a new blank entry that is not stored, e.g. Find("TX", USA, "Auto")
      /// with no match yields empty codes until Add puts it in the list.
      /// </summary>
      internal EbrcbClass Find(string state, CountryType country, string policyString)
      {
        foreach (EbrcbClass item in _ebrcbList)
          if (item.State == state && item.PolicyString == policyString)
            return item;

        return new EbrcbClass(state, country, policyString, new EbrcbItemClass("", "", ""));
      }

      /// <summary>
      /// Sets Fraud on every entry of the state whatever its policy string; removing and
      /// reinserting the same object at index i keeps the count unchanged, so the loop still visits
      /// every entry and the real update is the field write.
      /// </summary>
      internal void AssignFraud(string state, string fraud)
      {
        for (int i = 0; i < _ebrcbList.Count; i++)
        {
          EbrcbClass ebrcbClass = _ebrcbList[i];
          if (ebrcbClass.State == state)
          {
            _ebrcbList.RemoveAt(i);
            ebrcbClass.Info.Fraud = fraud;
            _ebrcbList.Insert(i, ebrcbClass);
          }
        }
      }

      /// <summary>
      /// Same pattern as AssignFraud, writing the SDCP code into every entry of the state.
      /// </summary>
      internal void AssignSDCP(string state, string sdcp)
      {
        for (int i = 0; i < _ebrcbList.Count; i++)
        {
          EbrcbClass ebrcbClass = _ebrcbList[i];
          if (ebrcbClass.State == state)
          {
            _ebrcbList.RemoveAt(i);
            ebrcbClass.Info.SDCP = sdcp;
            _ebrcbList.Insert(i, ebrcbClass);
          }
        }
      }

      /// <summary>
      /// Moves every entry of the state to the given policy string, which decides whether GetData's
      /// filter later returns it.
      /// </summary>
      internal void AssignPolicyType(string state, string sfPolicyTypeText)
      {
        for (int i = 0; i < _ebrcbList.Count; i++)
        {
          EbrcbClass ebrcbClass = _ebrcbList[i];
          if (ebrcbClass.State == state)
          {
            _ebrcbList.RemoveAt(i);
            ebrcbClass.PolicyString = sfPolicyTypeText;
            _ebrcbList.Insert(i, ebrcbClass);
          }
        }
      }

      /// <summary>
      /// Exposes the live list, not a copy; GetData clears it and queries it directly.
      /// </summary>
      internal List<EbrcbClass> EbrcbList
      {
        get { return _ebrcbList; }
      }
    }

    /// <summary>
    /// _readOnly must be stored before InitSmartList runs, because InitSmartList reads it to choose
    /// the flags.
    /// </summary>
    public EBRCBSettingsModel([NotNull] IXm8State xm8State, bool readOnly)
    {
      Xm8State = xm8State;
      _readOnly = readOnly;
      InitSmartList();
    }

    private void InitSmartList()
    {
      if (_readOnly)
        Flags |= SLFlags.SL_READ_ONLY;

      Flags |= SLFlags.UseColChooser;

      InitializeColumns();
    }

    /// <summary>
    /// Policy types used for seeding: ProcessCountry creates one blank entry per state for each
    /// item's Type, and seeds nothing while this is null.
    /// </summary>
    [NotNull]
    public ObservableCollection<PCASelectionItem> Items { get; set; }
    /// <summary>
    /// Policy type whose entries GetData returns; matched by exact string equality.
    /// </summary>
    [NotNull]
    public string PolicyString { get; set; }
    public IXm8State Xm8State;

    public Result DialogResult
    {
      set;
      get;
    }

    [NotNull]
    public string SmartFieldPolicyTypeText { get; set; }
    [NotNull]
    public string SmartFieldEbrcbText { get; set; }
    [NotNull]
    public string SmartFieldFraudText { get; set; }
    [NotNull]
    public string SmartFieldSDCPText { get; set; }

    [NotNull]
    public ObservableCollection<EbrcbItem> EbrcbList
    {
      get;
      set;
    }

    /// <summary>
    /// Both wrappers pass a fixed PCA type name to GetPCADocAsync.
    /// </summary>
    public static void GetFraudLanguageDocAsync([NotNull] string code, [NotNull] IXm8State xm8State, [NotNull] Action<MultLangTextDoc> onComplete)
    {
      GetPCADocAsync("Fraud Language", code, xm8State, onComplete);
    }

    public static void GetSDCPDocAsync([NotNull] string code, [NotNull] IXm8State xm8State, [NotNull] Action<MultLangTextDoc> onComplete)
    {
      GetPCADocAsync("SDCP", code, xm8State, onComplete);
    }

    /// <summary>
    /// The result arrives only through onComplete: the record's Doc when a record is found,
    /// otherwise null.
    /// </summary>
    public static void GetPCADocAsync([NotNull] string type, [NotNull] string code, [NotNull] IXm8State xm8State, [NotNull] Action<MultLangTextDoc> onComplete)
    {
      xm8State.Xm8Tables.PCA.GetAsync(type, code, record =>
      {
        if (record != null)
          onComplete.RunAction(record.Doc);
        else
          onComplete.RunAction(null);
      });
    }

    /// <summary>
    /// Starts publishing through a new SmartObjectService; the outcome is reported only through
    /// OnPublishComplete.
    /// </summary>
    public void Publish()
    {
      SmartObjectService smartObjectService = new SmartObjectService(Xm8State);

      smartObjectService.PublishEBRCBs(null, null, true, true, 
        OnPublishComplete);
    }

    /// <summary>
    /// Shows the success text when result is true, otherwise the reason supplied by the service.
    /// </summary>
    private void OnPublishComplete(bool result, string reason)
    {
      DisplayInfoMessage(result ? RS.PUBLISH_SUCCEEDED : reason, null, null, null);
    }  
    
    /// <summary>
    /// Seeds blank entries per state, e.g. 2 items and 10 states give 20 Add calls; an entry with
    /// the same state abbreviation and type replaces an earlier one.
    /// </summary>
    private void ProcessCountry(CountryType country)
    {
      CountryInfo countryInfo = Core.Data.State.GetCountryInfo(country);

      foreach (var stateInfo in countryInfo.Values)
      {
        if (Items != null)
        {
          foreach (PCASelectionItem pcaSelectionItem in Items)
          {
            DataList.Add(new EbrcbClass(stateInfo.Abbreviation, country, pcaSelectionItem.Type, new EbrcbItemClass("", "", "")));
          }
        }
      }
    }

    protected override void GetData(Action<IEnumerable<SmartListRow>> onComplete)
    {
      // Clearing first keeps entries from an earlier call from surviving; seeding then runs
      // synchronously before the PCA request starts.
      DataList.EbrcbList.Clear();

      ProcessCountry(CountryType.CANADA);
      ProcessCountry(CountryType.USA);

      // Each record's Type chooses which code it fills; the rows are built inside this callback,
      // after seeding.
      Xm8State.Xm8Tables.PCA.GetSelectionItemsAsync(CountryType.UNKNOWN, null, null, items =>
      {
        if (items != null)
        {
          foreach (PCASelectionItem item in items)
          {
            // Looked up before the branch so the last case can write Ebrcb onto the stored entry
            // for this state and type, or onto a blank one.
            EbrcbClass itemInfo = DataList.Find(item.State, item.Country, item.Type);
            // Fraud Language, SDCP and Policy Type records apply to every entry of the state; any
            // other Type is used as a policy string whose Code is the EBRCB for that state.
            if (item.Type == "Fraud Language")
            {
              DataList.AssignFraud(item.State, item.Code);
            }
            else if (item.Type == "SDCP")
            {
              DataList.AssignSDCP(item.State, item.Code);
            }
            else if (item.Type == "Policy Type")
            {
              DataList.AssignPolicyType(item.State, item.Code);
            }
            else
            {
              itemInfo.Info.Ebrcb = item.Code;
            }
            // Stores the looked-up entry, replacing the same object when Find returned a stored
            // one, or appending the blank one otherwise.
            DataList.Add(itemInfo);
          }
        }
        // Keeps only entries of the current PolicyString and turns each into a row, converting the
        // country with CountryCode.GetCode; Cast yields the base row type the callback expects.
        var result = (from EbrcbClass ebrcbInfo in DataList.EbrcbList where ebrcbInfo.PolicyString == PolicyString select new EbrcbSlRow(ebrcbInfo.State, ebrcbInfo.Info.Ebrcb, ebrcbInfo.Info.Fraud, ebrcbInfo.Info.SDCP, CountryCode.GetCode(ebrcbInfo.Country))).Cast<SmartListRow>().ToList();

        // Cleared only after the rows are built, pairing with the set in FillSmartList.
        WaitingForData = false;
        onComplete.RunAction(result);
      });
    }

    internal void FillSmartList(bool isFirstTime)
    {
      // The list stays marked as loading until GetData's callback clears the flag and RefreshList
      // receives the rows.
      WaitingForData = true;
      GetData(RefreshList);
    }

    private void InitializeColumns()
    {
      // Creation is guarded, but the format strings and widths below are reapplied on every call.
      if (StateSlc == null)
        StateSlc = new SmartListColumn("State", "State", typeof(string), true, true, false, true, true, true);
      if (EbrcbSlc == null)
        EbrcbSlc = new SmartListColumn("EBRCB", "EBRCB", typeof(string), true, true, false, true, true, true);
      if (FraudSlc == null)
        FraudSlc = new SmartListColumn("Fraud", "Fraud", typeof(string), true, true, false, true, true, true);
      if (SDCPSlc == null)
        SDCPSlc = new SmartListColumn("SDCP", "SDCP", typeof(string), true, true, false, true, true, true);
      if (CountrySlc == null)
        CountrySlc = new SmartListColumn("Country", "Country", typeof(string), true, false, true, true, false, true);
      StateSlc.FormatString = "";
      StateSlc.Width = 45;
      EbrcbSlc.FormatString = "";
      EbrcbSlc.Width = 250;
      FraudSlc.FormatString = "";
      FraudSlc.Width = 250;
      SDCPSlc.FormatString = "";
      SDCPSlc.Width = 250;
      CountrySlc.FormatString = "";
      CountrySlc.Width = 1;

      // Columns
      ColumnsList.Add(StateSlc);
      // These column names must equal the EbrcbSlRow COL_ constants, since GetColVal throws for
      // any other name.
      ColumnsList.Add(EbrcbSlc);
      ColumnsList.Add(FraudSlc);
      ColumnsList.Add(SDCPSlc);
      ColumnsList.Add(CountrySlc);

      // Buttons
      ButtonList.ButtonList.Clear();

      // SelectionMode
      Flags |= SLFlags.UseColChooser; // SingleRowSelection: single selection is 196's default (no SL_OK_MULTIPLE)
    }
  }
}
