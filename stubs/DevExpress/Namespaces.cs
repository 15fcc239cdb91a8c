// Stand-in for DevExpress namespaces that the parts import without using a type from them;
// each holds one marker so that the namespace exists.
namespace DevExpress.Data.Helpers { public static partial class DataHelpersMarker { } }
namespace DevExpress.Data.Filtering { public static partial class FilteringMarker { } }
namespace DevExpress.Utils.Helpers { public static partial class UtilsHelpersMarker { } }
namespace DevExpress.Utils.Menu { public static partial class UtilsMenuMarker { } }
