namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents a collection of information on the project, as well as containing a valid IProjectDoc interface.
   /// </summary>
   public interface IProjectInfoWithProjectDoc : IProjectInfoDoc
   {
      /// <summary>
      /// Gets the project info
      /// </summary>
      IProjectDoc ProjectDoc
      {
         // Lets code that receives only project info reach the project document that owns it.
         get;
      }
   }
}
