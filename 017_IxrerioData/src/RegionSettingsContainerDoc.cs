/*
 * Holds RegionSettingsDoc children under the REGION_SETTINGS_CONTAINER tag. Contains walks the
 * children from the first and stops at the first one whose Name equals the key.
 */
namespace Ixrerio.Data
{
  using Core.Sys;

  public class RegionSettingsContainerDoc : XactDocContainer<RegionSettingsDoc>
  {
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REGION_SETTINGS_CONTAINER");

    #region structors

    public RegionSettingsContainerDoc()
      : base(TAG_NAME)
    {
    }

    public RegionSettingsContainerDoc([NotNull] RegionSettingsContainerDoc peer)
      : base(peer)
    {
    }

    public RegionSettingsContainerDoc([NotNull] XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }

    #endregion

    #region methods

    /// <summary>
    /// Comparison uses string ==, so it is exact and case-sensitive; an empty container returns
    /// false.
    /// </summary>
    public bool Contains(string key)
    {
      RegionSettingsDoc doc;

      if (GetFirst(out doc))
      {
        do
        {
          if (doc.Name == key)
          {
            return true;
          }
        } while (GetNext(ref doc));
      }

      return false;
    }

    #endregion
  }
}
