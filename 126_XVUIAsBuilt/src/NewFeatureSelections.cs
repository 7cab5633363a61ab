/*
 * Holds one chosen feature: its tag, description and quantity.
 */
namespace XV.UI.AsBuilt
{
  public class NewFeatureSelections
  {
    public string FeatureTag;
    public string FeatureDesc;
    public int Quantity;
  }
}
