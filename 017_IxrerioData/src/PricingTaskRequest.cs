/*
 * Defines the data-contract messages exchanged for pricing tasks, plus an XML document form of one
 * task result. A PricingTaskRequest comes only from its static factories (create, complete or
 * reclaim) and is then filled with PricingTask entries or with item ids to reclaim, grouped by
 * task GUID. PricingTaskRequestResults collects PricingTaskResult records, and each result can be
 * turned into a PricingTaskResultDoc. That document owns five one-value child elements for the
 * action, user, task GUID, project code and URL, kept in a fixed order. The lazily created
 * collections on requests and tasks are never null when read.
 */
using System.Collections.Generic;
using System;

using System.IO;

using System.Runtime.Serialization;

using Core.Sys;
using Sketch.Interface;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Core.Data;
using Core.Data.Res;

namespace Ixrerio.Data
{
    /// <summary>
    /// Request message; the private constructor routes callers through the Create*Task factories,
    /// so each request starts with the Action set by the factory that made it.
    /// </summary>
    [DataContract]
    public class PricingTaskRequest
    {
        #region Pub Methods
        /// <summary>
        /// Create request: records the profile and project codes and stores the company type as its
        /// integer value, because the CompanyType member is an int.
        /// </summary>
        public static PricingTaskRequest CreateDistributionTask(string profileCode, string projectCode, CompanyTypeEnum companyType)
        {
            var request = new PricingTaskRequest()
                          {
                              Action = PricingTaskAction.Create,
                              ProfileCode = profileCode,
                              ProjectCode = projectCode,
                              CompanyType = (int)companyType
                          };

            return request;
        }

        /// <summary>
        /// Completion request: the pricing task code is stored in ProjectCode, and the original
        /// project's GUID goes into ParentProjectGuid.
        /// </summary>
        public static PricingTaskRequest CreateCompletionTask(string profileCode, string pricingTaskCode, string origProjectGuid, CompanyTypeEnum companyType)
        {
            var request = new PricingTaskRequest()
                          {
                              Action = PricingTaskAction.Complete,
                              ProfileCode = profileCode,
                              ProjectCode = pricingTaskCode,
                              ParentProjectGuid = origProjectGuid,
                              CompanyType = (int)companyType
                          };

            return request;
        }

        /// <summary>
        /// Reclaim request carries only the profile and the company type; the items to reclaim are
        /// added afterwards with AddItemToReclaim.
        /// </summary>
        public static PricingTaskRequest CreateReclaimTask(string profileCode, CompanyTypeEnum companyType)
        {
            var request = new PricingTaskRequest()
                          {
                              Action = PricingTaskAction.Reclaim,
                              ProfileCode = profileCode,
                              CompanyType = (int)companyType
                          };

            return request;
        }

        /// <summary>
        /// No duplicate check, so adding the same PricingTask twice lists it twice.
        /// </summary>
        public void AddPricingTask(PricingTask task)
        {
            TasksToCreate.Add(task);
        }

