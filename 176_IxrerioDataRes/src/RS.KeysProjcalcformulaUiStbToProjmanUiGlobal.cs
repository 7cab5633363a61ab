/*
 * Exposes named, read-only string entries on the static class RS, and each one hands a fixed key
 * to RC.GetStr and returns what that call yields. Entries that insert no values are static
 * properties whose getter passes a literal equal to the member's own name. Entries that insert
 * values are static methods taking one to six object arguments. They pack those arguments in order
 * into a new object array and call the two-argument RC.GetStr overload with the same kind of
 * literal key. The class keeps no state, so every property read and every method call makes its
 * own call, nothing is cached here, and no call order is required.
 */
using System.Runtime.CompilerServices;
using Core.Sys;

namespace Ixrerio.Data.Res
{
	public static partial class RS
	{
		/// <summary>
		/// Every parameterless entry below follows this pattern: the getter has no backing field
		/// and forwards the literal key each time it is read. The literal spells out the property
		/// name exactly. Renaming the property without editing the string, or the reverse, makes
		/// the two disagree, and the getter then asks for whatever key the string names.
		/// </summary>
		[NotNull]
		public static string PROJCALCFORMULA_UI_STB_WALL_LENGTH
		{
			get
			{
				// The key passed is the text of this literal, not the property name obtained some
				// other way, so a new entry copied from this one needs its name and its literal
				// changed together.
				return RC.GetStr("PROJCALCFORMULA_UI_STB_WALL_LENGTH");
			}
		}

