/*
 * Sends a text to another program's window as a WM_COPYDATA message (user32 SendMessage); the
 * receiving window reads it from the COPYDATASTRUCT.
 */
using System;
using System.Runtime.InteropServices;

namespace Norvovik.Util
{
    public class MessageHelper
    {
        public const int WM_COPYDATA = 0x4A;

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        /// <summary>
        /// Nothing is sent to handle 0; the result is what the receiving window returns.
        /// </summary>
        public int sendWindowsStringMessage(int hWnd, int wParam, string msg)
        {
            int result = 0;
            if (hWnd != 0)
            {
                byte[] sarr = System.Text.Encoding.Default.GetBytes(msg);
                COPYDATASTRUCT cds;
                cds.dwData = (IntPtr)100;
                cds.lpData = msg;
                cds.cbData = sarr.Length + 1;
                result = SendMessage(hWnd, WM_COPYDATA, wParam, ref cds);
            }
            return result;
        }
    }
}
