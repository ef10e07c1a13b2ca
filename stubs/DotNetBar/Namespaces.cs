// Stand-in for DevComponents DotNetBar: namespaces the project's files name in using lines.
namespace DevComponents.DotNetBar.Keyboard { internal static class NamespaceMarker { } }
namespace DevComponents.DotNetBar.Layout { internal static class NamespaceMarker { } }
namespace DevComponents.DotNetBar.Metro { internal static class NamespaceMarker { } }
