/*
 * Reads an inspection rule's per-profile settings to decide, for one profile, which items are
 * exempt and whether a description is required and allowed. All the work happens in the
 * constructor. The defaults are that a description is both required and allowed and that no items
 * are exempt; these are kept when the rule, its profile control or the profile is missing. Each
 * container is matched by name for exempt items, or by ID 0 or 1 for the two description flags.
 */
using Core.Data;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Newtonsoft.Json;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;
using System;
using System.Linq;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Required and Allowed Parameter Interpreter for Item02.
    /// </summary>
    public class LanneraRuleParameterInterpreter
    {
        public LanneraRuleParameterInterpreter(InspectionRuleDoc lanneraRuleDoc, string profile)
        {
            IsDescRequired = IsDescAllowed = true;
            ExemptItems = new string[0];
            Profile = profile;

            if (lanneraRuleDoc == null || lanneraRuleDoc.ProfileControl == null || string.IsNullOrEmpty(Profile))
            { return; }

            foreach (InspectionSingleSettingContainerDoc container in lanneraRuleDoc.ProfileControl)
            {
                if (container.Name == InspectionParamName.ExemptIts)
                {
                    bool isExemptItemsSet = false;
                    foreach (var pairDoc in container)
                    {
                        // The profile's own comma-separated entry takes priority, and the first
                        // matching key stops the search. Without a match, the container's default
                        // list is used; an empty string still splits into one empty item.
                        if (pairDoc.Key == profile)
                        {
                            // replace with exemptitems
                            ExemptItems = pairDoc.Value.Split(',');
                            isExemptItemsSet = true;
                            break;
                        }
                    }

                    if (!isExemptItemsSet)
                    {
                        ExemptItems = container.DefaultValue.Split(',');
                    }
                }
                else if (container.ID == 0)
                {
                    try
                    {
                        // DefaultValue holds a JSON array of profiles, and being listed switches
                        // the flag off: for example, ["A","B"] with profile "B" makes a
                        // description not required. Malformed JSON leaves the earlier value in
                        // place.
                        IsDescRequired = !JsonConvert.DeserializeObject<string[]>(container.DefaultValue).Contains(profile);
                        continue;
                    }
                    catch (JsonSerializationException)
                    {
                        continue;
                    }
                    catch (JsonReaderException)
                    {
                        continue;
                    }
                }
                else if(container.ID == 1)
                {
                    try
                    {
                        IsDescAllowed = !JsonConvert.DeserializeObject<string[]>(container.DefaultValue).Contains(profile);
                    }
                    catch (JsonSerializationException)
                    {
                        continue;
                    }
                    catch (JsonReaderException)
                    {
                        continue;
                    }
                }
            }

            // A required description must also be allowed, so this conflict is resolved in favour
            // of allowing it.
            if (IsDescRequired && !IsDescAllowed)
            {
                // set it to true for now, but this might potentially change in the future
                IsDescAllowed = true;
            }
        }

        public string Profile { get; private set; }

        public bool IsDescRequired { get; private set; }

        public bool IsDescAllowed { get; private set; }

        public string[] ExemptItems { get; private set; }
    }
}
