/*
 * Describes a rule without its body: it has every FendanexInspectionRule field except RuleContent,
 * so the content is identified here only through ContentHash, Version and LastModified.
 */
using System;

namespace Ixrerio.Data.NetworkingModels.RulesEngine
{
    public class FendanexInspectionRuleSyncInfo
    {
        public string Id { get; set; }
        public string RuleName { get; set; }
        public string Description { get; set; }
        public OverridableSetting<bool> OnlyRunOnComplete { get; set; }
        public OverridableSetting<bool> Enabled { get; set; }
        public string RuleType { get; set; }
        public ViolationArgs ViolationArgs { get; set; }
        public string ContentHash { get; set; }
        public DateTime LastModified { get; set; }
        public int Version { get; set; }
    }
}