		/// <summary>
		/// The STN entries share suffixes such as WALL_LENGTH with the STB entry above, but each is
		/// its own key. PROJCALCFORMULA_UI_STB_WALL_LENGTH and PROJCALCFORMULA_UI_STN_WALL_LENGTH
		/// are requested separately, and one cannot stand in for the other.
		/// </summary>
		[NotNull]
		public static string PROJCALCFORMULA_UI_STN_CORNER_COUNT
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_STN_CORNER_COUNT");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_STN_PLATE_COUNT
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_STN_PLATE_COUNT");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_STN_STUD_CENTER_WIDTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_STN_STUD_CENTER_WIDTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_STN_STUD_LENGTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_STN_STUD_LENGTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_STN_STUD_WIDTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_STN_STUD_WIDTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_STN_WALL_LENGTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_STN_WALL_LENGTH");
			}
		}

		/// <summary>
		/// The STP set starts here. As in every set, each member differs from its neighbours only
		/// in its literal key and shares no code with them, so changing a set means editing each
		/// getter one by one.
		/// </summary>
		[NotNull]
		public static string PROJCALCFORMULA_UI_STP_COUNT
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_STP_COUNT");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_STP_LAND_LENGTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_STP_LAND_LENGTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_STP_LAND_WIDTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_STP_LAND_WIDTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_STP_RISE
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_STP_RISE");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_STP_RUN
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_STP_RUN");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_STP_WIDTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_STP_WIDTH");
			}
		}

		/// <summary>
		/// TR and TRAY share a prefix but name distinct keys, so PROJCALCFORMULA_UI_TR_LENGTH and
		/// PROJCALCFORMULA_UI_TRAY_LENGTH are requested independently of each other.
		/// </summary>
		[NotNull]
		public static string PROJCALCFORMULA_UI_TR_CENTER
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TR_CENTER");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TR_LENGTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TR_LENGTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TR_WIDTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TR_WIDTH");
			}
		}

		/// <summary>
		/// Seven TRAY members end in _ERROR: C_DIM, DIM, LENGTH, REC_DIM, TOPLENGTH, TOPWIDTH and
		/// WIDTH. They are plain properties like their neighbours, so none of them takes values to
		/// insert, and their text is whatever RC.GetStr returns for the key.
		/// </summary>
		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_C_DIM_ERROR
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_C_DIM_ERROR");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_C_LENGTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_C_LENGTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_C_WIDTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_C_WIDTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_DIM_ERROR
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_DIM_ERROR");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_LENGTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_LENGTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_LENGTH_ERROR
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_LENGTH_ERROR");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_REC_DIM_ERROR
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_REC_DIM_ERROR");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_REC_HEIGHT
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_REC_HEIGHT");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_REC_LENGTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_REC_LENGTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_REC_WIDTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_REC_WIDTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_TOPLENGTH_ERROR
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_TOPLENGTH_ERROR");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_TOPWIDTH_ERROR
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_TOPWIDTH_ERROR");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_WIDTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_WIDTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRAY_WIDTH_ERROR
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRAY_WIDTH_ERROR");
			}
		}

		/// <summary>
		/// TRCNCWAL and the TRMASWAL set further down carry the same six suffixes: COUNT,
		/// DIM_ERROR, LENGTH, SHORT_HEIGHT, TALL_HEIGHT and THICK. Adding a suffix to one set does
		/// not add it to the other.
		/// </summary>
		[NotNull]
		public static string PROJCALCFORMULA_UI_TRCNCWAL_COUNT
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRCNCWAL_COUNT");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRCNCWAL_DIM_ERROR
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRCNCWAL_DIM_ERROR");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRCNCWAL_LENGTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRCNCWAL_LENGTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRCNCWAL_SHORT_HEIGHT
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRCNCWAL_SHORT_HEIGHT");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRCNCWAL_TALL_HEIGHT
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRCNCWAL_TALL_HEIGHT");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRCNCWAL_THICK
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRCNCWAL_THICK");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRMASWAL_COUNT
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRMASWAL_COUNT");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRMASWAL_DIM_ERROR
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRMASWAL_DIM_ERROR");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRMASWAL_LENGTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRMASWAL_LENGTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRMASWAL_SHORT_HEIGHT
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRMASWAL_SHORT_HEIGHT");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRMASWAL_TALL_HEIGHT
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRMASWAL_TALL_HEIGHT");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_TRMASWAL_THICK
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_TRMASWAL_THICK");
			}
		}

		/// <summary>
		/// The VRF and VRFT sets overlap but differ. VRF has RAFTER_ERROR and no SLOPE, while VRFT
		/// has SLOPE and no RAFTER_ERROR.
		/// </summary>
		[NotNull]
		public static string PROJCALCFORMULA_UI_VRF_COUNT
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRF_COUNT");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_VRF_LENGTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRF_LENGTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_VRF_RAFTER_CENTER
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRF_RAFTER_CENTER");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_VRF_RAFTER_ERROR
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRF_RAFTER_ERROR");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_VRF_RAFTER_WIDTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRF_RAFTER_WIDTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_VRF_RISE
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRF_RISE");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_VRF_WIDTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRF_WIDTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_VRFT_COUNT
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRFT_COUNT");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_VRFT_LENGTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRFT_LENGTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_VRFT_RAFTER_CENTER
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRFT_RAFTER_CENTER");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_VRFT_RAFTER_WIDTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRFT_RAFTER_WIDTH");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_VRFT_RISE
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRFT_RISE");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_VRFT_SLOPE
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRFT_SLOPE");
			}
		}

		[NotNull]
		public static string PROJCALCFORMULA_UI_VRFT_WIDTH
		{
			get
			{
				return RC.GetStr("PROJCALCFORMULA_UI_VRFT_WIDTH");
			}
		}

		/// <summary>
		/// PROJECT, PROJECT_COL and PROJECTS are three separate keys. Each getter's literal must
		/// match its own name exactly, including the plural.
		/// </summary>
		[NotNull]
		public static string PROJECT
		{
			get
			{
				return RC.GetStr("PROJECT");
			}
		}

		/// <summary>
		/// This is the first entry that inserts values, so it is a method and not a property, since
		/// a property getter cannot take arguments. Each call builds its own two-element array, and
		/// no array is shared between calls.
		/// </summary>
		[NotNull]
		public static string PROJECT_CHECKED_OUT([NotNull] object arg0, [NotNull] object arg1)
		{
			// The key is held in a local only so it can be handed to RC.GetStr, and it follows the
			// same rule as the properties: the literal equals the member name.
			string str = "PROJECT_CHECKED_OUT";
			// Arguments keep their order by position: arg0 goes to index 0 and arg1 to index 1, so
			// PROJECT_CHECKED_OUT(x, y) passes the key with the array {x, y}. Swapping the two
			// values at a call site swaps their indexes, and the compiler cannot catch this
			// because both parameters are object. Value-type arguments such as an int are boxed
			// when placed in the object array.
			object[] objArray = new object[] { arg0, arg1 };
			// The overload receives the key and the packed array, and its result is returned as
			// is.
			return RC.GetStr(str, objArray);
		}

		/// <summary>
		/// Most methods here use this one-argument pattern, building a one-element array {arg0} on
		/// every call. The body makes no check on arg0 itself and forwards it as given.
		/// </summary>
		[NotNull]
		public static string PROJECT_CHECKED_OUT_USER_CHANGED([NotNull] object arg0)
		{
			string str = "PROJECT_CHECKED_OUT_USER_CHANGED";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJECT_CHECKED_OUT_WAS_RELEASED([NotNull] object arg0)
		{
			string str = "PROJECT_CHECKED_OUT_WAS_RELEASED";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJECT_COL
		{
			get
			{
				return RC.GetStr("PROJECT_COL");
			}
		}

		/// <summary>
		/// COLLABORATION_HAS_BEEN_CANCELED and PROJECT_HAS_BEEN_CANCELLED further down are
		/// different keys with different spellings. Each literal must be kept exactly as written,
		/// because the text is what is requested.
		/// </summary>
		[NotNull]
		public static string PROJECT_COLLABORATION_HAS_BEEN_CANCELED([NotNull] object arg0)
		{
			string str = "PROJECT_COLLABORATION_HAS_BEEN_CANCELED";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJECT_COLLABORATION_HAS_BEEN_COMPLETED([NotNull] object arg0)
		{
			string str = "PROJECT_COLLABORATION_HAS_BEEN_COMPLETED";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJECT_COULD_NOT_BE_CONVERTED([NotNull] object arg0)
		{
			string str = "PROJECT_COULD_NOT_BE_CONVERTED";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJECT_DRAG_DROP_WARNING
		{
			get
			{
				return RC.GetStr("PROJECT_DRAG_DROP_WARNING");
			}
		}

		[NotNull]
		public static string PROJECT_DUPLICATION_WARNING
		{
			get
			{
				return RC.GetStr("PROJECT_DUPLICATION_WARNING");
			}
		}

		[NotNull]
		public static string PROJECT_EXISTS_IN_ONLINE([NotNull] object arg0)
		{
			string str = "PROJECT_EXISTS_IN_ONLINE";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJECT_HAS_BEEN_CANCELLED([NotNull] object arg0)
		{
			string str = "PROJECT_HAS_BEEN_CANCELLED";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJECT_HAS_BEEN_CHANGED_SAVE([NotNull] object arg0)
		{
			string str = "PROJECT_HAS_BEEN_CHANGED_SAVE";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJECT_HAS_BEEN_CLOSED([NotNull] object arg0)
		{
			string str = "PROJECT_HAS_BEEN_CLOSED";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJECT_HAS_BEEN_REASSIGNED([NotNull] object arg0)
		{
			string str = "PROJECT_HAS_BEEN_REASSIGNED";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJECT_HAS_BEEN_REOPENED([NotNull] object arg0)
		{
			string str = "PROJECT_HAS_BEEN_REOPENED";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJECT_IS_BEEN_COLLABORATED([NotNull] object arg0)
		{
			string str = "PROJECT_IS_BEEN_COLLABORATED";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJECT_IS_UNSUPPORTED_VERSION([NotNull] object arg0)
		{
			string str = "PROJECT_IS_UNSUPPORTED_VERSION";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		/// <summary>
		/// Parameterless entries resume here. Whether a key is reached through a property or a
		/// method depends only on whether it inserts values, so turning one kind into the other
		/// changes the syntax at every caller.
		/// </summary>
		[NotNull]
		public static string PROJECT_MANAGEMENT
		{
			get
			{
				return RC.GetStr("PROJECT_MANAGEMENT");
			}
		}

		[NotNull]
		public static string PROJECT_PREVIEW_DASHBOARD
		{
			get
			{
				return RC.GetStr("PROJECT_PREVIEW_DASHBOARD");
			}
		}

		[NotNull]
		public static string PROJECT_PREVIEW_PROJ_SL
		{
			get
			{
				return RC.GetStr("PROJECT_PREVIEW_PROJ_SL");
			}
		}

		[NotNull]
		public static string PROJECT_REINSPECTION_HAS_BEEN_CANCELED([NotNull] object arg0)
		{
			string str = "PROJECT_REINSPECTION_HAS_BEEN_CANCELED";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		/// <summary>
		/// The PROJECT_STATUS set gives each status its own key, including NO_STATUS and COUNT. No
		/// member here takes a status value and picks among them; the caller chooses the property.
		/// </summary>
		[NotNull]
		public static string PROJECT_STATUS_ADMDL
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_ADMDL");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_ASSIGNED
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_ASSIGNED");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_CHECKED_OUT
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_CHECKED_OUT");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_CLOSED
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_CLOSED");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_COMPLETED
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_COMPLETED");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_COUNT
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_COUNT");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_DOWNLOADED
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_DOWNLOADED");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_IN_PROGRESS
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_IN_PROGRESS");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_NEW
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_NEW");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_NO_STATUS
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_NO_STATUS");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_PENDED
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_PENDED");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_REASSIGNED
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_REASSIGNED");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_REASSIGNED_IN_PROGRESS
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_REASSIGNED_IN_PROGRESS");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_REVIEW
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_REVIEW");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_UPLOADED
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_UPLOADED");
			}
		}

		[NotNull]
		public static string PROJECT_STATUS_XSCOPE_IN_PROGRESS
		{
			get
			{
				return RC.GetStr("PROJECT_STATUS_XSCOPE_IN_PROGRESS");
			}
		}

		[NotNull]
		public static string PROJECT_TRANSFER_TO_ONLINE
		{
			get
			{
				return RC.GetStr("PROJECT_TRANSFER_TO_ONLINE");
			}
		}

		/// <summary>
		/// This method sits among the PROJECT_TYPE properties and is the only member of that set
		/// that takes a value. It packs {arg0} like the other one-argument methods.
		/// </summary>
		[NotNull]
		public static string PROJECT_TYPE_IS_UNSUPPORTED([NotNull] object arg0)
		{
			string str = "PROJECT_TYPE_IS_UNSUPPORTED";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		/// <summary>
		/// The PROJECT_TYPE properties that follow take no values. VALUATION and VALUATION_360 are
		/// separate keys even though one name extends the other.
		/// </summary>
		[NotNull]
		public static string PROJECT_TYPE_PRICING_TASK
		{
			get
			{
				return RC.GetStr("PROJECT_TYPE_PRICING_TASK");
			}
		}

		[NotNull]
		public static string PROJECT_TYPE_STANDARD
		{
			get
			{
				return RC.GetStr("PROJECT_TYPE_STANDARD");
			}
		}

		[NotNull]
		public static string PROJECT_TYPE_UNKNOWN
		{
			get
			{
				return RC.GetStr("PROJECT_TYPE_UNKNOWN");
			}
		}

		[NotNull]
		public static string PROJECT_TYPE_VALUATION
		{
			get
			{
				return RC.GetStr("PROJECT_TYPE_VALUATION");
			}
		}

		[NotNull]
		public static string PROJECT_TYPE_VALUATION_360
		{
			get
			{
				return RC.GetStr("PROJECT_TYPE_VALUATION_360");
			}
		}

		[NotNull]
		public static string PROJECT_TYPE_WORK_ORDER
		{
			get
			{
				return RC.GetStr("PROJECT_TYPE_WORK_ORDER");
			}
		}

		[NotNull]
		public static string PROJECT_TYPE_XACT_INFO
		{
			get
			{
				return RC.GetStr("PROJECT_TYPE_XACT_INFO");
			}
		}

		[NotNull]
		public static string PROJECTS
		{
			get
			{
				return RC.GetStr("PROJECTS");
			}
		}

		[NotNull]
		public static string PROJMAN_BASELINE
		{
			get
			{
				return RC.GetStr("PROJMAN_BASELINE");
			}
		}

		[NotNull]
		public static string PROJMAN_CHRISTMAS_DAY
		{
			get
			{
				return RC.GetStr("PROJMAN_CHRISTMAS_DAY");
			}
		}

		/// <summary>
		/// PROJMAN_COULD_NOT_UPLOAD uses the one-argument pattern, while the PROJMAN properties
		/// around it take no values.
		/// </summary>
		[NotNull]
		public static string PROJMAN_COULD_NOT_UPLOAD([NotNull] object arg0)
		{
			string str = "PROJMAN_COULD_NOT_UPLOAD";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		/// <summary>
		/// Three values are packed in declaration order, so PROJMAN_EMAIL_INTRO(a, b, c) sends the
		/// array {a, b, c} with a at index 0, b at 1 and c at 2.
		/// </summary>
		[NotNull]
		public static string PROJMAN_EMAIL_INTRO([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2)
		{
			string str = "PROJMAN_EMAIL_INTRO";
			object[] objArray = new object[] { arg0, arg1, arg2 };
			return RC.GetStr(str, objArray);
		}

		/// <summary>
		/// This is a two-value entry packed as {arg0, arg1}, the same shape as PROJECT_CHECKED_OUT.
		/// </summary>
		[NotNull]
		public static string PROJMAN_EMAIL_SCHEDULE([NotNull] object arg0, [NotNull] object arg1)
		{
			string str = "PROJMAN_EMAIL_SCHEDULE";
			object[] objArray = new object[] { arg0, arg1 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJMAN_EMAIL_SUBJECT_TASK
		{
			get
			{
				return RC.GetStr("PROJMAN_EMAIL_SUBJECT_TASK");
			}
		}

		[NotNull]
		public static string PROJMAN_EMAIL_SUBJECT_TASKS
		{
			get
			{
				return RC.GetStr("PROJMAN_EMAIL_SUBJECT_TASKS");
			}
		}

		[NotNull]
		public static string PROJMAN_EMAIL_THANK_YOU
		{
			get
			{
				return RC.GetStr("PROJMAN_EMAIL_THANK_YOU");
			}
		}

		[NotNull]
		public static string PROJMAN_INDEPENDENCE_DAY
		{
			get
			{
				return RC.GetStr("PROJMAN_INDEPENDENCE_DAY");
			}
		}

		[NotNull]
		public static string PROJMAN_LABOR_DAY
		{
			get
			{
				return RC.GetStr("PROJMAN_LABOR_DAY");
			}
		}

		[NotNull]
		public static string PROJMAN_MEMORIAL_DAY
		{
			get
			{
				return RC.GetStr("PROJMAN_MEMORIAL_DAY");
			}
		}

		[NotNull]
		public static string PROJMAN_NEW_YEARS_DAY
		{
			get
			{
				return RC.GetStr("PROJMAN_NEW_YEARS_DAY");
			}
		}

		[NotNull]
		public static string PROJMAN_NO_CHANGES_WHILE_READONLY
		{
			get
			{
				return RC.GetStr("PROJMAN_NO_CHANGES_WHILE_READONLY");
			}
		}

		[NotNull]
		public static string PROJMAN_NON_WORK_TIME
		{
			get
			{
				return RC.GetStr("PROJMAN_NON_WORK_TIME");
			}
		}

		[NotNull]
		public static string PROJMAN_PERCENT_COMPLETE
		{
			get
			{
				return RC.GetStr("PROJMAN_PERCENT_COMPLETE");
			}
		}

		[NotNull]
		public static string PROJMAN_THANKSGIVING_DAY
		{
			get
			{
				return RC.GetStr("PROJMAN_THANKSGIVING_DAY");
			}
		}

		[NotNull]
		public static string PROJMAN_TIME_OFF
		{
			get
			{
				return RC.GetStr("PROJMAN_TIME_OFF");
			}
		}

		/// <summary>
		/// This is one of two PROJMAN_UI methods, and it packs a single value as {arg0}.
		/// </summary>
		[NotNull]
		public static string PROJMAN_UI_ADD_EDIT_PHASE_TITLE([NotNull] object arg0)
		{
			string str = "PROJMAN_UI_ADD_EDIT_PHASE_TITLE";
			object[] objArray = new object[] { arg0 };
			return RC.GetStr(str, objArray);
		}

		[NotNull]
		public static string PROJMAN_UI_DELETE_TASK_ERROR
		{
			get
			{
				return RC.GetStr("PROJMAN_UI_DELETE_TASK_ERROR");
			}
		}

		[NotNull]
		public static string PROJMAN_UI_EDIT_PROJECT_TASK
		{
			get
			{
				return RC.GetStr("PROJMAN_UI_EDIT_PROJECT_TASK");
			}
		}

		[NotNull]
		public static string PROJMAN_UI_END
		{
			get
			{
				return RC.GetStr("PROJMAN_UI_END");
			}
		}

		[NotNull]
		public static string PROJMAN_UI_ERROR_SCHEDULE_IN_USE
		{
			get
			{
				return RC.GetStr("PROJMAN_UI_ERROR_SCHEDULE_IN_USE");
			}
		}

		/// <summary>
		/// This is the widest entry: six arguments go into a six-element array in declaration
		/// order, from arg0 at index 0 through arg5 at index 5. Adding, removing or reordering a
		/// parameter shifts every later index, so each caller has to be changed to match.
		/// </summary>
		[NotNull]
		public static string PROJMAN_UI_ERROR_TASK_MERGE_CONFLICT([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3, [NotNull] object arg4, [NotNull] object arg5)
		{
			string str = "PROJMAN_UI_ERROR_TASK_MERGE_CONFLICT";
			object[] objArray = new object[] { arg0, arg1, arg2, arg3, arg4, arg5 };
			return RC.GetStr(str, objArray);
		}

		/// <summary>
		/// This is the last parameterless entry, and like the others it passes its key again on
		/// every access.
		/// </summary>
		[NotNull]
		public static string PROJMAN_UI_GLOBAL_PHASES
		{
			get
			{
				return RC.GetStr("PROJMAN_UI_GLOBAL_PHASES");
			}
		}
	}
}
