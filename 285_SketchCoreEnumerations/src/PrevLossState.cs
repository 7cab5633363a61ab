namespace Sketch.CoreEnumerations
  {

    /// <summary>
    /// When we convert a file from 12i3g to 24i1e, we need to do conversion
    /// of the PREVLOSS face within that file. PrevHeight does not exist in 12i3g
    /// but it does in 24i1e. When converting, necessary variables are added including
    /// "PrevHeightState"
    /// </summary>
  public enum PrevLossState
    {
    /// <summary>
    /// The explicit values 0 to 2 give fixed numbers independent of member order.
    /// </summary>
    NotPrevLoss = 0, // New PrevLossality (Single check needed for PrevHeightState)
    UnconvertedPrevLoss = 1,// Old PrevLossality (Single check needed for PrevHeightState)
    ConvertedPrevLoss = 2 // Old or New Prevlossality, (Single check needed for PrevHeightState)
    }

  }
