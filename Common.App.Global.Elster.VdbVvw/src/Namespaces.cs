// Namespaces of this assembly that VdbVvwControl.GridUndKontextmenue.cs imports; no type of them is used yet.
namespace Common.App.Global.Elster.VdbVvw.VdbVvwGlobal
{
    internal static class NamespaceMarker { }
}

namespace Common.App.Global.Elster.VdbVvw.VVW.Features
{
    internal static class NamespaceMarker { }
}

namespace Common.App.Global.Elster.VdbVvw.Features.Context
{
    internal static class NamespaceMarker { }
}
