/*
 * Has every ProfileInspectionRule field except RuleContent, so the rule body is represented here
 * only by its ContentHash, Version and LastModified values.
 */
using System;

namespace Ixrerio.Data.NetworkingModels.RulesEngine
{
    public class ProfileInspectionRuleSyncInfo
    {
        public string Id { get; set; }
        public string ProfileCode { get; set; }
        public string RuleName { get; set; }
        public string Description { get; set; }
        public bool OnlyRunOnComplete { get; set; }
        public bool Enabled { get; set; }
        public string RuleType { get; set; }
        public int Version { get; set; }
        public string ContentHash { get; set; }
        public DateTime LastModified { get; set; }
    }
}
