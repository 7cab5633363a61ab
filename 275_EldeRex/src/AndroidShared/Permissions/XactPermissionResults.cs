/*
 * Holds the outcome of one permission request, pairs each permission with its grant result when
 * enumerated, and can travel inside an Intent as a parcelable extra.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using PermissionResult = Android.Content.PM.Permission;

namespace EldeRex.AndroidShared.Permissions
{
    public class XactPermissionResults : Java.Lang.Object, IEnumerable<XactPermissionResult>, IParcelable
    {
        public const string PermissionResultAction = "PermissionResultAction";
        public const string PermissionResultsKey = "PermissionResult";

        private readonly string[] _permissions;
        private readonly PermissionResult[] _grantResults;

        public int RequestCode { get; private set; }

        public XactPermissionResults(int requestCode, string[] permissions, PermissionResult[] grantResults)
        {
            RequestCode = requestCode;

            // Both arrays are stored as given; the enumerator reads them by the same index, so
            // grantResults must be at least as long as permissions.
            _permissions = permissions;
            _grantResults = grantResults;            
        }

        public Intent ToIntent()
        {
            var intent = new Intent(PermissionResultAction);
            // Receivers can filter on PermissionResultAction and read this object back under
            // PermissionResultsKey.
            intent.PutExtra(PermissionResultsKey, this);
            return intent;
        }

        public IEnumerator<XactPermissionResult> GetEnumerator()
        {
            for(int i = 0; i < _permissions.Length; ++i)
            {
                // A new result is built on each step, so enumerating twice yields fresh copies of
                // the same pairs.
                yield return new XactPermissionResult()
                {
                    Permission = _permissions[i],
                    IsPermissionGranted = _grantResults[i] == PermissionResult.Granted
                };
            }
        }

        #region IEnumerable Implementation

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region IParcelable Implementation

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [global::Android.Runtime.GeneratedEnum] ParcelableWriteFlags flags)
        {
            // Permissions are written first and grant results second as a list, so a reader must
            // take them back in that order.
            dest.WriteStringArray(_permissions);
            dest.WriteList(_grantResults.ToList());
        }

        #endregion
    }

    public struct XactPermissionResult
    {
        public string Permission { get; set; }
        public bool IsPermissionGranted { get; set; }
    }
}
