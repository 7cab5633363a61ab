#region Using directives

using System;
using System.Linq;

#endregion

namespace Sketch.CoreEnumerations
  {
  /// <summary>
  /// Class containing extension methods for ID classes
  /// </summary>
  public static class IDMethods
    {
  
    /// <summary>
    /// Try to create SktID from the supplied string.
    /// </summary>
    /// <param name="str">to parse</param>
    /// <param name="id">will be set to output id</param>
    /// <returns>indicating whether the string was parsed into an integer successfully</returns>
    public static bool TryParse(this string str, out SktID id)
      {
      long val;
      bool res = long.TryParse(str, out val);
      if (res)
        {
        id = (SktID) val;
        return res;
        }

      // On failure, id becomes None so the out parameter is always set.
      id = SktID.None;
      return res;
      }

    /// <summary>
    /// Convert a SktID to a string
    /// </summary>
    /// <param name="id">to convert to string</param>
    /// <returns>string version of the ID</returns>
    public static string ConvertToString(this SktID id)
      {
      return ((long) id).ToString();
      }

    /// <summary>
    /// Determines whether this is a valid ID
    /// </summary>
    /// <returns>true of the SktID is a valid ID</returns>
    public static bool IsValid(this SktID id)
      {
      // Valid means at least 1; negative IDs are not valid.
      return id >= SktID.First;
      }

    /// <summary>
    /// Determines whether this ID is none
    /// </summary>
    /// <returns>true if the SktID is not a valid ID</returns>
    public static bool IsNone(this SktID id)
      {
      // Negative values also count as none, so IsNone is exactly the opposite of IsValid.
      return id <= SktID.None;
      }


    /// <summary>
    /// Try to create SktFaceID from the supplied string.
    /// </summary>
    /// <param name="str">to parse</param>
    /// <param name="id">will be set to output face id</param>
    /// <returns>indicating whether the string was parsed into an integer successfully</returns>
    public static bool TryParse(this string str, out SktFaceID id)
      {
      long val;
      bool res = long.TryParse(str, out val);
      if (res)
        {
        id = (SktFaceID) val;
        return res;
        }

      id = SktFaceID.None;
      return res;
      }

    /// <summary>
    /// Convert a SktFaceID to a string
    /// </summary>
    /// <returns>string version of the face id</returns>
    public static string ConvertToString(this SktFaceID faceID)
      {
      // Formats the int value, so negative IDs give text such as "-3".
      return ((int)faceID).ToString();
      }

    /// <summary>
    /// Determines whether this is a valid face id
    /// </summary>
    /// <returns>true of the face id is a valid ID</returns>
    public static bool IsValid(this SktFaceID faceID)
      {
      return (faceID > SktFaceID.None);
      }

    /// <summary>
    /// Sketch has a special face naming convention. This method produces a
    /// name appropriate for the specified face. The name is the face ID
    /// prefixed by an "F".
    /// </summary>
    /// <returns>a face name based on a face ID</returns>
    public static string ToFaceName(this SktFaceID faceID)
      {
      // For example, face 12 gives "F12".
      var name = "F" + faceID.ConvertToString();
      return name;
      }

    /// <summary>
    /// Determines whether string is the face name prefix, "F"
    /// </summary>
    public static bool IsFaceNamePrefix(this string prefix)
      {
      // The comparison is exact and case-sensitive, so "f" does not match.
      return (prefix == "F");
      }

    /// <summary>
    /// Retrieves a face ID from the supplied face name, which includes a prefix 
    /// ("F")
    /// plus a face ID string representation.
    /// </summary>
    /// <param name="faceIDStr">A Sketch face name</param>
    /// <returns>Face ID</returns>
    public static SktFaceID FaceIDFromFaceName(this string faceIDStr)
      {
      int faceIDInt;
      if (!int.TryParse(faceIDStr.Substring("F".Length), out faceIDInt))
        return SktFaceID.None;

      return (SktFaceID) faceIDInt;
      }

    }
  }
