using System;

namespace opcxml
{
    /// <summary>
    /// The OPC DA codes the gateway compares with values a classic server returns.
    /// </summary>
    partial class OpcErrorCode
    {
        internal const int E_FAIL = unchecked((int)0x80004005);

        /// <summary>
        /// Item property IDs (OPC DA 2.05 table 4.4) and the values of the euType property.
        /// </summary>
        internal enum OPC_DA_Values
        {
            OPC_PROPERTY_DATATYPE = 1,
            OPC_PROPERTY_QUALITY = 3,
            OPC_PROPERTY_ACCESS_RIGHTS = 5,
            OPC_PROPERTY_EU_TYPE = 7,
            OPC_ANALOG = 1,
            OPC_ENUMERATED = 2,
        }
    }
}
