namespace Jalterel.Core.Project
{    
    /// <summary>
    /// None (0) means the normal action goes ahead, so a default value never cancels anything.
    /// </summary>
    public enum NoOPAction
    {
        None,   //perform the normal action
        Cancel, //do nothing
        Change,  //alter the action in some appropriate way
        Ignore  //if it cant be changed, then ignore the op
    }
}
