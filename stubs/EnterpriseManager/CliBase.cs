// Stand-in for Dorrinex.EnterpriseManager.CLI.Base.DestinationManager of the Enterprise Manager:
// the folders of an installation (ZMIS = root, CONFIG = root\config, MASTERCONFIG =
// root\master\config) and the process-wide current ZMIS path.
using System;
using System.IO;

namespace Dorrinex.EnterpriseManager.CLI.Base
{
    public partial class DestinationManager : IDisposable
    {
        public enum Destination
        {
            ZMIS,
            CONFIG,
            MASTERCONFIG
        }

        /// <summary>Prozessweit gültiger ZMIS-Pfad.</summary>
        public static string CurrentGlobalZmisPath { get; private set; } = "";

        private string _zmisPath;

        public DestinationManager(string zmisRootPath)
        {
            _zmisPath = zmisRootPath ?? CurrentGlobalZmisPath;
        }

        public static void SetCurrentGlobalZmisPath(string path)
        {
            CurrentGlobalZmisPath = path ?? "";
        }

        public void SetCurrentZmisPath(string path)
        {
            _zmisPath = path ?? "";
        }

        public string GetValue(Destination destination)
        {
            if (string.IsNullOrWhiteSpace(_zmisPath)) return "";
            switch (destination)
            {
                case Destination.CONFIG:
                    return Path.Combine(_zmisPath, "config");
                case Destination.MASTERCONFIG:
                    return Path.Combine(Path.Combine(_zmisPath, "master"), "config");
                default:
                    return _zmisPath;
            }
        }

        public void Dispose()
        {
            _zmisPath = null;
        }
    }
}
