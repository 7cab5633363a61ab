/*
 * Full rule definition with content, content hash, version and modification time.
 * OnlyRunOnComplete and Enabled are each an OverridableSetting, meaning a default plus
 * string-keyed overrides. ViolationArgs carries the violation details.
 */
using System;

namespace Ixrerio.Data.NetworkingModels.RulesEngine
{
    public class FendanexInspectionRule
    {
        public string Id { get; set; }
        public string RuleName { get; set; }
        public string Description { get; set; }
        public string ContentHash { get; set; }
        public string RuleContent { get; set; }
        public DateTime LastModified { get; set; }
        public string RuleType { get; set; }
        public int Version { get; set; }
        public OverridableSetting<bool> OnlyRunOnComplete { get; set; }
        public OverridableSetting<bool> Enabled { get; set; }
        public ViolationArgs ViolationArgs { get; set; }

    }
}
