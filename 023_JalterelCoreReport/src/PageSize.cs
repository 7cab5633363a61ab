/*
 * Immutable page dimensions, fixed at construction, with presets for US Letter (8.5 × 11) and A4
 * (8.27 × 11.69), both in inches.
 */
namespace Jalterel.Core.Report
{
    public class PageSize
    {
        public const float LETTER_PAGE_WIDTH = 8.5f;
        public const float LETTER_PAGE_HEIGHT = 11.0f;
        public const float A4_PAGE_WIDTH = 8.27f;
        public const float A4_PAGE_HEIGHT = 11.69f;
        public PageSize(float pageWidth, float pageHeight)
        {
            this.Width = pageWidth;
            this.Height = pageHeight;
        }

        public float Width { get; }

        public float Height { get; }

        /// <summary>
        /// Each access builds a new instance rather than returning a shared one.
        /// </summary>
        public static PageSize Letter
        {
            get { return new PageSize(LETTER_PAGE_WIDTH, LETTER_PAGE_HEIGHT); }
        }
        public static PageSize A4
        {
            get { return new PageSize(A4_PAGE_WIDTH, A4_PAGE_HEIGHT); }
        }
    }
}
