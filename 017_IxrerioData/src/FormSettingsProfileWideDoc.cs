/*
 * Container of FormSettingDoc items under the ProfileWide element, attached to a parent doc. It is
 * exposed as an IList<IFormSettingDoc> through an XactDocList created on first use. CreateItem
 * returns a new FormSettingDoc built without a parent, and DestroySubElements drops the cached
 * list so it is rebuilt on the next access.
 */
using Jalterel.Core.Pricelist;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Forms;

namespace Ixrerio.Data
{
    public class FormSettingsProfileWideDoc : XactDocContainer<FormSettingDoc>, IFormSettingsProfileWideDoc, ICollectionDoc<IFormSettingDoc>
    {
        private XactDocList<IFormSettingDoc, FormSettingDoc> _formSettingsProfileWideDoc;
        public FormSettingsProfileWideDoc([NotNull] XactDoc parent) 
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        public IList<IFormSettingDoc> Items
        {
            get
            {
                if (_formSettingsProfileWideDoc == null)
                {
                    // Created once per instance and reused until DestroySubElements resets the
                    // field.
                    _formSettingsProfileWideDoc = new XactDocList<IFormSettingDoc, FormSettingDoc>(this);
                }

                return _formSettingsProfileWideDoc; 
            }
        }
        
        public IFormSettingDoc CreateItem()
        {
            return new FormSettingDoc();
        }

        protected override void DestroySubElements()
        {
            _formSettingsProfileWideDoc = null;
        }

        #region Private Members
        private static readonly XMLTag TAG_NAME = (XMLTagStrings.GetTag("ProfileWide"));
        #endregion
    }
}
