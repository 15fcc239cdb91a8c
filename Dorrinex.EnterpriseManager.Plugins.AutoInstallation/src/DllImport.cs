/*
 * Gathers P/Invoke declarations: user32 FindWindow and SendMessage for locating a window and
 * sending it a message such as WM_CLOSE, plus two cdecl entry points in extsetup.dll that report
 * the client type and check a setup folder. The enum lets GetDorrinexClientTyp's integer result
 * marshal straight into a named value.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    public class DllImport
    {
        /// <summary>
        /// Numbers must equal the native GetDorrinexClientTyp results. Other values arrive
        /// unchecked.
        /// </summary>
        public enum ENUM_DORRINEX_CLIENTTYP
        {
            CLIENT_TYP_UNKNOWN = 0,
            CLIENT_TYP_SINGLEUSER = 1, // Einplatzversion
            CLIENT_TYP_SERVER = 2, // Server
            CLIENT_TYP_WORKSTATION = 3, // Client
            CLIENT_TYP_VARIANTE5 = 4,
            CLIENT_TYP_VARIANTE6 = 5
        };


        /// <summary>
        /// Standard Windows close-window message; sent through SendMessage it asks the target
        /// window to close.
        /// </summary>
        public const int WM_CLOSE = 16; // 0x0010   
                                        
        /// <summary>
        /// SetLastError lets callers read the Win32 error through Marshal.GetLastWin32Error when
        /// FindWindow returns IntPtr.Zero.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("extsetup.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern ENUM_DORRINEX_CLIENTTYP GetDorrinexClientTyp();

        /// <summary>
        /// The StringBuilder is marshalled as a writable buffer sized by its Capacity, so set
        /// Capacity before the call.
        /// </summary>
        [DllImport("extsetup.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsSetupFolderOK(string pszFolder, string pszDestination, StringBuilder pszMsgBuffer);

    }
}
