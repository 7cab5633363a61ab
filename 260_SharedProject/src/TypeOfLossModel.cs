/*
 * Turns the profile's type-of-loss selection items into LossTypeData records whose codes and
 * descriptions are translated for the current culture, sorted by translated description. Both
 * properties query afresh on every read, so each access to TypeOfLossList re-reads the items and
 * builds a new list.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Shared.Data;
using Jalterel.Core.Pricelist;
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
    public class TypeOfLossModel
    {
        private readonly IProfileData _profileData;
        private readonly ITranslator _translator;

        public TypeOfLossModel(IProfileData profileData, ITranslator translator)
        {
            _profileData = profileData;
            _translator = translator;
        }

        public List<ProfileDataSelectionItem> TypesOfLoss => _profileData.GetSelectionItems(ProfileDataTypes.TypeOfLoss);

        public List<LossTypeData> TypeOfLossList
        {
            get
            {
                var typeOfLossList = new List<LossTypeData>();
                
                // The culture is set before the loop so that every translator call below uses
                // Cultures.Current.
                _translator.SetCulture(Cultures.Current);
                
                foreach (var tol in TypesOfLoss)
                {
                    var lossType = new LossTypeData();
                    lossType.Code = tol.Code;
                    lossType.DisplayCode = _translator.TOLCodeToDisplay(tol.Code, string.Empty);
                    lossType.Desc = _translator.TOLDescToDisplay(tol.Code, tol.Desc);
                    // The raw description is kept beside the translated Desc.
                    lossType.UntranslatedDesc = tol.Desc;
                    
                    typeOfLossList.Add(lossType);
                }
                
                // Sorting uses the translated Desc, so the order can differ from one culture to
                // another.
                typeOfLossList = typeOfLossList.OrderBy(ltd => ltd.Desc).ToList();
                return typeOfLossList;
            }
        }
    }
}
