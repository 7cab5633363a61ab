/*
 * Handler signature for a form's change events, passed the sending form.
 */
namespace VALDANOR.Forms.Busi.Events
{
    public delegate void FormChangeNotification(Form sender, FormChangeEvent @event);
}
