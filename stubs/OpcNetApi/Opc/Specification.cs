// Stand-in for Opc.Specification (OPC Foundation .NET API): an OPC specification a server implements.
namespace Opc
{
    public struct Specification
    {
        public static readonly Specification COM_DA_30 = new Specification("CC603642-66D7-48f1-B69A-B625E73652D7", "Data Access 3.00");

        public Specification(string id, string description)
        {
            ID = id;
            Description = description;
        }

        public string ID { get; }
        public string Description { get; }
    }
}
