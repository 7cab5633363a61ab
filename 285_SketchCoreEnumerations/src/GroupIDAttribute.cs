/*
 * Attribute marking any target with one integer group id, which the constructor stores into
 * mGroupID through the private write-only GroupID property.
 */
using System;

namespace Sketch.CoreEnumerations
  {
  /// <summary>
  /// GroupID Attribute
  /// </summary>
  [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
  public sealed class GroupIDAttribute : Attribute
    {

    #region Attributes

    private int GroupID
      {
      set
        {
        mGroupID = value;
        }
      }
    private int mGroupID;

    #endregion Attributes

    #region Constructor

    public GroupIDAttribute(int id)
      {
      GroupID = id;
      }

    #endregion Constructor
    }
  }
