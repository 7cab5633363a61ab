using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Runtime;
using Android.Text;
using Android.Views.InputMethods;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.InputFilters;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The field app's shared controls, adapters and input filters (275's AndroidShared, the drawer's adapter, the photo
    /// annotations) on the host stand-ins, made from code on the application's context, as the app's screens make them.
    /// </summary>
    public class SharedControlsTests
    {
        public SharedControlsTests()
        {
            Android.Content.Res.Resources.Load(typeof(EldeRex.Resource), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"));
        }

        [Fact]
        public void ASecondDecimalSeparatorIsRefusedAndAMaskTakesAnEscapedCharacterOrNoMask()
        {
            // "1.2" with two decimal places: a second '.' or ',' typed at the end is dropped, a digit goes in.
            var filter = new DecimalPlacesInputFilter(2);
            Assert.Equal("", filter.FilterFormatted(new Java.Lang.String("."), 0, 1, new SpannableString("1.2"), 3, 3).ToString());
            Assert.Equal("", filter.FilterFormatted(new Java.Lang.String(","), 0, 1, new SpannableString("1.2"), 3, 3).ToString());
            Assert.Null(filter.FilterFormatted(new Java.Lang.String("3"), 0, 1, new SpannableString("1.2"), 3, 3));

            // "\n" is the fixed letter n, then a fixed '-' and two digits.
            var masked = new XactMaskedEditText(Application.Context);
            masked.Mask = @"\n-2n";
            masked.Text = "12";
            Assert.Equal("n-12", masked.Text);

            // A null mask takes the mask off: the text is kept as typed.
            masked.Mask = null;
            masked.Text = "12ab";
            Assert.Equal("12ab", masked.Text);
        }

        [Fact]
        public void APhoneMaskPutsItsFixedCharactersBeforeTheDigitTypedAndEndsWhereTheMaskEnds()
        {
            // The phone mask with an extension (Core.Data's MaskDefs): "(555) 555-5555x1234".
            var phone = new XactInputFilter(@"(:nnn:) :nnn:-:nnnn:\x:nnnn");
            // The digit typed after the area code comes after both fixed characters ") ".
            Assert.Equal(") 5", phone.FilterFormatted(new Java.Lang.String("5"), 0, 1, new SpannableString("(555"), 4, 4).ToString());
            // The escaped x is one fixed character: the extension takes four digits, not five.
            Assert.Equal("x1", phone.FilterFormatted(new Java.Lang.String("1"), 0, 1, new SpannableString("(555) 555-5555"), 14, 14).ToString());
            Assert.Equal("", phone.FilterFormatted(new Java.Lang.String("5"), 0, 1, new SpannableString("(555) 555-5555x1234"), 19, 19).ToString());

            // A mask that ends with a fixed character: the digit typed at its place gives that character alone.
            var areaCode = new XactInputFilter("(:nnn:)");
            Assert.Equal(")", areaCode.FilterFormatted(new Java.Lang.String("5"), 0, 1, new SpannableString("(555"), 4, 4).ToString());
        }

        [Fact]
        public void AListIsKeptWhenTheCategoryFilterIsResetOrTheAdapterIsGivenItsOwnListAgain()
        {
            // A null constraint resets the category list to all its codes.
            var catSels = new List<CatSel> { new CatSel("DRY", "Drywall"), new CatSel("PNT", "Painting") };
            var catSelAdapter = new CatSelListAdapter(Application.Context, 0, catSels);
            catSelAdapter.Filter.InvokeFilter((string) null);
            Assert.Equal(2, catSelAdapter.Count);

            var data = new JavaList<string> { "a", "b" };
            var adapter = new XactAdapter<string>(Application.Context, null);
            adapter.SetData(data);
            adapter.SetData(data);
            Assert.Equal(2, adapter.Count);
            Assert.Equal(new[] { "a", "b" }, data);
        }

        [Fact]
        public void AFloatingButtonMadeFromCodeAndAnEditorActionWithoutAKeyEventDoNotThrow()
        {
            // Made from code there is no icon attribute.
            new XactFloatingActionButton(Application.Context);

            // An unspecified action without a key event is taken and changes nothing.
            var editText = new XactEditText(Application.Context);
            Assert.True(editText.OnEditorAction(editText.EditText, ImeAction.Unspecified, null));
        }

        [Fact]
        public void ASavedPageThatNoDrawerEntryHasLeavesNoEntrySelected()
        {
            // The project list selects the saved page's entry by its index, -1 for a page no entry has
            // (ProjectListActivity.cs:296).
            var adapter = new EldeRex.Navigation.ProjectListNavigationAdapter<EldeRex.Navigation.ProjectListNavigationItem>(null)
            {
                Data = new List<EldeRex.Navigation.ProjectListNavigationItem>
                    { new EldeRex.Navigation.ProjectListNavigationItem { Selected = true }, new EldeRex.Navigation.ProjectListNavigationItem() }
            };
            adapter.Selected = -1;
            Assert.Equal(2, adapter.Selected);
        }

        [Fact]
        public void ElevenArrowsDrawnOnAPhotoComeBackWhenItsPageIsMadeAgain()
        {
            // The photo page keeps its annotations in its saved state; the 11th one's keys start as the 2nd one's do.
            var arrowType = typeof(EldeRex.Photos.Annotations.AnnotationLayer).Assembly.GetType("EldeRex.Photos.Annotations.ArrowAnnotation");
            var layer = new EldeRex.Photos.Annotations.AnnotationLayer();
            for (int i = 0; i < 11; i++)
            {
                var arrow = (EldeRex.Photos.Annotations.IAnnotationDrawable)Activator.CreateInstance(arrowType, Android.Graphics.Color.Rgb(255, 0, 0), 4f, new Android.Graphics.PointF(i, i));
                arrow.Update(new Android.Graphics.PointF(i + 100, i));
                layer.Add(arrow);
            }
            var saved = new Android.OS.Bundle();
            layer.Store(saved, "AnnotationList");

            var restored = new EldeRex.Photos.Annotations.AnnotationLayer();
            restored.Retrieve(saved, "AnnotationList");
            int count = 0;
            while (restored.Undo())
                count++;
            Assert.Equal(11, count);
        }

        [Fact]
        public void TextWhoseLettersAreEachWiderThanItsLineIsWrappedAndTheWrapEnds()
        {
            // A big tool size on a narrow photo: each letter alone is wider than the line.
            var text = Activator.CreateInstance(typeof(EldeRex.Photos.Annotations.AnnotationLayer).Assembly.GetType("EldeRex.Photos.Annotations.TextAnnotation"),
                Android.Graphics.Color.Rgb(255, 0, 0), 10, new Android.Graphics.PointF(0, 0));
            text.GetType().GetProperty("LineWidth").SetValue(text, 2f);
            var wrap = new System.Threading.Thread(() => text.GetType().GetProperty("Text").SetValue(text, "ab"));
            wrap.Start();
            var wrapped = wrap.Join(2000);
            if (!wrapped)
                wrap.Abort();
            Assert.True(wrapped);
        }
    }
}
