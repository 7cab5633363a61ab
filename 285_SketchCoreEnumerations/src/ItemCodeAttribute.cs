using System;

namespace Sketch.CoreEnumerations
  {
  /// <summary>
  /// Item code for enum identification
  /// </summary>
  [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
  public sealed class ItemCodeAttribute : Attribute
    {

    private string _itemCode = "";

    /// <summary>
    /// Construct an ItemCodeAttribute
    /// </summary>
    /// <param name="itemCode">code that identifies this type</param>
    public ItemCodeAttribute(string itemCode)
      {
      _itemCode = itemCode;
      }
    /// <summary>
    /// Provides access to Item code of enum
    /// </summary>
    public string ItemCode
      {
      get { return _itemCode; }
      }

    /// <summary>
    /// Returns an empty string, never null, when the value has no ItemCodeAttribute or matches no
    /// single named member.
    /// </summary>
    public static string GetCode(Enum e)
      {
      string code = "";

      // The member is found by its ToString name, so an undefined numeric value yields no member
      // and the default code.
      System.Reflection.MemberInfo[] mi = e.GetType().GetMember(e.ToString());
      if (mi.Length == 1)
        {
        object[] atArray = mi[0].GetCustomAttributes(typeof(ItemCodeAttribute), false);
        if (atArray.Length == 1)
          {
          code = ((ItemCodeAttribute)atArray[0]).ItemCode;
          }
        }

      return code;
      }


    }
  }
