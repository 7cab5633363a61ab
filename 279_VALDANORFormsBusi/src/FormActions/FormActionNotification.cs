/*
 * Handler signature that receives an API form action to carry out.
 */
namespace VALDANOR.Forms.Busi.FormActions
{
    public delegate void FormActionNotification(APIFormAction action);
}
