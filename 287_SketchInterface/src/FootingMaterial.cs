
/*
 * Maps footing material ids to a resource string key and a material code, using a small static
 * table. Both public getters share one linear lookup. Each returns null when the id is not in the
 * table.
 */
namespace Sketch.Interface
{
	public class FootingMaterial
	{
		private struct FootMat
		{
			public readonly FootingMaterialID ID;
			public readonly string UiName;
			public readonly string Code;

			internal FootMat(FootingMaterialID id,
				string uiNameRC,
				string code)
			{
				this.ID = id;
				this.UiName = uiNameRC;
				this.Code = code;
			}
		}

		private static readonly FootMat[] gblFooting =
		{
			new FootMat(FootingMaterialID.None, "NONE", ""),
			new FootMat(FootingMaterialID.DeckFooting, "DECK_FOOTING",	"CNCPIERDCY"),
		};

		private static bool InternalGetFM(FootingMaterialID id, out FootMat fm)
		{
			for (int ii = gblFooting.Length, i = 0; i < ii; i++)
			{
				if (gblFooting[i].ID == id)
				{
					fm = gblFooting[i];
					return true;
				}
			}

			// Assigning the out parameter on a miss is required by the language, and callers
			// discard it. So GetCode(DeckFooting) gives "CNCPIERDCY", while an id missing from the
			// table gives null.
			fm = new FootMat(FootingMaterialID.None, "", "");

			return false;
		}

		public static string GetClientResStrID(FootingMaterialID id)
		{
			FootMat fm;
			if (InternalGetFM(id, out fm))
				return fm.UiName;

			return null;
		}

		public static string GetCode(FootingMaterialID id)
		{
			FootMat fm;
			if (InternalGetFM(id, out fm))
				return fm.Code;

			return null;
		}
	}
}
