namespace ElleLix.Visualization.Graphics.ModelProxyLibrary
{
    using System.IO;
    using ElleLix.Visualization.Graphics.MAContractsLib;

    /// <summary>
    /// Makes the in-process clients of the model-access contracts (the security proxy, the alarm
    /// view model), from their default implementations found beside this assembly.
    /// </summary>
    public static class ClientFactory
    {
        /// <summary>
        /// The shared instance of <typeparamref name="T"/> when <paramref name="isStatic"/>, else a new one
        /// made with <paramref name="args"/>.
        /// </summary>
        public static T Create<T>(bool isStatic, params object[] args) where T : IContract
        {
            ServiceFactoryImplement.AddResolvePath(Path.GetDirectoryName(typeof(ClientFactory).Assembly.Location));
            return isStatic ? ContractHelper.GetStaticInstance<T>(args) : ContractHelper.CreateInstance<T>(args);
        }
    }
}
