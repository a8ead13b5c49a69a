// Stand-in: placeholders so the host namespaces that the plug-in names exist before their stand-ins are written.
namespace BSTBoard { internal static class NamespaceMarker { } }
namespace BSTASICS { internal static class NamespaceMarker { } }
