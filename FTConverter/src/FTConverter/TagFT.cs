using System;
using System.Xml.Serialization;

namespace FTConverter
{
    /// <summary>
    /// Flat string record of one tag's properties; every value is kept as text, and fields that
    /// don't apply to a tag's type are left null.
    /// </summary>
    public class TagFT
    {
        //now doing it this way because of - sign not allowed within a name
        //prior to that I set the tag names as reserved words (Name, Type, etc.)
        public string type;
        public string name;
        public string folderName;
        public string description;
        public string readOnly;
        public string dataSource;
        public string securityCode;
        public string alarmed;

        //native type does have a -sign
        public string nativeType;
        /// <summary>
        /// The analog, digital, string and block groups below apply according to the tag type.
        /// </summary>
        public string valueType;
        public string minAnalog;
        public string maxAnalog;
        public string initialAnalog;
        public string scale;
        public string offset;
        public string deadBand;
        public string units;
        public string offLabelDigital;
        public string onLabelDigital;
        public string initialDigital;
        public string lengthString;
        public string initialString;
        public string retentive;
        public string address;
        public string systemSourceName;
        public string systemSourceIndex;
        public string rIOAddress;
        public string elementSizeBlock;
        public string numberElementsBlock;
        public string initialBlock;
    }
}
