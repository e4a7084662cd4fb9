/*
 * Tests the internal MxValue and MxValueEnumerator through reflection, over values created by the
 * native exports of ScriptRuntime.dll. ValueOf builds a native value of one DataType, wraps the
 * returned pointer in MxValue, reads the managed Value and disposes the wrapper. The enumerator
 * test builds a native array of three values and walks it twice.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using ElleLix.Scripting;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Scripting.Tests
{
    /// <summary>
    /// Wraps values that the script runtime (the ScriptRuntime.dll stand-in beside the assembly) hands out, as a script
    /// host does, through the internal MxValue and MxValueEnumerator.
    /// </summary>
    [TestClass]
    public class MxValueTests
    {
        [DllImport("ScriptRuntime.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr MxValueCreate(DataType type, double number, long ticks, string text);

        [DllImport("ScriptRuntime.dll")]
        private static extern IntPtr MxValueCreateArray(int count, IntPtr[] items);

        /// <summary>
        /// Both types are internal, so they are looked up in the assembly that defines DataType and
        /// constructed with Activator.
        /// </summary>
        private static readonly Type MxValue = typeof(DataType).Assembly.GetType("ElleLix.Scripting.MxValue");
        private static readonly Type MxValueEnumerator = typeof(DataType).Assembly.GetType("ElleLix.Scripting.MxValueEnumerator");

        /// <summary>
        /// number, ticks and text carry the payload; which of them the native value takes is chosen
        /// by type.
        /// </summary>
        private static object ValueOf(DataType type, double number = 0, long ticks = 0, string text = null)
        {
            using (var value = (IDisposable)Activator.CreateInstance(MxValue, MxValueCreate(type, number, ticks, text)))
            {
                return MxValue.GetProperty("Value").GetValue(value);
            }
        }

        [TestMethod]
        public void ValuesOfEachTypeConvert()
        {
            var time = new DateTime(2024, 3, 5, 14, 7, 9, DateTimeKind.Utc);
            // Any non-zero number reads as true.
            Assert.AreEqual(true, ValueOf(DataType.Boolean, 2));
            Assert.AreEqual(false, ValueOf(DataType.Boolean, 0));
            // 2.9 comes back as 2, so the fraction is dropped.
            Assert.AreEqual(2, ValueOf(DataType.Int32, 2.9));
            Assert.AreEqual(1.5f, ValueOf(DataType.Float, 1.5));
            Assert.AreEqual(3.25, ValueOf(DataType.Double, 3.25));
            // Time ticks are FILETIME values, and the result comes back in local time.
            Assert.AreEqual(time.ToLocalTime(), ValueOf(DataType.Time, ticks: time.ToFileTime()));
            // ElapsedTime ticks are TimeSpan ticks, so 90 seconds round-trips exactly.
            Assert.AreEqual(TimeSpan.FromSeconds(90), ValueOf(DataType.ElapsedTime, ticks: TimeSpan.FromSeconds(90).Ticks));
            Assert.AreEqual((MxStatus)3, ValueOf(DataType.MxStatus, 3));
            Assert.AreEqual((DataQuality)192, ValueOf(DataType.QualityStatus, 192));
            Assert.AreEqual("Tank 7", ValueOf(DataType.String, text: "Tank 7"));
            // Undefined reads as an empty string, not null.
            Assert.AreEqual("", ValueOf(DataType.Undefined));
        }

        [TestMethod]
        public void EnumeratorWalksTheOneBasedArray()
        {
            IntPtr[] items =
            {
                MxValueCreate(DataType.Double, 1.5, 0, null),
                MxValueCreate(DataType.String, 0, 0, "Pump"),
                MxValueCreate(DataType.Boolean, 1, 0, null)
            };
            IntPtr array = MxValueCreateArray(items.Length, items);
            // The items are still read through the array after these releases, so the array holds
            // its own references to them.
            foreach (IntPtr item in items)
            {
                Marshal.Release(item);
            }

            var enumerator = (IEnumerator)Activator.CreateInstance(MxValueEnumerator, array);
            var seen = new ArrayList();
            while (enumerator.MoveNext())
            {
                seen.Add(enumerator.Current);
            }
            CollectionAssert.AreEqual(new object[] { 1.5, "Pump", true }, seen);

            // Reset goes back to before the first element, so the next MoveNext yields 1.5 again.
            enumerator.Reset();
            Assert.IsTrue(enumerator.MoveNext());
            Assert.AreEqual(1.5, enumerator.Current);
            ((IDisposable)enumerator).Dispose();
        }
    }
}
