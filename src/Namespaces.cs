// The project's own namespaces that the first commit's `using` lines name. C# knows a namespace only by a type
// declared in it, so each holds an empty marker until a type its users call lands there.
namespace LibDorroLin { internal static class NamespaceMarker { } }
namespace Boomlagoon.JSON { internal static class NamespaceMarker { } }
namespace Howin { internal static class NamespaceMarker { } }
namespace ZP.Core { internal static class NamespaceMarker { } }
namespace ZP.Data { internal static class NamespaceMarker { } }
namespace ZP.Data.Interface { internal static class NamespaceMarker { } }
namespace ZP.Serialize { internal static class NamespaceMarker { } }
