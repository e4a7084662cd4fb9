/*
 * A DataCollection of AlarmModelData items that adds nothing beyond a parameterless constructor.
 */
namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    #region public classes
    public class AlarmDataCollection : DataCollection<AlarmModelData>
    {
        public AlarmDataCollection()
            : base()
        {
        }
    }
    #endregion
}
