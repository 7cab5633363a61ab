/*
 * Contact address viewer whose entries always get exactly Edit and Delete, regardless of address
 * type, provider flags, MapOptionOnly or whether the entry is enabled.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using EldeRex.AndroidShared.Utilities;
using Shared;
using Shared.Models;
using Shared.Project;
using Shared.Project.Personnel;
using Shared.Res;
using Shared.Util;

namespace EldeRex.AndroidShared.Controls
{
	public class XactContactAddressViewer : XactAddressViewer
	{
		public XactContactAddressViewer(Context context) : base(context)
		{
		}

		public XactContactAddressViewer(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public XactContactAddressViewer(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		protected override void SetOptions(AddressModel addressModel, XactOptions options, string addressType, bool entryEnabled)
		{
			// Clearing first keeps repeated updates from stacking duplicate options.
			options.Clear();
			options.Add(Edit, RS.EDIT, Resource.Drawable.pencil_white_24dp);
			options.Add(Delete, RS.DELETE, Resource.Drawable.delete_white_24dp);
		}
	}
}
