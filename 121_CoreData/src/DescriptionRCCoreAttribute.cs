using System;
using System.ComponentModel;
using System.Reflection;

using Core.Data.Res;

namespace Core.Data
{
  /// <summary>
  /// One description per enum field. The stored text is passed through the resource lookup on every
  /// read.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field, AllowMultiple=false)]
  public sealed class DescriptionRCCoreAttribute : DescriptionAttribute
  {
    /// <summary>
    /// The mechanism for setting the Description value in this attribute is implemented
    /// as follows:
    /// <para>
    /// - If the passed text is prefix with a '#', it is an index into the
    ///   string table
    /// </para>
    /// <para>
    /// - If the passed text is not prefixed with '#', it is the literal string
    ///   to be used for the Text value.
    /// </para>
    /// </summary>
    public DescriptionRCCoreAttribute(string text) : base(text)
    {
    }

#region Overridden functions

    /// <summary>
    /// The Description value of the attribute -- that is, the text associated
    /// to the Enum field. 
    /// 
    /// This will be the result of passing the stored string value to RES
    /// if the stored value is not blank.
    /// </summary>
    public override string Description
    {
      get
      {
        // A null or empty stored text is returned without a lookup.
        string sRet = base.Description;
        if (!string.IsNullOrEmpty(sRet))
        {
          sRet = RC.GetStr(sRet);
        }
        return sRet;
      
      }
    }

#endregion Overridden functions

#region Static instance methods

	  /// <summary>
	  /// Returns null when the value has no single matching member. Combined flag values or
	  /// undefined numbers, for example, produce a name that matches no field. It also returns null
	  /// when the field lacks this attribute.
	  /// </summary>
	  private static DescriptionRCCoreAttribute GetInstanceFromEnum(Enum e)
	  {
		  DescriptionRCCoreAttribute peRet = null;
        
		  var type        = e.GetType();
		  var memberInfos = type.GetMember(e.ToString());

		  if (memberInfos != null && memberInfos.Length == 1)
		  {
			  object[] pcs = memberInfos[0].GetCustomAttributes(typeof(DescriptionRCCoreAttribute), false);
			  if (pcs.Length == 1)
				  peRet = (DescriptionRCCoreAttribute)pcs[0];
		  }
		  return peRet;
	  }

#endregion Static instance methods
	  
#region Public static functions

    /// <summary>
    /// Provides the text associated with the enum value.
    /// </summary>
    public static string GetDescription(Enum e)
    {
		  // Null, not an empty string, when no attribute is found, so callers must check for it.
		  string sRet = null;
		  DescriptionRCCoreAttribute a = GetInstanceFromEnum(e);
		  if (a != null)
			sRet = a.Description;
      
		  return sRet;
	  }

#endregion Public static functions

  }
}
