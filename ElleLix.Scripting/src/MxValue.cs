/*
 * Wraps a pointer to a native value from ScriptRuntime.dll and turns it into .NET values through
 * the imported functions. Value asks the native side for the data type and picks a matching
 * conversion. Count and GetElementValue read array contents, and each element is read through a
 * short-lived child wrapper. MxValueEnumerator owns one wrapper and walks its elements by index.
 * Each wrapper releases its COM reference once, on Dispose or on finalization.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security;

namespace ElleLix.Scripting
{
	#region MxValue

	/// <summary>
	///  Wrapper class around the AutomationObject's MxValue type.
	/// </summary>
	internal class MxValue: IDisposable
	{
		/// <summary>
		/// Zero once the reference has been released; Dispose checks it, so a second call does
		/// nothing.
		/// </summary>
		private IntPtr RawMxValue;

		/// <summary>
		/// Takes over the reference behind the pointer, which Dispose later releases.
		/// </summary>
		public MxValue(IntPtr rawMxValue)
		{
			RawMxValue = rawMxValue;
		}

		~MxValue()
		{
			Dispose();
		}

		public void Dispose()
		{
			if (RawMxValue != IntPtr.Zero)
			{
				// Release is called once, so only the reference this wrapper took is dropped and
				// other holders of the native value keep theirs.
				Marshal.Release(RawMxValue);

				RawMxValue = IntPtr.Zero;
			}

			GC.SuppressFinalize(this);
		}

		[DllImport("ScriptRuntime.dll")]
		[SuppressUnmanagedCodeSecurity]
		static extern bool MxValueToBoolean(IntPtr RawMxValue);

		[DllImport("ScriptRuntime.dll")]
		[SuppressUnmanagedCodeSecurity]
		static extern double MxValueToDouble(IntPtr RawMxValue);

		[DllImport("ScriptRuntime.dll", CharSet = CharSet.Unicode)]
		[SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.BStr)]
		static extern string MxValueToString(IntPtr RawMxValue);

		[DllImport("ScriptRuntime.dll")]
		[SuppressUnmanagedCodeSecurity]
		static extern Int64 MxValueToTime(IntPtr RawMxValue);

		[DllImport("ScriptRuntime.dll")]
		[SuppressUnmanagedCodeSecurity]
		static extern Int64 MxValueToElapsedTime(IntPtr RawMxValue);

		[DllImport("ScriptRuntime.dll")]
		[SuppressUnmanagedCodeSecurity]
		static extern DataType GetMxValueDataType(IntPtr mxValue);

		[DllImport("ScriptRuntime.dll")]
		[SuppressUnmanagedCodeSecurity]
		static extern int GetArraySize(IntPtr mxValue);

		[DllImport("ScriptRuntime.dll")]
		[SuppressUnmanagedCodeSecurity]
		static extern IntPtr GetArrayElement(IntPtr mxValue, int index);

		public bool GetBoolean()
		{
			return MxValueToBoolean(RawMxValue);
		}

		public double GetDouble()
		{
			return MxValueToDouble(RawMxValue);
		}

		public string GetString()
		{
			return MxValueToString(RawMxValue);
		}

		public System.DateTime GetTime()
		{
			// The native Int64 is read as a Windows file time (100-nanosecond intervals since 1601
			// UTC) and converted to local time.
			return DateTime.FromFileTime(MxValueToTime(RawMxValue));
		}

		public TimeSpan GetElapsedTime()
		{
			// The Int64 is taken as TimeSpan ticks of 100 ns, so 10,000,000 gives one second.
			return new TimeSpan(MxValueToElapsedTime(RawMxValue));
		}

		public object Value
		{
			get
			{
				object value = null;
				switch (GetMxValueDataType(RawMxValue))
				{
					case DataType.Boolean:
						// Booleans are read through the double conversion, so any nonzero value,
						// such as 1.0 or -1.0, becomes true.
						value = MxValueToDouble(RawMxValue) != 0 ? true : false;
						break;
					case DataType.Int32:
						// The cast truncates toward zero, so 2.9 becomes 2.
						value = (Int32)MxValueToDouble(RawMxValue);
						break;
					case DataType.Float:
						value = (float)MxValueToDouble(RawMxValue);
						break;
					case DataType.Double:
						value = MxValueToDouble(RawMxValue);
						break;
					case DataType.Time:
						value = DateTime.FromFileTime(MxValueToTime(RawMxValue));
						break;
					case DataType.ElapsedTime:
						value = new TimeSpan(MxValueToElapsedTime(RawMxValue));
						break;
					case DataType.MxStatus:
						// Status codes arrive as doubles and are cast through int into the enum.
						value = (MxStatus)(int)MxValueToDouble(RawMxValue);
						break;
					case DataType.QualityStatus:
						value = (DataQuality)(int)MxValueToDouble(RawMxValue);
						break;
					case DataType.String:
					case DataType.Undefined:
					// String, Undefined and any type not listed above all fall back to the string
					// conversion.
					default:
						value = MxValueToString(RawMxValue);
						break;
				}
				return value;
			}
		}

        /// <summary>
        /// Returns the number of elements in the child array 
        /// </summary>
        public int Count
        {
            get { return GetArraySize(RawMxValue); }
        }

        /// <summary>
        /// Returns an element from the child array
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Object GetElementValue(int index)
        {
            // The native element pointer gets its own wrapper, so the reference it carries is
            // released as soon as the value has been read.
            using (MxValue child = new MxValue(GetArrayElement(RawMxValue, index)))
            {
                return child.Value;
            }
        }
	}
	#endregion MxValue

	#region MxValueEnumerator
	/// <summary>
	/// MxArrayEnumerator for enumerating MxArrays (e.g. ReferenceValue, etc.)
	/// </summary>
	/// The array asccess is actually 1 based, so we wrap it here with an enumerator
	/// that translates the GetElementValue to be zero based.
	internal class MxValueEnumerator : IEnumerator, IDisposable
	{
		private readonly MxValue Array;
		/// <summary>
		/// Read once at construction, so later changes in the native array size are not seen.
		/// </summary>
		private readonly int Count;
		private int Index;

		public MxValueEnumerator(IntPtr rawMxValue)
		{
			Array = new MxValue(rawMxValue);
            Count = Array.Count;
		}

		~MxValueEnumerator()
		{
			Dispose();
		}

		public void Dispose()
		{
			// Releases the wrapped array reference; no element wrappers are held between calls.
			Array.Dispose();
			GC.SuppressFinalize(this);
		}

		public Object Current
		{
			get
			{
				// Passes Index straight through, so the first element read is index 1.
				return Array.GetElementValue(Index);
			}
		}

		public void Reset()
		{
			// Going back to 0 lets the next MoveNext land on index 1 again.
			Index = 0;
		}

		public bool MoveNext()
		{
			// Incrementing before the check means Index starts from 0 and yields 1 through Count;
			// with Count 3, calls return true for 1, 2 and 3 and false at 4.
			Index++;
			return Index <= Count;
		}
	}
	#endregion MxValueEnumerator	
}
