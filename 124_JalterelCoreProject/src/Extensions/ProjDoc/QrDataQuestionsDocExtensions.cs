/*
 * Copies a question list into freshly created destination items, and finds a question by ID.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using global::System.Linq;

    using Jalterel.Core.Project.ProjDoc;

    public static class QrDataQuestionsDocExtensions
    {
        public static void CopyTo(this IQrDataQuestionsDoc source, IQrDataQuestionsDoc dest)
        {
            dest.Items.Clear();
            foreach (var t in source.Items)
            {
                var item = dest.CreateItem();
                t.CopyTo(item);
                dest.Items.Add(item);
            }
        }

        public static bool GetByID(this IQrDataQuestionsDoc self, int id, out IQrDataQuestionDoc questionDoc)
        {
            // Takes the first question with the ID; when none matches, questionDoc is null and the
            // result is false.
            questionDoc = self.Items.FirstOrDefault(x => x.ID == id);
            return questionDoc != null;
        }
    }
}
