using System.Windows;

// The default templates of Core.UI's controls that take theirs by DefaultStyleKey stand in this assembly's themes/generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
