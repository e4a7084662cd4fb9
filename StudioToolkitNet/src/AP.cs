/*
 * Binds one native StudioToolkit.dll export, returning its result as an unmarshalled raw pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace StudioToolkitNet
{
    public static class AP
    {
        [DllImport("StudioToolkit.dll", EntryPoint = "APGetAppWebPathEx", CharSet = CharSet.Unicode)]
        public static extern IntPtr GetAppWebPathEx();
    }
}
