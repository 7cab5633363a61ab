/*
 * Displays one tip page. NewInstance packs the mode flag and the tip, serialized as JSON, into the
 * fragment arguments, and OnCreateView reads them back, fills the title and description and loads
 * the media resource into the image with Glide. The bulb header is shown only in the
 * new-install-or-update mode. Because the data travels in Arguments, the framework can recreate
 * the fragment with the same content.
 */
namespace EldeRex.Tips
{
    using Android.OS;
    using Android.Support.V4.App;
    using Android.Views;
    using Android.Widget;
    using Com.Bumptech.Glide;
    using Com.Bumptech.Glide.Load.Engine;
    using Com.Bumptech.Glide.Request;
    using Com.Bumptech.Glide.Request.Target;
    using Newtonsoft.Json;

    public class TipsFragment : Fragment
    {
        const string TipDataKey = "tip_data";
        ImageView _tipImage;
        RelativeLayout _bulbLayout;
        TextView _bulbTitle;
        TextView _tipTitle;
        TextView _tipDesc;
        bool _newInstallOrUpdate;
        TipsData _tip;

        public static TipsFragment NewInstance(bool newInstallOrUpdate, TipsData tip)
        {
            var args = new Bundle();
            args.PutBoolean(TipsActivity.NewInstallOrUpdateKey, newInstallOrUpdate);
            // A Bundle cannot hold a TipsData directly, hence JSON; a null tip becomes the text
            // "null", which deserializes back to null.
            args.PutString(TipDataKey, JsonConvert.SerializeObject(tip));

            var fragment = new TipsFragment()
            {
                Arguments = args
            };

            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.frag_tip, container, false);

            // Without arguments the mode stays false and _tip stays null, so the bulb is hidden
            // and no image or text is set.
            if (Arguments != null)
            {
                _newInstallOrUpdate = Arguments.GetBoolean(TipsActivity.NewInstallOrUpdateKey, false);
                var passListString = Arguments.GetString(TipDataKey, null);
                _tip = JsonConvert.DeserializeObject<TipsData>(passListString);
            }

            _tipImage = view.FindViewById<ImageView>(Resource.Id.tip_gif);
            _bulbLayout = view.FindViewById<RelativeLayout>(Resource.Id.bulb_layout);
            _bulbTitle = view.FindViewById<TextView>(Resource.Id.bulb_title);
            _bulbTitle.Text = Shared.Res.RS.TIPS;
            _tipTitle = view.FindViewById<TextView>(Resource.Id.tip_title);
            _tipDesc = view.FindViewById<TextView>(Resource.Id.tip_desc);

            _bulbLayout.Visibility = _newInstallOrUpdate ? ViewStates.Visible : ViewStates.Gone;

            if (_tip != null)
            {
                // The decoded resource is cached on disk, and DrawableImageViewTarget puts the
                // loaded drawable, animated or not, into the ImageView.
                var requestOptions = new RequestOptions().InvokeDiskCacheStrategy(DiskCacheStrategy.Resource);
                var target = new DrawableImageViewTarget(_tipImage);
                Glide.With(Activity).Load(_tip.MediaResource).Apply(requestOptions).Into(target);
                _tipTitle.Text = _tip.Title;
                _tipDesc.Text = _tip.Description;
            }

            return view;
        }
    }
}
