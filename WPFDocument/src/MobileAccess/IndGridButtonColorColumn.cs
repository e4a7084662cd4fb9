/*
 * A Windows Forms button column whose cells are created from an IndGridButtonColor template.
 */
namespace WPFDocument.MobileAccess
{
    using System.Windows.Forms;

    public class IndGridButtonColorColumn : DataGridViewButtonColumn
    {
        public IndGridButtonColorColumn()
        {
            this.CellTemplate = new IndGridButtonColor();
        }
    }
}
