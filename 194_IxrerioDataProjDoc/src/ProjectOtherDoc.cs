/*
 * Turns a document listing estimate transaction identifiers into a UTF-8 string and back.
 * LoadFromString and SaveToString convert between text and the bytes used by the inherited Load
 * and Save, and report failures through an out reason. The child list element is created on demand
 * by whichever of EstimateTransactions, EstimateTransactionsIds or AddEstimateTransaction runs
 * first, and DestroySubElements drops that cached reference.
 */
namespace Ixrerio.Data.ProjDoc {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using Core.Sys;
	using Ixrerio.Data.Res;

	/// <summary>
	/// this xml block of data is stored as an encrypted blob in contact record
	/// </summary>
	public class ProjectOtherDoc : XactDoc {
		#region XML Buiding classes (standard)
		[SchemaElement(SchemaNameOverride=ELEM_LIST)]
		internal class EstimateTransactionIdsDoc : XactDocContainer<EstimateTransactionIdDoc> {
			public EstimateTransactionIdsDoc (XactDoc parent)
				: base(parent,TAG_ID) {
			}

			public void Clear() {
				EstimateTransactionIdDoc doc ;
				if (GetFirst(out doc)) {
					do {
						Remove(doc) ;
					} while (GetNext(ref doc)) ;
				}
			}

			private static readonly XMLTag	TAG_ID					= XMLTagStrings.GetTag(ELEM_LIST) ;
		}
		[SchemaElement(SchemaNameOverride=ELEM_TRANS)]
		internal class EstimateTransactionIdDoc : XactDocContained {
			public EstimateTransactionIdDoc ()
				: base(TAG_ID)
			{
			}

			public string				Guid {
				get { return ReadString(ATTR_GUID) ; }
				set { Write(ATTR_GUID,value) ; }
			}

			/// <summary>
			/// Returns the stored guid, which is what EstimateTransactions projects each child to.
			/// </summary>
			public override string ToString() {
				return Guid ;
			}
			private static readonly XMLTag		TAG_ID					= XMLTagStrings.GetTag(ELEM_TRANS) ;
			private static readonly XMLTag		ATTR_GUID				= XMLTagStrings.GetTag("guid") ;
		}
		#endregion // XML Buiding classes (standard)

		protected override void DestroySubElements ()
		{
			_transactions = null ;
		}

		/// <summary>
		/// rehydrate the second blob's string data
		/// </summary>
		public bool LoadFromString(string text, out string reason) {

			// Null or empty text clears the document with ResetDoc and counts as a successful
			// load.
			if (String.IsNullOrEmpty(text)) {
				ResetDoc() ;
				reason = null ;
				return true ;
			} else {
				byte[] data		= System.Text.Encoding.UTF8.GetBytes(text) ;
				if (Load(data, false) == false) {
					reason = LastErrorMsg ;
					return false ;
				}
			}
			reason = null ;
			return true ;
		}

		/// <summary>
		/// serialize my XML object into a string to be put into a blob that will later be saved in xmct.xml 'unstructured'
		/// </summary>
		public bool SaveToString(out string text, out string reason) {

			text = null ;
			try {
				byte[] data ;
				// A null byte array is treated like a failed save and reported with the resource
				// message.
				if ((Save(out data, false) == false) || (data == null)) {
					reason		= RS.COULD_NOT_SAVE_ESTIMATE_RECORD ;
					return false ;
				}
				text			= System.Text.Encoding.UTF8.GetString(data, 0, data.Length) ;
				reason			= null ;
				return true ;
			} catch (Exception exc) {
				reason			= exc.Message ;
				return false ;
			}
		}

		public List<string> EstimateTransactions {
			[SchemaMethod(ExcludeFromSchema=true)]
			get {
				if (_transactions == null) {
					_transactions		= new EstimateTransactionIdsDoc(this) ;
				}
				// Builds a new list of guid strings on each call, so changing the returned list
				// does not change the document.
				return _transactions.Select((d) => d.ToString()).ToList() ;
			}
		}

		internal EstimateTransactionIdsDoc EstimateTransactionsIds {
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, Documentation="ADDED:1-11-13 devuser 116936", RequiresReview=true)]
			get {
				if (_transactions == null) {
					_transactions		= new EstimateTransactionIdsDoc(this) ;
				}
				return _transactions ;
			}
		}

		/// <summary>
		/// The guid is not checked for null or for duplicates; calling this twice with one value
		/// adds two entries.
		/// </summary>
		public void AddEstimateTransaction(string guid) {
			var newDoc					= new EstimateTransactionIdDoc() ;

			newDoc.Guid					= guid ;
			if (_transactions == null) {
				_transactions			= new EstimateTransactionIdsDoc(this) ;
			}
			_transactions.Add(newDoc) ;
		}

		private EstimateTransactionIdsDoc	_transactions ;

		private const string				ELEM_LIST		= "estimatetransactionlist" ;
		private const string				ELEM_TRANS		= "estimatetransaction" ;
	}
}
