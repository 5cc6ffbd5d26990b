// Stand-in for WPFMitsuControls: the library is not served here (see README).
using System.Windows;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
