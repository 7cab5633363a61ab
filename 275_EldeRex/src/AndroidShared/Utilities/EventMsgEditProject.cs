/*
 * Message for a step in project editing; a new instance starts at Begin until State is set to
 * another step.
 */
namespace EldeRex.AndroidShared.Utilities
{
    public class EventMsgEditProject
    {
        public EventMsgEditProject()
        {
            State = EditOperation.Begin;
        }

        public enum EditOperation
        {
            Begin,
            BackButtonPressed,
            ReturnToProjectList
        }

        public EditOperation State { get; set; }
    }
}
