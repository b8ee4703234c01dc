// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: namespaces the project names in
// using directives without using a type from them. A namespace only shows in the assembly through a type, so
// each holds one internal placeholder.
namespace Microsoft.PointOfService.BaseServiceObjects
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Microsoft.PointOfService.ControlBase
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Microsoft.PointOfService.CoreUtility
{
    internal static class NamespacePlaceholder
    {
    }
}
