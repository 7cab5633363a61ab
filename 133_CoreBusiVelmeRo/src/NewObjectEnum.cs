// Written from its callers (DownloadProtocol): the step the handshake resumes at when a download returns early. The
// download is called from HandshakeProtocol's StepDownload, so these are the handshake's step numbers: Done takes
// another swing at the upload (StepUpload), DoneAndContinueNext goes on to the next download (StepDownload), and
// Cancelled ends the session as a finished download does (StepDisconnect).
namespace Core.Busi.VelmeRo
{
    internal enum NewObjectEnum
    {
        Done = 16,
        DoneAndContinueNext = 17,
        Cancelled = 19
    }
}
