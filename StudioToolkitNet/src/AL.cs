/*
 * Binds one native alarm-acknowledge call, marshaling its five strings as Unicode and returning
 * the native integer.
 */
using System;
using System.Runtime.InteropServices;
namespace StudioToolkitNet
{
    public class AL
    {
        [DllImport("StudioToolkit.dll", EntryPoint = "ALAckAlarms", CharSet = CharSet.Unicode)]
        public static extern int AckAlarms(String szTags, String szTypes, String szComment, String szUser, String szStation);
    }
}
