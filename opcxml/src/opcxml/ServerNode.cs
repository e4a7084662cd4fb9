using System;
using System.IO;
using System.Xml;
using System.Web.Services;
using System.Web.Services.Protocols;

using OPC;
using OPCDA.NET;

using xmldanet.xmlda;

namespace opcxml
{

	/// <summary>
	/// Static data of the OPC XML wrapper (version, vendor, interfaces)
	/// </summary>
	class StaticData
	{
        internal static xmldanet.xmlda.interfaceVersion[] XmlServerInterface = new xmldanet.xmlda.interfaceVersion[1];

        internal static string      WrapperVersion = "Vx.x";
 		internal static string      WrapperVendorInfo = "Melbenor Inc.";

        internal static Subscription SubscriptonHandler;

        /// <summary>
        /// Overwrites the static WrapperVersion with the assembly version. Until an instance is
        /// created it stays "Vx.x". Version 1.2.0 gives "V1.2", and 1.2.3 gives "V1.2.3".
        /// </summary>
        internal StaticData()
        {
            //
            // get version info
            //
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Version version = assembly.GetName().Version;
            WrapperVersion = "V" + version.Major.ToString() + "." + version.Minor.ToString();
            if (version.Build != 0)
            {
                WrapperVersion = WrapperVersion + "." + version.Build.ToString();
            }
        }

        internal static bool TargetIsOPCDA3 = true;
	}

    /// <summary>
    /// Per-group cache of items added to the server group, keyed by item ID, so repeated reads and
    /// writes reuse the server handle.
    /// </summary>
    internal class ItemsRWGroup
    {
        OPCDA.NET.OpcGroup  srvGrp;
        private System.Collections.Hashtable items = new System.Collections.Hashtable();
        private System.Threading.Mutex mtx;

        internal ItemsRWGroup(OpcGroup grp)
        {
            srvGrp = grp;
            mtx = new System.Threading.Mutex();
        }

        private void Lock()
        {
            mtx.WaitOne();
        }

        private void Unlock()
        {
            mtx.ReleaseMutex();
        }

