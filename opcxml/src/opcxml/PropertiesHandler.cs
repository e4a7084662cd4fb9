/*
 * Builds XML-DA property replies for a list of items by querying an OPC DA server. For each item,
 * CallHandler asks the server which properties exist. It keeps those whose qualified name was
 * requested, or all of them, and fills in names and descriptions from three parallel static
 * tables. When values are wanted, it reads them and converts data type, quality, access rights and
 * EU type into XML forms. Failures become ResultIDs on the item or property and entries in Errors;
 * an exception that escapes the per-item handlers replaces the whole reply with an E_FAIL entry
 * per item.
 */
using System;
using System.Diagnostics;
using System.Xml;

using OpcXmlDa;
using xmldanet.xmlda;
using OPCDA.NET;
using System.Security.Principal;
using StudioOpcManaged.XmlClient;

namespace opcxml
{
  internal class PropertiesHandler
  {
    internal PropertiesHandler() { }


    /// <summary>
    /// PropertyList gets exactly one entry per ItemIDs entry, in the same order, even when an item
    /// yields no properties.
    /// </summary>
    internal void CallHandler(OpcServer Srv, RequestOptions Options, ItemIdentifier[] ItemIDs,
      XmlQualifiedName[] PropertyNames, String ItemPath,
      bool ReturnAllProperties, bool ReturnPropertyValues, out PropertyReplyList[] PropertyList,
      ref OPCError[] Errors)
    {
      PropertyList = new PropertyReplyList[ItemIDs.Length];
      try
      {
        //  iterate through all items -> all properties
        int i = 0;
        foreach (ItemIdentifier  ii_in in ItemIDs)
        {
          OPCItemProperty[] ipd = null;
          int rtc;
          // An item without its own path falls back to the call-level ItemPath.
          String aP = ii_in.ItemPath;
          if (aP == null)
            aP = ItemPath;

          PropertyList[i] = new PropertyReplyList();
          PropertyList[i].ItemPath = aP;
          PropertyList[i].ItemName = ii_in.ItemName;

          try
          {
            rtc = Srv.QueryAvailableProperties(ii_in.ItemName, out ipd);
            // A nonzero return code is recorded on the item, but processing continues if the
            // server still returned a property array.
            if (rtc != 0)
              PropertyList[i].ResultID = OpcErrorCode.AddErrorID(rtc,
                ref Errors, Options.LocaleID);
            // With no properties, the entry keeps only its path and name; i must be advanced
            // before continue so that later items stay aligned with ItemIDs.
            if (ipd == null)
            {
              StudioOpcManaged.XmlClient.Tracer.Trace(TraceOption.connection, TraceVerbosity.traceError, xmldanet.Strings.QueryAvailablePropertiesReturnNoProperties);
              i++;
              continue;
            }
          }
          catch
          {
            // Only the item-level ResultID is set here.
            PropertyList[i].ResultID = OpcErrorCode.AddErrorID("E_FAIL",
              ref Errors, Options.LocaleID);
          }

          // Sized for every available property; only the first hitCount slots are filled with
          // selected IDs.
          int[] propIDsF = new int[ipd.Length];
          int hitCount = 0;
          foreach (OPCItemProperty prop in ipd)
          {
            // Server IDs outside the static table get a vendor namespace, so they match a
            // requested name only if the client used that same namespace.
            XmlQualifiedName pqn = GetPropertyQName(prop.PropertyID, Options.LocaleID);
            bool hit = false;
            if (ReturnAllProperties) hit = true;
            else
            {
              // XmlQualifiedName's == operator compares both name and namespace; PropertyNames is
              // only consulted when ReturnAllProperties is false.
              foreach (XmlQualifiedName pn in PropertyNames)
              {
                if (pn == pqn)
                {
                  hit = true;
                  break;
                }
              }
            }
            if (hit)
            {
              propIDsF[hitCount] = prop.PropertyID;
              hitCount++;
            }
          }

          string itemname = ii_in.ItemName;
          if (hitCount > 0)
          {
            // resize and collect properties qualified for the item
            int[] iID = new int[hitCount];
            // Properties stays null when no property was selected.
            PropertyList[i].Properties = new ItemProperty[hitCount];
            for (int j = 0; j < hitCount; j++)
            {
              iID[j] = propIDsF[j];
              // fill available properties
              PropertyList[i].Properties[j] = new ItemProperty();
              //---name
              PropertyList[i].Properties[j].Name = GetPropertyQName(iID[j], Options.LocaleID); ;
              //---description
              PropertyList[i].Properties[j].Description = GetPropertyDescription(iID[j]);
            }

            // 	  fill available property values
            if (ReturnPropertyValues)
            {
              try
              {
                ItemPropertyData[] ipData;
                // ipData is read with index j, the same index as iID and Properties, so the
                // server's results are taken to be in request order.
                rtc = Srv.GetItemProperties(itemname, iID, out ipData);
                if (rtc != 0)
                  PropertyList[i].ResultID = OpcErrorCode.AddErrorID(rtc,
                    ref Errors, Options.LocaleID);
                else
                {
                  for (int j = 0; j < hitCount; j++)
                  {
                    if (ipData[j].Error == 0)
                    {
                      // The data type, quality, access rights and EU type properties are converted
                      // to XML forms; every other property keeps its raw server value.
                      if (ipData[j].PropertyID == (int)OpcErrorCode.OPC_DA_Values.OPC_PROPERTY_DATATYPE)
                      {
                        // OPC data type to XmlQualifier
                        XmlQualifiedName dataType = OXConvert.CvtDataType(Convert.ToInt16(ipData[j].Data));
                        PropertyList[i].Properties[j].Value = dataType;
                      }
                      else if (ipData[j].PropertyID == (int)OpcErrorCode.OPC_DA_Values.OPC_PROPERTY_QUALITY)
                      {
                        xmldanet.xmlda.OPCQuality quality = OpcQualityConv.newQualityLimitStatus((short)ipData[j].Data);
                        PropertyList[i].Properties[j].Value = quality;
                      }
                      else if (ipData[j].PropertyID == (int)OpcErrorCode.OPC_DA_Values.OPC_PROPERTY_ACCESS_RIGHTS)
                      {
                        // Access domain
                        XmlQualifiedName accessRights = OXConvert.CvtAccRights(Convert.ToInt16(ipData[j].Data));
                        // Only the local Name of the converted access-rights qualified name is
                        // stored as the value.
                        PropertyList[i].Properties[j].Value = accessRights.Name;
                      }
                      else if (ipData[j].PropertyID == (int)OpcErrorCode.OPC_DA_Values.OPC_PROPERTY_EU_TYPE)
                      {
                        string euType = ConvertEuType(Convert.ToInt16(ipData[j].Data));
                        PropertyList[i].Properties[j].Value = euType;
                      }

                      else
                        PropertyList[i].Properties[j].Value = ipData[j].Data;

                      // check type
                      if (OpcXmlDa.OpcType.DetectType(PropertyList[i].Properties[j].Value) == null)
                      {
                        // A value whose type DetectType cannot map is dropped and replaced by a
                        // property-level error.
                        PropertyList[i].Properties[j].ResultID = OpcErrorCode.AddErrorID(-1073479676,
                          ref Errors, Options.LocaleID);
                        PropertyList[i].Properties[j].Value = null;
                      }
                    }
                    else PropertyList[i].Properties[j].ResultID = OpcErrorCode.AddErrorID(ipData[j].Error,
                        ref Errors, Options.LocaleID);
                  }
                }
              }
              catch
              {
                PropertyList[i].ResultID = OpcErrorCode.AddErrorID("E_FAIL",
                  ref Errors, Options.LocaleID);
              }
            } //PropertyValues

          }

          i++;
        }
      }
      catch (Exception)
      {
        // Discards everything built so far: each item gets a fresh entry with its own ItemPath (no
        // fallback to the call-level path) and E_FAIL.
        int i = 0;
        foreach (ItemIdentifier ii_in in ItemIDs)
        {
          PropertyList[i] = new PropertyReplyList();
          PropertyList[i].ItemPath = ii_in.ItemPath;
          PropertyList[i].ItemName = ii_in.ItemName;
          PropertyList[i].ResultID = OpcErrorCode.AddErrorID("E_FAIL",
            ref Errors, Options.LocaleID);
          i++;
        }
      }
    }




