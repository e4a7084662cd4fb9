/*
 * A WPF binding validation rule that sends the bound value's text to a native tag-verification
 * function and marks the input invalid when that function returns false.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Controls;

namespace WPFDocument.Base
{
  class TagValidationRule : ValidationRule
  {
    [DllImport(@"EvreNia.dll", CharSet = CharSet.Unicode)]
    extern static bool DBVerifyTag(IntPtr wndParent, string pszValue, bool bMessage, bool bCreateTag, bool bBlockTags, IntPtr nothing);

    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
      ValidationResult result = new ValidationResult(true, null);

      // A null value becomes an empty string, so the native call always receives a string.
      string name = (value ?? string.Empty).ToString();

      // Zero handles and false for all three flags go to the native call.
      if (!DBVerifyTag(IntPtr.Zero, name, false, false, false, IntPtr.Zero))
      {
        result = new ValidationResult(false, "Invalid tag");
      }

      return result;
    }
  }
}
