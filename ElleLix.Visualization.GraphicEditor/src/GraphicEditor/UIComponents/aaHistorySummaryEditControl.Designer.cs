namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
   partial class aaHistorySummaryEditControl
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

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
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaHistorySummaryEditControl));
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.buttonStaticTextReference = new ElleLix.Visualization.CommonControls.aaGenericStaticTextButton();
         this.labelReference = new System.Windows.Forms.Label();
         this.labelStatistics = new System.Windows.Forms.Label();
         this.labelDuration = new System.Windows.Forms.Label();
         this.labelStartTime = new System.Windows.Forms.Label();
         this.labelState = new System.Windows.Forms.Label();
         this.buttonStaticTextDuration = new ElleLix.Visualization.CommonControls.aaGenericStaticTextButton();
         this.buttonStaticTextStartTime = new ElleLix.Visualization.CommonControls.aaGenericStaticTextButton();
         this.buttonStaticTextState = new ElleLix.Visualization.CommonControls.aaGenericStaticTextButton();
         this.expressionEditReference = new ElleLix.Visualization.CommonControls.aaGenericExpressionEdit();
         this.expressionEditDuration = new ElleLix.Visualization.CommonControls.aaGenericExpressionEdit();
         this.expressionEditStartTime = new ElleLix.Visualization.CommonControls.aaGenericExpressionEdit();
         this.expressionEditState = new ElleLix.Visualization.CommonControls.aaGenericExpressionEdit();
         this.comboBoxStatistics = new System.Windows.Forms.ComboBox();
         this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
         this.tableLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // tableLayoutPanel1
         // 
         resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
         this.tableLayoutPanel1.Controls.Add(this.buttonStaticTextReference, 1, 0);
         this.tableLayoutPanel1.Controls.Add(this.labelReference, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this.labelStatistics, 0, 2);
         this.tableLayoutPanel1.Controls.Add(this.labelDuration, 0, 4);
         this.tableLayoutPanel1.Controls.Add(this.labelStartTime, 0, 6);
         this.tableLayoutPanel1.Controls.Add(this.labelState, 0, 8);
         this.tableLayoutPanel1.Controls.Add(this.buttonStaticTextDuration, 1, 4);
         this.tableLayoutPanel1.Controls.Add(this.buttonStaticTextStartTime, 1, 6);
         this.tableLayoutPanel1.Controls.Add(this.buttonStaticTextState, 1, 8);
         this.tableLayoutPanel1.Controls.Add(this.expressionEditReference, 2, 0);
         this.tableLayoutPanel1.Controls.Add(this.expressionEditDuration, 2, 4);
         this.tableLayoutPanel1.Controls.Add(this.expressionEditStartTime, 2, 6);
         this.tableLayoutPanel1.Controls.Add(this.expressionEditState, 2, 8);
         this.tableLayoutPanel1.Controls.Add(this.comboBoxStatistics, 2, 2);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         // 
         // buttonStaticTextReference
         // 
         resources.ApplyResources(this.buttonStaticTextReference, "buttonStaticTextReference");
         this.buttonStaticTextReference.Name = "buttonStaticTextReference";
         // 
         // labelReference
         // 
         resources.ApplyResources(this.labelReference, "labelReference");
         this.labelReference.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.labelReference.Name = "labelReference";
         // 
         // labelStatistics
         // 
         resources.ApplyResources(this.labelStatistics, "labelStatistics");
         this.labelStatistics.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.labelStatistics.Name = "labelStatistics";
         // 
         // labelDuration
         // 
         resources.ApplyResources(this.labelDuration, "labelDuration");
         this.labelDuration.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.labelDuration.Name = "labelDuration";
         // 
         // labelStartTime
         // 
         resources.ApplyResources(this.labelStartTime, "labelStartTime");
         this.labelStartTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.labelStartTime.Name = "labelStartTime";
         // 
         // labelState
         // 
         resources.ApplyResources(this.labelState, "labelState");
         this.labelState.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.labelState.Name = "labelState";
         // 
         // buttonStaticTextDuration
         // 
         resources.ApplyResources(this.buttonStaticTextDuration, "buttonStaticTextDuration");
         this.buttonStaticTextDuration.Name = "buttonStaticTextDuration";
         // 
         // buttonStaticTextStartTime
         // 
         resources.ApplyResources(this.buttonStaticTextStartTime, "buttonStaticTextStartTime");
         this.buttonStaticTextStartTime.Name = "buttonStaticTextStartTime";
         // 
         // buttonStaticTextState
         // 
         resources.ApplyResources(this.buttonStaticTextState, "buttonStaticTextState");
         this.buttonStaticTextState.Name = "buttonStaticTextState";
         // 
         // expressionEditReference
         // 
         resources.ApplyResources(this.expressionEditReference, "expressionEditReference");
         this.expressionEditReference.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
         this.expressionEditReference.Expression = null;
         this.expressionEditReference.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.AttributeReference;
         this.expressionEditReference.ExpressionText = "";
         this.expressionEditReference.GraphicElement = null;
         this.expressionEditReference.Name = "expressionEditReference";
         this.expressionEditReference.SelectedText = "";
         this.expressionEditReference.SuppressExpressionChanges = false;
         this.expressionEditReference.TreatTextAsReference = true;
         // 
         // expressionEditDuration
         // 
         resources.ApplyResources(this.expressionEditDuration, "expressionEditDuration");
         this.expressionEditDuration.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.Writable;
         this.expressionEditDuration.Expression = null;
         this.expressionEditDuration.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.expressionEditDuration.ExpressionText = "";
         this.expressionEditDuration.GraphicElement = null;
         this.expressionEditDuration.Name = "expressionEditDuration";
         this.expressionEditDuration.SelectedText = "";
         this.expressionEditDuration.SuppressExpressionChanges = false;
         // 
         // expressionEditStartTime
         // 
         resources.ApplyResources(this.expressionEditStartTime, "expressionEditStartTime");
         this.expressionEditStartTime.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.Writable;
         this.expressionEditStartTime.Expression = null;
         this.expressionEditStartTime.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.expressionEditStartTime.ExpressionText = "";
         this.expressionEditStartTime.GraphicElement = null;
         this.expressionEditStartTime.Name = "expressionEditStartTime";
         this.expressionEditStartTime.SelectedText = "";
         this.expressionEditStartTime.SuppressExpressionChanges = false;
         // 
         // expressionEditState
         // 
         resources.ApplyResources(this.expressionEditState, "expressionEditState");
         this.expressionEditState.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.Writable;
         this.expressionEditState.Expression = null;
         this.expressionEditState.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.expressionEditState.ExpressionText = "";
         this.expressionEditState.GraphicElement = null;
         this.expressionEditState.Name = "expressionEditState";
         this.expressionEditState.SelectedText = "";
         this.expressionEditState.SuppressExpressionChanges = false;
         // 
         // comboBoxStatistics
         // 
         resources.ApplyResources(this.comboBoxStatistics, "comboBoxStatistics");
         this.comboBoxStatistics.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxStatistics.FormattingEnabled = true;
         this.comboBoxStatistics.Name = "comboBoxStatistics";
         this.comboBoxStatistics.SelectedValueChanged += new System.EventHandler(this.comboBoxStatistics_SelectedValueChanged);
         // 
         // aaHistorySummaryEditControl
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.tableLayoutPanel1);
         this.Name = "aaHistorySummaryEditControl";
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.Label labelReference;
      private System.Windows.Forms.Label labelStatistics;
      private System.Windows.Forms.Label labelDuration;
      private System.Windows.Forms.Label labelStartTime;
      private System.Windows.Forms.Label labelState;
      private ElleLix.Visualization.CommonControls.aaGenericStaticTextButton buttonStaticTextReference;
      private ElleLix.Visualization.CommonControls.aaGenericStaticTextButton buttonStaticTextDuration;
      private ElleLix.Visualization.CommonControls.aaGenericStaticTextButton buttonStaticTextStartTime;
      private ElleLix.Visualization.CommonControls.aaGenericStaticTextButton buttonStaticTextState;
      private ElleLix.Visualization.CommonControls.aaGenericExpressionEdit expressionEditReference;
      private ElleLix.Visualization.CommonControls.aaGenericExpressionEdit expressionEditDuration;
      private ElleLix.Visualization.CommonControls.aaGenericExpressionEdit expressionEditStartTime;
      private ElleLix.Visualization.CommonControls.aaGenericExpressionEdit expressionEditState;
      private System.Windows.Forms.ComboBox comboBoxStatistics;
      private System.Windows.Forms.ToolTip toolTip1;
   }
}
