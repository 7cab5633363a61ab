/*
 * Maps square-foot material ids to a display resource string and a material code, and back again,
 * from one static table. A lookup scans the table linearly in one of three ways: by matching the
 * stored id, by treating the id's integer value as a table position, or by reference identity of
 * the display resource. Each public getter returns SFD_NONE or null when nothing matches. Each
 * entry builds its own ResourceString once, so a lookup by name only succeeds with an instance
 * taken from this table, such as one returned by GetUIName.
 */
using Sketch.Data.Res;

namespace Sketch.Interface
{
	public class SquareFootMaterial
	{
		/// <summary>
		/// Holds one table row. The ResourceString is created once in the constructor, so copies of
		/// the struct share that same instance.
		/// </summary>
		private struct SMD
		{
			public readonly SquareFootMaterialID	ID;
			public ResourceString					UIName	{ get { return _UINameRC; } }
			private readonly ResourceString _UINameRC;

			public readonly string					Code;

			internal SMD(SquareFootMaterialID id,
				string uiNameRC,
				string code)
			{
				ID	= id;
				_UINameRC = new ResourceString(uiNameRC);
				Code	= code;
			}
		}

		/// <summary>
		/// Row order matters, because GetID(int) treats a position in this array as the index. For
		/// example, GetID(0) yields SFD_NONE and GetID(1) yields MASBLG215, whatever the enum
		/// values are. Inserting or reordering rows changes what each index returns.
		/// </summary>
		private static readonly SMD[] _gblSMD =
		{
			new SMD( SquareFootMaterialID.SFD_NONE,			"NONE",							"NONE" ),
			new SMD( SquareFootMaterialID.MASBLG215,		"MASBL215G_DESC",					"MASBL>215" ),
			new SMD( SquareFootMaterialID.MASBL100,			"MASBL100_DESC",				"MASBL100"),
			new SMD( SquareFootMaterialID.MASBL150,			"MASBL150_DESC",				"MASBL150"),
			new SMD( SquareFootMaterialID.MASBL215,			"MASBL215_DESC",				"MASBL215"),
			new SMD( SquareFootMaterialID.MASBL250,			"MASBL250_DESC",				"MASBL250"),
			new SMD( SquareFootMaterialID.MASBL300,			"MASBL300_DESC",				"MASBL300"),
			new SMD( SquareFootMaterialID.MASBL75,			"MASBL75_DESC",					"MASBL75"),
			new SMD( SquareFootMaterialID.INSGLC100,			"INSGLC100_DESC",				"INSGLC100"),
			new SMD( SquareFootMaterialID.INSGLC50,			"INSGLC50_DESC",				"INSGLC50"),
			new SMD( SquareFootMaterialID.INSGLC65,			"INSGLC65_DESC",				"INSGLC65"),
			new SMD( SquareFootMaterialID.INSGLC75,			"INSGLC75_DESC",				"INSGLC75"),
			new SMD( SquareFootMaterialID.INSGLC85,			"INSGLC85_DESC",				"INSGLC85"),
			new SMD( SquareFootMaterialID.INSRFC100,		"INSRFC100_DESC",				"INSRFC100"),
			new SMD( SquareFootMaterialID.INSRFC50,			"INSRFC50_DESC",				"INSRFC50"),
			new SMD( SquareFootMaterialID.INSRFC65,			"INSRFC65_DESC",				"INSRFC65"),
			new SMD( SquareFootMaterialID.INSRFC80,			"INSRFC80_DESC",				"INSRFC80"),
			new SMD( SquareFootMaterialID.INSXPS25,			"INSXPS25_DESC",				"INSXPS25"),
			new SMD( SquareFootMaterialID.INSXPS30,			"INSXPS30_DESC",				"INSXPS30"),
			new SMD( SquareFootMaterialID.INSXPS35,			"INSXPS35_DESC",				"INSXPS35"),
			new SMD( SquareFootMaterialID.INSXPS40,			"INSXPS40_DESC",				"INSXPS40"),
			new SMD( SquareFootMaterialID.INSXPS50,			"INSXPS50_DESC",				"INSXPS50"),
			new SMD( SquareFootMaterialID.INSXPS60,			"INSXPS60_DESC",				"INSXPS60"),
			new SMD( SquareFootMaterialID.MASBRK,			"MASBRK_DESC",					"MASBRK"),
			new SMD( SquareFootMaterialID.MASBRK_M,			"MASBRK-_DESC",					"MASBRK-"),
			new SMD( SquareFootMaterialID.MASBRK_P,			"MASBRK+_DESC",					"MASBRK+"),
			new SMD( SquareFootMaterialID.MASBRK_PP,		"MASBRK_PP_DESC",				"MASBRK++"),
			new SMD( SquareFootMaterialID.MASBRKE,			"MASBRKE_DESC",					"MASBRKE"),
			new SMD( SquareFootMaterialID.MASBRKE_P,		"MASBRKE+_DESC",				"MASBRKE+"),
			new SMD( SquareFootMaterialID.CNCBB150A,		"CNCBB150A_DESC",				"CNCBB150A"),
			new SMD( SquareFootMaterialID.CNCBB150AD_NOTUSED,	"CNCBB150AD_DESC",				"CNCBB150AD"),
			new SMD( SquareFootMaterialID.CNCBB150N,		"CNCBB150N_DESC",				"CNCBB150N"),
			new SMD( SquareFootMaterialID.CNCBB150ND,		"CNCBB150ND_DESC",				"CNCBB150ND"),
			new SMD( SquareFootMaterialID.CNCBB150W,		"CNCBB150W_DESC",				"CNCBB150W"),
			new SMD( SquareFootMaterialID.CNCBB150WD,		"CNCBB150WD_DESC",				"CNCBB150WD"),
			new SMD( SquareFootMaterialID.CNCBB175A,		"CNCBB175A_DESC",				"CNCBB175A"),
			new SMD( SquareFootMaterialID.CNCBB175N,		"CNCBB175N_DESC",				"CNCBB175N"),
			new SMD( SquareFootMaterialID.CNCBB175ND,		"CNCBB175ND_DESC",				"CNCBB175ND"),
			new SMD( SquareFootMaterialID.CNCBB175W,		"CNCBB175W_DESC",				"CNCBB175W"),
			new SMD( SquareFootMaterialID.CNCBB175WD,		"CNCBB175WD_DESC",				"CNCBB175WD"),
			new SMD( SquareFootMaterialID.CNCBB225A,		"CNCBB225A_DESC",				"CNCBB225A"),
			new SMD( SquareFootMaterialID.CNCBB225N,		"CNCBB225N_DESC",				"CNCBB225N"),
			new SMD( SquareFootMaterialID.CNCBB225ND,		"CNCBB225ND_DESC",				"CNCBB225ND"),
			new SMD( SquareFootMaterialID.CNCBB225W,		"CNCBB225W_DESC",				"CNCBB225W"),
			new SMD( SquareFootMaterialID.CNCBB225WD,		"CNCBB225WD_DESC",				"CNCBB225WD"),
			new SMD( SquareFootMaterialID.CNCBRP150N,		"CNCBRP150N_DESC",				"CNCBRP150N"),
			new SMD( SquareFootMaterialID.CNCBRP150W,		"CNCBRP150W_DESC",				"CNCBRP150W"),
			new SMD( SquareFootMaterialID.CNCBRP175N,		"CNCBRP175N_DESC",				"CNCBRP175N"),
			new SMD( SquareFootMaterialID.CNCBRP175W,		"CNCBRP175W_DESC",				"CNCBRP175W"),
			new SMD( SquareFootMaterialID.INSFBE25,			"INSFBE25_DESC",				"INSFBE25"),
			new SMD( SquareFootMaterialID.INSFBE50,			"INSFBE50_DESC",				"INSFBE50"),
			new SMD( SquareFootMaterialID.INSFBE75,			"INSFBE75_DESC",				"INSFBE75"),
			new SMD( SquareFootMaterialID.INSFBE100,		"INSFBE100_DESC",				"INSFBE100"),
			new SMD( SquareFootMaterialID.CNCS50,			"CNCS50_DESC",					"CNCS50"),
			new SMD( SquareFootMaterialID.CNCS100,			"CNCS100_DESC",					"CNCS100"),
			new SMD( SquareFootMaterialID.CNCS150,			"CNCS150_DESC",					"CNCS150"),
			new SMD( SquareFootMaterialID.CNCS200,			"CNCS200_DESC",					"CNCS200"),
			new SMD( SquareFootMaterialID.CNCS300,			"CNCS300_DESC",					"CNCS300"),
			new SMD( SquareFootMaterialID.CNCSRG8,			"CNCSRG8_DESC",					"CNCSRG8"),
			new SMD( SquareFootMaterialID.CNCSRG8_L,		"CNCSRG8L_DESC",				"CNCSRG8<"),
			new SMD( SquareFootMaterialID.CNCSRG12,			"CNCSRG12_DESC",				"CNCSRG12"),
			new SMD( SquareFootMaterialID.CNCSRG12_L,		"CNCSRG12L_DESC",				"CNCSRG12<"),
			new SMD( SquareFootMaterialID.CNCSRM142,		"CNCSRM142_DESC",				"CNCSRM142"),
			new SMD( SquareFootMaterialID.CNCSRM193,		"CNCSRM193_DESC",				"CNCSRM193"),
			new SMD( SquareFootMaterialID.CNCSRM252,		"CNCSRM252_DESC",				"CNCSRM252"),
			new SMD( SquareFootMaterialID.CNCSRM98,			"CNCSRM98_DESC",				"CNCSRM98"),
			new SMD( SquareFootMaterialID.PLAFSSC25,		"PLAFSSC25_DESC",				"PLAFSSC25"),
			new SMD( SquareFootMaterialID.PLAFSSC50,		"PLAFSSC50_DESC",				"PLAFSSC50")
		};

