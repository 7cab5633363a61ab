/*
 * Stores the conflict action a user chose, keyed by data group and target, with wildcard entries
 * for all groups, all targets, or both. Add uses the chosen scope to decide which of the four keys
 * to write. Get falls back from the exact key through the two partial wildcards to the full
 * wildcard, so the most specific stored choice wins.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Busi.DataTransfer
{
public class ConflictActions
    {
    /// <summary>
    /// XfrDataGroupEnum.None stands for every data group in keys.
    /// </summary>
    private const XfrDataGroupEnum AllGroups = XfrDataGroupEnum.None;

    [NotNull]
    private readonly TargetString AllTargets = new TargetString();
    private readonly Dictionary<string, ConflictActionEnum> _actions = new Dictionary<string, ConflictActionEnum>();

    [NotNull]
    private static string ToKey(XfrDataGroupEnum dataGroup, [NotNull] TargetString target)
      {
      return string.Format("{0}|{1}", (int)dataGroup, target.Key);
      }

    private void Add(XfrDataGroupEnum dataGroup, [NotNull] TargetString target, ConflictActionEnum action)
      {
      var key = ToKey(dataGroup, target);
      // A later choice for the same key replaces the earlier one.
      if (_actions.ContainsKey(key))
        _actions[key] = action;
      else
        _actions.Add(key, action);
      }

    public void Add(XfrDataGroupEnum dataGroup, [NotNull] TargetString target,
      ConflictActionEnum action, ConflictSameActionForEnum sameActionFor)
      {
      // A scope value outside the four cases stores nothing.
      switch (sameActionFor)
        {
        case ConflictSameActionForEnum.AllTypesAllProfiles:
          Add(AllGroups, AllTargets, action);
          break;

        case ConflictSameActionForEnum.AllTypesThisProfile:
          Add(AllGroups, target, action);
          break;

        case ConflictSameActionForEnum.ThisTypeAllProfiles:
          Add(dataGroup, AllTargets, action);
          break;

        case ConflictSameActionForEnum.ThisTypeThisProfile:
          Add(dataGroup, target, action);
          break;
        }
      }

    public bool Get(XfrDataGroupEnum dataGroup, [NotNull] TargetString target, out ConflictActionEnum action)
      {
      // If ThisTypeAllProfiles stored an action for group G, Get(G, t) misses the exact key and
      // returns that action at the second lookup.
      var key = ToKey(dataGroup, target);
      if (_actions.TryGetValue(key, out action))
        return true;

      key = ToKey(dataGroup, AllTargets);
      if (_actions.TryGetValue(key, out action))
        return true;

      key = ToKey(AllGroups, target);
      if (_actions.TryGetValue(key, out action))
        return true;

      key = ToKey(AllGroups, AllTargets);
      if (_actions.TryGetValue(key, out action))
        return true;

      return false;
      }

    public void Clear()
      {
      _actions.Clear();
      }
    }
}
