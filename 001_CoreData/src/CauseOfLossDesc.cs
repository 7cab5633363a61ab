/*
 * Defines a serializable cause-of-loss record with a stored and a display description, plus an
 * internal pair of real and display codes and descriptions.
 */
using System.Runtime.Serialization;
using Core.Sys.NoRes;

namespace Core.Data
{
  [DataContract]
  public class CauseOfLoss
  {
    #region Properties

    [DataMember]
    public string Desc { get; set; }

    [DataMember]
    public string DescToDisplay { get; set; }

    #endregion

    #region Operators

    /// <summary>
    /// Returns DescToDisplay, which is null if it was never set.
    /// </summary>
    public override string ToString()
    {
      return DescToDisplay;
    }

    #endregion
  }


  sealed class CodeAndDesc
  {
    #region Properties

    [NotNull]
    public string RealCode { get; set; }

    public string RealDesc { get; set; }

    [NotNull]
    public string DispCode { get; set; }

    public string DispDesc { get; set; }

    #endregion
  }
}
