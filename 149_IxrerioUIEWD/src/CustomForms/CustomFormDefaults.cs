/*
 * Exposes one fixed sketch-unit value and its exact negative as read-only integer properties.
 */
namespace Ixrerio.UI.EWD.CustomForms
{
  public class CustomFormDefaults
  {
    public int SketchUnitTo9999Ft => 15238476;
    public int SketchUnitToNegative9999Ft => -15238476;
  }
}
