/*
 * Profile-scoped rule definition. It resembles FendanexInspectionRule but is tied to a
 * ProfileCode, uses plain bool OnlyRunOnComplete and Enabled flags instead of overridable
 * settings, and has no ViolationArgs.
 */
using System;

namespace Ixrerio.Data.NetworkingModels.RulesEngine
{
    public class ProfileInspectionRule
    {
        public string Id { get; set; }
        public string RuleName { get; set; }
        public string Description { get; set; }
        public string ContentHash { get; set; }
        public string RuleContent { get; set; }
        public DateTime LastModified { get; set; }
        public string RuleType { get; set; }
        public int Version { get; set; }
        public string ProfileCode { get; set; }
        public bool OnlyRunOnComplete { get; set; }
        public bool Enabled { get; set; }
    }
}