        /// <summary>
        /// Returns one entry per requested definition, in request order. Cached items are reused,
        /// and only unknown IDs are added to the server group, in one AddItems call. The whole call
        /// runs under the mutex, so concurrent callers cannot add the same item twice.
        /// </summary>
        internal ItemRWGroup[] getItemDefs(OPCItemDef[] ids)
        {
            ItemRWGroup[] itemRWs = new ItemRWGroup[ids.Length];

            Lock();
            try
            {

            System.Collections.ArrayList newItemDefs = new System.Collections.ArrayList();

            for (int i = 0; i < ids.Length; i++)
            {
                itemRWs[i] = (ItemRWGroup)items[ids[i].ItemID];
                if (itemRWs[i] == null)
                {
                    string itemID = ids[i].ItemID;
                    bool   isDup = false;
                    // An ID repeated exactly earlier in this request, compared the same way as
                    // the cache keys, is queued only once so the server sees each item once.
                    for (int d = 0; d < i; d++)
                    {
                        if (ids[d].ItemID == itemID)
                        {
                           isDup = true;
                        }
                    }
                    if (!isDup)
                    {
                      newItemDefs.Add(ids[i]);
                    }
                }
            }

            // Nothing is sent to the server when every item is already cached or the request is
            // empty. An empty request returns an empty array.
            if (newItemDefs.Count > 0)
            {
                OPCItemDef[] newItems = (OPCItemDef[])newItemDefs.ToArray(typeof(OPCItemDef));
                // Stays E_FAIL when AddItems throws and its message holds no hex code, so every
                // new item then reports that generic failure.
                int result = OpcErrorCode.E_FAIL;
                OPCItemResult[] opcResults = null;
                try
                {
                  result = srvGrp.AddItems(newItems, out opcResults);
                }
                catch (System.Exception e)
                {
                  // Takes the 8 hex digits after the first "0x" in the exception message, e.g.
                  // "... 0xC0040007 ..." gives C0040007. Convert.ToInt32 with base 16 reads values
                  // above 7FFFFFFF as negative ints, which keeps failure codes negative. A match
                  // at position 0 is ignored, and fewer than 8 characters after "0x" make
                  // Substring throw.
                  int posX;
                  if ((posX = e.Message.ToLower().IndexOf("0x")) > 0)
                  {
                      string hex = e.Message.Substring(posX+2);
                      hex = hex.Substring(0,8);
                      result = System.Convert.ToInt32(hex,16);
                  }
                }

                // j walks opcResults in the same order the new definitions were queued in
                // newItemDefs. It must advance exactly once per item that was queued.
                int j = 0;
                for (int i = 0; i < ids.Length; i++)
                {
                    if (itemRWs[i] == null)
                    {
                        // Looked up again because an exact repeat of an earlier ID in this call
                        // finds the entry its first occurrence has just added, and so reuses that
                        // handle instead of taking a result slot.
                        itemRWs[i] = (ItemRWGroup)items[ids[i].ItemID];
                        if (itemRWs[i] == null)
                        {
                            itemRWs[i] = new ItemRWGroup();
                            itemRWs[i].itemID = ids[i].ItemID;
                            // When the whole AddItems call failed, every new item gets the call's
                            // code as rtc and keeps serverHandle 0 and its default canonicalType.
                            if (OPC.HRESULTS.Failed(result))
                            {
                                itemRWs[i].rtc = result;
                            }
                            else
                            {
                                itemRWs[i].serverHandle = opcResults[j].HandleServer;
                                itemRWs[i].rtc = opcResults[j].Error;
                                itemRWs[i].canonicalType = (System.Runtime.InteropServices.VarEnum)opcResults[j].CanonicalDataType;
                            }
                            j++;
                            // Cached under the ID exactly as given. Later lookups in this cache
                            // are case-sensitive, like the duplicate check above.
                            items.Add(ids[i].ItemID, itemRWs[i]);
                        }
                    }
                }
            }
            
            }
            finally
            {
                Unlock();
            }

            return itemRWs;
        }
    }

    /// <summary>
    /// Result of adding one item. rtc holds the per-item code from the server, or the failure code
    /// of the whole add call. serverHandle is only set when that call succeeded.
    /// </summary>
    internal class ItemRWGroup
    {
        internal string itemID;
        internal int serverHandle;
        internal int rtc;
        internal System.Runtime.InteropServices.VarEnum canonicalType;
    }

    /// <summary>
    /// OPC XML-DA error codes according to [1]Part1 V1.00 3.2.19 resp. D.I.12
    /// </summary>
    partial class OpcErrorCode
    {
        /// <summary>
        /// Index 0 is used for 'x' and 't' rows, 2 for 'm' rows, and 3 for 'o' rows and for codes
        /// not in the table.
        /// </summary>
        private static string[] NameSpace = 
            { "http://opcfoundation.org/webservices/XMLDA/1.0/",           //[0] XML-DA NS
              "http://microsoft.com/com/",                                 //[1] COM/DCH NS
              "http://opcfoundation.org/OPCDA/",                           //[2] OPCDA NS
              "http://melbenor.com/OPCXML"};                                //[3] vendor NS

    #region Definition of Errors

