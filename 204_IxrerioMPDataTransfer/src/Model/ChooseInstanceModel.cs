/*
 * Holds the instances a user can choose from, sorted by name, and the current choice. The second
 * constructor preselects the last used instance from the profile state. Setting IsOkClicked to
 * true writes the chosen key back as the last used instance.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class ChooseInstanceModel : IModel
    {
        public IXm8State Xm8State { get; private set;}

        public bool _okClicked;

        public ChooseInstanceModel([NotNull] Dictionary<int,string> listOfInstances)
        {
            // The list is sorted by display name, not by key, so the default selection is the
            // first name in alphabetical order. An empty dictionary leaves SelectedInstance as the
            // default pair, with key 0 and a null value.
            IOrderedEnumerable<KeyValuePair<int, string>> allDistinct = listOfInstances.OrderBy(q => q.Value);
            ListOfInstances = allDistinct;
            _okClicked = false;
            SelectedInstance = ListOfInstances.FirstOrDefault();
            IsOkClicked = false;
        }

        //new constructor that takes a IXm8state to get the last used instance
        public ChooseInstanceModel([NotNull] Dictionary<int,string> listOfInstances, [NotNull] IXm8State xm8State)
            : this(listOfInstances)
        {
            Xm8State = xm8State;

            string lastUsed = Xm8State.ProfileLastUsed.LastUsedInstance;

            // Keys are compared as text with the stored string, so a stored "12" selects key 12.
            // If nothing matches, the selection from the base constructor stays.
            if (ListOfInstances.Any(s => s.Key.ToString() == lastUsed))
                SelectedInstance = ListOfInstances.First(s => s.Key.ToString() == lastUsed);
        }

        public KeyValuePair<int, string> SelectedInstance { get; set; }

        public IOrderedEnumerable<KeyValuePair<int, string>> ListOfInstances { get; private set; }




        public bool IsOkClicked
        {
            get
            {
                return _okClicked;
            }
            set
            {
                //ensures that an empty selection is not entered
                if (SelectedInstance.Value != "")
                {

                    if (value == true)
                    {
                        Xm8State.ProfileLastUsed.LastUsedInstance = SelectedInstance.Key.ToString();
                    }
                }
                _okClicked = value;
            }

        }
    }
}
