/*
 * Event data that carries another EventArgs together with a yes/no flag named AssignValues. The
 * constructor stores both, and the two properties read or replace them without any check, so a
 * null inner EventArgs is kept as given.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    #region CustomCheckListBoxEventArgs

    internal class CustomCheckListBoxEventArgs : EventArgs
    {
        private bool assignVlaueFlag;
        private EventArgs e;

        public bool AssignValues
        {
            get { return assignVlaueFlag; }
            set { assignVlaueFlag = value; }
        }

        public EventArgs EventArgs
        {
            get { return e; }
            set { e = value; }
        }

        public CustomCheckListBoxEventArgs(EventArgs e, bool assignValues)
        {
            this.e = e;
            this.assignVlaueFlag = assignValues;
        }
    }
    #endregion
}
