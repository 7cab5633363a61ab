using System;
using Core.Sys;

namespace Core.Data
{
  /// <summary>
  /// Holds the privileges granted to a user as one Privilege child element per granted name. A name
  /// that is absent means the privilege is not granted.
  /// </summary>
  public class PrivilegesDoc : XactDocContainer<PrivilegeDoc>
  {
    private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Privileges");

    public PrivilegesDoc() : base(TAG_ID) { }
    public PrivilegesDoc([NotNull] PrivilegesDoc peer) : base(peer) { }

    protected override XMLTag EleTag { get { return TAG_ID; } }

    /// <summary>
    /// Assembles this document based upon another document
    /// </summary>
    /// <param name="peer">the document to copy</param>
    public void Assign(PrivilegesDoc peer)
    {
      base.Assign(peer);
    }

    /// <summary>
    /// Sets the current state of the specified privilege
    /// </summary>
    /// <param name="name">the privilege in question</param>
    /// <param name="on">whether the privilege is set</param>
    public void SetPrivilege(string name, bool on)
    {
      PrivilegeDoc priv;
      if (Get(name, out priv))
      {
        if (!on)
        {
          Remove(priv);
        }
      }
      else if (on)
      {
        // Only the name is written. Entries are keyed by Name through PrivilegeDoc.GetKey, and
        // that key is what Get looks up.
        Add(new PrivilegeDoc { Name = name });
      }
    }

    /// <summary>
    /// Sets the current state of the specified privilege
    /// </summary>
    /// <param name="privilege">the privilege in question</param>
    /// <param name="on">whether the privilege is set</param>
    public void SetPrivilege(PrivilegeEnum privilege, bool on)
    {
      // Converts through the stored database name, not the display text, so the XML stays
      // independent of language.
      SetPrivilege(new Privileges().PrivilegeToName(privilege), on);
    }

    /// <summary>
    /// Gets a value indicating whether the specified privilege exists in this instance
    /// </summary>
    /// <param name="name">the privilege's name</param>
    /// <returns>true if the privilege is present</returns>
    public bool HasPrivilege(String name)
    {
      PrivilegeDoc priv;
      return Get(name, out priv);
    }

    /// <summary>
    /// Gets a value indicating whether the specified privilege exists in this instance
    /// </summary>
    /// <param name="privilege">the privilege in question</param>
    /// <returns>true if the privilege is present</returns>
    public bool HasPrivilege(PrivilegeEnum privilege)
    {
      return HasPrivilege(new Privileges().PrivilegeToName(privilege));
    }
  }

  public class PrivilegeDoc : XactDocContained
  {
    private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Privilege");
    private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

    public PrivilegeDoc() : base(TAG_ID) { }
    public PrivilegeDoc(PrivilegeDoc peer) : base(peer) { }

    protected override XMLTag EleTag { get { return TAG_ID; } }

    public string Name
    {
      get { return ReadString(ATTR_NAME); }
      set { Write(ATTR_NAME, value); }
    }

    /// <summary>
    /// Assembles this document based upon another document
    /// </summary>
    /// <param name="peer">the document to copy</param>
    public void Assign(PrivilegeDoc peer)
    {
      base.Assign(peer);
    }

    /// <summary>
    /// The key used for lookups in the container is the name attribute, so two entries with the
    /// same name would collide.
    /// </summary>
    public override string GetKey() { return Name; }
  }
}
