/*
 * Declares a class with no members beyond an empty parameterless constructor, so its instances
 * carry no state.
 */
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Plugin.BaseClasses.Logging;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    public class DeploymentSetting
    {
        public DeploymentSetting()
        {

        }                         
    }
}
