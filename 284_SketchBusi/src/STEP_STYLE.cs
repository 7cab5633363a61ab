/*
 * Lists the step styles, with NO_STYLE as the first value.
 */
using Sketch.Sys;


namespace Sketch.Busi
{
  public enum STEP_STYLE
  {
    NO_STYLE, 
    WATERFALL,
    UPHOLSTERED,
  }
}
