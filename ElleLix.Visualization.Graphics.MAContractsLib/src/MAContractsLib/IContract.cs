namespace ElleLix.Visualization.Graphics.MAContractsLib
{
    /// <summary>
    /// Marks a service contract whose implementation ContractHelper creates by assembly and type name.
    /// </summary>
    public interface IContract
    {
    }
}
