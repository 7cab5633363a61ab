/*
 * Drives estimate writer models over an IXm8State made by Installed, a RealProxy that answers a
 * few calls itself and forwards the rest to EstimateBuilder's blank state. Feature checks read
 * Available, price list locks always succeed, reads return Stored and saves land in Saved. Every
 * interface the blank state returns is wrapped again under the same root, so tables reached
 * through the state share those fields. Because each callback runs before its call returns, the
 * tests can assert right after an async call. The tests check a price list unit change, a note's
 * changed flag, the mortgagee rows and an activity pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Core.Interface.ITables;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.ParameterInfo;
using Ixrerio.MP.EWD.Presenter;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;
using CategoryDoc = Ixrerio.Data.PLDoc.CategoryDoc;
using PLDoc = Ixrerio.Data.PLDoc.PLDoc;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends of the estimate writer's models (142): the price list item check keeps a unit change the user
    /// accepted, a note left alone is not changed, the mortgagee rows keep their Add link and do not store a
    /// refused loan number, and an activity picked while activity defaults are on is the one shown.
    /// </summary>
    public class LinModelMendsTests
    {
        /// <summary>
        /// EstimateBuilder's blank state with the given features available, a translator that shows codes as they
        /// are, and a price list table that grants every lock, hands out Stored and keeps what is saved in Saved.
        /// </summary>
        sealed class Installed : RealProxy
        {
            /// <summary>
            /// Forwarded calls go through this object's RealProxy, so it must be a transparent
            /// proxy.
            /// </summary>
            readonly object _blank;
            /// <summary>
            /// The outermost Installed; nested proxies read and write the root's fields, so Stored,
            /// Saved, Unlocks and the translator are shared across every table reached from the
            /// state.
            /// </summary>
            readonly Installed _root;
            public readonly HashSet<AvailableEnum> Available = new HashSet<AvailableEnum>();
            public PLDoc Stored, Saved;
            public int Unlocks;
            /// <summary>
            /// Built on the first get_Translator and cached on the root, so every later call gets
            /// the same translator.
            /// </summary>
            Ixrerio.Interface.ITables.Translator _translator;

            /// <summary>
            /// A null root makes the first proxy its own root.
            /// </summary>
            Installed(Type type, object blank, Installed root) : base(type) { _blank = blank; _root = root ?? this; }

            public static Installed Make(params AvailableEnum[] available)
            {
                var state = new Installed(typeof(IXm8State), EstimateBuilder.State(), null);
                state.Available.UnionWith(available);
                return state;
            }

            public IXm8State State => (IXm8State)GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // For the async calls the trailing argument is the callback, invoked below before
                // Invoke returns.
                var last = call.ArgCount > 0 ? call.Args[call.ArgCount - 1] : null;
                switch (call.MethodName)
                {
                    case "IsAvailable": return Done(call, _root.Available.Contains((AvailableEnum)call.Args[0]));
                    // Reports a lock on every call with an empty name list, so the caller goes on
                    // as if nothing else held the lock.
                    case "LockAsync": ((Action<bool, string[]>)last)(true, new string[0]); return Done(call, null);
                    case "SelectDocAsync": ((Action<PLDoc, string>)last)(_root.Stored, ""); return Done(call, null);
                    // Args[2] is the saved document; it is kept on the root before the callback
                    // runs, so the test can read it afterwards.
                    case "AddOrUpdateDocAsync": _root.Saved = (PLDoc)call.Args[2]; ((Action<bool>)last)(true); return Done(call, null);
                    // Counts each unlock on the root; the unit-change test expects exactly one.
                    case "Unlock": _root.Unlocks++; return Done(call, true);
                    // A copy is this same proxy, so it gives the same answers as the original.
                    case "ConstructICopy": return Done(call, GetTransparentProxy());
                    case "get_Translator":
                        return Done(call, _root._translator ?? (_root._translator = new Ixrerio.Interface.ITables.Translator(
                            new Core.Interface.ITables.Translator((IGlobalData)null))));
                }
                var reply = (IMethodReturnMessage)RemotingServices.GetRealProxy(_blank).Invoke(msg);
                var type = ((MethodInfo)call.MethodBase).ReturnType;
                // Null and non-interface results pass through unchanged; interface results are
                // wrapped so that their own calls reach this switch too.
                if (reply.ReturnValue == null || !type.IsInterface)
                    return reply;
                return Done(call, new Installed(type, reply.ReturnValue, _root).GetTransparentProxy());
            }

            /// <summary>
            /// The reply carries the call's own arguments back unchanged.
            /// </summary>
            static IMessage Done(IMethodCallMessage call, object result) =>
                new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }

        [Fact]
        public void AUnitChangeAcceptedWithoutActivityPromptsIsSavedInThePriceList()
        {
            var state = Installed.Make();
            var est = new EstData(state.State);
            est.Info.ProjCode = "PLC";
            // The stored list holds the drywall line by the lineal foot.
            var container = new TransferContainerDoc();
            TransferItemDoc line = EstimateLines.Drywall(0);
            container.AddItem(line);
            line = container.Item;
            // The line is stored in the list by the lineal foot; PutToPL copies it into the stored
            // document before the unit changes below.
            line.Unit = "LF";
            state.Stored = new PLDoc();
            var pl = new PriceList(state.Stored);
            var cat = new CategoryDoc();
            line.CatDoc.FillPLCat(pl, cat);
            state.Stored.Categories.Add(cat);
            Assert.True(line.PutToPL(pl, null, null));
            var edpl = new EDPL(est, pl);
            var questions = new List<string>();
            // The warning callback fails the test, and the question callback records the question
            // and answers yes.
            var model = new ModifyPriceListModel(w => Assert.Fail(w), (q, answer) => { questions.Add(q); answer(true); }, edpl);

            // The estimate's line is by the square foot; the user agrees to change the list.
            line.Unit = "SF";
            bool? checkedOk = null;
            // The callback sets checkedOk before this call returns, because the proxy runs each
            // callback inline.
            model.CheckItemInPriceListAsync("PLC", line, est, false, (ok, changed) => checkedOk = ok);

            Assert.True(checkedOk);
            Assert.Single(questions);
            // Reads back the document handed to AddOrUpdateDocAsync, not Stored, so this checks
            // what was saved.
            Assert.Equal("SF", new PriceList(state.Saved).GetItem(Core.Data.Item.BuildCode("DRY", "1/2")).Unit);
            Assert.Equal(1, state.Unlocks);
        }

        [Fact]
        public void AnExistingNoteOpenedAndLeftAloneIsNotChanged()
        {
            var item = TransferItemDoc.Create();
            item.ItemNote = new ItemNoteDoc { Text = @"{\rtf1 Check the roof\par}" };
            var model = new LinNotePadModel(item, Installed.Make().State, false, true);
            // SetPadData loads the note's rich text into the model.
            model.SetPadData(item);
            // The view hands over the editor's plain text, and its rich text once edited.
            var presenter = new LinNotePadPresenter(model) { PlainText = "Check the roof" };

            // Only the editor's plain text was handed over, and it matches the note, so the note
            // counts as unchanged.
            Assert.False(model.IsChanged);

            presenter.RtfContent = @"{\rtf1 Check the roof and gutters\par}";
            Assert.True(model.IsChanged);
        }

        static MortgageeCtrlModel Mortgagees(List<string> warnings)
        {
            // Both features are made available so that the model shows mortgagee rows and their
            // loan number field.
            var state = Installed.Make(AvailableEnum.Mortgagee, AvailableEnum.MortLoanNum).State;
            // ShowWarning collects the warning texts instead of showing them.
            var model = new MortgageeCtrlModel(new EstData(state), state, false, false) { ShowWarning = warnings.Add };
            // The first row's Add link adds the second row.
            model.MortgageeCollection[0].AddLinkCommand.Execute(null);
            return model;
        }

        [Fact]
        public void ALoanNumberAlreadyOnAnotherRowIsNeitherShownNorStored()
        {
            var warnings = new List<string>();
            var model = Mortgagees(warnings);
            model.MortgageeCollection[0].LoanNumText = "L-100";

            MortgageeItem second = model.MortgageeCollection[1];
            second.LoanNumText = "L-100";

            // Entering the first row's number on the second row gives exactly one warning; the box
            // is emptied and the row's document keeps no loan number.
            Assert.Single(warnings);
            Assert.Equal("", second.LoanNumText);
            Assert.True(string.IsNullOrEmpty(second.MortgageDoc.LoanNumber));
        }

        [Fact]
        public void RemovingEmptyRowsKeepsTheFirstRowWithTheAddLink()
        {
            var model = Mortgagees(new List<string>());
            model.MortgageeCollection[1].MortgageeText = "Second Bank";

            // The first row is empty and the second filled; the first row stays because it carries
            // the Add link.
            model.RemoveEmptyMortgagee();

            Assert.Equal(2, model.MortgageeCollection.Count);
            Assert.True(model.MortgageeCollection[0].AddLinkVisible);
            Assert.Equal("Second Bank", model.MortgageeCollection[1].MortgageeText);
        }

        [Fact]
        public void AnActivityPickedWhileActivityDefaultsAreOnIsTheOneShownAndKept()
        {
            var est = new EstData(Installed.Make().State);
            var model = new PricingModel(new EDPL(est, null));
            // A new pricing model starts with activity defaults on.
            Assert.True(model.UseActivityDefaults);
            LegalActivity picked = model.ActivitySelectionItems.Last();

            // The last selection item is picked so that it differs from a first-item default.
            model.SelectedActivity = picked;

            Assert.Same(picked, model.SelectedActivity);
            // Once the defaults are turned off, the picked activity must be the estimate's default
            // activity.
            model.UseActivityDefaults = false;
            Assert.Equal(picked.Activity, est.Prm.DefaultActivity);
        }
    }
}
