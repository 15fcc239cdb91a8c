// Stand-in for the shell framework's definition namespaces Dorrinex.Definitions and
// Dorrinex.Definitions.WinForms: the accounting export (008) imports both but uses none of
// their types, so each holds only an internal marker that makes the namespace exist.
namespace Dorrinex.Definitions
{
    internal static class NamespaceMarker { }
}

namespace Dorrinex.Definitions.WinForms
{
    internal static class NamespaceMarker { }
}
