/*
 * Shows three expandable help sections about what a user needs before logging in, either as a
 * dialog or inline in LoginHelpActivity on small screens. Create packs the sections to start
 * expanded into the arguments, and Initialize fills the texts, makes each section header a click
 * toggle and collapses every section not named there. The sales phone number can be a clickable
 * span: tapping it requests CALL_PHONE through the host's permission granter, and the host
 * rebroadcasts the result locally. The receiver, registered between OnStart and OnStop, dials when
 * the result for request code 200 arrives. The create-ID link opens a URL through an ACTION_VIEW
 * intent.
 */
using System.Linq;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Shared.Logging;
using Shared.Res;
using Shared.Util;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Login
{
    public class LoginHelpFragment : XactDialogFragment, View.IOnClickListener, VelroFenBroadcastReceiverListener
    {
        /// <summary>
        /// Declaration order fixes the int values stored in arguments and intent extras: FendanexId
        /// 0, MobileLicense 1, OnlineInstance 2. Reordering changes what stored arrays mean.
        /// </summary>
        public enum HelpSection { FendanexId, MobileLicense, OnlineInstance }

        public const string FragmentTag = "LoginHelpFragment";

        /// <summary>
        /// Must match the literal extra name LoginHelpActivity reads, since the wizard writes the
        /// same array under this key when it starts that activity.
        /// </summary>
        public const string ExpandedSectionsKey = "ExpandedSections";

        /// <summary>
        /// Identifies this fragment's CALL_PHONE request among broadcast permission results;
        /// OnReceivePhonePermission ignores any other code.
        /// </summary>
        private const int PermissionRequestCode = 200;
        /// <summary>
        /// Icon angles in degrees: 180 when a section is collapsed, 0 when expanded.
        /// </summary>
        private const int CollapseRotation = 180;
        private const int ExpandRotation = 0;

        /// <summary>
        /// Set only while attached to a context implementing IPermissionHost. Otherwise it is null,
        /// and tapping the phone number does nothing.
        /// </summary>
        private XactPermissionGranter _permissionGranter;
        private XactBroadcastReceiver _receiver;
        private View _fendanexIdContainer;
        private View _mobileLicenseContainer;
        private View _onlineInstanceContainer;
        private View _fendanexIdExpandIcon;
        private View _mobileLicenseExpandIcon;
        private View _onlineInstanceExpandIcon;
        private TextView _fendanexIdExplanation;
        private TextView _mobileLicenseExplanation;
        private TextView _onlineInstanceExplanation;

        public LoginHelpFragment() : base(Resource.Layout.wiz__login_help)
        { }


        public static LoginHelpFragment Create(params HelpSection[] sections)
        {
            var bundle = new Bundle();

            // Enum values are stored as ints, so Create(MobileLicense) stores {1}. A call with no
            // sections stores an empty array, which collapses all three sections.
            bundle.PutIntArray(ExpandedSectionsKey, sections.Cast<int>().ToArray());

            return new LoginHelpFragment
            {
                Arguments = bundle
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The receiver lives for the whole fragment but is only registered between OnStart and
            // OnStop.
            _receiver = new XactBroadcastReceiver();
            _receiver.SetListener(this);
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            RegisterPermissions(context);
        }

        private void RegisterPermissions(Android.Content.Context context)
        {
            if(context is IPermissionHost host)
            {
                _permissionGranter = new XactPermissionGranter();
                _permissionGranter.AttachPermissionHost(host);
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _permissionGranter = null;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // On small screens the view is inflated here instead of through the base dialog path,
            // so Initialize must be called directly. The title is hidden because LoginHelpActivity
            // shows it in its toolbar, and the root is stretched to full width.
            if(Preferences.Instance.SmallScreen)
            {
                var view = inflater.Inflate(Layout, container, false);
                Initialize(savedInstanceState, view);
                var helpTitle = view.FindViewById<Android.Widget.TextView>(Resource.Id.help_title);
                helpTitle.Visibility = Android.Views.ViewStates.Gone;

                var dialog =  view.FindViewById(Resource.Id.xn_login_ui_root);
                dialog.LayoutParameters.Width = ViewGroup.LayoutParams.MatchParent;

                return view;
            }
            else
                return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnStart()
        {
            base.OnStart();
            // Pairs with the unregister in OnStop; results sent while the fragment is stopped are
            // not received.
            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, new IntentFilter("PermissionResultAction"));
            NavigationLogger.EnteredPage(NavigationPage.LoginHelpPage);
        }

        public override void OnStop()
        {
            base.OnStop();
            LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
            NavigationLogger.LeftPage(NavigationPage.LoginHelpPage);
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            base.Initialize(savedInstanceState, view);

            view.FindViewById<TextView>(Resource.Id.help_title).Text = RS.NEW_TO_JALTEREL;

            view.FindViewById<TextView>(Resource.Id.standards_label).Text = RS.HERES_WHAT_YOULL_NEED;
            view.FindViewById<TextView>(Resource.Id.fendanexid_title).Text = RS.AN_FENDANEX_ID;
            view.FindViewById<TextView>(Resource.Id.mobilelicense_title).Text = RS.A_MOBILE_LICENSE;
            view.FindViewById<TextView>(Resource.Id.onlineinstance_title).Text = RS.AN_ONLINE_INSTANCE;

            _fendanexIdExpandIcon = view.FindViewById(Resource.Id.fendanexid_expandicon);
            _mobileLicenseExpandIcon = view.FindViewById(Resource.Id.mobilelicense_expandicon);
            _onlineInstanceExpandIcon = view.FindViewById(Resource.Id.onlineinstance_expandicon);

            _fendanexIdContainer = view.FindViewById(Resource.Id.fendanexid_container);
            _fendanexIdContainer.SetOnClickListener(this);
            _mobileLicenseContainer = view.FindViewById(Resource.Id.mobilelicense_container);
            _mobileLicenseContainer.SetOnClickListener(this);
            _onlineInstanceContainer = view.FindViewById(Resource.Id.onlineinstance_container);
            _onlineInstanceContainer.SetOnClickListener(this);

            _fendanexIdExplanation = view.FindViewById<TextView>(Resource.Id.fendanexid_explanation);

            // CREATE_ID is appended so the same text can be found inside fullText and turned into
            // the link.
            string createIdString = RS.YOU_MUST_HAVE_FENDANEX_ID + " " + RS.CREATE_ID;
            SetupExplanation(_fendanexIdExplanation, createIdString, RS.CREATE_ID, LaunchCreateIdUrl);
            SetupExplanationsWithPhoneNumbers(view);

            SetupExpandedSections();
        }

        private void SetupExplanationsWithPhoneNumbers(View view)
        {
            // This value is embedded in both messages and is also the span text searched for in
            // them, so the clickable part is the number as formatted here.
            string salesPhone = ContactHelp.GetSalesPhone(true);

            _mobileLicenseExplanation = view.FindViewById<TextView>(Resource.Id.mobilelicense_explanation);
            _onlineInstanceExplanation = view.FindViewById<TextView>(Resource.Id.onlineinstance_explanation);

            // Only devices reporting telephony get a tappable number; others show the same
            // messages as plain text.
            if(IntentUtils.HasTelephonyFeature(Activity))
            {
                string mobileLicenseRequiresPhoneFormat = RS.MOBILE_LICENSE_REQUIRED_WITH_PHONE_NUMBER(salesPhone);
                string onlineInstanceRequiredFormat = RS.ONLINE_INSTANCE_REQUIRED_CONTACT(salesPhone);

                SetupExplanation(_mobileLicenseExplanation, mobileLicenseRequiresPhoneFormat, salesPhone, LaunchPhoneCallWithPermission);
                SetupExplanation(_onlineInstanceExplanation, onlineInstanceRequiredFormat, salesPhone, LaunchPhoneCallWithPermission);
            }
            else
            {
                _mobileLicenseExplanation.Text = RS.MOBILE_LICENSE_REQUIRED_WITH_PHONE_NUMBER(salesPhone);
                _onlineInstanceExplanation.Text = RS.ONLINE_INSTANCE_REQUIRED_CONTACT(salesPhone);
            }
        }

        private void SetupExpandedSections()
        {
            // A null Arguments or a missing array leaves expandedSections null. Each comparison
            // below then evaluates null == false, which is false, so no section is toggled and the
            // layout's own visibility stands.
            var expandedSections = Arguments?.GetIntArray(ExpandedSectionsKey)?.Cast<HelpSection>();

            // Each section absent from the list is toggled once, flipping it from its layout
            // visibility. With {0, 2}, only MobileLicense is toggled.
            if(expandedSections?.Contains(HelpSection.FendanexId) == false)
            {
                ToggleSectionExpansion(_fendanexIdExplanation, _fendanexIdExpandIcon);
            }

            if(expandedSections?.Contains(HelpSection.MobileLicense) == false)
            {
                ToggleSectionExpansion(_mobileLicenseExplanation, _mobileLicenseExpandIcon);
            }

            if(expandedSections?.Contains(HelpSection.OnlineInstance) == false)
            {
                ToggleSectionExpansion(_onlineInstanceExplanation, _onlineInstanceExpandIcon);
            }
        }

        private void SetupExplanation(TextView explanationView, string fullText, string span, System.Action action)
        {
            var spannable = new SpannableString(fullText);
            // LinkMovementMethod is what delivers taps to clickable spans; without it the span
            // text would not react.
            ActionClickableSpan.AddSpanToText(spannable, span, action);
            explanationView.MovementMethod = LinkMovementMethod.Instance;
            explanationView.SetText(spannable, TextView.BufferType.Spannable);
        }

        private void LaunchPhoneCallWithPermission()
        {
            // The call itself happens later, in OnReceivePhonePermission, once the host broadcasts
            // the permission result.
            _permissionGranter?.RequestPermission(Android.Manifest.Permission.CallPhone, PermissionRequestCode);
        }

        private void LaunchCreateIdUrl()
        {
            string createIdUrl = ContactHelp.CreateIdURL;
            // A null or empty URL makes the link a no-op.
            if(!string.IsNullOrEmpty(createIdUrl))
            {
                var intent = new Intent(Intent.ActionView, Uri.Parse(createIdUrl));
                StartActivity(intent);
            }
        }

        private void ToggleSectionExpansion(View explanation, View expandIcon)
        {
            // Visibility is the only expansion state. A Visible explanation becomes Gone and its
            // icon turns to 180. A Gone or Invisible one becomes Visible and its icon turns back
            // to 0.
            bool expanded = explanation.Visibility == ViewStates.Visible;

            explanation.Visibility = expanded ? ViewStates.Gone : ViewStates.Visible;

            RotateExpandIcon(expandIcon, expanded);
        }

        private void RotateExpandIcon(View icon, bool expanded)
        {
            var rotation = expanded ? CollapseRotation : ExpandRotation;

            // Animate() runs the rotation as a view property animation, so the icon turns rather
            // than jumps.
            icon.Animate().Rotation(rotation);
        }

        public void OnClick(View v)
        {
            // Reference comparison against the stored containers decides which section a click
            // belongs to; clicks on any other view are ignored.
            if(v == _onlineInstanceContainer)
            {
                ToggleSectionExpansion(_onlineInstanceExplanation, _onlineInstanceExpandIcon);
            }
            else if(v == _mobileLicenseContainer)
            {
                ToggleSectionExpansion(_mobileLicenseExplanation, _mobileLicenseExpandIcon);
            }
            else if(v == _fendanexIdContainer)
            {
                ToggleSectionExpansion(_fendanexIdExplanation, _fendanexIdExpandIcon);
            }
        }

        public void OnReceive(Android.Content.Context context, Intent intent)
        {
            // Matches the action string used in the IntentFilter registered in OnStart.
            if(intent.Action == "PermissionResultAction")
            {
                var results = (XactPermissionResults)intent.GetParcelableExtra("PermissionResult");
                OnReceivePhonePermission(results);
            }
        }

        private void OnReceivePhonePermission(XactPermissionResults permissionResults)
        {
            if(permissionResults.RequestCode == PermissionRequestCode)
            {
                // For each entry whose permission is CALL_PHONE, the dialer is opened with the
                // number from GetSalesPhone(false).
                foreach(var result in permissionResults)
                {
                    if(result.Permission == Android.Manifest.Permission.CallPhone)
                    {
                        IntentUtils.PhoneDial(Context, ContactHelp.GetSalesPhone(false));
                    }
                }
            }
        }
    }
}
