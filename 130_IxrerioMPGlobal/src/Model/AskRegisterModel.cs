using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
     /// <summary>
     /// this model class is used when asking user to register the product  
     /// </summary>
     public class AskRegisterModel : IModel
     {
		 /// <summary>
		 /// Holds the answers from a prompt asking the user to register. DontAsk reads and writes
		 /// straight through to CoreState.XCUserData, so that choice lands in the shared user data;
		 /// the checkbox value, DialogResult and DialogAccepted are plain auto-properties. The
		 /// constructor must receive a state whose XCUserData is present before DontAsk is used.
		 /// </summary>
		 public AskRegisterModel(IXm8State coreState)
         {
             CoreState = coreState;
         }

         #region Properties
         public bool dontAsk_IsChecked
         { 
             get; 
             set; 
         }

         public Core.MP.Model.Result DialogResult
         {
             get;
             set;
         }

         public bool DialogAccepted
         {
             get;
             set;
         }

         public bool DontAsk
         {
             get
             {
                 return CoreState.XCUserData.DontAsk;
             }
             set
             {
                 CoreState.XCUserData.DontAsk = value;
             }
         }
         #endregion

         #region private
         private IXm8State CoreState;
         #endregion
     }
} 
