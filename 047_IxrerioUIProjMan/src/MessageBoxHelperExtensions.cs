/*
 * Extension methods let any UIElement open message boxes through Core.UI.MessageBoxNew, with the
 * element passed as the owner and callbacks passed on unchanged.
 */
using System;
using System.Windows;

namespace Ixrerio.UI.ProjMan
{
    public static class MessageBoxHelperExtensions
    {
        public static void AskYesNoQuestionDialog(this UIElement control, string message, Action<bool> onQuestionAnswered)
        {
            Core.UI.MessageBoxNew.YesNoQuestion(control, message, (result, model) =>
            {
                // Reports true only when a model comes back and its result is Yes; a null model or
                // any other result gives false.
                onQuestionAnswered(model != null && model.Result == Core.MP.Model.Result.Yes);
            });
        }

        public static void SendWarning(this UIElement control, string warning)
        {
            // Shows the warning with an empty second text and no close callback.
            Core.UI.MessageBoxNew.Warning(control, warning, string.Empty, null);
        }

        public static void Info(this UIElement control, string message, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            Core.UI.MessageBoxNew.Info(control, message, closedEvent);
        }

        public static void OKCancelQuestionDialog(this UIElement control, string message, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            Core.UI.MessageBoxNew.OKCancelQuestion(control, message, closedEvent);
        }
    }
}
