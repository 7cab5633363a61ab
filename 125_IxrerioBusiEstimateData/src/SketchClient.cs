// SketchClient: the estimate's host for the sketch component (EstData.SketchHost). The tree lacks the class:
// it stood in the C++ sketch client (see EstData.SketchHost). Written from its callers: Sketch.Interface's
// SketchClientNoOp host (the host used when no estimate is attached) answering the sketch from the open estimate's
// groupings and marks.
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Lets the sketch component read groupings and marks from the estimate it is created for.
    /// </summary>
    public class SketchClient : SketchClientNoOp, ISketchHost
    {
        private readonly EstData _estData;

        public SketchClient(EstData estData) : base(null)
        {
            _estData = estData;
        }

        /// <summary>
        /// The state the estimate's sketch document is made with (EstData.LoadSketchDocument sets it), which this host
        /// answers as IHost.StateVars (281's SketchOperations makes its temporary sketch objects on it).
        /// </summary>
        internal StateVariables SketchState
        {
            set { _stateVars = value; }
        }

        // Named by Ixrerio.Busi's CollabUtils, which turns the sketch refresh off before each item it modifies;
        // no version of SketchClient held it, and nothing in the tree reads it.
        public bool RefreshSketch { get; set; } = true;

        // Named by Ixrerio.MP.EWD's SketchImageInspectionPresenter; no version of SketchClient held them.
        /// <summary>
        /// Raised by the sketch component's roof image downloads; this host runs none, so it is never raised.
        /// </summary>
        public event Action<string, ImageDownloadState> NotifyImageInspectionDownloadStatusUpdate;

        /// <summary>
        /// The estimate's image with this texture id (the sketch names its roof images by texture id); null when none.
        /// </summary>
        public ProjImageDoc GetProjImgByTextureID(string textureId)
        {
            return System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<ProjImageDoc>(_estData.EstimateDoc.Images.Items), x => x.TextureID == textureId);
        }

        /// <summary>
        /// The estimate's full translator (the host's Translator is only Sketch.Interface's ISketchTranslator). Named by
        /// 275's SymbolsFlyout, which shows the symbol names through it; no version of SketchClient held it.
        /// </summary>
        public Ixrerio.Interface.ITables.Translator GetFullFeaturedTranslator()
        {
            return _estData.Translator;
        }

        /// <summary>
        /// The basic info of every sketch symbol of the estimate's state (its SketchSymbols table: the instance's symbols and
        /// the base instance's it does not override); a symbol's categories ("parent|category") are its Description, which
        /// the symbol lists group by.
        /// </summary>
        public override void GetSelectionItemsAsync(Action<Dictionary<int, SymObject>> onComplete)
        {
            _estData.Xm8State.CoreTables.SketchSymbols.GetSelectionItemsAsync(InstanceFilterStyleEnum.BaseInstanceWithOverride, items =>
                onComplete(items?.ToDictionary(x => x.ID, x => new SymObject { Id = x.ID, Instance = x.Instance, Name = x.Name, Description = x.Categories })));
        }

        /// <summary>
        /// The full symbol: its thumbnail and its drawing (the SVG stored as the symbol's bytes).
        /// </summary>
        public override void GetSymbolItemAsync(int instance, int id, Action<SymObject> onComplete)
        {
            var keys = new List<SketchSymbolKey> { new SketchSymbolKey(instance, id) };
            var table = _estData.Xm8State.CoreTables.SketchSymbols;
            byte[] svg = table.GetBytes(keys, false)?.FirstOrDefault()?.Bytes;
            onComplete(new SymObject { Id = id, Instance = instance, Thumbnail = table.GetBytes(keys, true)?.FirstOrDefault()?.Bytes,
                Xml = svg == null ? null : new SketchXMLDocument(svg).DocumentElement });
        }

        /// <summary>
        /// The estimate's roof measurements (property ones as Property), which the sketch imports once each (275's
        /// SketchRenderView.ImportRoofData).
        /// </summary>
        public override List<RoofNameAndId> GetMeasurementNames(bool includeDate)
        {
            return _estData.EstimateDoc.RoofMeasurements.Items.Select(m => new RoofNameAndId { ID = m.ID, DisplayName = m.ProviderName,
                Type = m.IsProperty ? MeasurementType.Property : MeasurementType.Roof, DateImported = m.DateImported }).ToList();
        }

        /// <summary>
        /// A grouping code made from a display name: at most 12 characters, beginning with a letter.
        /// </summary>
        public static string GetValidCodeFromName(string name)
        {
            return SysString.GetValidCodeFromName(name, 12, RS.DEFAULT_START_GROUP_CODE);
        }

        /// <summary>
        /// The group markings of the host: the estimate's marked groupings.
        /// </summary>
        public GroupMarks GroupMarks
        {
            get { return _estData.EstItemsGroupMarks; }
        }

        public Status ExtractElement(int grpID, ref GroupingElement grpElt)
        {
            GroupingDoc grp;
            if (!_estData.Get(grpID, out grp))
            {
                return Status.ErrorUnknown;
            }
            return ExtractElement(grp, ref grpElt);
        }

        public Status ExtractElement(GroupingDoc grp, ref GroupingElement grpElt)
        {
            GroupingDoc parent;
            grpElt.ID = grp.ID;
            grpElt.ParentID = grp.GetGroupParent(out parent) ? parent.ID : 0;
            grpElt.Code = grp.Code;
            grpElt.Description = grp.Desc;
            grpElt.GroupType = (int)grp.Type;
            return Status.OK;
        }

        /// <summary>
        /// The reverse of ExtractMarks: marks the groupings of the given elements (named by Ixrerio.MP.EWD's SketchPresenter,
        /// which narrows the line item dialog to the rooms picked in the sketch; no version of SketchClient held it).
        /// </summary>
        public void GetMarkedRooms(GroupingElementCollection grps, ref GroupMarks marks)
        {
            foreach (GroupingElement element in grps)
            {
                marks.Mark(element.ID);
            }
        }

        public void ExtractMarks(GroupingElementCollection list)
        {
            foreach (int grpID in GroupMarks.GetMarkedGrpIDs())
            {
                var element = new GroupingElement();
                if (ExtractElement(grpID, ref element) == Status.OK)
                {
                    list.Add(element);
                }
            }
        }

        /// <summary>
        /// Redraws the sketch's flooring after a line item's flooring type changed.
        /// </summary>
        public void UpdateFlooring()
        {
            var sketchDoc = _estData.SketchDocument;
            if (sketchDoc != null)
            {
                sketchDoc.UpdateFlooring();
            }
        }

        /// <summary>
        /// Counterpart of HookupEstUICommunicate, called before the estimate's UI exchange is replaced.
        /// </summary>
        public void UnhookEstUICommunicate()
        {
        }

        /// <summary>
        /// Releases the sketch window when the estimate closes.
        /// </summary>
        public void Close()
        {
            UnhookEstUICommunicate();
            Workspace = null;
        }
    }
}
