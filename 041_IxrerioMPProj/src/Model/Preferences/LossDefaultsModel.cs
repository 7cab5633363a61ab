/*
 * Edits the loss-defaults section of the project defaults for a preferences page. Values are
 * written straight into that section, and a shared change-flags object records which fields now
 * differ from a snapshot taken at construction. Each setter writes the live document and then
 * compares the new value with the snapshot, so setting a value back to its original clears its
 * flag. Address, type-of-loss and cause-of-loss edits happen elsewhere and are reported through
 * the internal notification methods, which recompute their flags the same way. The type-of-loss
 * and cause-of-loss submodels are given the same live document.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    public class LossDefaultsModel : IPreferenceModel
    {
        public const int CATASTROPHE_CODE_MAX_LENGTH = 15;

        // Backing fields
        private LossDefaultsDoc _doc;
        private LossDefaultsDoc _origLossDoc;

        internal IXm8State Xm8State // Only used internally so does not need to be updatable
        { get; private set; }

        private Core.Data.PreferenceChanges.LossDefaultsChangeFlags _changeFlags;
        
        public LossDefaultsModel(ProjDefaultsDoc doc, ObservableCollection<TypeOfLossInfo> lossTypes,
            Dictionary<string, ObservableCollection<CauseOfLoss>> lossCauses, IXm8State xm8State,
            Core.Data.PreferenceChanges.LossDefaultsChangeFlags changeFlags)
        {
            _doc = doc.LossDefaults;
            _changeFlags = changeFlags;
            // The copy is taken before any edit and is never written afterwards, so it stays the
            // baseline for every comparison in this class.
            _origLossDoc = new LossDefaultsDoc(_doc);
            // AddressDoc refers to the live document's address, so edits made through it land in
            // the document. AddressChanged must be called after those edits to update the flag.
            AddressDoc = _doc.LossAddress;

            Xm8State = xm8State;

            //Copy doc; if you edit doc directly, you won't be able to have a cancel button reset the info.
            TolModel = new DefaultTypeOfLossModel(xm8State, _doc);

            ColModel = new DefaultsCauseOfLossModel(_doc, Xm8State);
        }

        public object ChangeFlags
        {
            get { return _changeFlags; }
        }

        public XWDateTime DateOfLoss
        {
            get { return _doc.DateOfLoss; }
            set
            {
                _doc.DateOfLoss = value;
                // Example: change the date, then set the original date again; Equals returns true
                // and the flag goes back to false.
                _changeFlags.DateOfLossChanged = !value.Equals(_origLossDoc.DateOfLoss);
            }
        }

        public string CatastropheCode
        {
            get { return _doc.CatastropheCode; }
            set
            {
                _doc.CatastropheCode = value;
                _changeFlags.CatCodeChanged = value != _origLossDoc.CatastropheCode;
            }
        }

        public bool UseLastUsedCountry
        {
            get { return _doc.UseLastUsedCountryType; }
            set
            {
                _doc.UseLastUsedCountryType = value;
                _changeFlags.UseLastUsedCountryChanged = !(value == _origLossDoc.UseLastUsedCountryType);
            }
        }

        // ReSharper disable once UnusedMember.Global
        public CountryType LastUsedCountry
        {
            get { return _doc.LastUsedCountry; }
            set
            {
                // Unlike the other setters, this one records no change flag.
                _doc.LastUsedCountry = value;
            }
        }

        internal void AddressChanged()
        {
            // Compare changes without comparing PreferenceId's
            _changeFlags.AddressChanged = !(0 == _origLossDoc.LossAddress.Compare(_doc.LossAddress, true, true));
        }

        internal void TypeOfLossWasChanged([NotNull]string lossTypeCode)
        {
            // The new code is compared as passed in, not read from the live document, so callers
            // must pass the code they just applied.
            _changeFlags.TypeOfLossChanged = _origLossDoc.TypeOfLoss != lossTypeCode;
        }

        internal void CauseOfLossWasChanged()
        {
            // A difference in either the cause code or its text sets the flag.
            _changeFlags.CauseOfLossChanged = _origLossDoc.CauseOfLoss != _doc.CauseOfLoss ||
                _origLossDoc.CauseOfLossTxt != _doc.CauseOfLossTxt; // Documentation sometimes changes
        }

        internal AddressDoc AddressDoc
        { get; private set; }

        public DefaultTypeOfLossModel TolModel
        { get; private set; }

        public DefaultsCauseOfLossModel ColModel
        { get; private set; }
    }
}
