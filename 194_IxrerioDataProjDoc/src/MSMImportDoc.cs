using Core.Sys;
namespace Ixrerio.Data.ProjDoc {
	/// <summary>
	/// used to store mapping informtion for how an MSM file was successfuly added to an existing project.
	/// Only used in MSM Add.
	/// </summary>
	public class MSMImportDoc : XactDoc {

		private static readonly XMLTag TAG_NAME											= XMLTagStrings.GetTag("MSM_IMPORT");

		public MSMImportDoc() : base(TAG_NAME) { }
		public MSMImportDoc(XactDoc parent) : base(parent, TAG_NAME) { }
		public MSMImportDoc(MSMImportDoc peer) : base(peer) { }

		protected override XMLTag EleTag {
			get { return TAG_NAME;  }
		}

		/// <summary>
		/// Cached wrapper for the mappings child; created on first access and cleared when
		/// sub-elements are destroyed.
		/// </summary>
		private MSMMappingsDoc _MSMMappings;

		public MSMMappingsDoc MSMMappings {
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)]
			get {
				if (_MSMMappings == null) {
					_MSMMappings = new MSMMappingsDoc(this);
				}
				return _MSMMappings;
			}
			// Setting copies the given mappings into the existing child through Assign rather than
			// replacing the reference.
			set {
				if (_MSMMappings == null) {
					_MSMMappings = new MSMMappingsDoc(this);
				}
				_MSMMappings.Assign(value);
			}
		}

		protected override void DestroySubElements() {
			// Dropping the cache forces the next access to build a fresh wrapper over the current
			// element.
			_MSMMappings = null;
		}

	}


}