        /// <summary>
        /// Each row has 5 columns: hex code, namespace qualifier, alias, English text, German text.
        /// Row 0 must stay E_UNKNOWN_ERROR because GetDef(string) falls back to it. 0xC0040007
        /// appears twice, and numeric lookups always return the first row, E_UNKNOWNITEMNAME.
        /// </summary>
        private static string[,] ErrorDef =
        {
            {
                "0x8004FFFF","t","E_UNKNOWN_ERROR",
                "An error occured that is not known to the OPC XML Service.",	
                "Der aufgetretene Fehler ist dem OPC XML Service unbekannt."
            },{
                "0x8004F800","t","E_NO_SERVERID",
                "No Server idendification specified in Client Handle.",	
                "In der ClientHandle is keine Serveridentifikation spezifiziert."
            },{
                "0x8004F801","t","E_UNKNOWN_SERVERID",
                "Unknown Server idendification in Client Handle." ,
                "In der ClientHandle ist eine unbekannte Serveridendifikation ."

            },{
                "0x8004F802","t","E_SIMULATION_NOT_SUPPORTED",
                "The internal Simulation does not support subscriptions/item properties.",
                "Die Interne Simulation unterstützt Subscription un Item Properties nicht."
            },{
                "0x8004F803","t","E_SUBSCRIBE_GROUP",
                "The group could not be created in the OPC server.",	
                "Die Gruppe konnte im Server nicht kreiert werden."
            },{
                "0x8004F804","t","E_NO_SUBSCRIPTION",
                "The subscription could not be found." ,
                "Die Subscription konnte nicht gefunden werden."
            },{
                "0x0004000E","x","S_CLAMP",
                "A value passed to WRITE was accepted but the output was clamped." ,
                "Ein der WRITE Funktion übergebener Wert wurde akzeptiert aber begrenzt."
             },{
                "0x0004000D","x","S_UNSUPPORTEDRATE",
                "The server does not support the requested rate but will use the closest available rate.",
                "Der Server unterstützt die verlangte Datenrate nicht und benützt die nächste verfügbare."
            },{
                "0xC004800A","x","E_B_OUTOFRANGE",
                "Error in writing the Vendor or Limit Bits for an item.",
                "Fehler beim Schreiben der Vendor oder Limit Bits für ein Item."
            },{
                "0xC0040004","x","E_BADTYPE",
                "The server cannot convert the data to the requested data type",
                "Der Server kann die Daten nicht zwischen verlangtem und canonical Datentyp konvertieren."
            },{
                "0xC004800B","x","E_BUSY",
                "The server is currently processing another SubscriptionPolledRefresh from that client.",
                "Der Server bearbeitet momentan schon ein SubscriptionPolledRefresh von diesem Client."
            },{
                "0x80004005","x","E_FAIL",
                "The operation failed.",
                "Die Operation konnte nicht erfolgreich ausgeführt werden."
            },{
                "0xC0040203","x","E_INVALID_PID",
                "The property name is not valid for the specified item.",
                "Der Server kennt die übergebene Property ID nicht."
            },{
                "0xC004800C","x","E_INVALIDCONTINUATIONPOINT",
                "The continuation point (Browse) is not valid.",
                "Der Browse Fortsetzungspunkt ist ungültig."
            },{
                "0xC0040009","x","E_INVALIDFILTER",
                "The filter string is not valid.",
                "Die Filter-Zeichenfolge ist ungültig."
            },{
                "0xC0040001","x","E_INVALIDHANDLE",
                "A subscription is not known for the specified handle.",
                "Der Wert der Handle ist ungültig."
            },{
                "0xC004800D","x","E_INVALIDHOLDTIME",
                "The time delay until the specified holdtime is too long (server specific)",
                "Der Zeitverzug bis zur Holdtime ist zu lang (Server spezifisch)."
             },{
                "0xC0040008","x","E_INVALIDITEMID",
                "The item name does not conform to the server's syntax.",
                "Die Item Definition entspricht nicht der Syntax des Servers."
             },{
                "0xC0048001","x","E_NOITEMLIST",
                "No item list has been passed in the request.",
                "In der Anforderung wurde keine Item Liste übergeben."
            },{
                "0xC0048002","x","E_NOTSUPPORTED",
                "Server does not support writing quality / timestamp.",
                "Der Server unterstützt das Schreiben von Quality / Timestamp nicht."
            },{
                "0x80000002","x","E_OUTOFMEMORY",
                "The operation could not complete due to memory limitations.",
                "Die Operation konnte wegen Speicherlimitationen nicht ausgeführt werden."
            },{
                "0xC0048003","x","E_Q_OUTOFRANGE",
                "Error in writing the quality for an item.",
                "Fehler beim Schreiben der Qualitz für ein Item."
            },{
                "0xC004000B","x","E_RANGE",
                "The value is out of range.",
                "Der Wert war ausserhalb des zulässigen Bereichs."
            },{
                "0xC0048006","x","E_READONLY",
                "The item is read only and cannot be written to.",
                "Das Item ist Readonly und kann demzufolge nicht geschrieben werden."
            },{
                "0xC0048004","x","E_SERVERSTATE",
                "The operation failed because the server is in the wrong state.",
                "Die Operation konnte nicht ausgeführt werden, weil der Server in einem falschen Zustand ist."
            },{
                "0xC0048005","x","E_STALEVALUE",
                "The value is time stamped older than the requested maximum age.",
                "Der Wert ist älter als das verlangte Maximum Alter."
             },{
                "0xC0048008","x","E_T_OUTOFRANGE",
                "Error in writing the timestamp for an item.",
                "Fehler beim Schreiben der Timestamp für ein Item."
             },{
                "0xC0048009","x","E_TIMEDOUT",
                "The operation timed out.",
                "Die Operation hat die Zeitlimite überschritten."
             },{
                "0xC0040007","x","E_UNKNOWNITEMNAME",
                "The item is no longer available in the server address space.",
                "Das Item ist im Adressbereich des Servers nicht mehr verfügbar."
            },{
                "0xC0040007","x","E_UNKNOWNITEMID",
                "The item is no longer available in the server address space.",
                "Das Item ist im Adressbereich des Servers nicht mehr verfügbar."
            },{
                "0xC004000A","x","E_UNKNOWNPATH",
                "The item path is not known to the server.",
                "Der Access Path des Items ist dem Server unbekannt."
            },{
                "0xC0048007","x","E_WRITEONLY",
                "The item is write only and cannot be read or returned in a Write response",
                "Das Item ist Writeonly und kann demzufolge nicht gelesen werden."
            },{
                "0x80070057","m","E_INVALIDARG",
                "The value of one or more parameters was not valid. This is generally used in place of a more specific error where it is expected that problems are unlikely or will be easy to identify (for example when there is only one parameter).",
                "Der Werte eines oder mehrere Parameter ist ungültig. Diese melding ist normalerweise benützt anstelle von detaillierteren Meldungen, wenn der Grund einfach ersichtlich ist ) z.B. bei nur einem Parameter."
            },{
                "0x80004002","m","E_NOINTERFACE",
                "No such interface supported",
                "Kein solches Interface unterstützt."
            },{
                "0x80000001","m","E_NOTIMPL",
                "Not implemented",
                "Nicht implementiert."
            },{
                "0x80040001","m","CONNECT_E_ADVISELIMIT",
                "Advise limit exceeded for this object",
                "Die Advise Limite ist für dieses Objekt überschritten."
            },{
                "0x80040000","m","OLE_E_NOCONNECTION",
                "Cannot Unadvise - there is no existing connection",
                "Das Unadvice kann nicht ausgeführt werden, weil keine Verbindung exisitert."
            },{
                "0x80040064","m","DV_E_FORMATETC",
                "Invalid or unregistered Format specified in FORMATETC",
                "Ungültiges oder nicht registriertes Format verwendet in FORMATETC."
            },{
                "0xC0040006","o","OPC_E_BADRIGHTS",
                "The Item's AccessRights do not allow the operation.",
                "Die Itemzugriffsrechte erlauben die Operation nicht."
            },{
                "0xC004000C","o","OPC_E_DUPLICATENAME",
                "Duplicate name not allowed.",
                "Gleiche Namen sind nicht mehrfach erlaubt."
            },{
                "0xC0040010","o","OPC_E_INVALIDCONFIGFILE",
                "The server's configuration file is an invalid format.",
                "Die Konfigurationsdatei hat ein ungültiges Format."
            },{
                "0xC0040011","o","OPC_E_NOTFOUND",
                "Requested Object was not found.",
                "Der Server konnte das verlangte Object nicht finden."
            },{
                "0xC0040005","o","OPC_E_Internal",
                "The requested operation cannot be done on a internal group.",
                "Die verlangte Operation kann nicht auf eine internal Gruppe angewendet werden."
            },{
                "0x0004000F","o","OPC_S_INUSE",
                "The operation cannot be performed because the object is being referenced.",
                "Die Operation kann nicht komplettiert werden weil das Objekt noch bestehende Referenzen hat."
            }
        };

