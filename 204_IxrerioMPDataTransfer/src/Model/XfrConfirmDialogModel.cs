/*
 * Holds the checkbox state of a confirm dialog for a transfer conflict, together with the transfer
 * data and two display strings. The read-only properties Action and SameActionFor turn the
 * checkboxes into enum values, using fixed priority orders. The constructor checks only
 * ThisItemOnly, so a fresh model gives Skip and ThisItemOnly.
 */
using Core.Sys;
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.MP.DataTransfer.Model
{
  public class XfrConfirmDialogModel : IModel
  {
    #region Instance fields
    XfrData _xfrData;
    string _itemText, _targetText;
    #endregion Instance fields

    #region Instance properties, indexers, etc.
    [NotNull]
    internal XfrData XfrData
    {
      get { return _xfrData; }
      [NotNull]
      set { _xfrData = value; }
    }

    [NotNull]
    internal string ItemText
    {
      get { return _itemText; }
      [NotNull]
      set { _itemText = value; }
    }

    [NotNull]
    internal string TargetText
    {
      get { return _targetText; }
      [NotNull]
      set { _targetText = value; }
    }

    internal bool SkipChecked { get; set; }

    internal bool MergeChecked { get; set; }

    internal bool OverwriteChecked { get; set; }

    internal bool ThisItemOnlyChecked { get; set; }

    internal bool ThisTypeAllProfilesChecked { get; set; }

    internal bool ThisTypeThisProfileChecked { get; set; }

    internal bool AllTypesThisProfileChecked { get; set; }

    internal bool AllTypesAllProfilesChecked { get; set; }

    /// <summary>
    /// Overwrite takes priority over Merge; for example, when both are checked the result is
    /// Overwrite. Skip is returned whenever neither is checked, whatever SkipChecked holds.
    /// </summary>
    public ConflictActionEnum Action
    {
      get
      {
        if (OverwriteChecked)
          return ConflictActionEnum.Overwrite;
        if (MergeChecked)
          return ConflictActionEnum.Merge;

        return ConflictActionEnum.Skip;
      }
    }

    /// <summary>
    /// The checks run in this order: ThisTypeAllProfiles, ThisTypeThisProfile, AllTypesAllProfiles,
    /// then AllTypesThisProfile, and the first checked one wins. When none of the four is set, the
    /// result is ThisItemOnly, whatever ThisItemOnlyChecked holds.
    /// </summary>
    public ConflictSameActionForEnum SameActionFor
    {
      get
      {
        if (ThisTypeAllProfilesChecked)
          return ConflictSameActionForEnum.ThisTypeAllProfiles;
        if (ThisTypeThisProfileChecked)
          return ConflictSameActionForEnum.ThisTypeThisProfile;
        if (AllTypesAllProfilesChecked)
          return ConflictSameActionForEnum.AllTypesAllProfiles;
        if (AllTypesThisProfileChecked)
          return ConflictSameActionForEnum.AllTypesThisProfile;

        return ConflictSameActionForEnum.ThisItemOnly;
      }
    }

    #endregion Instance properties, indexers, etc.

    #region Construction
    /// <summary>
    /// The defaults make the dialog open with ThisItemOnly as the only checked box.
    /// </summary>
    public XfrConfirmDialogModel([NotNull]XfrData xfrData)
    {
      SkipChecked = false;
      MergeChecked = false;
      OverwriteChecked = false;

      ThisItemOnlyChecked = true;
      ThisTypeAllProfilesChecked = false;
      ThisTypeThisProfileChecked = false;
      AllTypesThisProfileChecked = false;
      AllTypesAllProfilesChecked = false;

      XfrData = xfrData;
    }
    #endregion Construction
  }
}
