/*
 * Bundle of host, state, validation and preference objects passed to Call.FromXml, which reads
 * only Host.
 */
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.Busi;
using Sketch.CoreInterface;

namespace Sketch.UI.Logic
{
    public class Hookups
    {
        public IHost Host;
        public StateVariables State;
        public List<ValidationErrorDisplayInfo> Valids;
        public DocumentPreferences DocPrefs;
    }
}
