/*
 * Models one package element under the PACKAGE tag with an optional completion date attribute and
 * a lazily created collection of zip entries, and exposes both through IXnPackageDoc.
 */
using System;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ProjDoc.PackageForXn;

namespace Ixrerio.Data.ProjDoc.PackageForXn
{
    public class XnPackageDoc : XactDocContained, IXnPackageDoc
    {
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PACKAGE");
        static readonly XMLTag ATTR_COMPLETE_DATE = XMLTagStrings.GetTag("complete_date");
                
        #region construction and destruction

        public XnPackageDoc() : base(TAG_NAME) { }
        public XnPackageDoc(XnPackageDoc peer) : base(peer) { }

        #endregion construction and destruction

        #region property
        public XWDateTime DateCompleted
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_COMPLETE_DATE); }
            set { Write(ATTR_COMPLETE_DATE, value); }
        }

        public IXnPackageZipsDoc PackageZips
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                // The zips child is created with this package as parent on first read and cached,
                // so repeated reads return the same object until DestroySubElements clears it.
                return _packageZips ?? (_packageZips = new XnPackageZipsDoc(this));
            }
        }
        #endregion property

        #region functions
        DateTime IXnPackageDoc.DateCompleted
        {
            // The interface view works in DateTime, unwrapping the stored XWDateTime on read and
            // wrapping the given value in a new XWDateTime on write.
            get { return DateCompleted.DateTime; }
            set { DateCompleted = new XWDateTime(value); }
        }
        #endregion

        #region XactDoc implementation
        XnPackageZipsDoc _packageZips;
		
        protected override void DestroySubElements()
        {
            // Dropping the cached child makes the next PackageZips read build a fresh one; the
            // base cleanup then runs.
            _packageZips = null;
            base.DestroySubElements();
        }
        #endregion XactDoc implementation
    }
}
