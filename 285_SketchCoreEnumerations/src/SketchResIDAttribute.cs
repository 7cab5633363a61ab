/*
 * Attaches a label resource id to an enum field and reads it back by reflection; the extension
 * method forwards to the static lookup.
 */
using System;
using System.Reflection;

namespace Sketch.CoreEnumerations
  {
  /// <summary>
  /// attribute for enums.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
  public sealed  class SketchResIDAttribute : Attribute
    {

    #region Properties

    public string RCID
      {
      get;
      private set;
      }

    #endregion Properties

    #region Constructor

    public SketchResIDAttribute(string rcID)
      {
      RCID = rcID;
      }

    #endregion Constructor

    #region Methods

    public static string GetSketchResID(Enum e)
      {
      string resID = null;

      // Looks up the member by its ToString name; an undefined numeric value yields no member, so
      // null is returned.
      MemberInfo[] mi = e.GetType().GetMember(e.ToString());
      if (mi.Length == 1)
        {
        object[] atArray = mi[0].GetCustomAttributes(typeof(SketchResIDAttribute), false);
        // At most one is possible since AllowMultiple is false; a member without the attribute
        // also gives null.
        if (atArray.Length == 1)
          {
          resID = ((SketchResIDAttribute)atArray[0]).RCID;
          }
        }

      return resID;
      }

    #endregion Methods

    }

  /// <summary>
  /// The extension form Sketch.Busi calls (value.GetSketchResID()); it reads the same attribute.
  /// </summary>
  public static class SketchResIDExtensions
    {
    public static string GetSketchResID(this Enum e)
      {
      return SketchResIDAttribute.GetSketchResID(e);
      }
    }
  }
