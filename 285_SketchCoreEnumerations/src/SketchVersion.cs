/*
 * File version numbers from 100 upward; some members are aliases.
 */
namespace Sketch.CoreEnumerations
  {
  public enum SketchVersion
    {
    First = 100,

    v99_1 = First,
    v2000,
    v2000_SF,
    v2001,
    v2002_SF,
    v2002,
    v2002_B,
    v2002_GE,
    v2003_RMB,
    v2003_RM,
    v2003_RM2,
    v2004,
    v2004_SP_MARCH,
    v2004_SP_APRIL,
    v2004_SP_MAY,
    /// <summary>
    /// Set to 116, skipping 115; later members count on from here.
    /// </summary>
    v2004_RM = 116,
    v2005_SF,
    /// <summary>
    /// Alias of v2005_SF (117); v24I becomes 118.
    /// </summary>
    v2004_SP_NOV = v2005_SF,
    v24I,
    v2006_SP_MAY,
    v2006_SP_NOV,
    SKT_VERSION_2006_SF,
    SKT_VERSION_2008_SF,
    SKT_VERSION_2009_27,
    SKT_VERSION_2010_271A,
    SKT_VERSION_2010_272,
    SKT_VERSION_2012_275UC,
    SKT_VERSION_2013_28,
    /// <summary>
    /// Equals 127.
    /// </summary>
    Current = SKT_VERSION_2013_28,
    };
  }
