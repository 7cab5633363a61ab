namespace Ixrerio.UI.VelmeRo
{
   [System.Diagnostics.DebuggerNonUserCode]
   [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
   internal class Resources
   {
      private static System.Resources.ResourceManager resourceMan;

      private static System.Globalization.CultureInfo resourceCulture;

      internal Resources()
      {
      }

      [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
      internal static System.Resources.ResourceManager ResourceManager
      {
         get
         {
            if (object.ReferenceEquals(resourceMan, null))
            {
               System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Ixrerio.UI.VelmeRo.Resources", typeof(Resources).Assembly);
               resourceMan = temp;
            }
            return resourceMan;
         }
      }

      [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
      internal static System.Globalization.CultureInfo Culture
      {
         get { return resourceCulture; }
         set { resourceCulture = value; }
      }
   }
}
