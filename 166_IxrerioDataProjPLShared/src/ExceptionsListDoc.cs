using System;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjPLShared 
{
    /// <summary>
    /// Holds a list of exception lists
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ExceptionsListDoc : XactDocContainer<ExceptionsDoc>
    {
        #region CLASS CONSTANTS

        // Exception List Doc Tags
        private static readonly XMLTag  TAG_NAME = XMLTagStrings.GetTag("EXCEPTIONS_LISTS");

        #endregion

        #region COSNTRUCTORS/DISPOSE FUNCTION

        /// <summary>
        /// Creates a <see cref="ExceptionsListDoc"/> document.
        /// </summary>
        public ExceptionsListDoc() : base( TAG_NAME ) 
        {
        }

        /// <summary>
        /// Creates a <see cref="ExceptionsListDoc"/> document object from a existing  <see cref="ExceptionsListDoc"/>.
        /// </summary>
        /// <param name="peer">The <see cref="ExceptionsListDoc"/> document that needs to be copied.</param>
        public ExceptionsListDoc( [NotNull] ExceptionsListDoc peer ) : base( peer )
        {
        }
        /// <summary>
        /// Creates a <see cref="ExceptionsListDoc"/> document with a user provided parent. If <see cref="ExceptionsListDoc"/> has a
        /// parent, then it is the responsiblity of the parent to destruct <see cref="ExceptionsListDoc"/>
        /// </summary>
        /// <param name="parent"> Parent to use</param>
        public ExceptionsListDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME )
        {
        }

        #endregion

        #region OVERRIDE METHODS

        /// <summary>
        /// Returns the XML tag name.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

        #endregion

        #region METHODS

        /// <summary>
        /// Copies the attributes and the sub-objects from the passed in document.
        /// </summary>
        /// <param name="peer">The <see cref="ExceptionsListDoc"/> document that needs to be copied.</param>
        public void Assign( [NotNull] ExceptionsListDoc peer )
        {
            // Only base-class copying; nothing extra is held here.
            base.Assign( peer );
        }

        #endregion

    }
}
