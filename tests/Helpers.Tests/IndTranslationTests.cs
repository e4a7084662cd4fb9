/*
 * Exercises the language list of a translation document: the source and target LCIDs, languages
 * added in order with their date format, separator and culture, removal that hides or deletes, and
 * trimming back to source and target. Each test works on a fresh IndTranslationData that its using
 * block disposes. Lcids turns GetLanguages into a uint array in list order, so every
 * CollectionAssert here also checks the order of the languages.
 */
using System.Linq;
using IndTranstation;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Helpers.Tests
{
    /// <summary>
    /// The translation languages of a document, kept by the IndStudio.dll stand-in beside the assembly.
    /// </summary>
    [TestClass]
    public class IndTranslationTests
    {
        /// <summary>
        /// The cast to uint matters because CollectionAssert compares elements with Equals, and a
        /// boxed value of another numeric type never equals a boxed uint.
        /// </summary>
        private static uint[] Lcids(IndTranslationData data) => data.GetLanguages().Select(l => (uint)l.LCID).ToArray();

        [TestMethod]
        public void LanguagesAreAddedReadAndRemovedWithTheirCultureAndDateFormat()
        {
            using (var data = new IndTranslationData())
            {
                // SetSource and SetTarget only record the LCIDs: the list below holds exactly the
                // three added languages, so they put no entry of their own into it.
                data.SetSource(1033);
                data.SetTarget(1031);
                Assert.AreEqual(1033, data.GetSource());
                Assert.AreEqual(1031, data.GetTarget());
                data.AddLanguage(1033);
                data.AddLanguage(1031);
                data.AddLanguage(1041);
                CollectionAssert.AreEqual(new uint[] { 1033, 1031, 1041 }, Lcids(data));

                // The date format, separator and culture all follow from the LCID alone; nothing
                // in the test sets them.
                IndTranslationLanguage english = data.GetLanguage(1033);
                Assert.AreEqual(IndTranslationLanguage.MDY, english.DateFormat);
                Assert.AreEqual("/", english.DateSeparator);
                Assert.AreEqual("MM/dd/yyyy", english.GetCulture().DateTimeFormat.ShortDatePattern);
                Assert.AreEqual("en-US", english.GetCulture().Name);

                IndTranslationLanguage german = data.GetLanguage(1031);
                Assert.AreEqual(IndTranslationLanguage.DMY, german.DateFormat);
                Assert.AreEqual(".", german.DateSeparator);
                Assert.AreEqual("dd.MM.yyyy", german.GetCulture().DateTimeFormat.ShortDatePattern);

                IndTranslationLanguage japanese = data.GetLanguage(1041);
                Assert.AreEqual(IndTranslationLanguage.YMD, japanese.DateFormat);
                Assert.AreEqual("yyyy/MM/dd", japanese.GetCulture().DateTimeFormat.ShortDatePattern);

                // RemoveLanguage returns 0 here on success, after which GetLanguage gives null for
                // that LCID.
                Assert.AreEqual(0, data.RemoveLanguage(1041));
                Assert.IsNull(data.GetLanguage(1041));
                CollectionAssert.AreEqual(new uint[] { 1033, 1031 }, Lcids(data));
            }
        }

        [TestMethod]
        public void HiddenLanguagesKeepTheirPlaceAndRemovedOnesComeBackLast()
        {
            using (var data = new IndTranslationData())
            {
                data.SetSource(1033);
                data.SetTarget(1031);
                foreach (uint lcid in new uint[] { 1033, 1036, 1031, 1041 })
                {
                    data.AddLanguage(lcid);
                }

                // Removing with true keeps the entry with Hide set; adding it again clears Hide in
                // the same place, so the order stays 1033, 1036, 1031, 1041.
                Assert.AreEqual(0, data.RemoveLanguage(1036, true));
                Assert.IsTrue(data.GetLanguage(1036).Hide);
                Assert.IsFalse(data.AddLanguage(1036).Hide);
                CollectionAssert.AreEqual(new uint[] { 1033, 1036, 1031, 1041 }, Lcids(data));

                // Removing with false drops the entry, so adding it back appends it at the end.
                data.RemoveLanguage(1036, false);
                data.AddLanguage(1036);
                CollectionAssert.AreEqual(new uint[] { 1033, 1031, 1041, 1036 }, Lcids(data));

                // Only the source and the target survive, in their list order.
                data.RemoveAllButSourceAndTarget();
                CollectionAssert.AreEqual(new uint[] { 1033, 1031 }, Lcids(data));
            }
        }
    }
}
