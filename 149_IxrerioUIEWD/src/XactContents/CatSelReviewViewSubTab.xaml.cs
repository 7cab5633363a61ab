/*
 * Adds no behaviour of its own: the class has only an empty constructor over
 * XactContentsSubTabWrapper.
 */
namespace Ixrerio.UI.EWD.XactContents
{
    public class CatSelReviewViewSubTab : XactContentsSubTabWrapper
    {
        #region Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CatSelReviewViewSubTab()
        {
        }

        #endregion Constructor/Destructor
    }
}
