/*
 * Builds the data behind a signature capture view from an estimate. It takes the state object from
 * EstData, starts with an empty SignatureData, and fills AgreementOptions with code/description
 * pairs read from profile data of the signature-text type. TextCodeAndDesc is the plain pair type
 * used for those options.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;


namespace Ixrerio.MP.Print.Model
{
    public class InsuredSignatureCaptureModel : Core.Sys.IModel
    {
        public EstData  EstData     { get; private set; }
        public IXm8State Xm8State   { get; private set; }

        public SignatureData SignatureData { get; set; }

        /// <summary>
        /// A public field rather than a property, and PopulateTextCombo replaces it with a new
        /// instance.
        /// </summary>
        public ObservableCollection<TextCodeAndDesc> AgreementOptions;
        
        
        public InsuredSignatureCaptureModel(EstData estData)
        {
            EstData         = estData;
            // estData must be non-null and carry a Xm8State, because PopulateTextCombo reads
            // tables through it straight after.
            Xm8State        = estData.Xm8State;
            SignatureData   = new SignatureData();

            PopulateTextCombo();
        }


        private void PopulateTextCombo()
        {
            // The collection is created before the null check, so callers get an empty collection,
            // not null, when no items come back.
            AgreementOptions = new ObservableCollection<TextCodeAndDesc>();

            List<ProfileDataSelectionItem> list = Xm8State.Xm8Tables.ProfileData.GetSelectionItems(ProfileDataTypes.SignatureText);
            if (list == null)
                    return;

            foreach (var item in list)
            {
                AgreementOptions.Add(new TextCodeAndDesc(item.Code, item.Desc));
            }
        }
    }

    public class TextCodeAndDesc
    {
        public string Code { get; set; }
	    public string Desc { get; set; }

        public TextCodeAndDesc(string code, string desc)
        {
            Code = code;
            Desc = desc;
        }
    }
}