    #endregion
 
        /// <summary>
        /// Get ErrorID in server specific namespace as XmlQualifiedName
        /// </summary>
        /// <param name="num">The internal error code (Opc/COM)</param>
        /// <returns>The qualified name of the error code (Alias and NS)</returns>
        internal static XmlQualifiedName GetErrorID(int num)
        {
            int ErrDefIndex = GetDef(num);

            if ( ErrDefIndex < 0)
            {
                // Codes not in the table get a synthetic name in NameSpace[3]. For example, 0x1234
                // gives "Error 0x1234". Negative codes print as 8 hex digits.
                return new XmlQualifiedName("Error 0x" + num.ToString("X"), NameSpace[3]);
            }

            return new XmlQualifiedName(ErrorDef[ErrDefIndex, 2], GetNamespace(ErrDefIndex));
        }

        /// <summary>
        /// Get ErrorID in server specific namespace as XmlQualifiedName
        /// </summary>
        /// <param name="name">The name of the error code</param>
        /// <returns>The qualified name of the error code (Alias and NS)</returns>
        internal static XmlQualifiedName GetErrorID(string name)
        {
            int ErrDefIndex = GetDef(name);

            return new XmlQualifiedName(ErrorDef[ErrDefIndex, 2], GetNamespace(ErrDefIndex));
        }

