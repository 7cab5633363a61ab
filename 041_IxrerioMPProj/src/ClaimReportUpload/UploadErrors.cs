/*
 * Three fixed instances stand for upload outcomes; the private constructor stops any other being
 * made, so they compare by reference.
 */
namespace Ixrerio.MP.Proj.ClaimReportUpload
{
    public class UploadErrors
    {
        public static UploadErrors ApiException { get; } = new UploadErrors();
        public static UploadErrors UnsentBecauseCouldntSaveEstimate { get; } = new UploadErrors();
        public static UploadErrors NoError { get; } = new UploadErrors();

        private UploadErrors() { }
    }
}
