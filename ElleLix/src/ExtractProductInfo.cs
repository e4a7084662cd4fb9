namespace ElleLix
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Handles gathering version numbers and product names from MSI Database
    /// </summary>
    public sealed class ExtractProductInfo
    {
        private const string MSI_DLL = @"msi.dll";
        /// <summary>
        /// The Windows Installer return code that means the enumeration found no related product.
        /// </summary>
        private const uint ERROR_NO_MORE_ITEMS = 259;

        // The following are some of the properties that are supported by MSI.
        static string INSTALLPROPERTY_VERSIONSTRING = "VersionString";
        static string INSTALLPROPERTY_INSTALLEDPRODUCTNAME = "InstalledProductName";

        /// <summary>Private Constructor</summary>
        private ExtractProductInfo() { }

        #region static methods

        /// <summary>Returns the Version # of the product given an upgrade code</summary>
        /// <param name="upgradeCode">Upgrade Code</param>
        /// <returns>product version</returns>
        public static string GetProductVersion(string upgradeCode)
        {
            // 40 characters holds a 38-character product code GUID in braces plus its terminator.
            StringBuilder sb = new StringBuilder(40);
            // Only index 0 is read, so when several products share an upgrade code only the first
            // one is used. Other nonzero error codes fall through and query whatever the buffer
            // holds.
            if (MsiEnumRelatedProducts(upgradeCode, 0, 0, sb) == ERROR_NO_MORE_ITEMS)
                return null;

            // The next 2 lines pass the output from the first call into the second.
            int dummy = new int();
            return GetProductInfo(sb.ToString(), INSTALLPROPERTY_VERSIONSTRING, out dummy);
        }
        /// <summary>Returns the Name of the first product given an upgrade code</summary>
        /// <param name="upgradeCode">upgrade code</param>
        /// <returns>product name</returns>
        public static string GetProductName(string upgradeCode)
        {
            StringBuilder sb = new StringBuilder(40);
            if (MsiEnumRelatedProducts(upgradeCode, 0, 0, sb) == ERROR_NO_MORE_ITEMS)
                return null;

            //The next 2 lines pass the output from the first call into the second.
            int dummy = new int();
            return GetProductInfo(sb.ToString(), INSTALLPROPERTY_INSTALLEDPRODUCTNAME, out dummy);
        }

        /// <summary>Private method which handles MSI API calls</summary>
        /// <param name="product">product</param>
        /// <param name="property">product property</param>
        /// <param name="errno">Error number</param>
        /// <returns>product information</returns>
        private static string GetProductInfo(string product, string property, out int errno)
        {
            errno = 0;

            // On input, length is the buffer capacity; MSI overwrites it with the value length. A
            // value of 512 characters or more makes MSI return a nonzero code, and the method then
            // returns null.
            int length = 512;
            StringBuilder buffer = new StringBuilder(length);
            int uiResult = (int)MsiGetProductInfo(product, property, buffer, ref length);
            // Any nonzero MSI result gives null, and the code is passed back through errno.
            if (uiResult != 0)
            {
                errno = uiResult;
                return null;
            }
            return buffer.ToString();
        }
        #endregion

        #region Win32 API Routines
        [DllImport(MSI_DLL, CharSet = CharSet.Unicode)]
        [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "Cannot have a generic class name as it can be reused")]
        static extern uint MsiGetProductInfo(string product, string property, StringBuilder data, ref int dataLength);

        [DllImport(MSI_DLL, CharSet = CharSet.Unicode)]
        [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "Cannot have a generic class name as it can be reused")]
        static extern uint MsiEnumRelatedProducts(string upgradeCode,
            int reserved,
            int index,
            StringBuilder product);

        #endregion
    }
}
