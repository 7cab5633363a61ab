/*
 * Exposes localized strings from RS as read-only instance properties: sample type, submit,
 * asbestos test, loss area, color, rooms, comments and area-unit labels. Each getter reads RS on
 * every access and stores nothing, so the returned text always matches what RS gives at that
 * moment.
 */
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD
{
    public class LanneraSubmitViewTranslationHelper
    {
        public string SampleTypeAndDesc
        {
            get { return RS.LANNERA_SAMPLE_TYPE_AND_DESCRIPTION; }
        }

        public string SubmitSample
        {
            get { return RS.LANNERA_SUBMIT_SAMPLE; }
        }

        public string TestForAsbestos
        {
            get { return RS.LANNERA_TEST_FOR_ASBESTOS; }
        }

        public string ApproxAreaOfLoss
        {
            get { return RS.LANNERA_APPROX_AREA_OF_LOSS_LABEL; }
        }

        public string SampleColorLabel
        {
            get { return RS.LANNERA_SAMPLE_COLOR_LABEL; }
        }

        public string Rooms
        {
            get { return RS.ROOMS; }
        }

        public string Comments
        {
            get { return RS.COMMENTS; }
        }

        public string SqYards
        {
            get { return RS.SQ_YARDS_ABBREVIATED; }
        }

        public string SqFt
        {
            get { return RS.SQ_FT_ABBREVIATED; }
        }

        public string SquaresSiding
        {
            get { return RS.SQUARES_SIDING; }
        }
    }
}
