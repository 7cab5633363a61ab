/*
 * Manages a transfer item's activity list: copying it, comparing it with a peer's list, finding or
 * creating activities by their Act code, and loading activities from price-list data. Lookups
 * return the first activity whose code matches. Match and GetFromPL both treat "&" as the "+" then
 * "-" pair and any other non-null code as a single activity. For all activities, Match takes only
 * null, while GetFromPL takes null or empty. GetActivityFromComponent adds a price-list component
 * to the container and makes it the only assembly of the "+" activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.ProjDoc;
using IComponentDoc = Jalterel.Core.Pricelist.IComponentDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferItemActivitiesDocExtensions
  {
    #region CopyTo
    public static void CopyTo(this ITransferItemActivitiesDoc source, ITransferItemActivitiesDoc dest)
    {
      dest.Items.Clear();
      foreach (var act in source.Items)
      {
        var newAct = dest.CreateItem();
        act.CopyTo(newAct);
        dest.Items.Add(newAct);
      }
    }
    #endregion
    #region Match
    /// <summary>
    /// MatchOK is returned only when every compared activity matches; otherwise the first
    /// non-MatchOK status from an activity's Match comes back unchanged.
    /// </summary>
    public static ItemFlags Match(this ITransferItemActivitiesDoc doc, ITransferContainerDoc container, ITransferItemActivitiesDoc peer, ITransferContainerDoc peerContainer, string actCode, ItemFlags flags, bool homeowner)
    {
      if (actCode == null)
      {
        // Differing counts or an unmatched activity return the caller's flags with
        // LaborBurden cleared, not MatchOK.
        if (doc.Items.Count != peer.Items.Count)
          return flags & ~ItemFlags.LaborBurden;
        // Each of doc's activities is looked up in peer by code, so an activity present on one
        // side only fails the match.
        foreach(var act in doc.Items)
        {
          var actPeer = peer.GetByActivity(act.Act);
          if (actPeer == null)
            return flags & ~ItemFlags.LaborBurden;
          var sts = act.Match(container, actPeer, peerContainer, flags, homeowner);
          if (sts != ItemFlags.MatchOK)
            return sts;
        }
      }
      else if (actCode == "&")
      {
        // Both "+" and "-" must match, so a missing "+" on either side stops here with LaborBurden
        // cleared, before "-" is checked.
        var sts = doc.Match(container, peer, peerContainer, "+", flags, homeowner);
        if (sts != ItemFlags.MatchOK)
          return sts;
        sts = doc.Match(container, peer, peerContainer, "-", flags, homeowner);
        if (sts != ItemFlags.MatchOK)
          return sts;
      }
      else
      {
        var act = doc.GetByActivity(actCode);
        var actPeer = peer.GetByActivity(actCode);
        if (act == null || actPeer == null)
          return flags & ~ItemFlags.LaborBurden;
        var sts = act.Match(container, actPeer, peerContainer, flags, homeowner);
        if (sts != ItemFlags.MatchOK)
          return sts;
      }
      return ItemFlags.MatchOK;
    }
    #endregion
    #region Get and Create Activity
    // Find an activity with 'act'
    public static ITransferItemActivityDoc GetByActivity(this ITransferItemActivitiesDoc doc, string act)
    {
      // Uses the string == operator, so the comparison is ordinal and case-sensitive; returns null
      // when nothing matches.
      return doc.Items.FirstOrDefault(i => i.Act == act);
    }
    // Get the activity from a SummaryActivity
    public static ErrorStatus GetSumSingleAct(this ITransferItemActivitiesDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, ISumActivityDoc sumAct, ItemFlags flags)
    {
      string key = sumAct.Act;
      // An existing activity with the summary's code is reused, otherwise one is appended, and its
      // Factor is overwritten before GetFromSumPrice runs.
      var itemAct = doc.FindActivityCreateIfNeeded(key);
      itemAct.Factor = sumAct.Factor;
      return itemAct.GetFromSumPrice(container, projDoc, sumAct, flags);
    }
    // Get or create an activity. Create it if missing
    public static ITransferItemActivityDoc FindActivityCreateIfNeeded(this ITransferItemActivitiesDoc doc, string act)
    {
      var itemAct = doc.Items.FirstOrDefault(i => i.Act == act);
      if (itemAct != null)
        return itemAct;
      itemAct = doc.CreateItem();
      itemAct.Act = act;
      doc.Items.Add(itemAct);
      return itemAct;
    }
    /// <summary>
    /// Always appends, even when an activity with this code exists; FindActivityCreateIfNeeded
    /// avoids the duplicate.
    /// </summary>
    public static ITransferItemActivityDoc CreateNewActivity(this ITransferItemActivitiesDoc doc, string act)
    {
      var newActivity = doc.CreateItem();
      newActivity.Act = act;
      doc.Items.Add(newActivity);
      return newActivity;
    }
    /// <summary>
    /// The copy is appended to Items before AddConnectedData runs on it with both containers.
    /// </summary>
    public static void AddFromOtherContainer(this ITransferItemActivitiesDoc doc, ITransferContainerDoc container, ITransferItemActivityDoc itemAct, ITransferContainerDoc peerContainer)
    {
      var newActivity = doc.CreateItem();
      itemAct.CopyTo(newActivity);
      doc.Items.Add(newActivity);
      newActivity.AddConnectedData(container, itemAct, peerContainer);
    }
    #endregion

    #region Get From PL
    // Add activity from a PL Component
    // Takes precedence over an activity
    public static async Task<ErrorStatus> GetActivityFromComponent(this ITransferItemActivitiesDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl,
      IComponentDoc cmp, LaborEfficienciesType laborEffType, int numUnitPriceDecPlaces)
    {
      int compID = 0;
      // Any other Div returns ComponentNotFound before anything is added to the container or the
      // activity list.
      switch(cmp.Div)
      {
        case "M":
          compID = await container.Components.MaterialComponents.Add(container, pl, cmp.Code);
          break;
        case "L":  // Labor
        case "H":
          compID = await container.Components.LaborComponents.Add(container, pl, cmp.Code, laborEffType);
          break;
        case "E":  // Equipment
          compID = await container.Components.EquipmentComponents.Add(container, pl, cmp.Code);
          break;
        default:
          return ErrorStatus.ComponentNotFound;
      }
      // A negative ID, such as the -1 EquipmentComponents.Add gives for an unknown code, leaves
      // the "+" activity as it was.
      if (compID < 0)
        return ErrorStatus.ComponentNotFound;

      // Create Activity
      var addAct = doc.GetByActivity("+");
      // Clearing the existing "+" assemblies means that afterwards it references only the new
      // component, at a DirectYield of 1.
      if (addAct != null)
        addAct.ItemAssemblies.Items.Clear();
      else
      {
        addAct = doc.CreateItem();
        addAct.Act = "+";
        doc.Items.Add(addAct);
      }
      var asm = addAct.ItemAssemblies.CreateItem();
      asm.CmpID = compID;
      asm.DirectYield = 1;
      addAct.ItemAssemblies.Items.Add(asm);
      // Repricing runs after the assembly is added, so the price reflects the new component with
      // the requested number of unit-price decimal places.
      addAct.RepriceFromComponents(container, numUnitPriceDecPlaces);
      return ErrorStatus.Success;
    }

    public static async Task<ErrorStatus> GetFromPL(this ITransferItemActivitiesDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, IItemDocBase item, string act, ItemFlags flags, LaborEfficienciesType laborEffType)
    {
      // Walks the item's ActivityItems in order and stops at the first non-Success status, so
      // activities processed earlier stay loaded.
      if (string.IsNullOrEmpty(act)) // All activities
      {
        foreach (var itemAct in item.ActivityItems)
        {
          var sts = await doc.GetActivityFromPL(container, pl, item, itemAct.Act, flags, laborEffType);
          if (sts != ErrorStatus.Success)
            return sts;
        }
      }
      else if (act == "&") // Combined Remove, Replace activities
      {
        var sts = await doc.GetActivityFromPL(container, pl, item, "+", flags, laborEffType);
        // ItemActNotFound on one side does not stop the other; for example, "+" not found and "-"
        // Success still loads "-" and then returns ItemActNotFound.
        if (sts != ErrorStatus.Success && sts != ErrorStatus.ItemActNotFound)
          return sts;   // Fatal
        var sts2 = await doc.GetActivityFromPL(container, pl, item, "-", flags, laborEffType);
        if (sts2 != ErrorStatus.Success && sts2 != ErrorStatus.ItemActNotFound)
          return sts2; // Fatal
        if (sts == ErrorStatus.ItemActNotFound || sts2 == ErrorStatus.ItemActNotFound)
          return ErrorStatus.ItemActNotFound;
      }
      else // single activity
        return await doc.GetActivityFromPL(container, pl, item, act, flags, laborEffType);
      return ErrorStatus.Success;
    }
    public static async Task<ErrorStatus> GetActivityFromPL(this ITransferItemActivitiesDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, IItemDocBase item, string act, ItemFlags flags, LaborEfficienciesType laborEffType)
    {
      // When the price list has no instance for this item and code, nothing is created or changed.
      var actInstance = await pl.GetActInstance(item, act);
      if (actInstance == null)
      {
        return ErrorStatus.ItemActNotFound;
      }
      var itemAct = doc.GetByActivity(act);
      if (itemAct == null)
      {
        // For Repair and Install also check the Remove/Add pair
        if (act == "M" || act == "I")
        {
          // Try 'Add'
          itemAct = doc.GetByActivity("+");
          // An "M" or "I" code with no activity of its own is loaded into the "+" activity, which
          // is created if missing.
          if (itemAct == null)
            itemAct = doc.CreateNewActivity("+");
        }
        else
          itemAct = doc.CreateNewActivity(act);
      }

      await itemAct.GetFromPL(container, pl, actInstance, flags, laborEffType);
      // Only when the flag bit with value 16 is set are "M" or "I" loads followed by
      // ReduceActivity with that code; other codes are never reduced.
      if ((flags & (ItemFlags)16) != 0)
      {
        if (act == "M" || act == "I")
          itemAct.ReduceActivity(container, act);
      }
      return ErrorStatus.Success;
    }
    #endregion
  }
}
