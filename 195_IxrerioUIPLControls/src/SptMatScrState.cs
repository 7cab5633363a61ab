/*
 * Carries selection and focus strings in public fields on a PLScrState subclass, with no logic of
 * its own.
 */
using Ixrerio.MP.PL;

namespace Ixrerio.UI.PLControls 
{

   internal class SptMatScrState : PLScrState 
   {
      public string[] SelSpts;
      public string FocusSpt;
      public string SptCol;

      public string[] SelItms;
      public string FocusItm;

      public SptMatScrState() { }
      
    }
}
