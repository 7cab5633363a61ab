// Written for this project: the "same as" address picker that AddressEditorFragment starts with the
// current address and the candidate addresses as JSON, and whose result it reads under SameAsAddressResult.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using Shared.Models;
using Shared.Res;

namespace EldeRex.Contacts
{
    /// <summary>
    /// Lists "none" and the candidate addresses by type; picking one returns Ok, with the picked address's JSON
    /// under SameAsAddressResult, or without it for "none" (the editor then clears its same-as link).
    /// </summary>
    [Activity(Label = "AddressSameAsActivity")]
    public class AddressSameAsActivity : AppCompatActivity
    {
        public const string CurrentAddressJsonKey = "AddressSameAsActivity.CurrentAddressJson";
        public const string SameAsCandidatesJsonKey = "AddressSameAsActivity.SameAsCandidatesJson";
        public const string SameAsAddressResult = "AddressSameAsActivity.SameAsAddressResult";

        List<string> _candidates;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Title = RS.SAME_AS;

            _candidates = Intent.GetStringArrayListExtra(SameAsCandidatesJsonKey)?.ToList() ?? new List<string>();
            var rows = new List<string> { RS.NONE };
            rows.AddRange(_candidates.Select(json => new AddressModel(json).AddressType));

            var list = new ListView(this);
            list.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, rows);
            list.ItemClick += (sender, args) => Pick(args.Position);
            SetContentView(list);
        }

        void Pick(int position)
        {
            var result = new Intent();
            if (position > 0)
                result.PutExtra(SameAsAddressResult, _candidates[position - 1]);
            SetResult(Result.Ok, result);
            Finish();
        }
    }
}
