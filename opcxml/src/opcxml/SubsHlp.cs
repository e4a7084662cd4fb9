/*
 * Helpers for subscriptions: CreateUniqueHandle builds handle strings, OpcGrpList gathers distinct
 * groups into a fixed-size array, and HndErr and HndQuality fill the ResultID and Quality of an
 * XML-DA ItemValue from a numeric OPC error code and a 16-bit quality word. ConvertQuality maps an
 * XML-DA quality back to the OPCDA quality type field by field. Only the static counter, the
 * shared Random and each OpcGrpList instance carry state.
 */
using System;

namespace opcxml
{
  /// <summary>
  /// Summary of SubsHlp.
  /// </summary>
  internal class SubsHlp
  {
    private static int hCtr = 0;
    private static System.Random rVal = null;
    /// <summary>
    /// Joins "S", the incremented counter and a random integer from 0 to 100000; with hCtr at 7 and
    /// NextDouble returning 0.5 the result is "S750000". The Random is created on the first call
    /// and reused afterwards.
    /// </summary>
    internal static string CreateUniqueHandle ( )
    {
      if (rVal == null)
      {
        rVal = new System.Random();
      }
      hCtr++;
      // Convert.ToInt32 rounds rather than truncates, so 0.123456 gives 12346.
      string rStr = Convert.ToInt32(rVal.NextDouble()*100000.0).ToString();
      return ("S" + hCtr.ToString() + rStr);
    }

    internal class OpcGrpList
    {
      internal int CntGrp;
      internal SubsOpcGroup [] oGrp;

      /// <summary>
      /// The array does not grow: len fixes how many distinct groups can be added, and one more
      /// makes Add index past the end and throw IndexOutOfRangeException.
      /// </summary>
      internal OpcGrpList (int len)
      {
        oGrp = new SubsOpcGroup[len];
        CntGrp = 0;
      }

      internal void Add (SubsOpcGroup grp)
      {
        lock (this)
        {
          // Only the first CntGrp slots are searched; a group already present is ignored, so each
          // group appears once.
          for (int i=0; i< CntGrp; i++)
          {
            if (oGrp[i] == grp)
            {
              return;
            }
          }
          oGrp[CntGrp] = grp;
          CntGrp ++;
        }
      }
    }

    internal static void HndErr (int OpcErr, ref xmldanet.xmlda.ItemValue iVal)
    {
      // A zero code clears ResultID; any other code is translated by OpcErrorCode.GetErrorID into
      // the XML-DA result identifier.
      if (OpcErr == 0)
      {
        //  the item list will only contain a ResultID if there is something abnormal about this particular item
        iVal.ResultID = null;
      }
      else
        iVal.ResultID = OpcErrorCode.GetErrorID(OpcErr);
    }

    internal static void HndQuality (short OpcQuality,
                                     ref xmldanet.xmlda.ItemValue iVal)
    {
      // Splits the quality word: bits 7-6 give the main status, bits 5-2 the substatus and bits
      // 1-0 the limit; e.g. 0x18 gives qm 0, qc 6, ql 0, which maps below to badCommFailure with
      // no limit.
      int qm = (OpcQuality & 0xC0) >> 6;   // quality bits
      int qc = (OpcQuality & 0x3C) >> 2;   // substatus bits
      int ql = (OpcQuality & 0x03);        // limit bits

      // A fresh OPCQuality is created on every call, so nothing from an earlier quality on iVal
      // remains.
      iVal.Quality = new xmldanet.xmlda.OPCQuality();

      //This is the VendorField of OPC DA
      iVal.Quality.VendorField = (byte)(OpcQuality >> 8);
      switch (ql)
      {
        case 0:
          iVal.Quality.LimitField = xmldanet.xmlda.limitBits.none;
          break;
        case 1:
          iVal.Quality.LimitField = xmldanet.xmlda.limitBits.low;
          break;
        case 2:
          iVal.Quality.LimitField = xmldanet.xmlda.limitBits.high;
          break;
        case 3:
          iVal.Quality.LimitField = xmldanet.xmlda.limitBits.constant;
          break;
      }
      // Combinations not listed here, such as qm 2 or a good status with substatus 1, leave
      // QualityField as the new OPCQuality set it; 0xC0 (qm 3, qc 0) maps to good.
      if (qm == 3)        // good
      {
        if (qc == 0)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.good;
        if (qc == 6)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.goodLocalOverride;
      }
      else if (qm == 1)   // uncertain
      {
        if (qc == 0)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.uncertain;
        if (qc == 1)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.uncertainLastUsableValue;
        if (qc == 4)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.uncertainSensorNotAccurate;
        if (qc == 5)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.uncertainEUExceeded;
        if (qc == 6)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.uncertainSubNormal;
      }
      else if (qm == 0)   // bad
      {
        if (qc == 0)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.bad;
        if (qc == 1)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.badConfigurationError;
        if (qc == 2)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.badNotConnected;
        if (qc == 3)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.badDeviceFailure;
        if (qc == 4)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.badSensorFailure;
        if (qc == 5)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.badLastKnownValue;
        if (qc == 6)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.badCommFailure;
        if (qc == 7)
          iVal.Quality.QualityField = xmldanet.xmlda.qualityBits.badOutOfService;
      }
    }

