/*
 * Holds a filter's name, description, save flag and tag filter collection beside the state object;
 * the constructor sets only State, so Filters starts null.
 */
using Core.Data;
using Ixrerio.Interface.ITables;


namespace Ixrerio.MP.Print.Model
{
    public class FilterNameModel : Core.Sys.IModel
    {
        public IXm8State State { get; set; }

        public bool SaveEnabled { get; set; }

        public string FilterDesc { get; set; }

        public string FilterName { get; set; }

        public TagFilterCollection Filters { get; set; }



        public FilterNameModel(IXm8State state)
        {
            State = state;
        }
    }
}
