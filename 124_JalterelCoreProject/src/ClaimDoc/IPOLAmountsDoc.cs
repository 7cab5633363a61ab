/*
 * Three doubles split into blanket, building and contents amounts.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface IPOLAmountsDoc {
    double Blanket { get; set; }

    double Building { get; set; }

    double Contents { get; set; }
  }
}
