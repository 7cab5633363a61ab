/*
 * Gathers read-only permission flags, defaults, length limits and persistence calls for insured
 * data. The whole record moves through FetchInsuredData and SaveInsuredData as one InsuredData.
 * Addresses are saved one at a time through AddOrUpdateAddress, which also receives the address
 * type the entry had before. CanRequestRoofInsight and CanRequestPropertyInsight return a bool and
 * pass an error string back through an out parameter. HasMeasurementProviders gives its answer
 * through the onComplete callback, not as a return value. Three int properties cap the character
 * counts of project name, insured name and email address.
 */
using System;
using System.Collections.Generic;
using Shared.Data;
using Shared.Data.Interfaces;
using Shared.Enums;
using Shared.Models;
using Shared.Profile.Types;

namespace Ixdalor.Helpers
{
    public interface IInsuredHelper
    {
        bool IsClaimReadOnly { get; }

        bool ShouldDoProjectNameEditingInline { get; }

        bool IsProjectNameReadOnly { get; }

        bool CanEditName { get; }

        bool CanEditAddress { get; }

        bool IsLoggedOut { get; }

        bool IsEmailShown { get; }

        bool IsMortgageesShown { get; }

        bool ShouldBroadcastPostalCodeChange(string addressType);

        bool CanRequestRoofInsight(out string error);

        bool CanRequestPropertyInsight(out string error);

        bool ShouldAttemptProjectRename(string projectNameCandidate);

        List<string> GetAddressTypes();

        string GetProfileCode();

        string GetDefaultPhoneType();

        string GetDefaultAddressType();

        InsuredData FetchInsuredData();

        void SaveInsuredData(InsuredData insuredData);

        int MaxNumberCharsProjectName { get; }

        int MaxNumberCharsInsuredName { get; }

        int MaxNumberCharsEmailAddress { get; }

        void HasMeasurementProviders(bool forProperty, Action<bool> onComplete);

        AddressModel GetDefaultAddressModel();

        bool ShouldForcePrimaryAddress(bool isAdding, int existingAddressCount, bool isAlreadyPrimary);

        void AddOrUpdateAddress(AddressModel addressModel, string originalAddressType);

        List<AddressModel> GetSameAsAddressCandidates(AddressModel currentAddressModel);
    }
}
