/*
 * Checks FormatStyleXmlValidator against the Defaults list of predefined format styles.
 * ValidateXmlDataWithPredefinedStyles accepts well-formed data that keeps every predefined ID and
 * name and changes only the name of the custom ID. ValidateName returns an empty string for a good
 * name and a message otherwise.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    [TestClass]
    public class FormatStyleXmlValidatorTests
    {
        /// <summary>
        /// IDs 10 and 20 keep their names; 110 is the slot whose name may change. ID 10 also
        /// carries FormatType Real, which the data must keep.
        /// </summary>
        private const string Defaults =
            "<FormatStyles><FS ID=\"10\" Name=\"Real\" FormatType=\"Real\"/><FS ID=\"20\" Name=\"Integer\"/><FS ID=\"110\" Name=\"Custom1\"/></FormatStyles>";

        [TestMethod]
        public void AcceptsGoodStylesWithRenamedCustomStyle()
        {
            // Only the name of ID 110 differs, and it is accepted even with leading and trailing
            // spaces.
            string data = "<FormatStyles><FS ID=\"10\" Name=\"Real\" FormatType=\"Real\"/><FS ID=\"20\" Name=\"Integer\"/><FS ID=\"110\" Name=\" Pressure_1 \"/></FormatStyles>";
            Assert.IsTrue(FormatStyleXmlValidator.ValidateXmlDataWithPredefinedStyles(data, Defaults));
        }

        [TestMethod]
        public void RefusesBadStyles()
        {
            // a predefined style renamed
            Assert.IsFalse(FormatStyleXmlValidator.ValidateXmlDataWithPredefinedStyles(
                "<FormatStyles><FS ID=\"10\" Name=\"Real\"/><FS ID=\"20\" Name=\"integer\"/><FS ID=\"110\" Name=\"Custom1\"/></FormatStyles>", Defaults));
            // a predefined ID missing, an ID added
            Assert.IsFalse(FormatStyleXmlValidator.ValidateXmlDataWithPredefinedStyles(
                "<FormatStyles><FS ID=\"10\" Name=\"Real\"/><FS ID=\"30\" Name=\"Integer\"/><FS ID=\"110\" Name=\"Custom1\"/></FormatStyles>", Defaults));
            // ID 10 that is not Real, a duplicate name, a foreign node, broken XML
            Assert.IsFalse(FormatStyleXmlValidator.ValidateXmlDataWithPredefinedStyles(
                "<FormatStyles><FS ID=\"10\" Name=\"Real\" FormatType=\"Integer\"/><FS ID=\"20\" Name=\"Integer\"/><FS ID=\"110\" Name=\"Custom1\"/></FormatStyles>", Defaults));
            // Refused because the custom name is Real apart from case, so the duplicate-name check
            // ignores case, while the lowercase integer above shows that a predefined name must
            // match exactly.
            Assert.IsFalse(FormatStyleXmlValidator.ValidateXmlDataWithPredefinedStyles(
                "<FormatStyles><FS ID=\"10\" Name=\"Real\"/><FS ID=\"20\" Name=\"Integer\"/><FS ID=\"110\" Name=\"REAL\"/></FormatStyles>", Defaults));
            // A node other than FS is refused.
            Assert.IsFalse(FormatStyleXmlValidator.ValidateXmlDataWithPredefinedStyles(
                "<FormatStyles><FS ID=\"10\" Name=\"Real\"/><X/></FormatStyles>", Defaults));
            // Truncated XML yields false rather than an exception.
            Assert.IsFalse(FormatStyleXmlValidator.ValidateXmlDataWithPredefinedStyles("<FormatStyles><FS", Defaults));
            // an ID given twice
            Assert.IsFalse(FormatStyleXmlValidator.ValidateXmlDataWithPredefinedStyles(
                "<FormatStyles><FS ID=\"10\" Name=\"Real\"/><FS ID=\"20\" Name=\"Integer\"/><FS ID=\"110\" Name=\"Custom1\"/><FS ID=\"110\" Name=\"Custom2\"/></FormatStyles>", Defaults));
        }

        [TestMethod]
        public void CustomNamesFollowTheNameRules()
        {
            // Letters, digits, underscore, $ and # are allowed, and the empty string means no
            // error.
            Assert.AreEqual(string.Empty, FormatStyleXmlValidator.ValidateName("Temp_$1#"));
            Assert.AreEqual("The name must not be blank.", FormatStyleXmlValidator.ValidateName(""));
            // 33 characters is reported as too long, so a name may have at most 32.
            StringAssert.Contains(FormatStyleXmlValidator.ValidateName(new string('a', 33)), "too long");
            StringAssert.Contains(FormatStyleXmlValidator.ValidateName("Temp 1"), "may contain only");
            // Digits and symbols alone are refused, because a name needs at least one letter.
            StringAssert.Contains(FormatStyleXmlValidator.ValidateName("12_#"), "at least one letter");
        }
    }
}
