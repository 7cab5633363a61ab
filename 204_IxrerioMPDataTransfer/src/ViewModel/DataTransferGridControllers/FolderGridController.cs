/*
 * Builds grid rows for one data type from the transfer items read from a folder path, wrapping
 * each item as a cached row during construction. The profile column is shown only for profile data
 * whose data group is not ProjMgmtResource.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferGridControllers
{
    public class FolderGridController : DataTransferGridControllerBase
    {
        public FolderGridController(
            [NotNull] IXm8State xm8State,
            XfrDataType type,
            XfrAction action,
            [NotNull] string path) : base(xm8State, type)
        {
            // The items are returned directly, so Items is filled by the time the constructor
            // finishes.
            XfrItems items = XfrItems.GetXfrCacheFromFolder(type, action, xm8State, false, DataTypesToIncludeEnum.Both, path);
            GetData(items, xm8State);
            ShowProfile =  XfrData.IsProfileData(type) && XfrData.GetDataGroup(type) != XfrDataGroupEnum.ProjMgmtResource;
        }

        private void GetData(XfrItems items, IXm8State xm8State)
        {
            Items = new ObservableCollection<CachedGridRow>(items.Select(item => new CachedGridRow(item, xm8State)));
        }

        public ObservableCollection<CachedGridRow> Items { get; set; }

        public bool ShowProfile { get; private set; }
    }
}
