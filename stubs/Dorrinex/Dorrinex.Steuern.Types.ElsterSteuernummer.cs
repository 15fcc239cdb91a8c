// Stand-in for the shell framework's Dorrinex.Steuern.Types.ElsterSteuernummer (outside code):
// builds the 13-digit ELSTER tax number from the 4-digit tax office number (which carries the
// Land) and the tax number in the Land's own format: office number, "0", and the last 8 digits
// of the local number (district, distinguishing number and check digit).
using System;
using System.Linq;

namespace Dorrinex.Steuern.Types
{
    public static partial class ElsterSteuernummer
    {
        /// <summary>
        /// "9198", "198/123/45678" gives "9198012345678". A number already in the 13-digit format
        /// of this office comes back unchanged. Invalid input throws ArgumentException.
        /// </summary>
        public static string BuildElsterSteuernummer(string finanzamtsNr, string steuernummer)
        {
            var fa = new string((finanzamtsNr ?? string.Empty).Where(char.IsDigit).ToArray());
            if (fa.Length != 4)
                throw new ArgumentException($"Ungültige Finanzamtsnummer '{finanzamtsNr}'", nameof(finanzamtsNr));
            var ziffern = new string((steuernummer ?? string.Empty).Where(char.IsDigit).ToArray());
            if (ziffern.Length == 13 && ziffern.StartsWith(fa) && ziffern[4] == '0')
                return ziffern;
            if (ziffern.Length < 10 || ziffern.Length > 11)
                throw new ArgumentException($"Ungültige Steuernummer '{steuernummer}'", nameof(steuernummer));
            return fa + "0" + ziffern.Substring(ziffern.Length - 8);
        }
    }
}
