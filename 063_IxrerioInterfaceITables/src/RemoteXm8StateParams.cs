/*
 * Holds a user, a profile code and progress delegates fixed at construction, together with a
 * remote state object and a disconnect flag that callers set later.
 */
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
   public class RemoteXm8StateParams
   {
      /// <summary>
      /// User and profile code are readonly and exposed only through getters, so they cannot change
      /// after construction, unlike RemoteXm8State and Disconnect.
      /// </summary>
      private readonly string                 _user;
      private readonly string                 _profileCode;
      public readonly DynamicProgressDelegates DynamicProgressDelegates;

      public RemoteXm8StateParams(string user, string profileCode, DynamicProgressDelegates dynamicProgressDelegates)
      {
         _user = user;
         _profileCode = profileCode;
         DynamicProgressDelegates = dynamicProgressDelegates;
      }

      public IXm8State RemoteXm8State { get; set; }
      public bool Disconnect { get; set; }

      public string User { get { return _user; } }
      public string ProfileCode { get { return _profileCode; } }
   }
}
