/*
 * A WinForms panel that adds four expression editors (top value, bottom value, move up, move down)
 * in a table inside the base class's bottom host panel, next to the main expression editor the
 * base supplies. Initialize binds all five editors to the animation editor and animation. LoadData
 * copies a location animation's five expressions into them, and SaveData hands them back in the
 * same pairing. A change in any of the four added fields calls the editor's
 * ValidateCurrentAnimation, and UpdateErrorStatus refreshes all five editors' error display
 * together.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.Diagnostics;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// Shared base for panels that bind the main expression, top and bottom value limits, and
	/// upward and downward move offsets to an aaLocationAnimationBase.
	/// </summary>
	public class aaLocationLinearControl : aaLinearControl
	{
		/// <summary>
		/// Null until Initialize runs; ValidateExpression checks it before use.
		/// </summary>
		protected IAnimationEditor m_AnimationEditor;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Rows 0 and 3 hold the two headers, rows 1–2 the value limits and rows 4–5 the move
		/// offsets, all spanning two columns.
		/// </summary>
		protected TableLayoutPanel tableLayoutPanel1;
		public Panel m_panelHeader1;
		private Label m_labelHeader1;
		public Panel m_panelHeader2;
		private Label m_labelHeader2;
		public Panel m_panelControl1;
		protected aaExpressionEdit m_topValueExpressionEdit;
		public Label m_labelControl1;
		public Panel m_panelControl2;
		protected aaExpressionEdit m_bottomValueExpressionEdit;
		public Label m_labelControl2;
		public Panel m_panelControl3;
		protected aaExpressionEdit m_upMoveExpressionEdit;
		public Label m_labelControl3;
		public Panel m_panelControl4;
		protected aaExpressionEdit m_downMoveExpressionEdit;
		public Label m_labelControl4;

		public aaLocationLinearControl() : base()
		{
			// Must run before the subscriptions below, since the edit controls are created there
			// and would still be null otherwise.
			InitializeComponent();
			// An edit in any of the four fields asks the editor to revalidate the whole current
			// animation, not just that field.
			this.m_topValueExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(this.m_topValueExpressionEdit_ExpressionChanged);
			this.m_bottomValueExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(this.m_bottomValueExpressionEdit_ExpressionChanged);
			this.m_upMoveExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(this.m_upMoveExpressionEdit_ExpressionChanged);
			this.m_downMoveExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(this.m_downMoveExpressionEdit_ExpressionChanged);
		}

		/// <summary>
		/// The editor is kept only so the change handlers can request revalidation.
		/// m_expressionEdit belongs to the base class but is initialized here with the other four
		/// fields.
		/// </summary>
		public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
		{
			// The base runs its own setup before the editors here are bound.
			base.Initialize(animationEditor, animation);

			this.m_AnimationEditor = animationEditor;
			m_expressionEdit.Initialize(animationEditor, animation);
			m_topValueExpressionEdit.Initialize(animationEditor, animation);
			m_bottomValueExpressionEdit.Initialize(animationEditor, animation);
			m_upMoveExpressionEdit.Initialize(animationEditor, animation);
			m_downMoveExpressionEdit.Initialize(animationEditor, animation);
		}
		
		/// <summary>
		/// When the animation is not a location animation this returns without loading, so the
		/// fields keep whatever they held.
		/// </summary>
		public override void LoadData()
		{
			// The as-cast yields null for any other animation type instead of throwing, which the
			// check below relies on.
			aaLocationAnimationBase locationAnimation =
				m_animation as aaLocationAnimationBase;

			if (locationAnimation == null)
				return;

			// The pairing here (Expression, ValueTop, ValueBottom, MoveUp, MoveDown) must match
			// the one in SaveData, or a load-then-save would put a value in the wrong slot.
			m_expressionEdit.LoadData(locationAnimation.Expression);
			m_topValueExpressionEdit.LoadData(locationAnimation.ValueTop);
			m_bottomValueExpressionEdit.LoadData(locationAnimation.ValueBottom);
			m_upMoveExpressionEdit.LoadData(locationAnimation.MoveUp);
			m_downMoveExpressionEdit.LoadData(locationAnimation.MoveDown);
		}

		/// <summary>
		/// For a non-location animation nothing is written back.
		/// </summary>
		public override void SaveData()
		{
			aaLocationAnimationBase locationAnimation =
				m_animation as aaLocationAnimationBase;

			if (locationAnimation == null)
				return;

			// Same editor-to-property pairing as LoadData.
			m_expressionEdit.SaveData(locationAnimation.Expression);
			m_topValueExpressionEdit.SaveData(locationAnimation.ValueTop);
			m_bottomValueExpressionEdit.SaveData(locationAnimation.ValueBottom);
			m_upMoveExpressionEdit.SaveData(locationAnimation.MoveUp);
			m_downMoveExpressionEdit.SaveData(locationAnimation.MoveDown);
		}

		/// <summary>
		/// Refreshes the error display of the main expression and all four fields together.
		/// </summary>
		public override void UpdateErrorStatus()
		{
			m_expressionEdit.UpdateErrorStatus();
			m_topValueExpressionEdit.UpdateErrorStatus();
			m_bottomValueExpressionEdit.UpdateErrorStatus();
			m_upMoveExpressionEdit.UpdateErrorStatus();
			m_downMoveExpressionEdit.UpdateErrorStatus();
		}


		/// <summary>
		/// All four handlers ignore sender and arguments and do the same thing, so which field
		/// changed makes no difference.
		/// </summary>
		private void m_bottomValueExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
		{
			ValidateExpression();
		}

		private void m_topValueExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
		{
			ValidateExpression();
		}

		private void m_downMoveExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
		{
			ValidateExpression();
		}

		private void m_upMoveExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
		{
			ValidateExpression();
		}

		private void ValidateExpression()
		{
			// Edits that arrive while no editor is set, such as before Initialize, trigger no
			// validation.
			if (m_AnimationEditor != null)
			{
				// Validation covers the whole current animation, so an error in one field can be
				// reported while another is being edited.
				m_AnimationEditor.ValidateCurrentAnimation();
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// When disposing is false the managed components are not touched.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Called in both cases so the base class releases its own resources.
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaLocationLinearControl));
			this.m_labelHeader1 = new System.Windows.Forms.Label();
			this.m_labelHeader2 = new System.Windows.Forms.Label();
			this.m_panelHeader1 = new System.Windows.Forms.Panel();
			this.m_panelHeader2 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.m_panelControl1 = new System.Windows.Forms.Panel();
			this.m_topValueExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
			this.m_labelControl1 = new System.Windows.Forms.Label();
			this.m_panelControl2 = new System.Windows.Forms.Panel();
			this.m_bottomValueExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
			this.m_labelControl2 = new System.Windows.Forms.Label();
			this.m_panelControl3 = new System.Windows.Forms.Panel();
			this.m_upMoveExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
			this.m_labelControl3 = new System.Windows.Forms.Label();
			this.m_panelControl4 = new System.Windows.Forms.Panel();
			this.m_downMoveExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
			this.m_labelControl4 = new System.Windows.Forms.Label();
			this.m_splitContainer.Panel1.SuspendLayout();
			this.m_splitContainer.Panel2.SuspendLayout();
			this.m_splitContainer.SuspendLayout();
			this.m_topHostPanel.SuspendLayout();
			this.m_bottomHostPanel.SuspendLayout();
			this.m_panelHeader1.SuspendLayout();
			this.m_panelHeader2.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.m_panelControl1.SuspendLayout();
			this.m_panelControl2.SuspendLayout();
			this.m_panelControl3.SuspendLayout();
			this.m_panelControl4.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_splitContainer
			// 
			resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
			// 
			// m_topHostPanel
			// 
			resources.ApplyResources(this.m_topHostPanel, "m_topHostPanel");
			// 
			// m_expressionEdit
			// 
			resources.ApplyResources(this.m_expressionEdit, "m_expressionEdit");
			// 
			// m_labelExpression
			// 
			resources.ApplyResources(this.m_labelExpression, "m_labelExpression");
			// 
			// m_labelMain
			// 
			resources.ApplyResources(this.m_labelMain, "m_labelMain");
			// 
			// m_bottomHostPanel
			// 
			this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanel1);
			this.m_bottomHostPanel.MinimumSize = new System.Drawing.Size(0, 272);
			this.m_bottomHostPanel.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
			// 
			// m_labelHeader1
			// 
			resources.ApplyResources(this.m_labelHeader1, "m_labelHeader1");
			this.m_labelHeader1.Name = "m_labelHeader1";
			// 
			// m_labelHeader2
			// 
			resources.ApplyResources(this.m_labelHeader2, "m_labelHeader2");
			this.m_labelHeader2.Name = "m_labelHeader2";
			// 
			// m_panelHeader1
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.m_panelHeader1, 2);
			this.m_panelHeader1.Controls.Add(this.m_labelHeader1);
			resources.ApplyResources(this.m_panelHeader1, "m_panelHeader1");
			this.m_panelHeader1.Name = "m_panelHeader1";
			// 
			// m_panelHeader2
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.m_panelHeader2, 2);
			this.m_panelHeader2.Controls.Add(this.m_labelHeader2);
			resources.ApplyResources(this.m_panelHeader2, "m_panelHeader2");
			this.m_panelHeader2.Name = "m_panelHeader2";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.m_panelControl1, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.m_panelControl2, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.m_panelControl3, 2, 4);
			this.tableLayoutPanel1.Controls.Add(this.m_panelControl4, 2, 5);
			this.tableLayoutPanel1.Controls.Add(this.m_panelHeader1, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_panelHeader2, 1, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// m_panelControl1
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.m_panelControl1, 2);
			this.m_panelControl1.Controls.Add(this.m_topValueExpressionEdit);
			this.m_panelControl1.Controls.Add(this.m_labelControl1);
			resources.ApplyResources(this.m_panelControl1, "m_panelControl1");
			this.m_panelControl1.Name = "m_panelControl1";
			// 
			// m_topValueExpressionEdit
			// 
			resources.ApplyResources(this.m_topValueExpressionEdit, "m_topValueExpressionEdit");
			this.m_topValueExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
			this.m_topValueExpressionEdit.Expression = "";
			this.m_topValueExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
			this.m_topValueExpressionEdit.MinimumSize = new System.Drawing.Size(0, 22);
			this.m_topValueExpressionEdit.Name = "m_topValueExpressionEdit";
			// 
			// m_labelControl1
			// 
			resources.ApplyResources(this.m_labelControl1, "m_labelControl1");
			this.m_labelControl1.Name = "m_labelControl1";
			// 
			// m_panelControl2
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.m_panelControl2, 2);
			this.m_panelControl2.Controls.Add(this.m_bottomValueExpressionEdit);
			this.m_panelControl2.Controls.Add(this.m_labelControl2);
			resources.ApplyResources(this.m_panelControl2, "m_panelControl2");
			this.m_panelControl2.Name = "m_panelControl2";
			// 
			// m_bottomValueExpressionEdit
			// 
			resources.ApplyResources(this.m_bottomValueExpressionEdit, "m_bottomValueExpressionEdit");
			this.m_bottomValueExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
			this.m_bottomValueExpressionEdit.Expression = "";
			this.m_bottomValueExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
			this.m_bottomValueExpressionEdit.MinimumSize = new System.Drawing.Size(0, 22);
			this.m_bottomValueExpressionEdit.Name = "m_bottomValueExpressionEdit";
			// 
			// m_labelControl2
			// 
			resources.ApplyResources(this.m_labelControl2, "m_labelControl2");
			this.m_labelControl2.Name = "m_labelControl2";
			// 
			// m_panelControl3
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.m_panelControl3, 2);
			this.m_panelControl3.Controls.Add(this.m_upMoveExpressionEdit);
			this.m_panelControl3.Controls.Add(this.m_labelControl3);
			resources.ApplyResources(this.m_panelControl3, "m_panelControl3");
			this.m_panelControl3.Name = "m_panelControl3";
			// 
			// m_upMoveExpressionEdit
			// 
			resources.ApplyResources(this.m_upMoveExpressionEdit, "m_upMoveExpressionEdit");
			this.m_upMoveExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
			this.m_upMoveExpressionEdit.Expression = "";
			this.m_upMoveExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
			this.m_upMoveExpressionEdit.MinimumSize = new System.Drawing.Size(0, 22);
			this.m_upMoveExpressionEdit.Name = "m_upMoveExpressionEdit";
			// 
			// m_labelControl3
			// 
			resources.ApplyResources(this.m_labelControl3, "m_labelControl3");
			this.m_labelControl3.Name = "m_labelControl3";
			// 
			// m_panelControl4
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.m_panelControl4, 2);
			this.m_panelControl4.Controls.Add(this.m_downMoveExpressionEdit);
			this.m_panelControl4.Controls.Add(this.m_labelControl4);
			resources.ApplyResources(this.m_panelControl4, "m_panelControl4");
			this.m_panelControl4.Name = "m_panelControl4";
			// 
			// m_downMoveExpressionEdit
			// 
			resources.ApplyResources(this.m_downMoveExpressionEdit, "m_downMoveExpressionEdit");
			this.m_downMoveExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
			this.m_downMoveExpressionEdit.Expression = "";
			this.m_downMoveExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
			this.m_downMoveExpressionEdit.MinimumSize = new System.Drawing.Size(0, 22);
			this.m_downMoveExpressionEdit.Name = "m_downMoveExpressionEdit";
			// 
			// m_labelControl4
			// 
			resources.ApplyResources(this.m_labelControl4, "m_labelControl4");
			this.m_labelControl4.Name = "m_labelControl4";
			// 
			// aaLocationLinearControl
			// 
			this.Name = "aaLocationLinearControl";
			this.m_splitContainer.Panel1.ResumeLayout(false);
			this.m_splitContainer.Panel2.ResumeLayout(false);
			this.m_splitContainer.ResumeLayout(false);
			this.m_topHostPanel.ResumeLayout(false);
			this.m_topHostPanel.PerformLayout();
			this.m_bottomHostPanel.ResumeLayout(false);
			this.m_panelHeader1.ResumeLayout(false);
			this.m_panelHeader1.PerformLayout();
			this.m_panelHeader2.ResumeLayout(false);
			this.m_panelHeader2.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.m_panelControl1.ResumeLayout(false);
			this.m_panelControl1.PerformLayout();
			this.m_panelControl2.ResumeLayout(false);
			this.m_panelControl2.PerformLayout();
			this.m_panelControl3.ResumeLayout(false);
			this.m_panelControl3.PerformLayout();
			this.m_panelControl4.ResumeLayout(false);
			this.m_panelControl4.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
