/*
 * Carries the settings that MenuItemBase's constructor copies into a new menu item: parent, id,
 * automation id, resource key, type, init type, image, state and UI document. Only the constructor
 * can set Parent, Id, Xm8State and UiDoc. Update changes the other settings in place and returns
 * the same object, so calls can be chained.
 */
using System;
using Core.Sys.NoRes;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Low.Menu.MenuItemBases
{
  /// <summary>
  /// Convenience class for constructing MenuItemBase with the default behaviors
  /// </summary>
  public class MenuItemData
  {
    public MenuItemBase Parent { get; }

    public int Id { get; }

    public string AutomationId { get; private set; }

    public string ResourceKey { get; private set; }

    public IXm8State Xm8State { get; }

    public MenuItemInitType InitType { get; private set; }

    public string ImageSource { get; private set; }

    public bool UseRes { get; private set; }

    public MenuItemType Type { get; private set; }

    public EstimateUIDoc UiDoc { get; }

    /// <summary>
    /// id becomes the item's PathId, which MenuItemBase appends to the parent's Path after '|'; for
    /// example, parent path "3|1" with id 2 gives "3|1|2". With useRes false, the Title is
    /// resourceKey as written; with it true, an empty key gives an empty Title.
    /// </summary>
    public MenuItemData([NotNull] MenuItemBase parent, [NotNull] IXm8State xm8State, [NotNull] int id,
      string automationId = "", string resourceKey = "",
      MenuItemType type = MenuItemType.Unknown, MenuItemInitType initType = MenuItemInitType.None,
      string imageSource = null, bool useRes = true, EstimateUIDoc uiDoc = null)
    {
      Parent = parent;
      Id = id;
      AutomationId = automationId;
      ResourceKey = resourceKey;
      Xm8State = xm8State;
      InitType = initType;
      ImageSource = imageSource;
      UseRes = useRes;
      Type = type;
      UiDoc = uiDoc;
    }

    /// <summary>
    /// Only non-null arguments are applied, so passing null leaves that setting as it was. Items
    /// built from this object after the call see the new values.
    /// </summary>
    public MenuItemData Update(string automationId = null, string resourceKey = null, MenuItemType? type = null,
      MenuItemInitType? initType = null, string imageSource = null, bool? useRes = null)
    {
      if (automationId != null) AutomationId = automationId;

      if (resourceKey != null) ResourceKey = resourceKey;

      if (initType.HasValue) InitType = initType.Value;

      if (imageSource != null) ImageSource = imageSource;

      if (useRes.HasValue) UseRes = useRes.Value;

      if (type.HasValue) Type = type.Value;

      return this;
    }
  }
}