        /// <summary>
        /// Groups item ids by task GUID, appending to the existing list or starting a new one; for
        /// example ("a",1), ("a",2), ("b",3) yields {"a":[1,2], "b":[3]}. Duplicates are kept, so
        /// adding ("a",1) twice gives [1,1], and a null taskGuid makes the dictionary lookup throw
        /// ArgumentNullException.
        /// </summary>
        public void AddItemToReclaim(string taskGuid, int itemId)
        {
            List<int> itemIdList;
            if(ItemsToReclaim.TryGetValue(taskGuid, out itemIdList))
            {
                itemIdList.Add(itemId);
            }else
            {
                itemIdList = new List<int>(){ itemId };
                ItemsToReclaim[taskGuid] = itemIdList;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Private, so new instances come only from the factories; DataContractSerializer does not
        /// run constructors when it deserializes, so it is unaffected.
        /// </summary>
        private PricingTaskRequest() { }
        #endregion

        #region Properties

        [DataMember]
        public PricingTaskAction Action { get; set; }

        [DataMember]
        public string ProfileCode { get; set; }

        [DataMember]
        public string ProjectCode { get; set; }

        [DataMember]
        public string ParentProjectGuid { get; set; }

        [DataMember]
        public int CompanyType { get; set; }

        /// <summary>
        /// Get-only and created on first read; the ?? also covers a deserialized object whose
        /// backing field was never set, because no constructor ran.
        /// </summary>
        [DataMember]
        public List<PricingTask> TasksToCreate
        {
            get { return _tasksToCreate ?? (_tasksToCreate = new List<PricingTask>()); }
        }

        /// <summary>
        /// Same creation on first read as TasksToCreate; unlike it, this has a private setter, so
        /// only this class or the serializer can replace the whole dictionary.
        /// </summary>
        [DataMember]
        public Dictionary<string, List<int>> ItemsToReclaim
        {
            get { return _itemsToReclaim ?? (_itemsToReclaim = new Dictionary<string, List<int>>()); }
            private set { _itemsToReclaim = value; }
        }

        #endregion

        #region Data Members

        private Dictionary<string, List<int>> _itemsToReclaim;


        private List<PricingTask> _tasksToCreate;
        #endregion
    }

    /// <summary>
    /// One task to create, which gets its identity from the GUID assigned in its constructor.
    /// </summary>
    [DataContract]
    public class PricingTask
    {
        #region Public Methods
        /// <summary>
        /// Each new instance gets a fresh GUID string; because TaskGuid has a private setter,
        /// afterwards it changes only through deserialization, which restores the serialized value
        /// without running this constructor.
        /// </summary>
        public PricingTask()
        {
            TaskGuid = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Same grouping as PricingTaskRequest.AddItemToReclaim: ids are appended per task GUID,
        /// and duplicates are kept.
        /// </summary>
        public void AddItemToReassign(string taskGuid, int itemId)
        {
            List<int> itemIdList;
            if (ItemsToReassign.TryGetValue(taskGuid, out itemIdList))
            {
                itemIdList.Add(itemId);
            }
            else
            {
                itemIdList = new List<int>() { itemId };
                ItemsToReassign[taskGuid] = itemIdList;
            }
        }
        #endregion

        #region Properties
        [DataMember]
        public string User { get; set; }

        [DataMember]
        public string UserEmail { get; set; }

        [DataMember]
        public string TaskGuid { get; private set; }

        [DataMember]
        public int[] ItemIds { get; set; }

        [DataMember]
        public Dictionary<string, List<int>> ItemsToReassign
        {
            get { return _itemsToReassign ?? (_itemsToReassign = new Dictionary<string, List<int>>()); }
        }
        #endregion

        #region Data Members
        private Dictionary<string, List<int>> _itemsToReassign;
        #endregion
    }

    /// <summary>
    /// Response carrying one overall flag and a list of per-task results.
    /// </summary>
    [DataContract]
    public class PricingTaskRequestResults
    {
        #region Pub Methods
         /// <summary>
         /// Appends results in call order with no duplicate check.
         /// </summary>
         public void AddResult(PricingTaskResult result)
        {
            Results.Add(result);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Starts with Sucess set to true and an empty list, so a response with no results reads as
        /// successful.
        /// </summary>
        public PricingTaskRequestResults()
        {
            Sucess = true;
            Results = new List<PricingTaskResult>();
        }
        #endregion

        #region Properties
        [DataMember]
        public PricingTaskAction Action { get; set; }

        [DataMember]
        public bool Sucess { get; set; }

        [DataMember]
        public List<PricingTaskResult> Results { get; set; }
        #endregion
    }

    [DataContract]
    public class PricingTaskResult
    {
        #region Pub Methods
        /// <summary>
        /// Builds a new PricingTaskResultDoc from this result's current values on every call.
        /// </summary>
        public PricingTaskResultDoc GetPricingTaskResultDoc()
        {
            return new PricingTaskResultDoc(this);
        }

        #endregion

        #region Properties
        [DataMember]
        public PricingTaskAction Action { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public string TaskGuid { get; set; }

        [DataMember]
        public string ProjectCode { get; set; }

        [DataMember]
        public string TaskUrl { get; set; }

        #endregion

    }

    /// <summary>
    /// XML form of one task result, tagged PricingTaskAction, with five single-value child
    /// elements.
    /// </summary>
    public class PricingTaskResultDoc : XactDocContained
    {
        #region Public methods

        /// <summary>
        /// this() sets the element tag first; each field then goes into its own child, with User
        /// under the Alias tag, TaskGuid under Identifier and ProjectCode under ClaimID.
        /// </summary>
        public PricingTaskResultDoc(PricingTaskResult result):this()
        {
            _action = new PricingTaskActionDoc { Action = result.Action };
            _alias = new PricintTaskAliasDoc { User = result.User };
            _identifier = new PricintTaskIdentifierDoc { TaskGuid = result.TaskGuid };
            _claimId = new PricintTaskClaimIdDoc { ProjectCode = result.ProjectCode };
            _url = new PricingTaskUrlDoc { Url = result.TaskUrl };

            // Order matters: each AddChildAfter anchors on the child added just before it, giving
            // the order Action, Alias, Identifier, ClaimID, URL; a call moved ahead of its
            // anchor's insertion would have no anchor in place.
            AddChildAtFront(_action);
            AddChildAfter(_action, _alias);
            AddChildAfter(_alias, _identifier);
            AddChildAfter(_identifier, _claimId);
            AddChildAfter(_claimId, _url);
        }

        public PricingTaskResultDoc():base(TagName)
        {}

        public PricingTaskResultDoc(PricingTaskResultDoc peer):base(peer)
        { }

        /// <summary>
        /// Reports the same tag that the constructors pass to the base.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TagName; }
        }

        /// <summary>
        /// Typed overload that only delegates to the base Assign.
        /// </summary>
        public void Assign(PricingTaskResultDoc peer)
        {
            base.Assign(peer);
        }
        /// <summary>
        /// Drops the five child references after the base cleanup.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            _action = null;
            _alias = null;
            _identifier = null;
            _claimId = null;
            _url = null;
        }

        #endregion

        #region documentFormat consts

        private static readonly XMLTag TagName = XMLTagStrings.GetTag("PricingTaskAction");
        #endregion

        #region Data members

        private PricingTaskActionDoc _action;
        private PricintTaskAliasDoc _alias;
        private PricintTaskIdentifierDoc _identifier;
        private PricintTaskClaimIdDoc _claimId;
        private PricingTaskUrlDoc _url;

        #endregion
    }

    /// <summary>
    /// Holds the action as the element's own text value.
    /// </summary>
    public class PricingTaskActionDoc : XactDocContained
    {
        #region Public methods

        public PricingTaskActionDoc() :
            base(TagAction)
        { }

        public PricingTaskActionDoc(PricingTaskActionDoc peer):
            base(peer)
        { }

        protected override XMLTag EleTag
        {
            get { return TagAction; }
        }

        public void Assign(PricingTaskActionDoc peer)
        {
            base.Assign(peer);
        }
        #endregion

        #region Public members
        /// <summary>
        /// Stored as the decimal string of the enum's integer value, so a member with value 2 is
        /// written as "2" and read back with Convert.ToInt32; a null value reads as 0, and
        /// non-numeric text throws FormatException.
        /// </summary>
        public PricingTaskAction Action
        {
            get { return (PricingTaskAction)Convert.ToInt32(base.EleValue); }
            set { base.EleValue = Convert.ToString((int)value); }
        }
        #endregion

        #region Private consts

        private static readonly XMLTag TagAction = XMLTagStrings.GetTag("Action");
        #endregion
    }

    /// <summary>
    /// Element tagged Alias whose text value is the user.
    /// </summary>
    public class PricintTaskAliasDoc : XactDocContained
    {
        #region Public methods

        public PricintTaskAliasDoc() :
            base(TagUser)
        { }

        public PricintTaskAliasDoc(PricintTaskAliasDoc peer):
            base(peer)
        { }

        protected override XMLTag EleTag
        {
            get { return TagUser; }
        }

        public void Assign(PricintTaskAliasDoc peer)
        {
            base.Assign(peer);
        }

        public string User
        {
            get { return base.EleValue; }
            set { base.EleValue = value; }
        }
        #endregion

        #region Private consts

        private static readonly XMLTag TagUser = XMLTagStrings.GetTag("Alias");
        #endregion
    }

    /// <summary>
    /// Element tagged Identifier whose text value is the task GUID.
    /// </summary>
    public class PricintTaskIdentifierDoc : XactDocContained
    {
        #region Public methods

        public PricintTaskIdentifierDoc() :
            base(TagTaskGuid)
        { }

        public PricintTaskIdentifierDoc(PricintTaskIdentifierDoc peer):
            base(peer)
        { }

        protected override XMLTag EleTag
        {
            get { return TagTaskGuid; }
        }

        public void Assign(PricintTaskIdentifierDoc peer)
        {
            base.Assign(peer);
        }

        public string TaskGuid
        {
            get { return base.EleValue; }
            set { base.EleValue = value; }
        }
        #endregion

        #region Private consts

        private static readonly XMLTag TagTaskGuid = XMLTagStrings.GetTag("Identifier");
        #endregion
    }

    /// <summary>
    /// Element tagged ClaimID whose text value is the project code.
    /// </summary>
    public class PricintTaskClaimIdDoc : XactDocContained
    {
        #region Public methods

        public PricintTaskClaimIdDoc() :
            base(TagProjectCode)
        { }

        public PricintTaskClaimIdDoc(PricintTaskClaimIdDoc peer):
            base(peer)
        { }

        protected override XMLTag EleTag
        {
            get { return TagProjectCode; }
        }

        public void Assign(PricintTaskClaimIdDoc peer)
        {
            base.Assign(peer);
        }

        public string ProjectCode
        {
            get { return base.EleValue; }
            set { base.EleValue = value; }
        }
        #endregion

        #region Private consts

        private static readonly XMLTag TagProjectCode = XMLTagStrings.GetTag("ClaimID");
        #endregion
    }

    /// <summary>
    /// Element tagged URL whose text value is the task URL.
    /// </summary>
    public class PricingTaskUrlDoc : XactDocContained
    {
        #region Constructors
        public PricingTaskUrlDoc() :
            base(TagUrl)
        { }

        public PricingTaskUrlDoc(PricingTaskUrlDoc peer) :
            base(peer)
        { }
        #endregion

        #region Properties
        protected override XMLTag EleTag
        {
            get { return TagUrl; }
        }

        #endregion

        #region Pub methods
        public void Assign(PricingTaskUrlDoc peer)
        {
            base.Assign(peer);
        }
        #endregion

        #region Public Props
        public string Url
        {
            get { return base.EleValue; }
            set { base.EleValue = value; }
        }
        #endregion

        #region Data Members

        private static readonly XMLTag TagUrl = XMLTagStrings.GetTag("URL");
        #endregion
    }

}
