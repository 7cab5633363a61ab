/*
 * Edits a working copy of an exception-items document so changes reach the caller's document only
 * on Save. Save first drops items whose Category is empty, then assigns the copy back onto the
 * original instance.
 */
using Core.Sys;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.MP.ProjPLShared.Model
{
	public class ExceptionItemsModel : IModel
	{
		/// <summary>
		/// Assigning into a new document keeps edits away from the original until Save.
		/// </summary>
		public ExceptionItemsModel([NotNull] ExceptionItemsDoc exceptionItemsDoc, [NotNull] CategoryList categoryList, bool isReadOnly)
		{
			_originalExceptionItemsDoc = exceptionItemsDoc;
            Doc = new ExceptionItemsDoc();
            Doc.Assign(_originalExceptionItemsDoc);
			CategoryList = categoryList;
			IsReadOnly = isReadOnly;
		}

		private ExceptionItemsDoc _originalExceptionItemsDoc;

        [NotNull]
		internal ExceptionItemsDoc Doc { get; private set; }

        [NotNull]
		internal string Name
		{
			// A null name is replaced by an empty string and stored, so the getter never returns
			// null.
			get { return Doc.Name ?? (Doc.Name = string.Empty); }
			set { Doc.Name = value; }
		}

        [NotNull]
		internal CategoryList CategoryList { get; private set; }

		internal bool IsReadOnly { get; private set; }

		internal void Save()
		{
			RemoveEmptyExceptionItem();

            _originalExceptionItemsDoc.Assign(Doc);
		}

        /// <summary>
        /// If the first item has an empty category, only that one is removed. Otherwise the walk
        /// starts at the second item and fetches each following item before a removal, so the next
        /// step is known before the current item goes.
        /// </summary>
        private void RemoveEmptyExceptionItem()        
		{
			ExceptionItemDoc firstItem;
            if (!Doc.GetFirst(out firstItem))
			{
				return;
			}

            if (firstItem.Category.Length == 0)
			{
                Doc.Remove(firstItem);
				return;
			}

			ExceptionItemDoc secondItem = null;
            if (Doc.GetNext(ref firstItem))
			{
				bool HasSecondItem;
				do 
				{
                    HasSecondItem = Doc.GetNext(firstItem, out secondItem);
					if (firstItem.Category.Length == 0)
					{
                        Doc.Remove(firstItem);
					}
					if (HasSecondItem)
					{
						firstItem.CloneReferenceFrom(secondItem);
					}
				} while (HasSecondItem);
			}
		}
	}
}
