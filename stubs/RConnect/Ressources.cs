// Stand-in for RConnect.Definitions.Ressources.* namespaces (outside code) that the
// power-of-attorney control (003) imports without using a type from them; each holds one
// marker so that the namespace exists.
namespace RConnect.Definitions.Ressources.Helper.Message { public static partial class MessageMarker { } }
namespace RConnect.Definitions.Ressources.Stkto { public static partial class StktoMarker { } }
namespace RConnect.Definitions.Ressources.Stkto.Commit { public static partial class CommitMarker { } }
namespace RConnect.Definitions.Ressources.Vdb { public static partial class VdbMarker { } }
