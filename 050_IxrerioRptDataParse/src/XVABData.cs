/*
 * Wraps estimate data in an XVAB answer; the cast throws InvalidCastException for an argument that
 * is not EstData.
 */
namespace Ixrerio.Rpt.DataParse {
  using Busi.EstimateData;
  using Jalterel.Core.Project.Busi;

  public class XVABData {
    public static Jalterel.Core.Project.AnswerBase.AnswerBase CreateXVAB(EstDataBase estData) {
      return new Ixrerio.Rpt.XVAB.XVAB((EstData)estData);
    }
  }
}
