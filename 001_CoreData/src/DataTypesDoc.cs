/*
 * Holds DataTypeDoc children and merges another DATA_TYPES set into this one.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
	public class DataTypesDoc : XactDocContainer<DataTypeDoc>
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DATA_TYPES");

		public DataTypesDoc([NotNull] XactDoc parent) : base(parent, TAG_ID)
		{
			
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_ID;
			}
		}

		/// <summary>
		/// A type already held under the same Name keeps the later LastModifiedTicks, and a type
		/// not held is copied in. Returns false if any per-item Merge failed.
		/// </summary>
		public bool Merge(DataTypesDoc doc)
		{
			var errors = 0;

			foreach (DataTypeDoc item in doc)
			{
			    DataTypeDoc ourDoc;

				if(Get(item.Name, out ourDoc))
				{
					if (!ourDoc.Merge(item))
					{
					    errors++;
					}
				}
				else
				{
					ourDoc = new DataTypeDoc(item);
					Add(ourDoc);
				}
			}

			return errors == 0;
		}
	}
}
