/*
 * Describes a graphic by name, default graphic, source and default flag. Only the source can
 * change after construction.
 */
namespace Jalterel.Core.Pricelist
{
  public class DefinitionGraphic
  {
    public string GraphicName { get; private set; }
    public string DefaultGraphic { get; private set; }
    public GraphicSource GraphicSource { get; set; }
    public bool IsDefault { get; private set; }

    public DefinitionGraphic(string graphicName, string defaultGraphic, GraphicSource graphicSource, bool isDefault)
    {
      GraphicName = graphicName;
      DefaultGraphic = defaultGraphic;
      GraphicSource = graphicSource;
      IsDefault = isDefault;
    }

    /// <summary>
    /// Uses the fixed "XNOG" as DefaultGraphic when the caller supplies none.
    /// </summary>
    public DefinitionGraphic(string graphicName, GraphicSource graphicSource, bool isDefault) : this(graphicName, "XNOG", graphicSource, isDefault) { }
  }
}
