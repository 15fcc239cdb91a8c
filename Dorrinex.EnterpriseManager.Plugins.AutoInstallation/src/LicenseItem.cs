/*
 * Holds license fields as strings. Assigning Name sets IsValid by whether the name is non-empty,
 * and sets a German error text when it is empty.
 */
namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    public class LicenseItem
    {
        private string _name;
        public string Name { 
            get { return _name; }
            set {
                this.IsValid = !string.IsNullOrEmpty(value);
                // A non-empty name leaves ErrorMsg as it was.
                if (!this.IsValid) {
                    this.ErrorMsg = "Name kann nicht ausgelesen werden.";
                }
                _name = value;
            }
        }
        public string InstallDate { get; set; }
        public string PLZ { get; set; }
        public string Ort { get; set; }
        public string KundenNr { get; set; }
        public string Key { get; set; }
        public string Setup { get; set; }

        /// <summary>
        /// Stays false until Name is first assigned.
        /// </summary>
        public bool IsValid { get; set; }
        public string ErrorMsg { get; set; }
    }
}
