using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
using System;

namespace ElleLix.Visualization.Graphics.MAContractsLib
{
    /// <summary>
    /// All known services names.
    /// </summary>
    public static class NameConstants
    {
        /// <summary>
        /// The ISecurityProxyImplAssemblyName value.
        /// </summary>
        public const string ISecurityProxyImplAssemblyName = "ElleLix.Visualization.Graphics.SecurityProxyLib.dll";

        /// <summary>
        /// The ISecurityProxyImplTypeName value.
        /// </summary>
        public const string ISecurityProxyImplTypeName = "ElleLix.Visualization.Graphics.SecurityProxyLib.SecurityProxyModel";

        /// <summary>
        /// The IAlarmViewModelImplAssemblyName value.
        /// </summary>
        public const string IAlarmViewModelImplAssemblyName = "ElleLix.Visualization.Graphics.AlarmControlModel.dll";

        /// <summary>
        /// The IAlarmViewModelImplTypeName value.
        /// </summary>
        public const string IAlarmViewModelImplTypeName = "ElleLix.Visualization.Graphics.AlarmControlModel.AlarmControlViewModel";

        /// <summary>
        /// The Type mapping.
        /// </summary>
#pragma warning disable SA1401
        internal static object[,] TypeMapping =
        {
            { typeof(ISecurityProxy), ISecurityProxyImplAssemblyName, ISecurityProxyImplTypeName },
            { typeof(IAlarmControlViewModel), IAlarmViewModelImplAssemblyName, IAlarmViewModelImplTypeName }
        };
#pragma warning restore SA1401
    }
}
