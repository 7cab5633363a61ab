using System.Collections.Generic;

namespace Sketch.Interface
{
    //Group of main level tools - meaning will be in Menu Bar when Menu Bar implemented
    //Such as Annotation, Options, Tools, Window etc...
    public interface IMenuGroup
    {
        /// <summary>
        /// Also decides render order, since ToolBarGroupID order defines ribbon order.
        /// </summary>
        ToolBarGroupID GroupID {get; set;} //like - ToolBarGrpAnnotation or ToolBarGrpOptions 
        string GroupText {get; set;} 
        List<IMenuSubGroup> SubGroups {get; set;}
        
    }
}
