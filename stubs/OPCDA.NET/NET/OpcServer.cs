// Stand-in for the classic OPC DA client wrapper: OPCDA.NET.OpcServer, the client of one COM OPC DA server.
// Classic OPC DA servers are COM servers, which this machine has none of: Connect reports the server class as not
// registered, and every call that needs a connected server fails with E_FAIL.
namespace OPCDA.NET
{
    using System.Collections;
    using System.Runtime.InteropServices;
    using OPC;

    public class OpcServer
    {
        /// <summary>REGDB_E_CLASSNOTREG: no COM class is registered under the ProgID.</summary>
        private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public int Connect(string progID)
        {
            return REGDB_E_CLASSNOTREG;
        }

        public int Connect(OPC.Common.Host host, string progID)
        {
            return REGDB_E_CLASSNOTREG;
        }

        public int Disconnect()
        {
            return HRESULTS.S_OK;
        }

        public int GetStatus(out SERVERSTATUS status)
        {
            status = null;
            return HRESULTS.E_FAIL;
        }

        public int QueryAvailableLocaleIDs(out int[] localeIDs)
        {
            localeIDs = null;
            return HRESULTS.E_FAIL;
        }

        public OpcGroup AddGroup(string name, bool active, int requestedUpdateRate, int clientHandle)
        {
            throw new OPCException(HRESULTS.E_FAIL, "The OPC server is not connected.");
        }

        public OpcGroup AddGroup(string name, bool active, int requestedUpdateRate, ref float percentDeadband, int timeBias, int clientHandle)
        {
            throw new OPCException(HRESULTS.E_FAIL, "The OPC server is not connected.");
        }

        public OPCNAMESPACETYPE QueryOrganization()
        {
            throw new OPCException(HRESULTS.E_FAIL, "The OPC server is not connected.");
        }

        public int BrowseCurrentBranch(OPCBROWSETYPE browseType, string filter, VarEnum dataType, OPCACCESSRIGHTS accessRights, out ArrayList names)
        {
            names = new ArrayList();
            return HRESULTS.E_FAIL;
        }

        public int ChangeBrowsePosition(OPCBROWSEDIRECTION direction, string name)
        {
            return HRESULTS.E_FAIL;
        }

        public string GetItemID(string itemPath, string name)
        {
            throw new OPCException(HRESULTS.E_FAIL, "The OPC server is not connected.");
        }

        internal int QueryAvailableProperties(string itemID, out OPCItemProperty[] properties)
        {
            properties = null;
            return HRESULTS.E_FAIL;
        }

        internal int GetItemProperties(string itemID, int[] propertyIDs, out ItemPropertyData[] data)
        {
            data = null;
            return HRESULTS.E_FAIL;
        }

        internal BrowseElement[] Browse(string itemID, ref string continuationPoint, int maxElementsReturned, browseFilter filter, string elementNameFilter, string vendorFilter, bool returnAllProperties, bool returnPropertyValues, int[] propertyIDs, out bool moreElements)
        {
            throw new OPCException(HRESULTS.E_FAIL, "The OPC server is not connected.");
        }
    }
}
