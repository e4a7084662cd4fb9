using System;
using System.Runtime.InteropServices;
using System.Text;

namespace StudioToolkitNet
{
    /// <summary>
    /// Class to access native Studio Toolkit variables.
    /// </summary>
    [ComVisible(true)]
    public class StudioVariable
    {
        private const int MAX_STRING_SIZE = 1024;

        /// <summary>
        /// Sequential layout so the native library sees the fields in this order as one structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class CVar
        {
            public short m_nVar;
            public short m_nIndex;
            public int m_nVal1;
        }

        [DllImport("StudioToolkit.dll", CharSet = CharSet.Unicode)]
        private static extern int DBGetVar(CVar tag, string name);

        [DllImport("StudioToolkit.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr UNReadString(CVar tag, StringBuilder RetValue, int numMaxSize);

        [DllImport("StudioToolkit.dll", CharSet = CharSet.Unicode)]
        private static extern void UNWriteString(CVar tag, string Value, int numTask);

        /// <summary>
        /// Instance of the StudioToolkit, using global instance if not set.
        /// </summary>
        private StudioToolkit _instance;

        /// <summary>
        /// Variable name
        /// </summary>
        private string _name;

        /// <summary>
        /// Variable
        /// </summary>
        private CVar _var = new CVar();

        /// <summary>
        /// StudioVariable constructor for global instance.
        /// </summary>
        public StudioVariable()
        {
        }

        /// <summary>
        /// StudioVariable constructor.
        /// </summary>
        /// <param name="instance">Instance of the StudioToolkit, using global instance if not set</param>
        /// <param name="name">Tag name</param>
        internal StudioVariable(StudioToolkit instance, string name)
        {
            _name = name;
            _instance = instance;

            // The name and instance are stored before this check, so the fields are already set
            // when the exception is thrown.
            if (name == null || instance == null) throw new ArgumentNullException();

            // A return of zero from DBGetVar is treated as an unknown tag name.
            if (DBGetVar(_var, name) == 0) throw new ArgumentException("Invalid tag name: " + name);
        }

        /// <summary>
        /// String value of the tag
        /// </summary>
        [ComVisible(true)]
        public string StringValue
        {
            get
            {
                // Without an instance the native calls act on the global (current) connection.
                // With an instance that is not connected the getter returns null and the setter
                // silently does nothing.
                if (_instance != null && !_instance.IsConnected) { return null; }
                // The buffer is allocated four times the limit passed to the native call, so the
                // read of up to MAX_STRING_SIZE characters (1024) fits with room to spare.
                StringBuilder Value = new StringBuilder(MAX_STRING_SIZE * 4); // 2 BYTES each char in DotNet
                UNReadString(_var, Value, MAX_STRING_SIZE);
                return Value.ToString();
            }
            set
            {
                if (_instance != null && !_instance.IsConnected) { return; }
                UNWriteString(_var, value, 0);
            }
        }

        /// <summary>
        /// Instance of the Studio Toolkit
        /// </summary>
        [ComVisible(true)]
        public StudioToolkit Instance
        {
            set
            {
                if (value == null) throw new ArgumentNullException();
                _instance = value;
            }
        }

        /// <summary>
        /// Name of the tag
        /// </summary>
        [ComVisible(true)]
        public string TagName
        {
            set
            {
                if (value == null) throw new ArgumentNullException();
                _name = value;
                // The name is stored before validation, so after a failed check _name holds the
                // rejected name.
                if (DBGetVar(_var, _name) == 0) throw new ArgumentException("Invalid tag name: " + _name);
            }
        }
    }
}
