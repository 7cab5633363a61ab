/*
 * Keeps the unit system, state variables and host that sketch objects share, and hands out object
 * IDs from one rising counter. Containers and temporary objects are made through it, and
 * ResequenceDoc uses a private counter to renumber a whole document.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    [Serializable]
    public class ObjectsManager
    {
        public bool IsMetric { get; }
        public StateVariables StateVars { get; }
        public IHost Host { get; private set; }

        /// <summary>
        /// The next ID to hand out; it starts at 1 unless the private constructor sets another
        /// start.
        /// </summary>
        private SktID _nextID;

        public ObjectsManager(bool isMetric, StateVariables sv, IHost host)
        {
            _nextID = (SktID)1;
            IsMetric = isMetric;
            StateVars = sv;
            Host = host;
        }

        /// <summary>
        /// Takes the peer's unit setting, state variables and host, but not its ID counter, so
        /// numbering restarts at 1.
        /// </summary>
        public ObjectsManager(ObjectsManager peer)
        {
            _nextID = (SktID)1;
            IsMetric = peer.IsMetric;
            StateVars = peer.StateVars;
            Host = peer.Host;
        }

        private ObjectsManager(bool isMetric, SktID firstId, StateVariables sv, IHost host)
        {
            _nextID = firstId;
            IsMetric = isMetric;
            StateVars = sv;
            Host = host;
        }

        public static ObjectsManager CreateTestManager(bool isMetric = false)
        {
            StateVariables sv = new StateVariables();
            SketchClientNoOp host = new SketchClientNoOp(sv);
            return new ObjectsManager(isMetric, sv, host);
        }

        /// <summary>
        /// Swaps in a no-op host built on the same state variables, so later host calls still have
        /// a target.
        /// </summary>
        public void DisconnectHost() { Host = new SketchClientNoOp(StateVars); }
        public void ConnectHost(IHost host) { Host = host; }

        public UserPreferences GetUserPrefs() => SysCore.GetUserPrefs(StateVars);
        public DimDefs DimDefs => DimDefs.GetDimDef(IsMetric);

        /// <summary>
        /// Post-increment returns the current value and then advances it: a fresh manager gives 1,
        /// then 2.
        /// </summary>
        public SktID GetUnusedID()
        {
            return _nextID++;
        }

        /// <summary>
        /// Moves the counter past an ID already in use: with _nextID 5, id 9 makes it 10, while id
        /// 3 leaves it at 5.
        /// </summary>
        public void SetIDUsed(SktID id)
        {
            if (id >= _nextID)
                _nextID = id + 1;
        }

        public ObjectsContainer CreateRealContainer() => new ObjectsContainer(this, false);
        public ObjectsContainer CreateTempContainer() => new ObjectsContainer(this, true);
        public ObjectsContainer<T> CreateTempContainer<T>() where T : Base =>
            new ObjectsContainer<T>(this);

        public T CreateTempObject<T>(TypeID typeID) where T : Base
        {
            ObjectsContainer container = CreateTempContainer();
            return container.CreateObject<T>(typeID);
        }

        public T CreateTempObject<T>() where T : Base
        {
            ObjectsContainer tmpContainer = CreateTempContainer();
            TypeID typeID = ObjectsContainer.GetSketchType(typeof(T));
            return tmpContainer.CreateObject<T>(typeID);
        }

        public static void ResequenceDoc(Document doc, SktID firstID)
        {
            ObjectsManager doManager = new ObjectsManager(doc.GetIsMetric(), firstID, doc.Host.StateVars, doc.Host);
            ObjectsContainer doContainer = doManager.CreateRealContainer();
            Document tmpDoc = doContainer.CreateObject<Document>();
            Fixup<SktID> fixup = new Fixup<SktID>();
            // The copy first gives every object a new ID from firstID upward and records
            // old-to-new pairs in fixup; FixupIDs then rewrites stored references before the
            // result is copied back with those IDs kept.
            tmpDoc.CopyFromWithNewIDs(doc, fixup);
            tmpDoc.FixupIDs(fixup);
            doc.CopyFromKeepIDs(tmpDoc);
        }
    }
}
