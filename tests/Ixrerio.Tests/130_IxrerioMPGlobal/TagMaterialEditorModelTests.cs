/*
 * Checks how TagMaterialEditorModel picks a tag from list rows. The Row helper makes each row hold
 * a Text tag with its previous entries. GeneratePossibleTags is fed those rows, then the tests
 * read the model's entries, its offered tags and the change flags.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Ixrerio.MP.Global.Model;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The tag material editor picks a line item's tag from the tag list's rows (TagMaterialEditorPresenter hands it
    /// TagSmartListModel's rows, each holding its stored tag).
    /// </summary>
    public class TagMaterialEditorModelTests
    {
        /// <summary>
        /// The row and its stored tag share one name, and the tag keeps the entries in the order
        /// given, so rows differ only by name and entries.
        /// </summary>
        private static TagSmartListRow Row(string name, params string[] previousEntries)
        {
            var tag = new Core.Data.Tag { Name = name, Type = TagTypeEnum.Text, PreviousEntries = previousEntries };
            return new TagSmartListRow(name, "Text", "", false) { Tag = tag };
        }

        [Fact]
        public void ChoosingAnotherTagTakesTheStoredTagAndMarksTheNameChanged()
        {
            // The flag starts true and is asserted false after construction, so the later true can
            // come only from the rename.
            var flags = new DefaultTagChangeFlags { NameChanged = true };
            var model = new TagMaterialEditorModel(new Core.Data.Tag { Name = "Color", Type = TagTypeEnum.Text }, null, flags);
            Assert.False(flags.NameChanged);

            // The predicate answers false for every code, so no row is held back.
            model.GeneratePossibleTags(new[] { Row("Color", "red", "blue"), Row("Brand", "Acme") }, code => false, null);
            Assert.Equal(new[] { "red", "blue" }, model.PreviousEntries.ToArray());

            model.Name = "Brand";

            Assert.Equal("Brand", model.Name);
            Assert.Equal(new[] { "Acme" }, model.PreviousEntries.ToArray());
            Assert.True(flags.NameChanged);
        }

        [Fact]
        public void TagsInUseElsewhereAreNotOffered()
        {
            var model = new TagMaterialEditorModel(new Core.Data.Tag { Name = "Color", Type = TagTypeEnum.Text }, null, new DefaultTagChangeFlags());
            List<string> listed = null;

            // Color and Brand answer true, but Color stays offered as the edited tag's own name.
            model.GeneratePossibleTags(new[] { Row("Color"), Row("Brand"), Row("Model") }, code => code != "Model", l => listed = l);

            // The callback gets every row's name in input order, including the one dropped.
            Assert.Equal(new[] { "Color", "Brand", "Model" }, listed);
            Assert.Equal(new[] { "Color", "Model" }, model.PossibleTags.Keys.ToArray());
        }
    }
}
