using System.Collections.Generic;

namespace Sketch.Interface
{
    //Group of sub-level tools - meaning will be in Menu Bar when Menu Bar implemented - or Ribbon Bar when Ribbon is implemented
    //Such as above Annotation - Point Annotation, Segment Annotation, Label Annotation etc
    //Or above Tools - selection Tools, Building Tools, Pan Tools - and above building tools - room tool, wall tool, etc
    public interface IMenuSubGroup
    {
        /// <summary>
        /// Sub-groups render in the order of their ToolBarGroupID values.
        /// </summary>
        ToolBarGroupID SubGroupID {get; set;} //like - ToolBarGrpSelection - Selection Tools, or ToolBarGrpTools - building Tools (up to 4 virtual rows) or ToolBarGrpAnnotation, ant its sub ann group's
        string SubGroupText {get; set;} //like- Selection Tools
        /// <summary>
        /// Read-only list, so the item set is swapped as a whole rather than edited in place.
        /// </summary>
        IReadOnlyList<IMenuItem> Items {get; set;}
        
    }
}