    /// <summary>
    /// Linear search in the ID table, e.g. 3 gives "quality" in the XML-DA namespace, while an ID
    /// missing from the table such as 5000 gives "5000" in the vendor namespace.
    /// </summary>
    static internal XmlQualifiedName GetPropertyQName(int num, string LocaleId)
    {
      for (int i = 0; i < PropertyNumDef.Length; i++)
      {
        if (PropertyNumDef[i] == num)
          return new XmlQualifiedName(PropertyIdDef[i], "http://opcfoundation.org/webservices/XMLDA/1.0/");
      }
      return new XmlQualifiedName(num.ToString(), "http://OpcServerVendor.com");
    }


    /// <summary>
    /// Returns null for an ID that is not in the table.
    /// </summary>
    static internal string GetPropertyDescription(int num)
    {
      for (int i = 0; i < PropertyNumDef.Length; i++)
      {
        if (PropertyNumDef[i] == num)
          return PropertyDescrDef[i];
      }
      return null;
    }


    /// <summary>
    /// Loops over PropertyNumDef's length but indexes PropertyIdDef; this works because the three
    /// tables have equal length.
    /// </summary>
    internal static string GetPropertyDescription(string Id)
    {
      for (int i = 0; i < PropertyNumDef.Length; i++)
      {
        if (PropertyIdDef[i] == Id)
          return PropertyDescrDef[i];
      }
      return null;
    }


