/*
 * Turns the type-of-loss entries from profile data into display records. Each entry keeps its raw
 * code and description and gains a translated display code and description. The result is sorted
 * by the translated description.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Shared.Data;
using Jalterel.Core.Pricelist;
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
    public class TypeOfLossModel
    {
        private readonly IProfileData _profileData;
        // The state's translator (Core.Interface.ITables'): nothing implements Jalterel.Core.Pricelist's ITranslator.
        private readonly Core.Interface.ITables.Translator _translator;

        public TypeOfLossModel(IProfileData profileData, Core.Interface.ITables.Translator translator)
        {
            _profileData = profileData;
            _translator = translator;
        }

        public List<ProfileDataSelectionItem> TypesOfLoss
        {
            get
            {
                // Reads the profile data on every access; nothing is cached here.
                return _profileData.GetSelectionItems(ProfileDataTypes.TypeOfLoss);
            }
        }

        public List<LossTypeData> TypeOfLossList
        {
            get
            {
                var lossTypes = new List<LossTypeData>();

                // The culture is set on the translator once, before the loop, so every lookup
                // inside it uses the current culture.
                _translator.SetCulture(Cultures.Current, null);
                foreach (var item in TypesOfLoss)
                {
                    var ltd = new LossTypeData();
                    ltd.Code = item.Code;
                    ltd.DisplayCode = _translator.TOLCodeToDisplay(item.Code, string.Empty);
                    ltd.Desc = _translator.TOLDescToDisplay(item.Code, item.Desc);
                    // Keeps the untranslated description beside the translated one.
                    ltd.UntranslatedDesc = item.Desc;
                    lossTypes.Add(ltd);
                }

                // Sorting by translated text means the order can differ between cultures.
                lossTypes = lossTypes.OrderBy(ltd => ltd.Desc).ToList();
                return lossTypes;
            }
        }
    }
}
