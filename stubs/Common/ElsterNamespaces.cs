// Stand-in for Common.* namespaces (outside code) that the power-of-attorney control (003)
// imports without using a type from them; each holds one marker so that the namespace exists.
namespace Common.App.Global.Elster.Common.Extensions { public static partial class ExtensionsMarker { } }
namespace Common.App.Global.Elster.Common.Cards.VdbCard { public static partial class VdbCardMarker { } }
namespace Common.App.Global.Elster.Common.Cards.ComCard { public static partial class ComCardMarker { } }
namespace Common.Business.Global.Elster.ComBusiness.Database { public static partial class DatabaseMarker { } }
namespace Common.Business.Global.Elster.ComBusiness.RConnect { public static partial class RConnectMarker { } }
namespace Common.Business.Global.Elster.ComBusiness.ViewModel.VDB { public static partial class VdbViewModelMarker { } }
namespace Common.BusinessLogic.Global.Elster.VdbLogic.VdbUserForm { public static partial class VdbUserFormMarker { } }
namespace Common.Businesslogic.Global.Elster.VdbLogic.VdbBusinessCase { public static partial class VdbBusinessCaseMarker { } }
namespace Common.Business.Global.Elster.VdbZertifikatsbasierteVollmacht.External.VdbNewAPI { public static partial class VdbNewApiMarker { } }
namespace Common.Business.Global.Elster.Common.VdbMessages { public static partial class VdbMessagesMarker { } }
namespace Interfaces { public static partial class InterfacesMarker { } }
