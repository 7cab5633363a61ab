/*
 * Keys a role by application, profile and code, and extends that key with a description for
 * selection lists. Both types are data contracts with copy constructors that chain from subclass
 * to base, each copying its own fields.
 */
using Core.Data;

namespace Core.Interface.ITables
{
  [System.Runtime.Serialization.DataContract]
  public class RoleKey
  {
    #region Public Properties

    [System.Runtime.Serialization.DataMember]
    public ApplicationEnum Application { get; set; }

    [System.Runtime.Serialization.DataMember]
    public string Profile { get; set; }

    [System.Runtime.Serialization.DataMember]
    public string Code { get; set; }

    #endregion

    public RoleKey()
    {
    }

    public RoleKey(RoleKey peer)
    {
      // A null peer leaves the defaults, so copying from null gives an empty key.
      if (peer == null)
        return;
      Application = peer.Application;
      Profile = peer.Profile;
      Code = peer.Code;
    }
  }

  [System.Runtime.Serialization.DataContract]
  public class RolesSelectionItem : RoleKey
  {
    #region Public Properties

    /// <summary>
    /// Used for roles: a description of the user type
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public string Description { get; set; }

    #endregion

    public RolesSelectionItem()
    {
    }

    public RolesSelectionItem(RolesSelectionItem peer) : base(peer)
    {
      if (peer == null)
        return;
      Description = peer.Description;
    }
  }
}
