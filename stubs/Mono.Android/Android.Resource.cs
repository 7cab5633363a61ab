// A plain stand-in of the Android API (Mono.Android's Android.Resource: the framework's resource ids) for running the
// app's own code under Mono: the ids are the framework's public numbers; ArrayAdapter's rows are TextViews, and the
// LayoutInflater stand-in builds SimpleListItem2 (Android.Views.LayoutInflater.TwoLineListItem: text1 and text2).
namespace Android
{
    public sealed partial class Resource
    {
        public sealed class Id
        {
            public const int Content = 0x01020002, Empty = 0x01020004, Home = 0x0102002c, List = 0x0102000a, Progress = 0x0102000d;
            public const int Text1 = 0x01020014, Text2 = 0x01020015, Title = 0x01020016, Icon = 0x01020006, Message = 0x0102000b;
            public const int Checkbox = 0x01020001, Summary = 0x01020010, Button1 = 0x01020019, Button2 = 0x0102001a, Button3 = 0x0102001b;
        }
        public sealed class Color
        {
            public const int Black = 0x0106000c, White = 0x0106000b, Transparent = 0x01060000, DarkerGray = 0x01060001;
        }
        public sealed class Attribute
        {
            public const int ActionBarSize = 0x010102eb, ColorControlNormal = 0x01010429, ColorPrimary = 0x01010433, ColorAccent = 0x01010435;
            public const int LayoutHeight = 0x010100f5, LayoutWidth = 0x010100f4, PaddingLeft = 0x010100d6, SelectableItemBackground = 0x0101030e;
            public const int StatePressed = 0x010100a7, StateSelected = 0x010100a1, StateChecked = 0x010100a0, StateEnabled = 0x0101009e, StateFocused = 0x0101009c;
            public const int TextColor = 0x01010098, TextColorPrimary = 0x01010036, TextSize = 0x01010095;
        }
        public sealed class Animation
        {
            public const int FadeIn = 0x010a0000, FadeOut = 0x010a0001, SlideInLeft = 0x010a0002, SlideOutRight = 0x010a0003;
        }
        public sealed class Layout
        {
            public const int SimpleListItem1 = 0x01090003, SimpleListItem2 = 0x01090004, SimpleSpinnerItem = 0x01090008, SimpleSpinnerDropDownItem = 0x01090009;
        }
        /// <summary>
        /// Drawable holds no ids in this stub, unlike Mono.Android's Android.Resource.Drawable,
        /// which lists the framework's drawables; Style below is empty in the same way.
        /// </summary>
        public sealed class Drawable
        {
        }
        public sealed class String
        {
            public const int Ok = 0x0104000a, Cancel = 0x01040000, Yes = 0x01040013, No = 0x01040009;
        }
        public sealed class Style
        {
        }
    }
}
