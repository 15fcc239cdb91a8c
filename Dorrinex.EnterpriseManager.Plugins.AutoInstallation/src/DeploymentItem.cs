/*
 * Extends InstallationPathItem with a master folder and a remote-updates flag, built empty or from
 * a path.
 */
using Dorrinex.EnterpriseManager.CLI.Base;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    public class DeploymentItem : InstallationPathItem
    {
        public string MasterFolder { get; set; }

        public bool RemoteUpdatesActive { get; set; }

        public DeploymentItem()
        {
        }

        /// <summary>
        /// Hands the path to the base constructor, always with true as its second argument.
        /// </summary>
        public DeploymentItem(string path)
            : base(path, true)
        {
        }
    }
}
