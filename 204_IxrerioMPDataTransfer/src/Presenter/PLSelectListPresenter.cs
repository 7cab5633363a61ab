/*
 * Presents a selectable list of price lists. It builds the smart-list columns, then either fetches
 * every price-list profile or uses the single fixed profile code. With those profiles it
 * asynchronously fetches price-list selection items and turns each into a PriceListRow. The
 * model's WaitingForData flag is raised while loading and cleared once rows are set, or at once
 * when there is no price-list table. Pressing edit checks that exactly one row is selected, then
 * creates the info presenter if needed and fires ShowPLInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.DataTransfer.Presenter
{
	public class PLSelectListPresenter : Presenter<PLSelectListModel>, IDataSelectionProvider
	{
		/// <summary>
		/// Raised by OpenPLInfo once PLInfoPresenter is ready; while it is unset, opening a price
		/// list shows nothing.
		/// </summary>
		public VoidDelegate ShowPLInfo;

		[NotNull]
		public SmartListPresenter SLPresenter;

		private PLInfoPresenter plInfoPresenter;

		[CanBeNull]
		private IPriceList PlTable { get { return _model.PlTable; } }
		private PLSelectionRestriction Restriction { get { return _model.Restriction; } }
		[NotNull]
		private string ProfileCodeSpecific { get { return _model.ProfileCodeSpecific; } }
		[NotNull]
		private IXm8State Xm8State { get { return _model.Xm8State; } }
		[CanBeNull]
		public PLInfoPresenter PLInfoPresenter { get { return plInfoPresenter; } [CanBeNull] set { plInfoPresenter = value; } }

		public PLSelectListPresenter([NotNull] PLSelectListModel model) : base(model)
		{
			SLPresenter = new SmartListPresenter(model) { ShowComboBox = false };

			InitializeColumns();
			InitializeSmartList();
		}
		
		public override void Initialized()
		{
		}

		private void InitializeColumns()
		{
			if (PlTable != null)
			{
				SetSmartListColumns(false);
			}

			SLPresenter.ColumnsList.Add(new SmartListColumn("Name", RS.PL_UI_NAME, typeof(string), true, false, false, true, true, true));
			SLPresenter.ColumnsList.Add(new SmartListColumn("Desc", RS.PL_UI_DESCRIPTION, typeof(string), true, false, false, true, true, false));
			SLPresenter.ColumnsList.Add(new SmartListColumn("Type", RS.PL_UI_TYPE, typeof(string), true, false, false, true, true, true));
			SLPresenter.ColumnsList.Add(new SmartListColumn("DateCreated", RS.PL_UI_CREATED, typeof(XWDateTime), true, false, false, true, true, true));
			SLPresenter.ColumnsList.Add(new SmartListColumn("DateModified", RS.PL_UI_MODIFIED, typeof(XWDateTime), true, false, false, true, true, true));
			SLPresenter.ColumnsList.Add(new SmartListColumn("Flags", RS.PL_UI_EXT_FLAGS, typeof(int), false, false, false, false, false, false));
		}

		private void InitializeSmartList()
		{
			SLPresenter = new SmartListPresenter(_model) { ShowComboBox = false };
			// Edit presses on the list are routed to EditButtonClick; Cleanup detaches this same
			// handler.
			SLPresenter.EditButtonClick += new SmartListModel.SelectedRowEventHandler(EditButtonClick);
			SLPresenter.NoneItemText = RS.PL_UI_NO_PL;
			// Raised here and cleared only in ContinuteInitializationOfSmartlist, which may run
			// later from an async callback.
			_model.WaitingForData = true;
			// An empty ProfileCodeSpecific means all price-list profiles are queried; otherwise
			// the query is limited to that one profile code.
			if (ProfileCodeSpecific.Length == 0)
			{
				Xm8State.GetPriceListProfilesAsync(false, returnedProfiles => ContinuteInitializationOfSmartlist(new List<string>(returnedProfiles)));
			}
			else
			{
				ContinuteInitializationOfSmartlist(new List<string>(){ProfileCodeSpecific});
			}
		}

		private void ContinuteInitializationOfSmartlist(List<string> profiles)
		{
			// Rows are collected in a fresh list and handed over in one SetListData call, so the
			// list is replaced rather than appended to.
			List<PriceListRow> newList = new List<PriceListRow>();

			if (PlTable != null)
			{
				PlTable.GetSelectionItemsAsync(profiles, null, Restriction, returnedSelectionItems =>
				{
					// A null result still sets an empty list and clears the waiting flag.
					if (returnedSelectionItems != null)
					{
						foreach (PriceListSelectionItem item in returnedSelectionItems)
						{
							PriceListRow newRow = PriceListRow.CreateEmptyInstance();
							FillDataRowFromItem(newRow, item, Xm8State);
							newList.Add(newRow);
						}
					}

					SLPresenter.SetListData(newList);
					_model.WaitingForData = false;
				});
			}
			else
				_model.WaitingForData = false;
		}

		#region Модифицировать столбцы
		/// <summary>
		/// With archive false the full column set is added; with true only Name and Profile, which
		/// are the only fields the archived-item FillDataRowFromItem overload fills.
		/// </summary>
		private void SetSmartListColumns(bool archive)
		{
			if (SLPresenter != null)
			{
				SLPresenter.ColumnsList.Add(new SmartListColumn("Name", RS.PL_UI_NAME, typeof(string), false, false, false, true, true, false));
				SLPresenter.ColumnsList.Add(new SmartListColumn("Profile", RS.PROJ_UI_ARCHIVED_PRICELIST_PROFILE, typeof(string), false, false, false, true, true, false));

				if (!archive)
				{
					SLPresenter.ColumnsList.Add(new SmartListColumn("Desc", RS.PL_UI_DESCRIPTION, typeof(string), false, false, false, true, true, false));
					SLPresenter.ColumnsList.Add(new SmartListColumn("Type", RS.PL_UI_TYPE, typeof(string), false, false, false, true, true, false));
					SLPresenter.ColumnsList.Add(new SmartListColumn("DateCreated", RS.PL_UI_CREATED, typeof(DateTime), false, false, false, true, true, false));
					SLPresenter.ColumnsList.Add(new SmartListColumn("DateModified", RS.PL_UI_MODIFIED, typeof(DateTime), false, false, false, true, true, false));
					SLPresenter.ColumnsList.Add(new SmartListColumn("Flags", RS.PL_UI_EXT_FLAGS, typeof(string), false, false, false, true, true, false));
				}
			}
		}
		#endregion

		#region Конвертировать

		/// <summary>
		/// Archived items carry only name and profile, so the row's other fields stay as the caller
		/// created them.
		/// </summary>
		public static void FillDataRowFromItem([NotNull] PriceListRow plRow, [NotNull]ArchivedPriceListSelectionItem item, [NotNull] IXm8State xm8State)
		{
			plRow.Name =  item.Name;
			plRow.Profile = GetProfileDisplay(item.ProfileCode, xm8State);
		}


		private static void FillDataRowFromItem([NotNull] PriceListRow plRow, [NotNull] PriceListSelectionItem item, [NotNull] IXm8State xm8State)
		{
			plRow.Name =  item.Name;
			plRow.Profile = GetProfileDisplay(item.ProfileCode, xm8State);
			plRow.Desc = item.Description;
			plRow.Type = GetReadOnlyDisplay(item.FendanexPricing, item.ProfileCode, item.Flags);
			plRow.DateCreated = item.Created;
			plRow.DateModified = item.Modified;
			plRow.Flags = item.Flags;
		}

		[NotNull]
		private static string GetReadOnlyDisplay(bool fendanexPricing, [NotNull] string profileCode, int flags)
		{
			// Example: a Fendanex-priced item with an empty profile code shows the product company
			// name, and one with any non-empty code shows the custom label. A non-Fendanex item
			// shows the read-only label only when its flags mark it protected from modification,
			// and an empty string otherwise.
			if (fendanexPricing)
			{
				if (profileCode.Length>0)
				{
					return RS.PL_UI_CUSTOM;
				}
				else
				{
					return ApplicationData.GetProductCompanyName();
				}
			}
			else
			{
				if (PriceListSelectionItem.IsProtectModify(flags))
				{
					return RS.PL_UI_READ_ONLY;
				}
				else
				{
					return string.Empty;
				}
			}
		}

		[NotNull]
		private static string GetProfileDisplay([CanBeNull] string profileCode, [NotNull] IXm8State xm8State)
		{
			return ProfileUtils.GetProfileName(profileCode, xm8State.CoreTables);
		}

		#endregion

		/// <summary>
		/// Read-only status is looked up again in the price-list table by row name, not taken from
		/// the Type text shown in the row.
		/// </summary>
		public static bool  GetReadOnlyFromRow([NotNull] PriceListRow row, [NotNull] IXm8State xState)
		{
			string name = row.Name;
			return xState.Xm8Tables.PriceList.IsFendanexPricing(name);
		}

		[NotNull]
		public static string GetProfileCodeFromRow([NotNull] PriceListRow row, [NotNull] IXm8State xState)
		{
			return ProfileUtils.GetProfileCode(row.Profile, xState.CoreTables);
		}

		public static int GetFlagsFromRow([NotNull] PriceListRow plRow)
		{
			return plRow.Flags;
		}

		#region Удаление
		/// <summary>
		/// Example: 0 selected gives the at-least-one message and 3 gives the only-one message,
		/// both returning false; exactly 1 returns true with an empty reason.
		/// </summary>
		private static bool CanOpenPriceList(int selectedCount, [NotNull] out string reason)
		{
			bool result = true;
			reason = "";

			switch (selectedCount)
			{
				//Если выбрали чтото одно (строку) - то все прекрасно
				case 0:
					reason = RS.PL_UI_SEL_AT_LEAST_1_PL;
					result = false;
					break;
				case 1:
					break;
				default:
					reason = RS.PL_UI_SEL_ONLY_1_PL;
					result = false;
					break;
			}
			return result;
		}
		#endregion

		#region Кнопки


		[CanBeNull]
		public static string GetNameFromRow([NotNull] PriceListRow plRow)
		{
			return plRow.Name;
		}

		private void EditButtonClick([CanBeNull] object sender, [CanBeNull] EventArgs e)
		{
			if (SLPresenter != null)
			{
				string reason;

				if (!CanOpenPriceList(SLPresenter.SelectedKeys.Count, out reason))
				{
					SendWarning(reason);
					return;
				}
				// Indexing [0] relies on CanOpenPriceList having passed for exactly one selection;
				// the first key part of that row is used as the price-list code.
				string Code = SLPresenter.SelectedKeys[0][0].ToString();

				OpenPLInfo(Code);
			}
		}

		private void OpenPLInfo([NotNull]string Code)
		{
			if (PlTable != null)
			{
				// The info presenter is built only on the first open; later opens reuse it
				// together with the model it was given.
				if(PLInfoPresenter == null)
				{
					PLInfoModel model = new PLInfoModel(Code, Xm8State);
					PLInfoPresenter = new PLInfoPresenter(model);
				}

				// Copying the delegate to a local before the null check keeps the check and the
				// call on the same value.
				VoidDelegate showEvent = ShowPLInfo;
				if (showEvent != null)
					showEvent();
			}
		}
		#endregion
		/// <summary>
		/// Removing a newly created delegate works because delegates compare equal by target and
		/// method.
		/// </summary>
		public void Cleanup()
		{
			if (SLPresenter != null)
				SLPresenter.EditButtonClick -= new SmartListModel.SelectedRowEventHandler(EditButtonClick);
		}

		/// <summary>
		/// Returns an array copy of the model's selection, empty when the model has no row getter.
		/// </summary>
		public IEnumerable<object> GetSelectedItems()
		{
			List<object> result = new List<object>();

			if (_model.GetSelectedRows != null)
				result.AddRange(_model.GetSelectedRows());

			return result.ToArray();
		}
	}
}
