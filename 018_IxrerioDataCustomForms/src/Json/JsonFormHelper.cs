/*
 * Works on the response data of one form: it adds or removes repeated group instances and resolves
 * the answers an expression reads. The constructor maps every control id to the group that owns
 * it. GetSources then walks an expression tree recursively, and each control reference becomes a
 * group, instance and control key whose answer is fetched through JsonFormUtils.GetAnswer. The
 * template and response data are fixed at construction, so the map reflects the template as it was
 * then.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core.Sys;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Data.CustomForms.Json
{
    public class JsonFormHelper
    {
        #region Fields (5) 

        /// <summary>
        /// Filled once by InitGroupLookupByControlId. Control ids must be unique across all groups,
        /// since a repeated id makes Dictionary.Add throw in the constructor.
        /// </summary>
        private readonly Dictionary<string, JsonFormGroup> _groupLookupByControlId = new Dictionary<string, JsonFormGroup>();
        private readonly JsonFormTemplate _form;

        public Action<string, string, string> RefreshFormAndSaveAfterAnswerChange;
        public Action<bool> ChangeSelectedGroup;
        public Action<string, string> DuplicateGroup;
        public Action<string, string> RemoveGroup;
        public Action UpdateFormOnImageBrowserClose;

        #endregion Fields 

        #region Properties (5) 

        /// <summary>
        /// Expression-bodied, so it asks FormEstData again on every read.
        /// </summary>
        public bool InEstDataAtCreation => FormEstData.InEstDataAtCreation();

        public JsonFormEstData FormEstData { get; }

        public string CultureCode { get; }

        public CultureInfo LogicCultureInfo { get; }

        #endregion Properties 

        #region Constructors (1) 

        public JsonFormHelper(JsonFormTemplate form, JsonFormEstData formEstData, string cultureCode)
        {
            this._form = form;
            // A null LogicCultureCode falls back to en-US, and a culture name the system does not
            // know makes the CultureInfo constructor throw.
            LogicCultureInfo = new CultureInfo(form.LogicCultureCode ?? "en-US");

            this.CultureCode = cultureCode;
            FormEstData = formEstData;

            // Runs after _form is set, because it reads the template's groups.
            InitGroupLookupByControlId();
        }

        #endregion Constructors 

        #region Methods (5) 

        #region Public Methods (2) 

        /// <summary>
        /// Removes the instance from both the dictionary and the order list so they stay in step.
        /// Both Remove calls ignore a missing instance id, but a missing group id throws
        /// KeyNotFoundException.
        /// </summary>
        public void RemoveGroupInstance(string groupId, string instanceId)
        {
            FormEstData.Responses.Groups[groupId].GroupInstances.Remove(instanceId);
            FormEstData.Responses.Groups[groupId].GroupInstanceOrder.Remove(instanceId);
        }

        public void CreateDataForNewGroupInstance(JsonFormGroup group, string instanceId, string idToInsertAfter)
        {
            // Dictionary.Add throws on a repeated instanceId before the order list is touched, so
            // a failure leaves both collections unchanged.
            this.FormEstData.Responses.Groups[group.Id].GroupInstances.Add(instanceId, new ResponseGroupInstance(instanceId, group));

            // IndexOf gives -1 when idToInsertAfter is absent, so idx becomes 0 and the new
            // instance goes first. Example: order [a, b] with insert after a gives idx 1 and order
            // [a, new, b].
            var idx = this.FormEstData.Responses.Groups[group.Id].GroupInstanceOrder.IndexOf(idToInsertAfter) + 1;
            this.FormEstData.Responses.Groups[group.Id].GroupInstanceOrder.Insert(idx, instanceId);
        }

        /// <summary>
        /// Gathers the answer of every control the expression reads, keyed by control id and
        /// resolved relative to the target group instance. A null expression adds nothing.
        /// </summary>
        public ExpressionSources GetSources(string targetGroupId, string targetInstanceId, string targetItemId, IExpression expression)
        {
            var sources = new ExpressionSources(targetGroupId, targetInstanceId, targetItemId);
            SetSourcesForExpression(sources, expression);
            return sources;
        }

        #endregion Public Methods 

        #region Private Methods (2) 

        /// <summary>
        /// Dispatches on ExpressionType. Each helper receives the result of an as cast, so a node
        /// whose class does not match its declared type arrives as null and is skipped. Literals
        /// read no control, and any other type throws.
        /// </summary>
        private void SetSourcesForExpression(ExpressionSources sources, IExpression expression)
        {
            if (expression == null) { return; }

            switch (expression.ExpressionType)
            {
                case Expressions.Enums.ExpressionType.Binary:
                    SetSourcesForBinaryExpression(sources, expression as BinaryExpression);
                    break;
                case Expressions.Enums.ExpressionType.Conditional:
                    SetSourcesForConditionalExpression(sources, expression as ConditionalExpression);
                    break;
                case Expressions.Enums.ExpressionType.ControlReference:
                    SetSourcesForControlReferenceExpression(sources, expression as ControlReferenceExpression);
                    break;
                case Expressions.Enums.ExpressionType.Function:
                    SetSourcesForFunctionExpression(sources, expression as FunctionExpression);
                    break;
                case Expressions.Enums.ExpressionType.Literal:
                    break;
                case Expressions.Enums.ExpressionType.Unary:
                    SetSourcesForUnaryExpression(sources, expression as UnaryExpression);
                    break;
                default:
                    throw new Exception("SetSourcesForExpression: Non-supported expression type.");
            }
        }

        private void SetSourcesForUnaryExpression(ExpressionSources sources, UnaryExpression expression)
        {
            if (expression == null) { return; }

            SetSourcesForExpression(sources, expression.Inner);
        }

        private void SetSourcesForFunctionExpression(ExpressionSources sources, FunctionExpression expression)
        {
            // Visits each argument in order, recursing into nested expressions.
            expression?.Arguments.ForEach(a => SetSourcesForExpression(sources, a));
        }

        private void SetSourcesForBinaryExpression(ExpressionSources sources, BinaryExpression expression)
        {
            if (expression == null) { return; }

            SetSourcesForExpression(sources, expression.Left);
            SetSourcesForExpression(sources, expression.Right);
        }

        private void SetSourcesForConditionalExpression(ExpressionSources sources, ConditionalExpression expression)
        {
            if (expression == null) { return; }

            SetSourcesForExpression(sources, expression.Condition);
            SetSourcesForExpression(sources, expression.Consequent);
            SetSourcesForExpression(sources, expression.Alternative);
        }

        /// <summary>
        /// The first reference to a control id wins and later references to the same id are
        /// skipped. So an expression like A + A adds one entry instead of making Add throw.
        /// </summary>
        private void SetSourcesForControlReferenceExpression(ExpressionSources sources, ControlReferenceExpression expression)
        {
            if (expression == null || sources.AnswerByControlId.ContainsKey(expression.ControlId)) { return; }

            var key = GetResponseAnswerKey(expression.ControlId, sources.TargetGroupId, sources.TargetInstanceId);
            var answer = JsonFormUtils.GetAnswer(FormEstData, key);
            sources.AnswerByControlId.Add(expression.ControlId, answer);
        }

        /// <summary>
        /// A control in the target group resolves to the target instance. A control in another
        /// group resolves to that group's first instance, and the method throws when that group has
        /// more than one instance. An unknown control id throws KeyNotFoundException.
        /// </summary>
        private ResponseAnswerKey GetResponseAnswerKey(string controlId, string targetGroupId, string targetInstanceId)
        {
            var sourceGroupId = _groupLookupByControlId[controlId].Id;

            string instanceId;
            if (targetGroupId == sourceGroupId)
            {
                instanceId = targetInstanceId;
            }
            else
            {
                instanceId = FormEstData.Responses.Groups[sourceGroupId].GroupInstanceOrder.FirstOrDefault();
                if (FormEstData.Responses.Groups[sourceGroupId].GroupInstanceOrder.Count > 1)
                {
                    throw new Exception("GetResponseAnswerKey found more than one instance of a group for a control referenced as a value source in an expression that resides in another group. Controls inside a duplicatable group should never be allowed to be used as a source value outside of the group it resides in.");
                }
            }

            return new ResponseAnswerKey(sourceGroupId, instanceId, controlId);
        }

        private void InitGroupLookupByControlId()
        {
            // The cast requires every group in the template to be a JsonFormGroup, and any other
            // implementation makes it throw.
            _form.Groups.ForEach(grpKvp => {
                grpKvp.Value.Controls.ForEach(cKvp => {
                    _groupLookupByControlId.Add(cKvp.Key, (JsonFormGroup) grpKvp.Value);
                });
            });
        }
        #endregion Private Methods 

        #endregion Methods 
    }
}
