using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
   /// <summary>
   /// This is a datagrid that override certain methods so we can ignore events like ColumnResize
   /// which actually drag and resize datagrid behind the host rect.
   /// </summary>
   public class aaColorChangeAnimationGrid : DataGrid
   {
      /// <summary>
      /// Used by SetNoCurrentCell to simulate a left click on the grid.
      /// </summary>
      public const Int32 WM_LBUTTONDOWN = 0x0201;
      public const Int32 WM_LBUTTONUP   = 0x0202;

      [DllImport("user32.dll", EntryPoint = "SendMessage")]
      static extern bool SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

      /// <summary>
      /// We want to return if the type is ColumnResize
      /// </summary>
      /// <param name="e"></param>  
      protected override void OnMouseMove(MouseEventArgs e)
      {
         // Mouse moves over a column border are swallowed, so the resize cursor and drag never
         // start.
         HitTestInfo hitInfo = this.HitTest(new System.Drawing.Point(e.X, e.Y));
         if (hitInfo.Type == HitTestType.ColumnResize)
         {
            return;
         }
         base.OnMouseMove(e);
      }

      /// <summary>
      /// We want to return if the type is ColumnResize
      /// </summary>
      /// <param name="e"></param> 
      protected override void OnMouseDown(MouseEventArgs e)
      {
         HitTestInfo hitInfo = this.HitTest(new System.Drawing.Point(e.X, e.Y));
         if (hitInfo.Type == HitTestType.ColumnResize)
         {
            return;
         }
         base.OnMouseDown(e);
      }

      /// <summary>
      /// Handle special keys like TAB and RETURN to avoid switch focus from the grid
      /// to the expression edit box
      /// </summary>
      /// <param name="m"></param>
      /// <returns></returns>
      protected override Boolean ProcessKeyPreview(ref Message m)
      {
         // Only the low 16 bits of WParam hold the key code.
         Keys     keyPressed = (Keys)((Int32)m.WParam & 0xFFFF);
         if (keyPressed == Keys.Return)
         {  // Press RETURN key is the same as selecting OK on the tool
            // Return is consumed here and never reaches the expression edit box. Every other key
            // goes on normally.
            return (true);
         }
         return (base.ProcessKeyPreview(ref m));
      }

      public void SetNoCurrentCell()
      {
         // Sends a synchronous click at client point (0,0), the grid's top-left corner. An lParam
         // of 0 encodes both coordinates.
         SendMessage(this.Handle, WM_LBUTTONDOWN, 0, 0);
         SendMessage(this.Handle, WM_LBUTTONUP, 0, 0);
      }

      public Boolean IsScrollBarVisible()
      {
         // Reports the vertical scroll bar only.
         return (VertScrollBar.Visible);
      }
   }
}
