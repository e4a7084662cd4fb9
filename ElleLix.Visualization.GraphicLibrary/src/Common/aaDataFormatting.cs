namespace ElleLix.Visualization.GraphicLibrary.Common
{
  using System;
  using System.Globalization;

  using ElleLix.Visualization.GraphicLibraryPublic;
  using ElleLix.Visualization.TextFormatter;

  using System.Linq;

  /// <summary>
  /// Formats numeric aaData as display text according to the element's text format. Also parses
  /// regional text back to a double.
  /// </summary>
  class aaDataFormatting
  {
    const char ENG_DECIMAL_SEPARATOR  = '.';
    const char ENG_THOUSANDS_SEPARATOR = ',';

    public static string ToString(aaGraphicElement ge, aaData data)
    {
      if (data == null) return string.Empty;
      // Arrays and non-numeric types return their stored string untouched.
      if (data.IsArray || 
          data.DataType != aaDataType.Real && 
          data.DataType != aaDataType.Smallint  &&
          data.DataType != aaDataType.Integer)
        return data.String;
      
      bool bFollowRegionalSettings = false;
      string textFormatTag = string.Empty;
      // With a null ge the regional check is skipped. The value is then formatted below with an
      // empty format tag, which means plain ToString in the current culture.
      if (ge != null)
      {
        aaGraphicContainer rootcontainer = ge.RootContainer;
        if (rootcontainer != null)
        {
          aaSharedAmbientData sad = rootcontainer.SharedAmbientData;
          // get FollowRegionalSettings and store in a local variable to use for all
          // graphic elements in the conversion to string operation
          if (sad != null)
            bFollowRegionalSettings = sad.FollowRegionalSettings;
        }
        // If the root container's shared ambient data does not ask for regional settings, the
        // stored string is returned whatever the text style says.
        if (!bFollowRegionalSettings) return data.String;

        aaTextStyleData textStyleData = ge.TextStyleData;
        if (textStyleData != null)
        {
          textFormatTag = textStyleData.TextFormat;
        }
      }

      string strData = string.Empty;
      // note that the decimal separator can differ per aaTextStyleData object
      // and it can also change during multiple calls of this function because
      // it can follow regional settings

      // set decimal digits based on textFormat
      // this is to show 1, 1.1, 1.10 etc based on the textFormat
      // this also means that string.Format will always 
      // display the requested number of decimal digits 
      int nDecimalSeparatorLocation = textFormatTag.IndexOf(ENG_DECIMAL_SEPARATOR);
      int nDecimalDigits = 0;
      if (nDecimalSeparatorLocation > 0)
      {
        nDecimalDigits = textFormatTag.Length - nDecimalSeparatorLocation - 1;
      }
      
      switch(data.DataType)
      {
        case aaDataType.Real:
          double dData = (double)data.Value;
          // Only a tag containing ',' uses the N format, with current-culture separators. Example:
          // 1234.5 with "#,##0.00" gives "1,234.50" under en-US.
          if (textFormatTag.Contains(ENG_THOUSANDS_SEPARATOR))
          {
            strData = dData.ToString("N" + nDecimalDigits.ToString()); 
          }
          else
          {
            strData = dData.ToString(); 
          }
          break;
        case aaDataType.Smallint:
          // The unboxing cast requires Value to hold a boxed float exactly. Any other boxed type
          // throws InvalidCastException.
          float fData = (float)data.Value;
          if (textFormatTag.Contains(ENG_THOUSANDS_SEPARATOR))
          {
            strData = fData.ToString("N" + nDecimalDigits.ToString()); 
          }
          else
          {
            strData = fData.ToString(); 
          }
          break;
        case aaDataType.Integer:
          int nData = (int)data.Value;
          if (textFormatTag.Contains(ENG_THOUSANDS_SEPARATOR))
          {
            strData = nData.ToString("N" + nDecimalDigits.ToString()); 
          }
          else
          {
            strData = nData.ToString(); 
          }
          break;
         default:
          strData = data.String;
          break;
      }

      // get user specified formatting
      strData = StringFormatter.TrimmingSeparator(strData,
        NumberFormatInfo.CurrentInfo.NumberDecimalSeparator,
        0);
      
      strData = StringFormatter.TrimmingSeparator(strData,
        NumberFormatInfo.CurrentInfo.NumberGroupSeparator,
          0);

      return strData;
    }

    public static string ToString(aaGraphicElement ge, object data)
    {
      // data must not be null, because GetType throws on null. Only double, float and int are
      // formatted; everything else uses its own ToString.
      Type t = data.GetType();
      aaData d = null;
      if (t == typeof(double)) d = new aaData((double)data);
      else if (t == typeof(float)) d = new aaData((float)data);
      else if (t == typeof(int)) d = new aaData((int)data);
      else return data.ToString();
      string s = ToString(ge, d);
      // The temporary aaData is disposed once its text is produced.
      d.Dispose();
      d = null;
      return s;
    }

    public static double ToDouble(bool bFollowRegionalSettings, aaData data)
    {
      CultureInfo ci = CultureInfo.CurrentUICulture; // same CI as in ExpressionDynValue

      // this point can only be reached if regional transformation is true, the string contains thousand separator and the current culture's decimal separator is ','
     
       if (bFollowRegionalSettings && data.String.Contains(',') && ci.NumberFormat.NumberDecimalSeparator[0] == ',') {
        try {
          // InvariantCulture is read-only, so it is cloned before its decimal separator can be
          // set. Example: "3,5" then parses as 3.5.
          CultureInfo ciCloned = (CultureInfo)CultureInfo.InvariantCulture.Clone();
          ciCloned.NumberFormat.NumberDecimalSeparator = ci.NumberFormat.NumberDecimalSeparator[0].ToString();
          // The parsed value is written back into data.Double, so the caller's aaData changes.
          data.Double = double.Parse(data.InternationalizedString, ciCloned);
        }
        catch {
          // Any parse failure surfaces as a FormatException with a fixed message. The original
          // exception is dropped.
          throw new FormatException("Conversion Not Supported");
        }
      }
      
      return data.Double;
    }

    /// <summary>
    /// This overload takes the flag from the text style's FollowRegionSettings, not from the shared
    /// ambient data that ToString uses. A null ge or text style means no reparse.
    /// </summary>
    public static double ToDouble(aaGraphicElement ge, aaData data)
    {
      bool bRegional = false;
      if (ge != null)
      {
        aaTextStyleData textStyleData = ge.TextStyleData;
        if (textStyleData != null)
        {
          bRegional = textStyleData.FollowRegionSettings;
        }
      }
      return ToDouble(bRegional, data);
    }
  }
}
