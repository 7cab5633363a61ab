/*
 * Supplies a collaboration model filled entirely with fixed sample values. The constructor sets
 * the email-related properties, then fills ItemsList with two item view models, and EDPL and both
 * editor models are never assigned. All three abstract visibility flags answer true. The
 * asynchronous item load fetches nothing and only hands on its callback. Because ItemsList is
 * already filled at construction, it can be read whether or not GetAllItemsListAsync is called.
 */
using Core.MP.Model.UI.Extended;
using Core.Sys;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using System;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.EWD.Model.XactContents.Collaboration
{
    /// <summary>
    /// Only the abstract members of CollaborationModelBase are supplied here. Of the base's
    /// settable properties, only those set in the constructor hold values; the rest keep their
    /// defaults.
    /// </summary>
    public class CollaborationModelDesignTime : CollaborationModelBase
    {
        #region Constructor

        /// <summary>
        /// The scalar properties set first do not depend on Initialize, which runs last and only
        /// builds the item list.
        /// </summary>
        public CollaborationModelDesignTime()
        {
            // Setup properties.
            EmailSectionVisible = true;
            InsuredEmail = "sample.insured@mail.example";
            AdjusterEmail = "sample.adjuster@insurer.example";
            // CCAdjuster is true while CCAdjusterLabel and the other label texts stay null.
            CCAdjuster = true;
            // The same RTF text is also used as the Note of the first sample item, so the email
            // area and that note show identical content.
            EmailRtf = "{\\rtf\\ansi\\ansicpg1252\\uc1\\deff0\\deflang1033{\\fonttbl{\\f0 Verdana;}{\\f1 Segoe UI;}}{\\colortbl\\red0\\green0\\blue0 ;\\red255\\green255\\blue255 ;\\red0\\green0\\blue0 ;}{\\*\\defchp\\ltrch\\f1\\fs18\\i0\\b0\\strike0\\ulnone}{\\*\\defpap\\fs24\\sl276\\slmult1}{\\stylesheet{\\*\\ts2\\tsrowd\\sqformat\\trbrdrt\\brdrs\\brdrw15\\brdrcf0\\trbrdrb\\brdrs\\brdrw15\\brdrcf0\\trbrdrl\\brdrs\\brdrw15\\brdrcf0\\trbrdrr\\brdrs\\brdrw15\\brdrcf0\\trbrdrh\\brdrs\\brdrw15\\brdrcf0\\trbrdrv\\brdrs\\brdrw15\\brdrcf0\\trgaph0\\clpadft3\\clpadt75\\clpadfr3\\clpadr75\\clpadfl3\\clpadl0\\clpadfb3\\clpadb0\\tsvertalt\\ltrch\\f1\\fs24\\i0\\b0\\strike0\\ulnone\\fs24\\sl276\\slmult1\\sa180 TableNormal;}{\\*\\ts3\\tsrowd\\sqformat\\trbrdrt\\brdrs\\brdrw15\\brdrcf0\\trbrdrb\\brdrs\\brdrw15\\brdrcf0\\trbrdrl\\brdrs\\brdrw15\\brdrcf0\\trbrdrr\\brdrs\\brdrw15\\brdrcf0\\trbrdrh\\brdrs\\brdrw15\\brdrcf0\\trbrdrv\\brdrs\\brdrw15\\brdrcf0\\trgaph0\\clpadft3\\clpadt75\\clpadfr3\\clpadr75\\clpadfl3\\clpadl0\\clpadfb3\\clpadb0\\tsvertalt\\ltrch\\f1\\fs24\\i0\\b0\\strike0\\ulnone\\fs24\\sl240\\slmult1 TableGrid;}}\\nouicompat\\viewkind4\\paperw12240\\paperh15840\\margl75\\margr75\\margt75\\margb75\\deftab720\\sectd\\pgwsxn12240\\pghsxn15840\\marglsxn75\\margrsxn75\\margtsxn75\\margbsxn75\\headery720\\footery720\\pard\\ltrpar\\fs18\\sl276\\slmult1{\\ltrch\\f1\\i0\\b0\\strike0\\ul This is }{\\ltrch\\f1\\i0\\b0\\strike0\\ulnone an }{\\ltrch\\f1\\i\\b0\\strike0\\ulnone email}{\\ltrch\\f1\\i0\\b0\\strike0\\ulnone  to test }{\\ltrch\\f1\\i0\\b\\strike0\\ulnone RTF}\\par}";
            ResendLinkVisible = false;
            // IsReceiptsRequest stays false, so the model reads as an additional-information
            // request and not a receipts one.
            IsAdditionalInformationRequest = true;

            // AdditionalInfoSectionVisible is never set, so it stays false even though this is an
            // additional-information request.
            Initialize();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a new collection on each call, replacing any earlier ItemsList. Only the
        /// constructor calls it.
        /// </summary>
        private void Initialize()
        {
            // The two items share Room "Garage" and RoomID 3 and differ in ID (0 and 1) and Number
            // (1 and 2). Only the first gets a Note; the second keeps whatever default
            // CollaborationItemViewModel gives it.
            ItemsList = new ObservableCollection<CollaborationItemViewModel>
            {
                new CollaborationItemViewModel
                    {
                        Age = 1,
                        Description = "Bike Rack",
                        ID = 0,
                        Note = "{\\rtf\\ansi\\ansicpg1252\\uc1\\deff0\\deflang1033{\\fonttbl{\\f0 Verdana;}{\\f1 Segoe UI;}}{\\colortbl\\red0\\green0\\blue0 ;\\red255\\green255\\blue255 ;\\red0\\green0\\blue0 ;}{\\*\\defchp\\ltrch\\f1\\fs18\\i0\\b0\\strike0\\ulnone}{\\*\\defpap\\fs24\\sl276\\slmult1}{\\stylesheet{\\*\\ts2\\tsrowd\\sqformat\\trbrdrt\\brdrs\\brdrw15\\brdrcf0\\trbrdrb\\brdrs\\brdrw15\\brdrcf0\\trbrdrl\\brdrs\\brdrw15\\brdrcf0\\trbrdrr\\brdrs\\brdrw15\\brdrcf0\\trbrdrh\\brdrs\\brdrw15\\brdrcf0\\trbrdrv\\brdrs\\brdrw15\\brdrcf0\\trgaph0\\clpadft3\\clpadt75\\clpadfr3\\clpadr75\\clpadfl3\\clpadl0\\clpadfb3\\clpadb0\\tsvertalt\\ltrch\\f1\\fs24\\i0\\b0\\strike0\\ulnone\\fs24\\sl276\\slmult1\\sa180 TableNormal;}{\\*\\ts3\\tsrowd\\sqformat\\trbrdrt\\brdrs\\brdrw15\\brdrcf0\\trbrdrb\\brdrs\\brdrw15\\brdrcf0\\trbrdrl\\brdrs\\brdrw15\\brdrcf0\\trbrdrr\\brdrs\\brdrw15\\brdrcf0\\trbrdrh\\brdrs\\brdrw15\\brdrcf0\\trbrdrv\\brdrs\\brdrw15\\brdrcf0\\trgaph0\\clpadft3\\clpadt75\\clpadfr3\\clpadr75\\clpadfl3\\clpadl0\\clpadfb3\\clpadb0\\tsvertalt\\ltrch\\f1\\fs24\\i0\\b0\\strike0\\ulnone\\fs24\\sl240\\slmult1 TableGrid;}}\\nouicompat\\viewkind4\\paperw12240\\paperh15840\\margl75\\margr75\\margt75\\margb75\\deftab720\\sectd\\pgwsxn12240\\pghsxn15840\\marglsxn75\\margrsxn75\\margtsxn75\\margbsxn75\\headery720\\footery720\\pard\\ltrpar\\fs18\\sl276\\slmult1{\\ltrch\\f1\\i0\\b0\\strike0\\ul This is }{\\ltrch\\f1\\i0\\b0\\strike0\\ulnone an }{\\ltrch\\f1\\i\\b0\\strike0\\ulnone email}{\\ltrch\\f1\\i0\\b0\\strike0\\ulnone  to test }{\\ltrch\\f1\\i0\\b\\strike0\\ulnone RTF}\\par}",
                        Number = 1,
                        Qty = 1,
                        ReportedCost = 158.32,
                        Room = "Garage",
                        RoomID = 3,
                    },
                new CollaborationItemViewModel
                    {
                        Age = 1,
                        Description = "Mountain Bike",
                        ID = 1,
                        Number = 2,
                        Qty = 1,
                        ReportedCost = 1238,
                        Room = "Garage",
                        RoomID = 3,
                    },
            };
        }

        #endregion

        #region Unimplemented/Empty - Interface

        /// <summary>
        /// This auto-property override satisfies the abstract member, and its protected setter is
        /// what lets Initialize assign the list.
        /// </summary>
        public override ObservableCollection<CollaborationItemViewModel> ItemsList { get; protected set; }

        /// <summary>
        /// Value is never set.
        /// </summary>
        public override bool InsuredEmailVisible { get { return true; } }

        /// <summary>
        /// Value is never set.
        /// </summary>
        public override bool AdjusterEmailVisible { get { return true; } }

        /// <summary>
        /// Value is never set.
        /// </summary>
        public override bool EmailRtfVisible { get { return true; } }

        /// <summary>
        /// Loads nothing, because the items already exist from the constructor. The callback is
        /// passed straight to SysAction.RunAction, and ItemsList is left unchanged.
        /// </summary>
        public override void GetAllItemsListAsync(Action onComplete)
        {
            SysAction.RunAction(onComplete);
        }

        #endregion
    }
}
