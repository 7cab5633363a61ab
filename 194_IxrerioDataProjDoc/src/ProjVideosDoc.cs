/*
 * Holds a project's videos as a VIDEOS element and exposes them as a list of IProjVideoDoc over
 * the element's children. The list wrapper is created on first access to Items and dropped in
 * DestroySubElements, so it is rebuilt against the current element on the next access. It also
 * resolves a mobile project folder by walking up to the project document.
 */
using System.Collections.Generic;
using System.IO;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    public class ProjVideosDoc : XactDoc, IProjVideosDoc
    {
       private static readonly XMLTag    TAG_NAME      = XMLTagStrings.GetTag("VIDEOS");

        private XactDocList<IProjVideoDoc, ProjVideoDoc> _projVideosDoc;

        public IList<IProjVideoDoc> Items
        {
            get
            {
                return _projVideosDoc ??
                       (_projVideosDoc = new XactDocList<IProjVideoDoc, ProjVideoDoc>(this));
            }
        }

        public IProjVideoDoc CreateItem()
        {
            return new ProjVideoDoc();
        }

        public ProjVideosDoc()
            :this(TAG_NAME)
        { }
        
        public ProjVideosDoc(XMLTag tag)
            : base(tag)
        {}

        public ProjVideosDoc([NotNull] ProjVideosDoc peer)
            : base(peer)
        { }

        public ProjVideosDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        public ProjVideosDoc([NotNull] XactDoc parent, XMLTag tagName)
            : base(parent, tagName)
        {}

        protected override XMLTag EleTag
        {
            get{return TAG_NAME;}
        }
        /// <summary>
        /// Returns null when this element has no parent or the project's MobileProjectPath is null
        /// or empty; otherwise it combines the two, e.g. externalPath D:\media with path proj7
        /// gives D:\media\proj7. projInfoDoc serves only as the target for the parent test.
        /// </summary>
        public string GetMobileProjectExternalPath(string externalPath)
        {
            XactDoc projInfoDoc = new XactDoc();
            if (GetParent(projInfoDoc))
            {
                var projDoc = new ProjectDoc();
                GetTopParent(projDoc);

                return string.IsNullOrEmpty(projDoc.Info.MobileProjectPath) 
                    ? null 
                    : Path.Combine(externalPath, projDoc.Info.MobileProjectPath);
            }
            return null;
        }

        protected override void DestroySubElements()
        {
            _projVideosDoc = null;
        }
    }
}
