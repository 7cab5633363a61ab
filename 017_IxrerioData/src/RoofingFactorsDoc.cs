/*
 * Stores RoofingFactorDoc rows under the ROOFING_FACTORS tag and looks up a percentage for an age
 * and a roofing type. GetRoofingType and GetRoofingStringFromType convert between names and
 * RoofingType, and both map unknown input to Other. GetPercentage walks the rows in container
 * order to choose one row, then asks that row for the factor.
 */
namespace Ixrerio.Data
{
  using Core.Sys;

  public class RoofingFactorsDoc : XactDocContainer<RoofingFactorDoc>
  {
    private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ROOFING_FACTORS");

    #region structors

    public RoofingFactorsDoc() : base(TAG_ID)
    {
    }

    public RoofingFactorsDoc([NotNull] RoofingFactorsDoc peer) : base(peer)
    {
    }

    public RoofingFactorsDoc([NotNull] XactDoc parent) : base(parent, TAG_ID)
    {
    }

    #endregion

    #region queries

    /// <summary>
    /// Names are case-sensitive: "slate" gives Other, and so does null.
    /// </summary>
    public RoofingType GetRoofingType(string roofingTypeName)
    {
      switch (roofingTypeName)
      {
        case "Composition":
          return RoofingType.Composition;
        case "Slate":
          return RoofingType.Slate;
        case "Tile":
          return RoofingType.Tile;
        case "Wood":
          return RoofingType.Wood;
        case "Metal":
          return RoofingType.Metal;
        case "Other":
          return RoofingType.Other;
        default:
          return RoofingType.Other;
      }
    }

    public string GetRoofingStringFromType(RoofingType type)
    {
      switch (type)
      {
        case RoofingType.Composition:
          return "Composition";
        case RoofingType.Slate:
          return "Slate";
        case RoofingType.Tile:
          return "Tile";
        case RoofingType.Wood:
          return "Wood";
        case RoofingType.Metal:
          return "Metal";
        case RoofingType.Other:
          return "Other";
        default:
          return "Other";
      }
    }

    /// <summary>
    /// Uses the row whose Age equals age; if none does and age exceeds the last row's Age, the last
    /// row is used. Otherwise, including an empty container, percentage is 0 and the result is
    /// false. Example: for rows aged 5, 10, 20, age 10 uses row 10, age 25 uses row 20, and age 12
    /// fails. Only the last row is checked for the overflow case, so it counts as the highest only
    /// if the rows are stored in ascending age.
    /// </summary>
    public bool GetPercentage(int age, RoofingType roofingType, out int percentage)
    {
      RoofingFactorDoc rfDoc;

      if (!GetFirst(out rfDoc))
      {
        percentage = 0;
        return false;
      }

      var haveAge = false;
      RoofingFactorDoc nextDoc = null;

      do
      {
        if (rfDoc.Age == age)
        {
          haveAge = true;
          break;
        }

        // The loop treats a null nextDoc as the end of the rows.
        GetNext(rfDoc, out nextDoc);

        if (nextDoc == null)
        {
          if (age > rfDoc.Age)
          {
            // entered age is greater than highest in our list
            haveAge = true;
            break;
          }

          percentage = 0;

          return false;
        }

        rfDoc = nextDoc;
      } while (! haveAge);

      // A stored factor of -1 is still passed out, but the call returns false.
      percentage = rfDoc.GetFactor(roofingType);

      // RoofingFactorsDoc has to return valid percentages
      return (percentage != -1);
    }

    #endregion

    #region implementation

    protected override XMLTag EleTag
    {
      get { return TAG_ID; }
    }

    #endregion
  }
}
