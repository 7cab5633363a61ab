#pragma warning disable 0660,0661

using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V4.Content;
using Android.Support.V7.View.Menu;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Runtime;

namespace EldeRex.AndroidShared.Dialogs
{
    /// <summary>
    /// Customizes a PopupMenu to have icons next to the menu options.
    /// Popup menu available options must not exceed 4. More that 4 will appear scrunched up.
    /// </summary>
    public class IconPopupMenu : PopupMenu
    {
        /// <summary>
        /// Options are kept separately and copied into the Menu only when FillPopupMenu runs.
        /// </summary>
        class PopupMenuOption
        {
            public string Title;
            public int ImageResId;
        }

        readonly List<PopupMenuOption> _options = new List<PopupMenuOption>();

        protected IconPopupMenu(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public IconPopupMenu(Context context, View anchor) : base(context, anchor)
        {
        }

        public IconPopupMenu(Context context, View anchor, int gravity) : base(context, anchor, gravity)
        {
        }

        public IconPopupMenu(Context context, View anchor, int gravity, int popupStyleAttr, int popupStyleRes) :
            base(context, anchor, gravity, popupStyleAttr, popupStyleRes)
        {
        }

        /// <summary>
        ///  Adds options for popup menu to use.
        /// </summary>
        /// <param name="title">Title to display in popup.</param>
        /// <param name="imageResId">Icon image to load next to the title.</param>
        public void Add(string title, int imageResId)
        {
            var option = new PopupMenuOption
            {
                Title = title,
                ImageResId = imageResId
            };

            // Titles act as keys, so a second Add with the same title is ignored even if its icon
            // differs.
            var optionAddedAlready = _options.FirstOrDefault(o => o.Title == option.Title) != null;

            if (!optionAddedAlready)
            {
                _options.Add(option);
            }
        }

        /// <summary>
        /// Required if you want the icons to show in the drop down menu.
        /// </summary>
        public void ShowPopupMenu(MenuPopupHelper menuHelper, Context context)
        {
            FillPopupMenu(context);
            // Without forcing icons, the popup helper shows the menu with titles only.
            menuHelper.SetForceShowIcon(true);
            menuHelper.Show();
        }

        /// <summary>
        /// Each call appends every option again, so calling it twice duplicates entries. Index
        /// lookup assumes the Menu started empty.
        /// </summary>
        public void FillPopupMenu(Context context)
        {
            var counter = 0;
            foreach (var popupOption in _options)
            {
                Menu.Add(popupOption.Title);
                var item = Menu.GetItem(counter);
                item.SetIcon(ContextCompat.GetDrawable(context, popupOption.ImageResId).Mutate());
                // The icon is mutated before tinting so the shared resource keeps its original
                // colour.
                item.Icon?.SetTint(ContextCompat.GetColor(context, Resource.Color.textColor));
                counter++;
            }
        }

        public void Clear()
        {
            _options.Clear();
        }

        public void Remove(string menuText)
        {
            var menuOption = _options.FirstOrDefault(o => o.Title == menuText);
            if (menuOption != null)
            {
                _options.Remove(menuOption);
            }
        }

        public bool Any()
        {
            return _options.Any();
        }
    }
}
