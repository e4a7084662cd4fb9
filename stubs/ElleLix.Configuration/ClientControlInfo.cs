// Stand-in for the configuration side (ElleLix.Configuration.GraphicHelper), which is not part of this repository: what it tells of a client control's assemblies.
namespace ElleLix.Configuration.GraphicHelper
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Tells the assemblies a client control needs apart from those of the .NET Framework, which
    /// every machine has and which are not kept with the control.
    /// </summary>
    public static class ClientControlInfo
    {
        private static readonly string[] s_frameworkPublicKeyTokens = { "b77a5c561934e089", "b03f5f7f11d50a3a", "31bf3856ad364e35", "cc7b13ffcd2ddd51" };

        /// <summary>
        /// True for an assembly of the .NET Framework, told by the public key it is signed with.
        /// </summary>
        public static bool IsSystemAssembly(string assemblyFullName)
        {
            byte[] token = new AssemblyName(assemblyFullName).GetPublicKeyToken();
            if (token == null || token.Length == 0)
                return false;
            string text = BitConverter.ToString(token).Replace("-", string.Empty);
            return Array.Exists(s_frameworkPublicKeyTokens, t => string.Equals(t, text, StringComparison.OrdinalIgnoreCase));
        }
    }
}
