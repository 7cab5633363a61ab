/*
 * A settings preference whose title is colored with the app's primary color resource each time its
 * row is bound. The constructors only pass their arguments through to Preference.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

using Android.Support.V4.Content;
using Android.Support.V7.Preferences;

namespace EldeRex.AndroidShared.Controls
{
    public class LinkPreference : Preference
    {
        public LinkPreference(Context context) : base(context)
        {
        }

        public LinkPreference(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LinkPreference(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public LinkPreference(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public override void OnBindViewHolder(PreferenceViewHolder holder)
        {
            // The base bind fills the row first. The title view, found by the platform's standard
            // title id, then gets the primary color.
            base.OnBindViewHolder(holder);

            (holder.FindViewById(Android.Resource.Id.Title) as TextView).SetTextColor(new Color(ContextCompat.GetColor(Context, Resource.Color.primary)));
        }
    }
}