    public static OPCDA.OPCQuality ConvertQuality (xmldanet.xmlda.OPCQuality qDef)
    {
      // Starts from a zero quality word and copies the vendor byte, then maps limit and quality
      // enum members to their same-named counterparts; a value matching no case keeps what the
      // constructor set.
      OPCDA.OPCQuality iOpcQ = new OPCDA.OPCQuality((short)0);
      iOpcQ.VendorField = qDef.VendorField;
      switch (qDef.LimitField)
      {
        case xmldanet.xmlda.limitBits.none:
          iOpcQ.LimitField = OPCDA.limitBits.none;
          break;
        case xmldanet.xmlda.limitBits.low:
          iOpcQ.LimitField = OPCDA.limitBits.low;
          break;
        case xmldanet.xmlda.limitBits.high:
          iOpcQ.LimitField = OPCDA.limitBits.high;
          break;
        case xmldanet.xmlda.limitBits.constant:
          iOpcQ.LimitField = OPCDA.limitBits.constant;
          break;
      }
      switch (qDef.QualityField)
      {
        case xmldanet.xmlda.qualityBits.good:
          iOpcQ.QualityField = OPCDA.qualityBits.good;
          break;
        case xmldanet.xmlda.qualityBits.goodLocalOverride:
          iOpcQ.QualityField = OPCDA.qualityBits.goodLocalOverride;
          break;
        case xmldanet.xmlda.qualityBits.uncertain:
          iOpcQ.QualityField = OPCDA.qualityBits.uncertain;
          break;
        case xmldanet.xmlda.qualityBits.uncertainLastUsableValue:
          iOpcQ.QualityField = OPCDA.qualityBits.uncertainLastUsableValue;
          break;
        case xmldanet.xmlda.qualityBits.uncertainSensorNotAccurate:
          iOpcQ.QualityField = OPCDA.qualityBits.uncertainSensorNotAccurate;
          break;
        case xmldanet.xmlda.qualityBits.uncertainEUExceeded:
          iOpcQ.QualityField = OPCDA.qualityBits.uncertainEUExceeded;
          break;
        case xmldanet.xmlda.qualityBits.uncertainSubNormal:
          iOpcQ.QualityField = OPCDA.qualityBits.uncertainSubNormal;
          break;
        case xmldanet.xmlda.qualityBits.bad:
          iOpcQ.QualityField = OPCDA.qualityBits.bad;
          break;
        case xmldanet.xmlda.qualityBits.badConfigurationError:
          iOpcQ.QualityField = OPCDA.qualityBits.badConfigurationError;
          break;
        case xmldanet.xmlda.qualityBits.badNotConnected:
          iOpcQ.QualityField = OPCDA.qualityBits.badNotConnected;
          break;
        case xmldanet.xmlda.qualityBits.badDeviceFailure:
          iOpcQ.QualityField = OPCDA.qualityBits.badDeviceFailure;
          break;
        case xmldanet.xmlda.qualityBits.badSensorFailure:
          iOpcQ.QualityField = OPCDA.qualityBits.badSensorFailure;
          break;
        case xmldanet.xmlda.qualityBits.badLastKnownValue:
          iOpcQ.QualityField = OPCDA.qualityBits.badLastKnownValue;
          break;
        case xmldanet.xmlda.qualityBits.badCommFailure:
          iOpcQ.QualityField = OPCDA.qualityBits.badCommFailure;
          break;
        case xmldanet.xmlda.qualityBits.badOutOfService:
          iOpcQ.QualityField = OPCDA.qualityBits.badOutOfService;
          break;
      }

      return (iOpcQ);
    }
  }
}
