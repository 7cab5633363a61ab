/*
 * Holds one row of roofing factors for one age: the age and one integer attribute for each roofing
 * type, all stored on the XML element. GetKey uses the age as text, and GetFactor picks the column
 * for a RoofingType. RoofingFactorsDoc.GetPercentage calls GetFactor once it has chosen a row.
 */
namespace Ixrerio.Data
{
  using Core.Sys;

  public class RoofingFactorDoc : XactDocContained
  {
    #region fields

    public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROOFING_FACTOR");

    public static readonly XMLTag ATTR_AGE = XMLTagStrings.GetTag("age");
    public static readonly XMLTag ATTR_COMPOSITION = XMLTagStrings.GetTag("composition");
    public static readonly XMLTag ATTR_SLATE = XMLTagStrings.GetTag("slate");
    public static readonly XMLTag ATTR_TILE = XMLTagStrings.GetTag("tile");
    public static readonly XMLTag ATTR_WOOD = XMLTagStrings.GetTag("wood");
    public static readonly XMLTag ATTR_METAL = XMLTagStrings.GetTag("metal");
    public static readonly XMLTag ATTR_OTHER = XMLTagStrings.GetTag("other");

    #endregion

    #region structors

    public RoofingFactorDoc() : base(TAG_NAME)
    {
    }

    public RoofingFactorDoc([NotNull] RoofingFactorDoc peer) : base(peer)
    {
    }
    #endregion

    #region properties

    /// <summary>
    /// Age identifies the row; RoofingFactorsDoc.GetPercentage compares it by exact equality, and
    /// against the last row's Age for ages past the end.
    /// </summary>
    public int Age
    {
      get { return ReadInt(ATTR_AGE); }
      set { Write(ATTR_AGE, value); }
    }

    public int Composition
    {
      get { return ReadInt(ATTR_COMPOSITION); }
      set { Write(ATTR_COMPOSITION, value); }
    }

    public int Slate
    {
      get { return ReadInt(ATTR_SLATE); }
      set { Write(ATTR_SLATE, value); }
    }

    public int Tile
    {
      get { return ReadInt(ATTR_TILE); }
      set { Write(ATTR_TILE, value); }
    }

    public int Wood
    {
      get { return ReadInt(ATTR_WOOD); }
      set { Write(ATTR_WOOD, value); }
    }

    public int Metal
    {
      get { return ReadInt(ATTR_METAL); }
      set { Write(ATTR_METAL, value); }
    }

    public int Other
    {
      get { return ReadInt(ATTR_OTHER); }
      set { Write(ATTR_OTHER, value); }
    }

    public override string GetKey()
    {
      // Age as decimal text, for example age 15 keys as "15".
      return Age.ToString();
    }

    #endregion

    #region queries

    /// <summary>
    /// Maps each listed RoofingType to its stored column; a type not listed leaves factor at its
    /// initial 0. Example: with Slate set to 40, GetFactor(RoofingType.Slate) returns 40. A stored
    /// -1 is returned unchanged, and the caller treats it as invalid.
    /// </summary>
    public int GetFactor(RoofingType type)
    {
      int factor = 0;

      switch (type)
      {
        case RoofingType.Composition:
          factor = Composition;
          break;

        case RoofingType.Slate:
          factor = Slate;
          break;

        case RoofingType.Tile:
          factor = Tile;
          break;

        case RoofingType.Wood:
          factor = Wood;
          break;

        case RoofingType.Metal:
          factor = Metal;
          break;

        case RoofingType.Other:
          factor = Other;
          break;
      }

      return factor;
    }

    #endregion
  }
}
