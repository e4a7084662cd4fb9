/*
 * Edits a hide-symbol animation. Initialize wires up the element-name expression editor and the
 * shortcut control. LoadData copies the animation's close-current flag, element name expression
 * and shortcut key into the radio buttons and editors, and SaveData writes them back. Edits to the
 * radios or the expression refresh which controls are enabled and ask the editor to validate the
 * current animation. The m_loadingAnimation flag suppresses that while LoadData fills the
 * controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;


namespace ElleLix.Visualization.AnimationEditor
{
	public class aaHideSymbolControl : aaAnimationControl
	{
        /// <summary>
        /// True only inside LoadData, so the CheckedChanged handlers ignore changes made by code.
        /// </summary>
        private bool m_loadingAnimation = false;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label m_labelCloseSymbol;
		private System.Windows.Forms.RadioButton m_radioCloseElementPopup;
		private System.Windows.Forms.RadioButton m_radioCloseCurrentSymbol;
		private ElleLix.Visualization.AnimationEditor.aaShortcutControl m_shortcutControl;
		private ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_textElementName;

		public aaHideSymbolControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
		{
			base.Initialize (animationEditor, animation);
			// Any edit to the element expression re-validates the whole current animation through
			// the editor.
			m_textElementName.ExpressionChanged +=new ExpressionChangedEventHandler(m_textElementName_ExpressionChanged);
			m_textElementName.Initialize(animationEditor, animation);
			m_textElementName.ExpressionEditType = aaExpressionEditType.Element;

			m_shortcutControl.Initialize();

			UpdateEnabledState();
		}

		private void m_textElementName_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
		{
			m_animationEditor.ValidateCurrentAnimation();
		}


		public override void LoadData()
		{
			aaHideSymbolAnimation hideSymbolAnimation = m_animation as aaHideSymbolAnimation;
			// Any other animation type leaves every control unchanged.
			if(hideSymbolAnimation == null)
			{
				return;
			}

			m_loadingAnimation = true;
			// Both radios are set so exactly one is checked; the CheckedChanged events this raises
			// return early because the flag is set.
			m_radioCloseCurrentSymbol.Checked = hideSymbolAnimation.CloseCurrent;
			m_radioCloseElementPopup.Checked = !hideSymbolAnimation.CloseCurrent;

			m_textElementName.LoadData(hideSymbolAnimation.ElementNameExpression);

			m_shortcutControl.ShortcutKey = hideSymbolAnimation.ShortcutKey;

			m_loadingAnimation = false;

			// Runs once, after every control holds its loaded value.
			UpdateEnabledState();
		}

		public override void SaveData()
		{
			aaHideSymbolAnimation hideSymbolAnimation = m_animation as aaHideSymbolAnimation;
			if(hideSymbolAnimation == null)
			{
				return;
			}

			// Only the flag is stored; false means the element-popup option was chosen.
			hideSymbolAnimation.CloseCurrent = m_radioCloseCurrentSymbol.Checked;
			hideSymbolAnimation.ElementName = m_textElementName.Expression;
            
			hideSymbolAnimation.ShortcutKey = m_shortcutControl.ShortcutKey;
		}

		public override void UpdateErrorStatus()
		{
			m_textElementName.UpdateErrorStatus();
		}


		/// <summary>
		/// Switching options raises CheckedChanged on both radios, so one click can validate twice.
		/// </summary>
		private void m_radioCloseCurrentSymbol_CheckedChanged(object sender, System.EventArgs e)
		{
            if (m_loadingAnimation)
            {
                return;
            }
			UpdateEnabledState();
            m_animationEditor.ValidateCurrentAnimation();
		}

		private void m_radioCloseElementPopup_CheckedChanged(object sender, System.EventArgs e)
		{
            if (m_loadingAnimation)
            {
                return;
            }
			UpdateEnabledState();
            m_animationEditor.ValidateCurrentAnimation();
        }

		/// <summary>
		/// In read-only mode the element name's enabled state is left untouched. Otherwise, with
		/// close-current checked the element name is disabled, and with close-element-popup checked
		/// it is enabled.
		/// </summary>
		private void UpdateEnabledState()
		{
			if (m_animationEditor != null && m_animationEditor.IsReadOnly)
			{
				m_radioCloseCurrentSymbol.Enabled = false;
				m_radioCloseElementPopup.Enabled = false;
				m_shortcutControl.Enabled = false;
			}
			else
			{
				bool enable = m_radioCloseElementPopup.Checked;
				m_textElementName.Enabled = enable;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaHideSymbolControl));
			this.m_labelCloseSymbol = new System.Windows.Forms.Label();
			this.m_radioCloseElementPopup = new System.Windows.Forms.RadioButton();
			this.m_radioCloseCurrentSymbol = new System.Windows.Forms.RadioButton();
			this.m_shortcutControl = new ElleLix.Visualization.AnimationEditor.aaShortcutControl();
			this.m_textElementName = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
			this.SuspendLayout();
			// 
			// m_labelCloseSymbol
			// 
			resources.ApplyResources(this.m_labelCloseSymbol, "m_labelCloseSymbol");
			this.m_labelCloseSymbol.Name = "m_labelCloseSymbol";
			// 
			// m_radioCloseElementPopup
			// 
			resources.ApplyResources(this.m_radioCloseElementPopup, "m_radioCloseElementPopup");
			this.m_radioCloseElementPopup.Name = "m_radioCloseElementPopup";
			this.m_radioCloseElementPopup.CheckedChanged += new System.EventHandler(this.m_radioCloseElementPopup_CheckedChanged);
			// 
			// m_radioCloseCurrentSymbol
			// 
			resources.ApplyResources(this.m_radioCloseCurrentSymbol, "m_radioCloseCurrentSymbol");
			this.m_radioCloseCurrentSymbol.Name = "m_radioCloseCurrentSymbol";
			this.m_radioCloseCurrentSymbol.TabStop = true;
			this.m_radioCloseCurrentSymbol.CheckedChanged += new System.EventHandler(this.m_radioCloseCurrentSymbol_CheckedChanged);
			// 
			// m_shortcutControl
			// 
			resources.ApplyResources(this.m_shortcutControl, "m_shortcutControl");
			this.m_shortcutControl.Name = "m_shortcutControl";
			this.m_shortcutControl.ShortcutKey = System.Windows.Forms.Keys.None;
			// 
			// m_textElementName
			// 
			resources.ApplyResources(this.m_textElementName, "m_textElementName");
			this.m_textElementName.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
			this.m_textElementName.Expression = "";
			this.m_textElementName.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
			this.m_textElementName.MinimumSize = new System.Drawing.Size(30, 24);
			this.m_textElementName.Name = "m_textElementName";
			// 
			// aaHideSymbolControl
			// 
			this.Controls.Add(this.m_textElementName);
			this.Controls.Add(this.m_shortcutControl);
			this.Controls.Add(this.m_radioCloseElementPopup);
			this.Controls.Add(this.m_radioCloseCurrentSymbol);
			this.Controls.Add(this.m_labelCloseSymbol);
			resources.ApplyResources(this, "$this");
			this.MinimumSize = new System.Drawing.Size(0, 278);
			this.Name = "aaHideSymbolControl";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
