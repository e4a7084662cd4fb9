// Stand-in for the configuration side (ElleLix.Configuration.GalaxyGraphics), which is not part of this repository: one symbol override as the repository stores it.
namespace ElleLix.Configuration.GalaxyGraphics
{
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// A symbol override read from its stored form: the object that defines it, the symbol and
    /// the hash of the symbol it was made for, written one after the other by a BinaryWriter.
    /// </summary>
    public class SymbolSetting
    {
        public string Defining_Object_Name { get; private set; }

        public string Symbol_Name { get; private set; }

        public long Hash_Code { get; private set; }

        public void Load(byte[] data)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
            {
                Defining_Object_Name = reader.ReadString();
                Symbol_Name = reader.ReadString();
                Hash_Code = reader.ReadInt64();
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Object={0}, Symbol={1}, Hash={2}", Defining_Object_Name, Symbol_Name, Hash_Code);
        }
    }
}
