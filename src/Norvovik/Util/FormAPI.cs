/*
 * Windows API lookup of another program's top-level window by class name and caption (user32
 * FindWindow); IntPtr.Zero when there is none.
 */
using System;
using System.Runtime.InteropServices;

namespace Norvovik.Util
{
    public static class FormAPI
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
    }
}
