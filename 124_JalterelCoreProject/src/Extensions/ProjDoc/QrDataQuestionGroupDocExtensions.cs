/*
 * Copies a question group's ID, order and notes onto another group document, overwriting the
 * destination's values.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using global::System.Linq;

    using Jalterel.Core.Project.ProjDoc;

    public static class QrDataQuestionGroupDocExtensions
    {
        public static void CopyTo(this IQrDataQuestionGroupDoc source, IQrDataQuestionGroupDoc dest)
        {
            dest.ID = source.ID;
            dest.Order = source.Order;
            dest.Notes = source.Notes;
        }
    }
}
