/*
 * Messenger message published by the sketch properties model to ask the workspace to update; it
 * carries a fixed string key.
 */
using System;
using TinyMessenger;

namespace Shared.Project.SketchProperties
{
    public class SketchPropertiesUpdateWorkspaceMessage : GenericTinyMessage<string>
    {
        private const string Key = "SketchPropertiesUpdateWorkspaceMessage";

        public SketchPropertiesUpdateWorkspaceMessage(Object sender) : base(sender, Key)
        {
        }
    }
}