		/// <summary>
		/// Finds a row by id. With isIDIndex set, the id's integer value is compared with the loop
		/// position rather than the row's stored ID. A value below zero, or at or past the array
		/// length, therefore matches nothing.
		/// </summary>
		private static bool InternalGetSMD(SquareFootMaterialID id, out SMD smd, bool isIDIndex)
		{
			for (int ii = _gblSMD.Length, i = 0; i < ii; i++)
			{
				if (isIDIndex)
				{
					if (i == (int)id)
					{
						smd = _gblSMD[i];
						return true;
					}
				}
				else if (_gblSMD[i].ID == id)
				{
					smd = _gblSMD[i];
					return true;
				}
			}

			// The out value on a miss only satisfies definite assignment. Every caller checks the
			// returned bool first and falls back to its own SFD_NONE or null.
			smd = new SMD(SquareFootMaterialID.SFD_NONE, "", "");
			return false;
		}

		/// <summary>
		/// Matches by reference, not by string contents. A ResourceString newly built from the same
		/// key is a different object, so it fails and the method returns false.
		/// </summary>
		private static bool InternalGetSMD(ResourceString uiName, out SMD smd)
		{
			for (int ii = _gblSMD.Length, i = 0; i < ii; i++)
			{
				if (ReferenceEquals(_gblSMD[i].UIName, uiName))
				{
					smd = _gblSMD[i];
					return true;
				}
			}

			smd = new SMD(SquareFootMaterialID.SFD_NONE, "", "");
			return false;
		}

