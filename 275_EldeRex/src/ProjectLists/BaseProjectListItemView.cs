/*
 * A project-list row fills itself from an EstimateProjectListDisplayItem: title, status with
 * profile name, accessibility descriptions, and a date line picked from the list's sort criteria.
 * It also keeps a per-view table of popup menu titles and their callbacks. Menu clicks are matched
 * by the clicked item's title, and any title not registered raises an exception.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Shared.Data;
using Shared.Models;
using Shared.Res;
using Shared.Xm8Operations;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.ProjectLists {
    public abstract class BaseProjectListItemView : BaseProjectListitem {
        protected BaseProjectListItemView(Context context) : base(context) { }

        protected BaseProjectListItemView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected BaseProjectListItemView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        protected BaseProjectListItemView(IntPtr doNotUse, JniHandleOwnership owner) : base(doNotUse, owner) { }

        public override void UpdateDisplay() {
            base.UpdateDisplay();
            
            EstimateProjectListDisplayItem item = ScopeInfoItem;
            var profileOps = new Xm8ProfileOperations(GlobalXm8StateWrapper.Xm8State);
            string profileName = profileOps.GetProfileName(item.ProfileCode);

            UpdateTitle();
            SetExpandButtonContentDescription(item.ProjectCode);
            SetItemTitleContentDescription(item.ProjectCode);
            SetStatusText(item.ProjectStatusDescription, profileName);
            SetStatusTextColor(new Color(ContextCompat.GetColor(Context, Resource.Color.azul)));
            UpdateDateText();
            
        }

        private void UpdateTitle() {
            // A null ListModel or SortCriteria gives false. The claim number is used only when
            // sorting by claim number and the claim number is not empty; otherwise
            // InsuredNameOrProjectCode is shown.
            bool useClaimNumberForTitle = ListModel?.SortCriteria?.View == ProjectSortView.ClaimNumber;
            string title = useClaimNumberForTitle && !string.IsNullOrEmpty(ScopeInfoItem.ClaimNumber)
                ? ScopeInfoItem.ClaimNumber
                : ScopeInfoItem.InsuredNameOrProjectCode;
            SetTitle(title);
        }

        private void UpdateDateText() {
            Core.Sys.XWDateTime projectDate;
            string labelText;

            // The sort property picks which date is shown and its label. A null or unrecognised
            // property falls back to last modified.
            switch (ListModel?.SortCriteria?.PropertyNameToSortOn) {
                case "CreationDate":
                    projectDate = ScopeInfoItem.CreationDate;
                    labelText = RS.CREATED_COLON;
                    break;
                case "AppointmentDate":
                    projectDate = ScopeInfoItem.AppointmentDate;
                    labelText = RS.APPOINTMENT_COLON;
                    break;
                default:
                    projectDate = ScopeInfoItem.ProjectLastModified;
                    labelText = RS.MODIFIED_COLON;
                    break;
            }
            
            // A missing or empty date hides the date line.
            if (projectDate?.Date == null || projectDate.IsEmpty) {
                SetDateText(null);
                return;
            }
            string displayText = $"{labelText} {projectDate.ToShortDateString()} {projectDate.ToShortTimeString()}";

            SetDateText(displayText);
        }

        /// <summary>
        /// The getter casts, so it throws if DataItem holds another type. The setter goes through
        /// DataItem, which schedules a display refresh.
        /// </summary>
        public EstimateProjectListDisplayItem ScopeInfoItem { get => (EstimateProjectListDisplayItem) DataItem; set => DataItem = value; }
        abstract protected BaseProjectListModel ListModel { get; }

        /**************************************************/
        /* Popup menu control support                     */
        /**************************************************/

        readonly Dictionary<int, string> _titleData = new Dictionary<int, string>();
        readonly Dictionary<string, ButtonClickedDelegate> _callbackData = new Dictionary<string, ButtonClickedDelegate>();
        /// <summary>
        /// The lock is static, so registrations from every row view are serialised together, while
        /// the tables belong to each view.
        /// </summary>
        private static object _registrationLock = new object();
        private int _currentId = 0;
        
        /// <summary>
        /// Empty titles are ignored, and a title already registered keeps its first handler.
        /// _currentId keeps growing and is not reset when all callbacks are cleared.
        /// </summary>
        protected void RegisterDialogCallback(string title, ButtonClickedDelegate handler) {
            if (string.IsNullOrEmpty(title)) return;
            lock (_registrationLock) {
                if (_titleData.ContainsValue(title)) return;
                _titleData.Add(_currentId, title);
                _callbackData.Add(title, handler);
                _currentId++;
            }
        }
        protected void DeregisterAllDialogCallbacks() {
            if (_titleData != null && _titleData.Count > 0)
                _titleData.Clear();
            if (_callbackData != null && _callbackData.Count > 0)
                _callbackData.Clear();
        }

        /// <summary>
        /// The clicked item's displayed title is the lookup key. A title with no registration, or
        /// with a null handler, throws.
        /// </summary>
        protected override void HandlePopupMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e) {
            bool ItemFound = false;
            if (_titleData.ContainsValue(e.Item.TitleFormatted.ToString())) {
                _callbackData.TryGetValue(e.Item.TitleFormatted.ToString(), out var action);
                if (action != null) {
                    action.Invoke();
                    ItemFound = true;
                }
            }
            if (!ItemFound) {
                throw new Exception("Invalid Menu Option");
            }
        }
    }
}
