using System.Linq;
using System.Reflection;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.MP.ProjPLShared.Model;
using Xunit;

namespace Ixrerio.Tests
{
    public class ExceptionItemsTests
    {
        // The exception-item dialog's presenter (WPF commands and buttons) does not load under Mono; its OK
        // button ends in the model's Save, the job below the window. Doc and Save are internal to the part.
        static object Call(ExceptionItemsModel model, string member) =>
            typeof(ExceptionItemsModel).GetProperty(member, BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(model)
            ?? typeof(ExceptionItemsModel).GetMethod(member, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(model, null);

        /// <summary>
        /// The dialog edits a copy of the estimate's tax-exception item set; OK (Save) drops the blank rule
        /// that "add rule" left and writes the name and the rules back over the estimate's document.
        /// </summary>
        [Fact]
        public void SaveWritesTheEditedCopyBackWithoutTheBlankRule()
        {
            var doc = new ExceptionItemsDoc { Name = "Set" };
            var dry = new ExceptionItemDoc();
            doc.Add(dry);
            dry.Category = "DRY";
            var model = new ExceptionItemsModel(doc, new CategoryList(), false);

            var copy = (ExceptionItemsDoc)Call(model, "Doc");
            copy.Name = "Paint and drywall";
            var pnt = new ExceptionItemDoc();
            copy.Add(pnt);
            pnt.Category = "PNT";
            copy.Add(new ExceptionItemDoc { Category = string.Empty });   // the blank rule "add rule" leaves
            Assert.Equal(new[] { "DRY" }, doc.Cast<ExceptionItemDoc>().Select(i => i.Category).ToArray());

            Call(model, "Save");

            Assert.Equal("Paint and drywall", doc.Name);
            Assert.Equal(new[] { "DRY", "PNT" }, doc.Cast<ExceptionItemDoc>().Select(i => i.Category).OrderBy(c => c).ToArray());
        }
    }
}
