namespace Sketch.CoreEnumerations
  {
  public enum FramingCenterID 
    {
    /// <summary>
    /// FRMC_NONE is -1 so that FRMC_TWELVE can start at 0.
    /// </summary>
    [SketchResID("NONE")]
    FRMC_NONE = -1,
    [SketchResID("FFC_TWELVE")]
    FRMC_TWELVE = 0,
    [SketchResID("FFC_SIXTEEN")]
		FRMC_SIXTEEN,
    [SketchResID("FFC_NINETEEN_TWO")]
		FRMC_NINETEEN_TWO,
    [SketchResID("FFC_TWENTIFOUR")]
		FRMC_TWENTIFOUR,
    [SketchResID("FFC_THIRTY_SIX")]
		FRMC_THIRTY_SIX,
    [SketchResID("FFC_FOURTY_EIGHT")]
		FRMC_FOURTY_EIGHT,
    [SketchResID("FFC_FOUR")]
		FRMC_FOUR,
    [SketchResID("FFC_SIX")]
		FRMC_SIX,
    [SketchResID("FFC_EIGHT")]
		FRMC_EIGHT,
    [SketchResID("FFC_TEN")]
      FRMC_TEN,
    /// <summary>
    /// FRMC_CUSTOM is set to 100 to keep it clear of the numbered spacings. Count then becomes 101,
    /// not the number of members.
    /// </summary>
    [SketchResID("FFC_CUSTOM")]
      FRMC_CUSTOM = 100,
    Count,
    // Named by Sketch.Interface (287); no version of the enum held them.
    Twenty,
    Thirty,
    Thirtytwo,
    TwelveCVFour,
    TwentyFourCVOne,
    TwentyFourCVTwo,
    TwentyFourCVThree,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    // Truss spacings of TrussRoof.gblTRC.
    SINGLE_EOA_TRUSS_FACE_READY,
    SINGLE_TRUSS_FACE_READY,
    SINGLE_EOA_TRUSS,
    SINGLE_TRUSS,
    DOUBLE_TRUSS
    };

  public enum FramingCenterBeamID 
    {
    [SketchResID("NONE")]
    FRMBC_NONE = -1,
    [SketchResID("FBC_EIGHT")]
    FRMBC_EIGHT = 0,
    [SketchResID("FBC_TEN")]
		FRMBC_TEN,
    [SketchResID("FBC_TWELVE")]
		FRMBC_TWELVE,
    [SketchResID("FBC_FOURTEEN")]
		FRMBC_FOURTEEN,
    [SketchResID("FBC_SIXTEEN")]
		FRMBC_SIXTEEN,
    [SketchResID("FBC_EIGHTEEN")]
		FRMBC_EIGHTEEN,
    [SketchResID("FBC_TWENTY")]
    FRMBC_TWENTY,
      
    /// <summary>
    /// Count is 7 because FRMBC_NONE at -1 sits below the range.
    /// </summary>
    Count,
    // Named by Sketch.Interface (287); no version of the enum held it.
    FourFeetCenters
    }; 
  }
