namespace ElleLix.Visualization.AnimationEditor
{
   partial class aaValueDisplayPage
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if(disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.SuspendLayout();
         // 
         // aaValueDisplayPage
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.Name = "aaValueDisplayPage";
         this.ResumeLayout(false);
      }
   }
}
