/*
 * Names where a compared entry exists: source, target or both.
 */
namespace Ixrerio.Busi.PL

   {
   public enum PLCompareExistsIn {Source, Target, Both}
   }
