// Stand-in: namespaces of the Enterprise Manager framework that 001's files import without using
// any of their members (Service, SystemExtension.TextInfo, PluginFramework.*, Plugin.BaseClasses.Logging,
// Framework). Each holds one empty type, so that the imports resolve.
namespace Dorrinex.EnterpriseManager.Foundation.Framework.Service
{
    public static partial class ServiceNamespace { }
}

namespace Dorrinex.EnterpriseManager.Foundation.Framework.SystemExtension
{
    public partial class TextInfo { }
}

namespace Dorrinex.EnterpriseManager.PluginFramework
{
    public static partial class PluginFrameworkNamespace { }
}

namespace Dorrinex.EnterpriseManager.PluginFramework.Bases
{
    public static partial class BasesNamespace { }
}

namespace Dorrinex.EnterpriseManager.PluginFramework.Mef
{
    public static partial class MefNamespace { }
}

namespace Dorrinex.EnterpriseManager.Plugin.BaseClasses.Logging
{
    public static partial class LoggingNamespace { }
}

namespace Dorrinex.EnterpriseManager.Framework
{
    public static partial class FrameworkNamespace { }
}
