/*
 * Carries two independent flags, FromXml and Activated, both false until set.
 */
namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    public class DeploymentActivated
    {
        public bool FromXml { get; set; }
        public bool Activated { get; set; }
    }
}
