using System;
using System.Linq;

namespace Sketch.CoreEnumerations
    {
    /// <summary>
    /// PropGroup
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class PropGroupAttribute : Attribute
      {
      private readonly string _rcID;
      private readonly bool _isCollapsedByDefault;

      /// <summary>
      /// Both values are stored in private fields; GetRCID reads the resource id back from an enum member.
      /// </summary>
      public PropGroupAttribute(string rcID, bool isCollapsedByDefault)
        {
        _rcID = rcID;
        _isCollapsedByDefault = isCollapsedByDefault;
        }

      // GetRCID and its lookup as Sketch.Interface's copy of this attribute had them (that copy is out of the
      // build); named by Sketch.UI.Settings (083) and Sketch.UI.Controls (081).
      public static string GetRCID(Enum e)
        {
        string rcid = null;
        PropGroupAttribute attr = GetInstanceFromEnum(e);
        if (null != attr)
          {
          rcid = attr._rcID;
          }
        return rcid;
        }

      private static PropGroupAttribute GetInstanceFromEnum(Enum e)
        {
        PropGroupAttribute attr = null;
        Type type = e.GetType();
        System.Reflection.MemberInfo[] members = type.GetMember(e.ToString());

        if ((null != members) && (1 == members.Length))
          {
          object[] attrs = members[0].GetCustomAttributes(typeof(PropGroupAttribute), false);
          if (1 == attrs.Length)
            {
            attr = (PropGroupAttribute)attrs[0];
            }
          }
        return attr;
        }
      }
}