		/// <summary>
		/// Accepts every id, including ones not in the table.
		/// </summary>
		public static bool IsAvailable(SquareFootMaterialID id)
		{
			return true;
		}

		/// <summary>
		/// Converts a table position to its id. For example, GetID(2) returns MASBL100, and an
		/// out-of-range index returns SFD_NONE.
		/// </summary>
		public static SquareFootMaterialID GetID(int index)
		{
			SMD smd;
			if (InternalGetSMD((SquareFootMaterialID)index, out smd, true))
				return smd.ID;

			return SquareFootMaterialID.SFD_NONE;
		}

		/// <summary>
		/// Works as the reverse of GetUIName. Passing back the instance that GetUIName returned
		/// yields the original id, and any other instance gives SFD_NONE.
		/// </summary>
		public static SquareFootMaterialID GetID(ResourceString uiName)
		{
			SMD smd;
			if (InternalGetSMD(uiName, out smd))
				return smd.ID;

			return SquareFootMaterialID.SFD_NONE;
		}

		/// <summary>
		/// Searches by stored id, so enum values need not match row positions. Returns null for an
		/// id missing from the table.
		/// </summary>
		public static ResourceString GetUIName(SquareFootMaterialID id)
		{
			SMD smd;
			if (InternalGetSMD(id, out smd, false))
				return smd.UIName;

			return null;
		}

		/// <summary>
		/// Uses the same search as GetUIName. GetCode(MASBRK_PP) returns "MASBRK++", and an id
		/// missing from the table gives null.
		/// </summary>
		public static string GetCode(SquareFootMaterialID id)
		{
			SMD smd;
			if (InternalGetSMD(id, out smd, false))
				return smd.Code;

			return null;
		}
	}
}