        /// <summary>
        /// Get ErrorID in server specific namespace as XmlQualifiedName based
        /// on the error code. The error id will be added to the ErrorList which
        /// will be returned with a soap messag.
        /// </summary>
        /// <param name="num">The internal error code (Opc/COM)</param>
        /// <param name="ErrorList">The errorlist used for the header of a soap message</param>
        /// <param name="LocaleId">Locale ID</param>
        /// <returns>The qualified name of the error code (Alias and NS)</returns>
        internal static XmlQualifiedName AddErrorID(int num, ref OPCError[] ErrorList, string LocaleId)
        {
            int ErrDefIndex = GetDef(num);
            // The error is recorded before the lookup result is checked, so unknown codes are
            // listed too. ErrorList must be non-null and have a free slot, because no list is
            // allocated here.
            AddToErrorList(ErrorList, num, LocaleId);

            if ( ErrDefIndex < 0)
            {
                return new XmlQualifiedName("Error 0x" + num.ToString("X"), NameSpace[3]);
            }

            return new XmlQualifiedName(ErrorDef[ErrDefIndex, 2], GetNamespace(ErrDefIndex));
        }

        /// <summary>
        /// Get ErrorID in server specific namespace as XmlQualifiedName based on the
        /// error name. If no array is passed the new ErrorList will be returned.
        /// </summary>
        /// <param name="name">the name of the error</param>
        /// <param name="ErrorList">Passed errorlist</param>
        /// <param name="LocaleId">specify language for error text</param>
        /// <returns>The qualified name of the error code (Alias and NS)</returns>
        internal static XmlQualifiedName AddErrorID(string name, ref OPCError[] ErrorList, string LocaleId)
        {
            int ErrDefIndex = GetDef(name);
            // A missing list is allocated with 20 slots, which bounds how many distinct errors it
            // can collect.
            if (ErrorList == null)
            {
                ErrorList = new OPCError[20];
            }
            // Adds the code of the resolved row, so an unknown alias is listed as E_UNKNOWN_ERROR.
            AddToErrorList(ErrorList, Convert.ToInt32(ErrorDef[ErrDefIndex, 0], 16), LocaleId);

            return new XmlQualifiedName(ErrorDef[ErrDefIndex, 2], GetNamespace(ErrDefIndex));
        }

