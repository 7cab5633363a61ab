/*
 * Pairs a ProjectType with a display label for selection lists. FromProjectType picks the label
 * from the RS resources, and ToString shows the label or, if it is null, the type name.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
    public class ProjectTypeItem
    {
        public ProjectType Type { get; set; }
        
        public string Description { get; set; }

        public ProjectTypeItem(ProjectType type, string description)
        {
            Type = type;
            Description = description;
        }

        public static ProjectTypeItem FromProjectType(ProjectType type)
        {
            // Each condition is tried in turn. A value that matches none of the five project types
            // reaches the throw expression, so ArgumentOutOfRangeException is raised before any
            // item is built.
            var description =
                type == ProjectType.Standard ? Ixrerio.Data.Res.RS.GLOBAL_ESTIMATE :
                type == ProjectType.Valuation ? Ixrerio.Data.Res.RS.GLOBAL_VALUATION :
                type == ProjectType.Valuation360 ? Ixrerio.Data.Res.RS.GLOBAL_VALUATION360 :
                type == ProjectType.PricingTask ? Ixrerio.Data.Res.RS.PRICING_TASK :
                type == ProjectType.FemaFlood ? Ixrerio.Data.Res.RS.GLOBAL_FEMA_FLOOD :
                throw new ArgumentOutOfRangeException("type");
            
            return new ProjectTypeItem(type, description);
        }

        public override string ToString()
        {
            return Description ?? base.ToString();
        }
    }
}
