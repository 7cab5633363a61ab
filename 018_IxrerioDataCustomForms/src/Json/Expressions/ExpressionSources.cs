/*
 * Carries the target group, instance and item ids, which are fixed at construction. It also holds
 * a lookup of answers by control id; the lookup starts empty and callers fill it.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.CustomForms.Json;

namespace Ixrerio.Data.CustomForms.Json.Expressions
{
    public class ExpressionSources
    {
        public string TargetGroupId { get; }
        public string TargetInstanceId { get; }
        public string TargetItemId { get; }

        public Dictionary<string, IResponseAnswer> AnswerByControlId { get; }

        public ExpressionSources(string targetGroupId, string targetInstanceId, string targetItemId)
        {
            TargetGroupId = targetGroupId;
            TargetInstanceId = targetInstanceId;
            TargetItemId = targetItemId;

            AnswerByControlId = new Dictionary<string, IResponseAnswer>();
        }
    }
}
