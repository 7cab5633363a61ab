/*
 * Lists the stages of instance-creation processing. The members take the values 0 to 6 in
 * declaration order, so reordering them renumbers them.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public enum CreateInstanceStatusEnum
    {
        BegginningProcessing,
        InvalidAdminXid,
        XaInvalidKeycode,
        XaInvalidInstall,
        XaProcessing,
        FinishingProcessing,
        FinishingProcessingWithError
    }
}