    /// <summary>
    /// Returns the numeric ID for a table name, e.g. "euType" gives 7; 0 is returned for unknown
    /// names and is not an ID in the table.
    /// </summary>
    internal static int GetPropertyId(string name)
    {
      for (int i = 0; i < PropertyIdDef.Length; i++)
      {
        if (PropertyIdDef[i] == name)
          return PropertyNumDef[i];
      }
      return 0;	// not found
    }

    /// <summary>
    /// PropertyNumDef, PropertyIdDef and PropertyDescrDef are parallel, 25 entries each: the same
    /// index gives an ID, its XML-DA name and its description.
    /// </summary>
    static int[] PropertyNumDef = new int[] { 1, 2, 3, 4, 
      5, 6, 7, 8, 100, 101, 102, 103, 104, 105, 106, 107, 108,
      200, 201, 202, 203, 204, 205, 206, 207 };

    static string[] PropertyIdDef = new string[] { "dataType", "value", "quality", "timestamp",
      "accessRights", "scanRate", "euType", "euInfo", "engineeringUnits", "description", "highEU", "lowEU",
      "highIR", "lowIR", "closeLabel", "openLabel", "timeZone", 
      "defaultDisplay", "foregroundColor", "backgroundColor", "blink", "bmpFile", "soundFile", "htmlFile", "aviFile" };

    static string[] PropertyDescrDef = new string[]
			{ "Item Canonical DataType",
        "Item Value",
        "Item Quality",
        "Item Timestamp",
        "Item Access Rights",
        "Server Scan Rate",
        "Item EU Type",
        "Item EUInfo",
        "EU Units,  e.g. 'DEGC' or 'GALLONS'",
        "Item Description,  e.g. 'Evaporator 6 Coolant Temp'",
        "High EU, for 'analog' data only. This represents the highest value likely to be obtained in normal operation.",
      "Low EU, for 'analog' data only. This represents the lowest value likely to be obtained in normal operation.",
      "High Instrument Range,  for 'analog' data only. This represents the highest value that can be returned by the instrument.",
      "Low Instrument Range,  for 'analog' data only. This represents the lowest value that can be returned by the instrument.",
      "Contact Close Label,  for 'discrete' data only. This represents a string to be associated with this contact when it is in the closed (non-zero) state.",
      "Contact Open Label,  for 'discrete' data only. This represents a string to be associated with this contact when it is in the open (zero) state.",
      "Item Timezone,  the time difference (in minutes) between the item's UTC Timestamp and the local time in which the item value was obtained. See the OPCGroup TimeBias property. Also see the WIN32 TIME_ZONE_INFORMATION structure.",
      "Default Display,  the name of an operator display associated with this ItemID.",
      "Current Foreground Color,  e.g. #f00, #ff0000, Red, rgb(255,0,0),  or rgb(100%, 0%, 0%)",
      "Current Background Color,  e.g. #f00, #ff0000, Red, rgb(255,0,0),  or rgb(100%, 0%, 0%)",
      "Current Blink,  should a display of this item blink?",
      "BMP File,  e.g. file://C:/media/FIC101.bmp",
      "Sound File,  e.g. file://C:/media/FIC101.wav or file://C:/media/FIC101.mid",
      "HTML File,  e.g., http://www.mycompany.com/FIC101.HTML",
      "AVI File,  e.g., file://C:/media/FIC101.avi"
			};


    /// <summary>
    /// Only the enumerated and analog constants get their own names; any other value becomes
    /// "noEnum".
    /// </summary>
    internal static string ConvertEuType(short opcdaEuType)
    {
      if (opcdaEuType == (int)OpcErrorCode.OPC_DA_Values.OPC_ENUMERATED) return "enumerated";
      else if (opcdaEuType == (int)OpcErrorCode.OPC_DA_Values.OPC_ANALOG) return "analog";
      else return "noEnum";
    }
  }

}
