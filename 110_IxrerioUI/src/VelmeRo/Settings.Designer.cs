namespace Ixrerio.UI.VelmeRo
{
   [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
   internal sealed class Settings : System.Configuration.ApplicationSettingsBase
   {
      private static Settings defaultInstance = (Settings)System.Configuration.SettingsBase.Synchronized(new Settings());

      public static Settings Default
      {
         get { return defaultInstance; }
      }
   }
}