        /// <summary>
        /// Search the definition array for a definition with a specified error number
        /// </summary>
        /// <param name="num">The internal error code (OPC/COM)</param>
        /// <returns>The index in the definiton array which points to the alias for that error</returns>
        internal static int GetDef(int num)
        {
            // Length/5 is the row count, since the array has 5 columns. The first matching row
            // wins, and -1 means the code is not in the table.
            for (int i = 0; i < ErrorDef.Length/5; i++)
            {
                if (Convert.ToInt32(ErrorDef[i,0], 16) == num)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Search the definition array for a definition using the alias name
        /// </summary>
        /// <param name="name">the alias name of the error</param>
        /// <returns>the index in the definition array which points to the error / or 0</returns>
        internal static int GetDef(string name)
        {
            // Starts at 1 because row 0 is the fallback returned for any alias not found, so an
            // unknown name maps to E_UNKNOWN_ERROR and the result is always a valid row index.
            for (int i = 1; i < ErrorDef.Length/5; i++)
            {
                if (ErrorDef[i,2] == name)
                {
                    return i;
                }
            }

            // return the unknown error if no alias is found
            return 0;
        }

        /// <summary>
        /// Get error aliases and text
        /// </summary>
        /// <param name="num">The internal error code (OPC/COM)</param>
        /// <param name="LocaleId">Set according it is en or de message required</param>
        /// <returns>The error text</returns>
        internal static string GetText(int num, string LocaleId)
        {
            // Column 3 is English, and column 4 is German when the locale starts with "de" in any
            // case. A null or other locale yields English.
            int i = 3;
            if (LocaleId != null)
            {
                if (LocaleId.ToLower().StartsWith("de"))
                {
                    i = 4;
                }
            }

            int p = GetDef(num);

            if ( p < 0)
            {
                return ("Error 0x" + num.ToString("X"));
            }

            return (ErrorDef[p,i]);
        }

        /// <summary>
        /// Get error aliases and text
        /// </summary>
        /// <remarks>all unknown aliases will be returned as unknown error</remarks>
        /// <param name="name">The alias name to look up</param>
        /// <param name="LocaleId">Error text required in according language (de/en/...)</param>
        /// <returns>The error text</returns>
        internal static string GetText(string name, string LocaleId)
        {
            int i = 3;

            if (LocaleId != null)
            {
                if (LocaleId.ToLower().StartsWith("de"))
                {
                    i = 4;
                }
            }

            return(ErrorDef[GetDef(name), i]);
        }

        /// <summary>
        /// Qualifying the given error according to it is a OPC, COM or a Microsoft error
        /// </summary>
        /// <param name="ErrDefIndex">Index into the error definition array</param>
        /// <returns>the string representation of the namespace</returns>
        internal static string GetNamespace(int ErrDefIndex)
        {
            // Only the first character of the qualifier is checked. Any letter other than 'm' or
            // 'o', including 't', yields the XML-DA namespace.
            char q = ErrorDef[ErrDefIndex, 1][0];

            if ( q == 'x' )
            {
                return NameSpace[0];
            }
            if ( q == 'm' )
            {
                return NameSpace[2];
            }
            if ( q == 'o' )
            {
                return NameSpace[3];
            }
            return NameSpace[0];
        }

        /// <summary>
        /// Create an OPCError from the error name
        /// </summary>
        /// <param name="id">the alias name of the error</param>
        /// <param name="LocaleId">specify language for error text</param>
        /// <returns>The OPCError for the alias name</returns>
        internal static OPCError GetOPCError(string id, string LocaleId)
        {
            OPCError err = new OPCError();			
            int i = GetDef(id);
            string n = OpcErrorCode.ErrorDef[i, 2];
            System.Xml.XmlQualifiedName s = new System.Xml.XmlQualifiedName(OpcErrorCode.ErrorDef[i, 2], OpcErrorCode.GetNamespace(i));
            err.ID = s;
            err.Text = GetText(id, LocaleId);
            return err;
        }

        /// <summary>
        /// Create an OPCError from the error number
        /// </summary>
        /// <param name="num">the internal error code (OPC/COM)</param>
        /// <param name="LocaleId">specify language for error text</param>
        /// <returns>The OPCError for the internal error</returns>
        internal static OPCError GetOPCError(int num, string LocaleId)
        {
            OPCError err = new OPCError();
            int i = GetDef(num);
            if (i < 0)
            {
                err.ID = new System.Xml.XmlQualifiedName("Error 0x" + num.ToString("X"), OpcErrorCode.NameSpace[3]);
                err.Text = GetText(num, LocaleId);
                return err;
            }
            string n = OpcErrorCode.ErrorDef[i, 2];
            System.Xml.XmlQualifiedName s = new System.Xml.XmlQualifiedName(OpcErrorCode.ErrorDef[i, 2], OpcErrorCode.GetNamespace(i));
            err.ID = s;
            err.Text = GetText(num, LocaleId);
            return err;
        }

        /// <summary>
        /// add an error to an error list based on the internal error number (OPC/COM)
        /// </summary>
        /// <param name="ErrorList">The ErrorList</param>
        /// <param name="Error">The internal error code</param>
        /// <param name="LocaleId">specify language for error text</param>
        internal static void AddToErrorList(OPCError[] ErrorList, int Error, string LocaleId)
        {
            int i = GetDef(Error);
            string n;
            System.Xml.XmlQualifiedName s;
            if (i < 0)
            {
                n = "Error 0x" + Error.ToString("X");
                s = new System.Xml.XmlQualifiedName(n, OpcErrorCode.NameSpace[3]);
            }
            else
            {
                n = OpcErrorCode.ErrorDef[i, 2];
                s = new System.Xml.XmlQualifiedName(n, OpcErrorCode.GetNamespace(i));
            }


            int l;

            // Scans up to the first empty slot. XmlQualifiedName equality compares name and
            // namespace, so an error already listed is not added again. The list must be non-null,
            // and if it has no null slot, writing at l == Length throws IndexOutOfRangeException.
            for (l = 0; l < ErrorList.Length; l++)
            {
                if (ErrorList[l] == null)
                {
                    break;
                }
                if (ErrorList[l].ID == s)
                {
                    return;
                }
            }

            // The new entry takes the first null slot, which keeps the filled entries contiguous
            // from index 0.
            ErrorList[l] = new OPCError();			
            ErrorList[l].ID = s;
            ErrorList[l].Text = GetText(Error, LocaleId);
        }

        /// <summary>
        /// Add an error using the alias to an ErrorList
        /// </summary>
        /// <param name="ErrorList">The ErrorList</param>
        /// <param name="errName">The name of the Error</param>
        /// <param name="LocaleId">specify language for error text</param>
        internal static void AddToErrorList(OPCError[] ErrorList, string errName, string LocaleId)
        {
            int i = GetDef(errName);
            string n = OpcErrorCode.ErrorDef[i, 2];
            System.Xml.XmlQualifiedName s = new System.Xml.XmlQualifiedName(OpcErrorCode.ErrorDef[i, 2], OpcErrorCode.GetNamespace(i));

            int l;

            // Same rules as the numeric overload: an ID already present is skipped, and a full
            // list throws.
            for (l = 0; l < ErrorList.Length; l++)
            {
                if (ErrorList[l] == null)
                {
                    break;
                }
                if (ErrorList[l].ID == s)
                {
                    return;
                }
            }

            ErrorList[l] = new OPCError();			
            ErrorList[l].ID = s;
            ErrorList[l].Text = GetText(errName, LocaleId);
        }

        /// <summary>
        /// Resize an ErrorList so that it does not contain any null element
        /// </summary>
        /// <param name="ErrorList">the errorList to Resize</param>
        internal static void ResizeErrorList(ref OPCError[] ErrorList)
        {
           // resize errorarray

           if (ErrorList != null)
           {
               // Counts the non-null entries, then copies them in order into an array of exactly
               // that size. A list with no entries becomes an empty array, and a null list stays
               // null.
               int c = 0;
               for (int i = 0; i < ErrorList.Length; i++ )
               {
                   if (ErrorList[i] != null)
                   {
                       c++;
                   } 
               }
               OPCError[] e = new OPCError[c];
               c = 0;
               for (int i = 0; i < ErrorList.Length; i++ )
               {
                   if (ErrorList[i] != null)
                   {
                       e[c++] = ErrorList[i];
                   } 
               }
               ErrorList = e;
           }
        }
    }
}
