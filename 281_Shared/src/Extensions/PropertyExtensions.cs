/*
 * Localizes a sketch property for display by rebuilding its option list with translated labels and
 * giving the all-variables property its button text. A label comes first from a DisplayString
 * extension for the option's type, looked up by reflection in this assembly. Failing that, the
 * option's existing text is matched against a few engine resource strings and swapped for the
 * shared RS versions. Localize mutates and returns the same Property.
 */
using Sketch.Busi;
using System;
using System.Reflection;
using Shared.Res;
using Sketch.Data.Res;
using Sketch.Utils;

using Sketch.CoreEnumerations;
using Jalterel.Core.Project;
using Shared.Util;
using RS = Shared.Res.RS;
using RC = Sketch.Data.Res.RC;

namespace Shared.Extensions
{
  public static class PropertyExtensions
  {
    /// <summary>
    /// Compared case-insensitively with option text, so "None" or "NONE" also match and get the
    /// localized NONE label.
    /// </summary>
    public const string NONE = "none";
    
    public static Property Localize(this Property property)
    {
      // Variable properties keep their options untouched, and the ALL_VARS check below runs either
      // way.
      if(!property.IsVariable)
      {
        // UIName stays the engine's: its PropertyAttribute names the property from the same string key (PropIDExtensions' cases are another engine's PropID).
        var options = property.GetLocalizedOptions();
        // A null option list leaves the property as it is. An empty one clears the list and adds
        // nothing back.
        if(options != null)
        {
          // Clearing first makes the localized entries replace the old ones instead of being
          // appended after them. They come back in the original order because GetLocalizedOptions
          // keeps each index.
          property.ClearOptions();
          foreach(var option in options)
          {
            property.AddOption(option.Item, option.DisplayString);
          }
        }
      }
      if(property.ID == PropID.ALL_VARS)
      {
        property.Value = RS.SKPROPDEF_ALL_VARS_BUTTON_TEXT;
      }
      return property;
    }
    
    /// <summary>
    /// Returns an array of the same length and order as the property's options, or null when
    /// GetOptions returns null. Unmatched items are reused, not copied.
    /// </summary>
    public static SktListItem[] GetLocalizedOptions(this Property property)
    {
      var options = property.GetOptions();
      if(options == null)
        return options;
      var localized_options = new SktListItem[options.Length];
      for(var i = 0 ; i < options.Length ; ++i)
      {
        var item = options[i];
        var item_type = item.Item.GetType();
        var current_assembly = typeof(PropertyExtensions).Assembly;

        // The lookup is given this assembly and the name DisplayString. When it finds the
        // GroupingType extension for a GroupingType.Den option, the label becomes RS.GRP_UI_DEN.
        var display_string_method = ReflectionExtensions.GetExtensionMethod(item_type, current_assembly, "DisplayString");
        if(display_string_method != null)
        {
          // Extension methods are static, so Invoke gets a null target and passes the option value
          // as the single argument that stands for this.
          string display_string = (string)display_string_method.Invoke(null, new object[]{item.Item});
          localized_options[i] = new SktListItem(item.Item, display_string);
        }
        else if(item.DisplayString.Equals(NONE, StringComparison.OrdinalIgnoreCase))
        {
          localized_options[i] = new SktListItem(item.Item, RS.NONE);
        }
        else if(item.DisplayString.Equals(RC.GetStr("SKPROPDEF_EAVE_ABOVE"), StringComparison.OrdinalIgnoreCase))
        {
          localized_options[i] = new SktListItem(item.Item, RS.SKPROPDEF_EAVE_ABOVE);
        }
        else if(item.DisplayString.Equals(RC.GetStr("SKPROPDEF_EAVE_BELOW"), StringComparison.OrdinalIgnoreCase))
        {
          localized_options[i] = new SktListItem(item.Item, RS.SKPROPDEF_EAVE_BELOW);
        }
        else if(item.DisplayString.Equals(RC.GetStr("SKPROPDEF_EXTEND_ROOF_WALLS_AUTO"), StringComparison.OrdinalIgnoreCase))
        {
          localized_options[i] = new SktListItem(item.Item, RS.SKPROPDEF_EXTEND_ROOF_WALLS_AUTO);
        }
        else if(item.DisplayString.Equals(RC.GetStr("SKPROPDEF_EXTEND_ROOF_WALLS_MANUAL"), StringComparison.OrdinalIgnoreCase))
        {
          localized_options[i] = new SktListItem(item.Item, RS.SKPROPDEF_EXTEND_ROOF_WALLS_MANUAL);
        }
        else if(item.DisplayString.Equals(RC.GetStr("SINGLE"), StringComparison.OrdinalIgnoreCase))
        {
          localized_options[i] = new SktListItem(item.Item, RS.SINGLE);
        }
        else if(item.DisplayString.Equals(RC.GetStr("DOUBLE"), StringComparison.OrdinalIgnoreCase))
        {
          localized_options[i] = new SktListItem(item.Item, RS.DOUBLE);
        }
        else if(item.DisplayString.Equals(RC.GetStr("TRIPLE"), StringComparison.OrdinalIgnoreCase))
        {
          localized_options[i] = new SktListItem(item.Item, RS.TRIPLE);
        }
        else
        {
          localized_options[i] = item;
        }
      }
      return localized_options;
    }

