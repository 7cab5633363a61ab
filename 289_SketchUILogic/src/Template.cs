/*
 * Loads a saved sketch template and either starts a paste of it into the workspace or renders a
 * preview image of its first level. The template comes from an embedded resource or through the
 * host. Load and GetPreviewImage store their workspace controller and callback in fields, then
 * call LoadSketchDoc with their own completion method. Because each callback is kept in a field,
 * starting a second load before the first completes replaces the stored one. LoadSketchDocComplete
 * clones the template with new IDs, updates wall surfaces, translates group codes and, for older
 * versions, turns legacy item XML into line items on a LineItemPasteInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Linq;
using Sketch.Busi;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;

namespace Sketch.UI.Logic
{
    public class Template
    {
        /// <summary>
        /// An empty resource ID makes LoadSketchDoc fetch the template through the host by name.
        /// </summary>
        public Template()
        {
            _name = "";
            _resID = "";
        }

        /// <summary>
        /// Saves the arguments for LoadComplete, which runs once the document is loaded, possibly
        /// before this method returns when the template is a resource.
        /// </summary>
        public void Load(IWorkspaceController wc, bool combineGroups, Action<bool> callback)
        {
            _loadWC = wc;
            _loadCombineGroups = combineGroups;
            _loadCallback = callback;
            LoadSketchDoc(wc, LoadComplete);
        }

        /// <summary>
        /// A null document means loading failed; the caller is told false and nothing is pasted.
        /// </summary>
        private void LoadComplete(Document pDoc)
        {
            if (pDoc == null)
            {
                if (_loadCallback != null)
                {
                    _loadCallback(false);
                }

                return;
            }

            // ItemCount is read after ConvertItemChildren has run, so TemplateNumItems counts the
            // converted children.
            LineItemPasteInfo lip = pDoc.GetFirstChildOfType<LineItemPasteInfo>();
            int numItems = 0;
            if (lip != null)
            {
                lip.ConvertItemChildren();
                numItems = lip.ItemCount;
            }

            // The paste becomes the workspace's current edit operation. The wall openings below
            // are adjusted on pDoc after it was handed to the op.
            PasteOp op = new PasteOp(_loadWC, UiCore.EDIT_MODE.EM_NORMAL, _loadCombineGroups, true);
            op.IsTemplatePaste = true;
            op.TemplateName = _name;
            op.TemplateNumItems = numItems;
            op.SetPasteDoc(pDoc);
            _loadWC.ResetEditOp(op);

            Document doc = _loadWC.GetDoc();
            // Each door and window opening takes its deduction settings from the working
            // document's preferences, not from the template. DeductOpening is the inverse of the
            // Ignore preference: for example, DoorIgnoreOpening true gives DeductOpening false.
            // Openings of any other type keep their values.
            WallOpenings woArray = new WallOpenings();
            woArray.AddRange(pDoc.AllRecursive<WallOpening>());
            for (int j = 0; j < woArray.Count; j++)
            {
                WOPTypeID wopType = woArray[j].OpeningType;
                if (wopType == WOPTypeID.SKT_WOP_DOOR)
                {
                    woArray[j].DeductOpening = !doc.DocPrefs.DoorIgnoreOpening;
                    woArray[j].DeductOpeningArea = doc.DocPrefs.DoorDeductOpening;
                }

                else if (wopType == WOPTypeID.SKT_WOP_WINDOW)
                {
                    woArray[j].DeductOpening = !doc.DocPrefs.WindowIgnoreOpening;
                    woArray[j].DeductOpeningArea = doc.DocPrefs.WindowDeductOpening;
                }
            }

            if (_loadCallback != null)
            {
                _loadCallback(true);
            }
        }

        /// <summary>
        /// Saves the rectangle and callback for GetPreviewImageComplete, then starts loading the
        /// template.
        /// </summary>
        public void GetPreviewImage(IWorkspaceController wc, Sketch.Sys.Rect rect, Action<object> callback)
        {
            _getPreviewImageRect = rect;
            _getPreviewImageCallback = callback;
            LoadSketchDoc(wc, GetPreviewImageComplete);
        }

        /// <summary>
        /// Passes null to the callback when the document failed to load or holds no level.
        /// </summary>
        private void GetPreviewImageComplete(Document doc)
        {
            if (doc == null)
            {
                if (_getPreviewImageCallback != null)
                {
                    _getPreviewImageCallback(null);
                }

                return;
            }

            // Combines five fixed bits into the build flags given to PrintLevelToDisplay below.
            uint buildFlags = 0;
            SktMath.SetFlag(ref buildFlags, 1u);
            SktMath.SetFlag(ref buildFlags, 2048u);
            SktMath.SetFlag(ref buildFlags, 8192u);
            SktMath.SetFlag(ref buildFlags, 67108864u);
            SktMath.SetFlag(ref buildFlags, 1073741824u);

            // Get level
            List<Level> lvlArray = new List<Level>();
            // Only the first level found is drawn in the preview.
            lvlArray.AddRange(doc.AllRecursive<Level>());
            if (lvlArray.Count < 1)
            {
                if (_getPreviewImageCallback != null)
                {
                    _getPreviewImageCallback(null);
                }

                return;
            }

                BusiHook busiHook = new BusiHook();
                IPrint printer = busiHook.GetPrinter();
                RenderBase2d render = busiHook.GetEngine<RenderBase2d>(SysCore.EngineType.RENDER_2D);
                if (render == null)
                {
                    return;
                }

                if (printer != null)
                {
                    // The renderer is started on the same rectangle that is then given as the
                    // print area.
                    render.Start(_getPreviewImageRect);
                    XDocument xDoc = new XDocument();
                    uint resultFlags = 0;
                    printer.PrintLevelToDisplay(doc, render, _getPreviewImageRect, lvlArray[0].ID, buildFlags, 1.0, 0.0, false,
                        out resultFlags, 1u, false, null, ref xDoc, false);
                }

            if (_getPreviewImageCallback != null)
            {
                // The preview is taken from the renderer as a bitmap.
                object img = render.GetRenderOutput(RenderBase2d.RenderOutputType.Bmp);
                _getPreviewImageCallback(img);
            }
        }

        /// <summary>
        /// A non-empty resource ID is read from a resource stream, and completion runs before this
        /// method returns. Otherwise the host loads the template asynchronously by name, first
        /// asking whether it exists and is shared when Shared is still unknown. The comparison
        /// against an empty string, ignoring case, is only an emptiness check.
        /// </summary>
        public void LoadSketchDoc(IWorkspaceController wc, Action<Document> callback)
        {
            _loadSketchDocWC = wc;
            _loadSketchDocCallback = callback;
            if (String.Compare(_resID, String.Empty, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                // The stream is disposed only after LoadSketchDocComplete returns, because that
                // call runs inside the using block.
                using (Stream res = SktRC.GetStreamResource(_resID))
                {
                    SketchXMLDocument doc = new SketchXMLDocument(res);
                    LoadSketchDocComplete(true, doc);
                }
            }

            else
            {
                // Shared holds the host's answer, so later loads of this template go straight to
                // LoadTemplateAsync; SetCode can reset it to null.
                if (Shared == null)
                {
                    _loadSketchDocWC.GetDoc().Host.IsTemplateSharedAsync(_name, delegate(bool exists, bool shared)
                    {
                        if (exists)
                        {
                            Shared = shared;
                            _loadSketchDocWC.GetDoc().Host.LoadTemplateAsync(Shared.Value, _name, LoadSketchDocComplete);
                        }
                        else
                        {
                            // For a template that does not exist, the callback parameter is called
                            // directly with null, without going through LoadSketchDocComplete.
                            if (callback != null)
                            {
                                callback(null);
                            }
                        }
                    });
                }
                else
                {
                    _loadSketchDocWC.GetDoc().Host.LoadTemplateAsync(Shared.Value, _name, LoadSketchDocComplete);
                }
            }
        }

        /// <summary>
        /// Turns the loaded XML into a Document and finishes it, passing null to the stored
        /// callback when loading failed or the root object is not a Document.
        /// </summary>
        private void LoadSketchDocComplete(bool result, ISketchXMLDocument doc)
        {
            if (result == false)
            {
                if (_loadSketchDocCallback != null)
                {
                    _loadSketchDocCallback(null);
                }

                return;
            }

            // The XML text is encoded as UTF-8 bytes because XInStream is given a byte buffer
            // here.
            byte[] docBuffer = Encoding.UTF8.GetBytes(doc.OuterXml);
            // The template is read into its own manager built from the working document's one, so it
            // shares its units, state variables and host (what the old reader and SetHost were given).
            ObjectsManager man = new ObjectsManager(_loadSketchDocWC.GetDoc().Manager);
            XInStream xInStream = new XInStream(docBuffer);
            Base obj = xInStream.Read(man.CreateRealContainer());
            Document docs = null;
            if (obj.IsA(TypeID.Document))
            {
                docs = (Document)obj;
            }

            if (docs == null)
            {
                if (_loadSketchDocCallback != null)
                {
                    _loadSketchDocCallback(null);
                }

                return;
            }

            // CloneWithNewIDs records each old ID against its new one in fixup, and FixupIDs
            // remaps references inside the clone. The same fixup later lets
            // ConvertTemplateItemsItem map IDs read from the original XML onto the clone.
            Fixup<SktID> fixup = new Fixup<SktID>();
            Document ndoc = docs.CloneWithNewIDs<Document>(fixup);
            ndoc.FixupIDs(fixup);

            UpdateWallSurfacesVisitor visitor = new UpdateWallSurfacesVisitor(true, null, true);
            ndoc.Entertain(visitor);

            List<Group> tgrps = new List<Group>();
            tgrps.AddRange(ndoc.AllRecursive<Group>());
            string sCode1;
            // Every group's code is replaced by the host's translation,
            // TranslatbrimeRelTemplateToDisplay; sCode2 starts empty before each call.
            for (int i = 0, sz = tgrps.Count; i < sz; i++)
            {
                Group grp = tgrps[i];
                sCode1 = grp.Code;

                string sCode2 = "";
                _loadSketchDocWC.GetDoc().Host.TranslatbrimeRelTemplateToDisplay(sCode1, out sCode2);
                grp.Code = sCode2;
            }

            // Conversion runs only when the document's ConvertedVersion is below its Version, and
            // item conversion only when ConvertedVersion is below 122. Setting ConvertedVersion to
            // Version afterwards keeps the clone from being converted again.
            if (ndoc.ConvertedVersion < ndoc.Version)
            {
                ndoc.ConvertClientData();
                if (ndoc.ConvertedVersion < 122)
                {
                    // The original XML is passed along because the legacy item data is read from
                    // the XML, not from the loaded objects.
                    ConvertTemplateItems(ndoc, doc, fixup);
                }

                int nCurVer = ndoc.Version;
                ndoc.ConvertedVersion = nCurVer;
            }

            if (_loadSketchDocCallback != null)
            {
                _loadSketchDocCallback(ndoc);
            }
        }

        public static bool AddDefaultTemplate(IHost iHost, string name, string id)
        {
            return false;
        }

        /// <summary>
        /// Passing null for shared makes the next LoadSketchDoc ask the host again whether the
        /// template is shared.
        /// </summary>
        public void SetCode(bool? shared, string newName)
        {
            _name = newName;
            Shared = shared;
        }

        public string GetCode()
        {
            return _name;
        }

        /// <summary>
        /// Null means not yet known; LoadSketchDoc fills it from the host.
        /// </summary>
        public bool? Shared
        {
            get;
            private set;
        }

        public string GetResID()
        {
            return _resID;
        }

        public void SetResID(string resID)
        {
            _resID = resID;
        }

        /// <summary>
        /// Restarts the counter for group IDs handed out during this conversion. The SKETCHDOCUMENT
        /// element is either the root itself or a child of it. When its first child is a
        /// SKETCHSTRUCTURE, each sibling structure is searched for levels; when it is a
        /// SKETCHLEVEL, the document element is the parent of the levels. Always returns true.
        /// </summary>
        private bool ConvertTemplateItems(Document pSktDoc, ISketchXMLDocument doc, Fixup<SktID> fixup)
        {
            _nextUniqueGrpID = 42949672;

            ISketchXMLElement xProgContainer = doc.DocumentElement;
            if (xProgContainer.Name != "SKETCHDOCUMENT")
            {
                xProgContainer = xProgContainer.GetFirstChildByName(
                    "SKETCHDOCUMENT");
            }

            if (xProgContainer != null)
            {
                if (xProgContainer.FirstChild.Name == "SKETCHSTRUCTURE")
                {
                    for (ISketchXMLElement xStruct = xProgContainer.FirstChild;
                        xStruct != null; xStruct = xStruct.NextSibling)
                    {
                        ConvertTemplateItemsLevel(pSktDoc, xStruct, fixup);
                    }
                }

                else if (xProgContainer.FirstChild.Name == "SKETCHLEVEL")
                {
                    ConvertTemplateItemsLevel(pSktDoc, xProgContainer, fixup);
                }
            }

            return true;
        }

        /// <summary>
        /// Orders refs by group ID, then code, then activity, so equal refs end up next to each
        /// other. For example, (group 3, code B) sorts before (group 5, code A).
        /// </summary>
        private static int CompareLinItemRefsByGrpAndCode(ReqLinItemRef ref1, ReqLinItemRef ref2)
        {
            int grpExp = (ref1.groupSkID - ref2.groupSkID);
            if (grpExp != 0)
            {
                return grpExp;
            }

            int codeExp = String.Compare(ref1.code, ref2.code);
            if (codeExp != 0)
            {
                return codeExp;
            }

            return String.Compare(ref1.act, ref2.act);
        }

        // Helper for conversion to transfer item-doc
        private bool ConvertTemplateItemsLevel(Document pSktDoc, ISketchXMLElement pLevelParentEle, Fixup<SktID> fixup)
        {
            for (ISketchXMLElement pLvlInfo = pLevelParentEle.FirstChild;
                pLvlInfo != null; pLvlInfo = pLvlInfo.NextSibling)
            {
                if (pLvlInfo.Name == "SKETCHLEVEL")
                {
                    List<ReqLinItemRef> reqItems = new List<ReqLinItemRef>();
                    ConvertTemplateItemsObjects(pSktDoc, pLvlInfo, reqItems, fixup);

                    // Add a single LineItemInfo for all calc expressions that reference the same grp/code
                    ConvertTemplateAddItems(pSktDoc, reqItems);
                }
            }

            return true;
        }

        // Helper for conversion to transfer item-doc
        private static bool ConvertTemplateAddItems(Document pSktDoc, List<ReqLinItemRef> reqItems)
        {
            LineItemPasteInfo lip = pSktDoc.GetFirstChildOfType<LineItemPasteInfo>();
            IHost iHost = pSktDoc.Host;
            if (lip == null)
            {
                // The current LineItemPasteInfo takes no client-code flag; it is created under the doc.
                lip = pSktDoc.AddChildObject<LineItemPasteInfo>();
            }

            reqItems.Sort(CompareLinItemRefsByGrpAndCode);
            int firstItemInGroupExpression = -1;
            ExpressionEvaluator ropts = new ExpressionEvaluator();

            for (int rii = 0; rii < reqItems.Count; rii++)
            {
                ReqLinItemRef reqItem = reqItems[rii];

                string calcExp = reqItem.calc;

                // Collapse all calc expressions for this group and code
                if (reqItem.isUserExpression == false)
                {
                    // check for a second item that overlaps this one
                    bool isCollapsed = false;
                    // Advancing rii inside the while loop makes the outer loop skip the refs that
                    // were merged.
                    while ((rii + 1) < reqItems.Count && CompareLinItemRefsByGrpAndCode(reqItem, reqItems[rii + 1]) == 0)
                    {
                        rii++;
                        calcExp += "+" + reqItems[rii].calc;
                        isCollapsed = true;
                    }

                    // if a collapse happens, simplify the expression
                    if (isCollapsed)
                    {
                        // The evaluator is rebuilt with a group's variable rules only when the
                        // group changes; sorting keeps each group's refs together.
                        if (firstItemInGroupExpression != reqItem.groupSkID)
                        {
                            ropts = new ExpressionEvaluator();
                            reqItem.pDim.GetGroup().GetVariableRules(ropts);
                            firstItemInGroupExpression = reqItem.groupSkID;
                        }

                        calcExp = ropts.Simplify(calcExp);
                    }
                }

                string tempCode = null;
                string tempSize = null;
                // The code is split into its code and size pieces to look up the price-list item;
                // when no item is found, nothing is added for this ref.
                iHost.ExtractCodePieces(reqItem.code, out tempCode, out tempSize);
                ISketchTransferItemDoc lineItem = iHost.LoadLineItemFromPriceList(tempCode, tempSize, reqItem.act);
                if (lineItem != null)
                {
                    lineItem.Calc = calcExp;
                    lineItem.RefGrpID = reqItem.groupSkID;
                    lineItem.SketchAlgorithmType = (int)reqItem.algoType;
                    // The waste option is set only when the ref has a non-empty one.
                    if (String.IsNullOrEmpty(reqItem.wasteOption) == false)
                    {
                        lineItem.SetSketchOption("Waste", reqItem.wasteOption);
                    }

                    lip.Add(lineItem);
                }
            }

            return true;
        }

        // Helper for conversion to transfer item-doc
        private bool ConvertTemplateItemsObjects(Document pSktDoc,
            ISketchXMLElement parentEle, List<ReqLinItemRef> itemRefs, Fixup<SktID> fixup)
        {
            for (ISketchXMLElement itemEle = parentEle.FirstChild; itemEle != null; itemEle = itemEle.NextSibling)
            {
                if (itemEle.Name == "SKETCHITEM")
                {
                    ConvertTemplateItemsItem(pSktDoc, itemEle, itemRefs, fixup);
                }

                else
                {
                    ConvertTemplateItemsObjects(pSktDoc, itemEle, itemRefs, fixup);
                }
            }

            return true;
        }

        // Helper for conversion to transfer item-doc
        private bool ConvertTemplateItemsItem(Document pSktDoc,
            ISketchXMLElement itemEle, List<ReqLinItemRef> itemRefs, Fixup<SktID> fixup)
        {
            string codeValue = itemEle.GetAttributeValue("itemClientCode");
            if (String.IsNullOrEmpty(codeValue))
            {
                return false;
            }

            ItemDepr item = new ItemDepr(itemEle, pSktDoc.ConvertedVersion);
            ISketchXMLElement actParentEle = itemEle.FirstChild;
            List<ReqLinItemRef> actItemRefs = new List<ReqLinItemRef>();
            for (; actParentEle != null; actParentEle = actParentEle.NextSibling)
            {
                if (actParentEle.Name == "SKETCHITEMACTIVITY")
                {
                    ItemActivityDepr act = new ItemActivityDepr(actParentEle, item);
                    act.GetRequiredLineItems(actItemRefs);
                }
            }

            if (actItemRefs.Count == 0)
            {
                return false;
            }

            ISketchXMLElement parentEle = itemEle.ParentNode;
            string prntID = parentEle.GetAttributeValue("id");
            SktID prntSktID = 0;
            if (prntID != null)
            {
                // A parent ID such as SKT123 is parsed as 123, then mapped through fixup to the
                // matching ID in the cloned document.
                if (prntID.StartsWith("SKT"))
                {
                    IDMethods.TryParse(prntID.Substring(3), out prntSktID);
                }
            }

            fixup.FixupID(ref prntSktID);
            Base dependent = pSktDoc.GetByID<Base>(prntSktID);
            // Checks the type before fetching the object as Dimensioned.
            if (dependent == null || dependent.IsA(TypeID.Dimensioned) == false)
            {
                return false;
            }

            Dimensioned dim = pSktDoc.GetByID<Dimensioned>(prntSktID);
            if (dim == null)
            {
                return false;
            }

            Group grp = dim.GetGroup();
            int grpID = grp.GrpID;
            // A group without an ID gets the next counter value, so the later sort by group ID
            // keeps unrelated groups apart.
            if (grpID == 0)
            {
                grp.GrpID = _nextUniqueGrpID++;
                grpID = grp.GrpID;
            }

            for (int k = 0; k < actItemRefs.Count; k++)
            {
                ReqLinItemRef itemRef = actItemRefs[k];
                itemRef.groupSkID = grpID;
                itemRef.pDim = dim;

                // Send fully expanded expression for non-user expressions
                if (itemRef.isUserExpression == false && dim.ID != grp.ID)
                {
                    itemRef.calc = dim.FormatLongVarName(itemRef.calc);
                }

                itemRefs.Add(itemRef);
            }

            return true;
        }

        /// <summary>
        /// The name is the template code used with the host; a non-empty resource ID takes
        /// precedence over it when loading.
        /// </summary>
        private string _name;
        private string _resID;
        /// <summary>
        /// Next group ID to hand out during item conversion; reset by ConvertTemplateItems.
        /// </summary>
        private int _nextUniqueGrpID;

        // Load
        private IWorkspaceController _loadWC;
        private bool _loadCombineGroups;
        private Action<bool> _loadCallback;

        // GetPreviewImage
        private Sketch.Sys.Rect _getPreviewImageRect;
        private Action<object> _getPreviewImageCallback;

        // LoadSketchDoc
        private IWorkspaceController _loadSketchDocWC;
        private Action<Document> _loadSketchDocCallback;
    }
}
