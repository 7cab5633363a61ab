/*
 * Gathers the sub-models of a profile-version wizard around an Xm8State. The constructor creates
 * the style part and loads profile version data at once; the select and warning parts and the
 * target version stay null for later steps to fill.
 */
using Core.Busi;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Interface.ITables;


namespace Ixrerio.MP.DataTransfer.Model
{
    public class SPWizardModel : Core.Sys.IModel
	{
        //******
        //
        // Embedded types
        //
        //******
        public enum SPType { None, Style, Select, Warning };
        
        //******
        //
        // Properties
        //
        //******
        internal ProfileVersionData ProfileVersionData { get; private set; }
        public string TargetVersion { get; set; }
        internal SPStyleModel SPStyleModel { get; set; }
        internal SPSelectModel SPSelectModel { get; set; }
        internal SPWarningModel SPWarningModel { get; set; }
        internal IXm8State Xm8State { get; private set; }

        //******
        //
        // Construction
        //
        //******
        public SPWizardModel([NotNull] IXm8State xm8State)
        {
			Xm8State = xm8State;

            // make our style part
            this.SPStyleModel = new SPStyleModel();

            // make our version part, and load our versions
            this.ProfileVersionData = new ProfileVersionData();
            string outErr;
            // Load receives the state stored just above; its error text goes into outErr, which
            // the constructor does not read, so construction finishes whatever Load reports.
            this.ProfileVersionData.Load(Xm8State, out outErr);              
        }
    }
}
