/*
 * Returns the page width and height in inches for the current build product. Practice and any
 * product not listed get Letter size (8.5 by 11), and PatientManagement gets A4 (8.27 by 11.69).
 */
using Core.Data;

namespace Core.Rpt.Data
{
	public class PageSize
	{
		public const float LETTER_PAGE_WIDTH = 8.5f;
		public const float LETTER_PAGE_HEIGHT = 11;
		public const float A4_PAGE_WIDTH = 8.27f;
		public const float A4_PAGE_HEIGHT = 11.69f;
    
    /// <summary>
    /// Evaluated on every read, so the result follows whatever BuildType.Product holds at the
    /// moment of the call.
    /// </summary>
    public static float Width
    {
      get
      {
        switch (BuildType.Product) {
          case BuildProductEnum.Practice:
            return LETTER_PAGE_WIDTH;
          case BuildProductEnum.PatientManagement:
            return A4_PAGE_WIDTH;
          default:
            return LETTER_PAGE_WIDTH;
        }
      }
    }
    
    public static float Height
    {
      get
      {
        switch (BuildType.Product) {
          case BuildProductEnum.Practice:
            return LETTER_PAGE_HEIGHT;
          case BuildProductEnum.PatientManagement:
            return A4_PAGE_HEIGHT;
          default:
            return LETTER_PAGE_HEIGHT;
        }
      }
    }
  }
}
