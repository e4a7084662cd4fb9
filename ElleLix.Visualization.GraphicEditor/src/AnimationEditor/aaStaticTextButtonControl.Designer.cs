namespace ElleLix.Visualization.AnimationEditor
{
   	partial class aaStaticTextButtonControl
   	{
   		/// <summary> 
   		/// Required designer variable.
   		/// </summary>
   		private System.ComponentModel.IContainer components = null;
   
   
   		private AnimationEditor.aaNoKeyUpStaticTextButton m_staticbuttonValue;
   		private System.Windows.Forms.Button m_holderButton;


		/// <summary> 
   		/// Clean up any resources being used.
   		/// </summary>
   		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
   		protected override void Dispose(bool disposing)
   		{
   			if (disposing && (components != null))
   			{
   				components.Dispose();
   			}
   			base.Dispose(disposing);
   		}
   		#region Component Designer generated code
   
   		/// <summary> 
   		/// Required method for Designer support - do not modify 
   		/// the contents of this method with the code editor.
   		/// </summary>
   		private void InitializeComponent()
   		{
            this.m_staticbuttonValue = new AnimationEditor.aaNoKeyUpStaticTextButton();
            this.m_holderButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_staticbuttonValue
            // 
            this.m_staticbuttonValue.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_staticbuttonValue.Image = null;
            this.m_staticbuttonValue.Location = new System.Drawing.Point(2, 2);
            this.m_staticbuttonValue.Margin = new System.Windows.Forms.Padding(0, 2, 0, 3);
            this.m_staticbuttonValue.Name = "m_staticbuttonValue";
            this.m_staticbuttonValue.Size = new System.Drawing.Size(21, 18);
            this.m_staticbuttonValue.TabIndex = 0;
            this.m_staticbuttonValue.Text = "B";
            // 
            // m_holderButton
            // 
            this.m_holderButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.m_holderButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_holderButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_holderButton.Location = new System.Drawing.Point(0, 0);
            this.m_holderButton.Name = "m_holderButton";
            this.m_holderButton.Size = new System.Drawing.Size(25, 22);
            this.m_holderButton.TabIndex = 115;
            this.m_holderButton.TabStop = false;
            this.m_holderButton.UseVisualStyleBackColor = false;
            // 
            // aaStaticTextButtonControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_staticbuttonValue);
            this.Controls.Add(this.m_holderButton);
            this.DoubleBuffered = true;
            this.Name = "aaStaticTextButtonControl";
            this.Size = new System.Drawing.Size(25, 22);
            this.ResumeLayout(false);
   
   		}
   		#endregion
   	}
}
