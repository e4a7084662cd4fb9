/*
 * Holds one parsed symbol entry, either a top-level variable or a structure member, in private
 * fields set and read through Get/Set pairs. The parser fills in the name, type, dimensions and
 * I/O address, then sets the ArrayType or StructType code that GenerateXSYFileArray reads to
 * choose how the type text is written.
 */
namespace SRTPSymbolicTagProvider
{
    public class SEDatablock
    {
        private string m_strName;
        private string m_strTypeName;
        /// <summary>
        /// These are the ArrayDimension1 and ArrayDimension2 values from the symbol file; 0 means
        /// no dimension.
        /// </summary>
        private int m_nArrayDimension1;
        private int m_nArrayDimension2;
        /// <summary>
        /// The IOAddress text copied from the symbol file, written out as the topologicalAddress
        /// attribute.
        /// </summary>
        private string m_strTopologicalAddress;
        /// <summary>
        /// 0 means not an array, 1 a one-dimensional array and 2 a two-dimensional array; the
        /// writer emits the Unsupported name for any other value.
        /// </summary>
        private int m_nArrayType;
        /// <summary>
        /// 0 means a plain structure, 1 a one-dimensional array of structures and 2 a
        /// two-dimensional array of structures, as set by the parser.
        /// </summary>
        private int m_nStructType;
        private int m_nArrayDimFor2DArray;

        public SEDatablock()
        {
            m_strName = "";
            m_strTypeName = "";
            m_nArrayDimension1 = 0;
            m_nArrayDimension2 = 0;
            m_strTopologicalAddress = "";
            m_nArrayType = 0;
            m_nArrayDimFor2DArray = 0;
            m_nStructType = 0;
        }
        //Get function
        public string GetName()
        {
            return m_strName;
        }
        public string GetTypeName()
        {
            return m_strTypeName;
        }
        public int GetArrayDim1()
        {
            return m_nArrayDimension1;
        }
        public int GetArrayDim2()
        {
            return m_nArrayDimension2;
        }
        public string GetTopologicalAddress()
        {
            return m_strTopologicalAddress;
        }
        public int GetArrayType()
        {
            return m_nArrayType;
        }
        public int GetArrayDimFor2DArray()
        {
            return m_nArrayDimFor2DArray;
        }
        public int GetStructType()
        {
            return m_nStructType;
        }

        //Set function
        public void SetName(string name)
        {
            m_strName = name;
        }

        public void SetTypeName(string dataType)
        {
            m_strTypeName = dataType;
        }
        public void SetArrayDim1(int arrayDim1)
        {
            m_nArrayDimension1 = arrayDim1;
        }
        public void SetArrayDim2(int arrayDim2)
        {
            m_nArrayDimension2 = arrayDim2;
        }
        public void SetTopologicalAddress(string topologicalAddr)
        {
            m_strTopologicalAddress = topologicalAddr;
        }
        
        public void SetArrayType(int arrayType)
        {
            m_nArrayType = arrayType;
        }
        /// <summary>
        /// Zero or negative values are ignored and the previous value is kept; it starts at 0.
        /// </summary>
        public void SetArrayDimFor2DArray(int arrayDim)
        {
            if (arrayDim > 0)
            {
                m_nArrayDimFor2DArray = arrayDim;
            }
        }
        public void SetStructType(int nStructType)
        {
            m_nStructType = nStructType;
        }

    }

    }