    /// <summary>
    /// Appends thirty options without clearing first, so existing entries stay and a second call
    /// adds duplicates. Returns the same property so calls can be chained.
    /// </summary>
    public static Property SetDefaultGroupingTypeOptions (this Property property)
    {
      // The order of these calls sets the order of the options. Labels come from
      // GroupingTypeExtensions.DisplayString.
      property.AddOption(GroupingType.Bath_1_5, GroupingType.Bath_1_5.DisplayString());
      property.AddOption(GroupingType.BathHalf, GroupingType.BathHalf.DisplayString());
      property.AddOption(GroupingType.Bath3Q , GroupingType.Bath3Q.DisplayString());
      property.AddOption(GroupingType.AttachedStruct, GroupingType.AttachedStruct.DisplayString());
      property.AddOption(GroupingType.Bed, GroupingType.Bed.DisplayString());
      property.AddOption(GroupingType.Carport, GroupingType.Carport.DisplayString());
      property.AddOption(GroupingType.Deck, GroupingType.Deck.DisplayString());
      property.AddOption(GroupingType.Den, GroupingType.Den.DisplayString());
      property.AddOption(GroupingType.Dining, GroupingType.Dining.DisplayString());
      property.AddOption(GroupingType.Entry, GroupingType.Entry.DisplayString());
      property.AddOption(GroupingType.BathFull, GroupingType.BathFull.DisplayString());
      property.AddOption(GroupingType.Garage, GroupingType.Garage.DisplayString());
      property.AddOption(GroupingType.Greenhouse, GroupingType.Greenhouse.DisplayString());
      property.AddOption(GroupingType.Hall, GroupingType.Hall.DisplayString());
      property.AddOption(GroupingType.Kitchen, GroupingType.Kitchen.DisplayString());
      property.AddOption(GroupingType.Laundry, GroupingType.Laundry.DisplayString());
      property.AddOption(GroupingType.Library, GroupingType.Library.DisplayString());
      property.AddOption(GroupingType.Living, GroupingType.Living.DisplayString());
      property.AddOption(GroupingType.Nook, GroupingType.Nook.DisplayString());
      property.AddOption(GroupingType.OutdoorKitchen, GroupingType.OutdoorKitchen.DisplayString());
      property.AddOption(GroupingType.Pantry, GroupingType.Pantry.DisplayString());
      property.AddOption(GroupingType.PoolSpa, GroupingType.PoolSpa.DisplayString());
      property.AddOption(GroupingType.Porch, GroupingType.Porch.DisplayString());
      property.AddOption(GroupingType.ScreenedLanai, GroupingType.ScreenedLanai.DisplayString());
      property.AddOption(GroupingType.SportCourt, GroupingType.SportCourt.DisplayString());
      property.AddOption(GroupingType.Sunroom, GroupingType.Sunroom.DisplayString());
      
      property.AddOption(GroupingType.UnfinishedRoom, GroupingType.UnfinishedRoom.DisplayString());
      property.AddOption(GroupingType.Unknown , GroupingType.Unknown.DisplayString());
      property.AddOption(GroupingType.Util, GroupingType.Util.DisplayString());
      property.AddOption(GroupingType.WalkInCloset , GroupingType.WalkInCloset.DisplayString());
      return property;
    }

  }
}
