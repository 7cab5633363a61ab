/*
 * Maps source profile names to target profile names, with a catch-all entry under "--" that is
 * used when no exact mapping exists.
 */
using System.Collections.Generic;

namespace Ixrerio.Busi.DataTransfer
{
public class SetProfileActions
    {
    private readonly Dictionary<string, string> _fromProfileToProfile = new Dictionary<string, string>();

    public void Add(string fromProfile, string toProfile)
      {
      // A null or empty source registers the catch-all; as with named entries, only the first
      // mapping added is kept.
      if (string.IsNullOrEmpty(fromProfile))
        {
        if (!_fromProfileToProfile.ContainsKey("--"))
          _fromProfileToProfile.Add("--", toProfile);
        return;
        }

      if (!_fromProfileToProfile.ContainsKey(fromProfile))
        _fromProfileToProfile.Add(fromProfile, toProfile);
      }

    public bool Get(string fromProfile, out string toProfile)
      {
      if (_fromProfileToProfile.ContainsKey(fromProfile))
        {
        toProfile = _fromProfileToProfile[fromProfile];
        return true;
        }

      // No exact match, so fall back to the catch-all target.
      if (_fromProfileToProfile.ContainsKey("--"))
        {
        toProfile = _fromProfileToProfile["--"];
        return true;
        }

      toProfile = null;
      return false;
      }
    }
}
