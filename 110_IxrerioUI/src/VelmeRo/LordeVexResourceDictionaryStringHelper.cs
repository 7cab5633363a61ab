/*
 * Exposes localized captions as read-only instance properties so that XAML can bind to them. Each
 * getter returns an RS resource string on every read. Error is the one caption taken from the Core
 * resources instead of the Ixrerio ones.
 */
using Ixrerio.Data.Res;

namespace Ixrerio.UI.VelmeRo
{
   /// <summary>
   ///    Helper class for accessing Resources needed in XamlWrapper
   /// </summary>
   public class LordeVexResourceDictionaryStringHelper
   {
      public string ID
      {
         get { return RS.ID; }
      }

      public string Send
      {
          get { return RS.GLOBAL_SEND; }
      }

      public string File
      {
         get { return RS.XC_UI_SO_SL_FILE; }
      }

      public string Name
      {
         get { return RS.XC_UI_SO_SL_NAME; }
      }

      public string Profile
      {
         get { return RS.XC_UI_SO_SL_PROFILE; }
      }

      public string BranchNo
      {
         get { return RS.XC_UI_SO_SL_BRANCH_NUM; }
      }

      public string ClaimNo
      {
         get { return RS.XC_UI_SO_SL_CLAIM_NUM; }
      }

      public string Type
      {
         // Type and Size read XNET_UP keys, unlike the XC_UI keys around them.
         get { return RS.XNET_UP_TARGET; }
      }

      public string To
      {
         get { return RS.XC_UI_MSG_SL_TO; }
      }

      public string From
      {
         get { return RS.XC_UI_SO_SL_FROM; }
      }

      public string Date
      {
         get { return RS.XC_UI_SO_SL_DATE; }
      }

      public string Size
      {
         get { return RS.XNET_UP_SIZE; }
      }

      /// <summary>
      /// Comes from the Core resources, not the Ixrerio ones, which also define RS.
      /// </summary>
      public string Error
      {
         get { return global::Core.Data.Res.RS.ERROR; }
      }

      public string Subject
      {
         get { return RS.XC_UI_MSG_SL_SUBJECT; }
      }

      public string Status
      {
         get { return RS.XC_UI_MSG_SL_STATUS; }
      }

      public string RequestAssignment
      {
         get { return RS.XC_UI_SO_SL_REQ_ASSIGN; }
      }

      public string DownloadPriceList
      {
         get { return RS.XC_UI_SO_SL_DL_PL; }
      }

      public string Delete
      {
         get { return RS.GLOBAL_DELETE; }
      }

      /// <summary>
      /// Returns a fixed literal instead of a resource lookup, so this caption is the same in every
      /// language.
      /// </summary>
      public string DumpSmartObjects
      {
         get { return "Dump SOs"; }
      }

      public string Accept
      {
         get { return RS.XC_UI_SO_SL_ACCEPT; }
      }

      public string Info
      {
         get { return RS.XC_UI_SO_SL_INFO; }
      }

      public string Reject
      {
         get { return RS.XC_UI_SO_SL_REJECT; }
      }

      public string Reply
      {
         get { return RS.XC_UI_MSG_SL_REPLY; }
      }

      public string Resend
      {
         get { return RS.XC_UI_MSG_SL_RESEND; }
      }

      public string Add
      {
         get { return RS.IXRERIO_ADD; }
      }

      public string View
      {
         get { return RS.XC_UI_MSG_SL_VIEW; }
      }

   }
}
