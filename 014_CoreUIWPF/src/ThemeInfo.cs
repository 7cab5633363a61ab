using System.Windows;

// The up-down editors' default template stands in this assembly's themes/generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
