/*
 * A modal dialog that lets the operator type a new value for an analog link. Initialize fills the
 * localized captions, the message, the current value and the optional min and max limits from the
 * link. OK passes the typed text to the link's WriteData, and its result becomes the DialogResult.
 * BypassDialog runs the same OK path without user interaction and marks silent mode for WriteData.
 * The background is a horizontal gradient between two theme colors, which UpdateThemeColors loads
 * at construction and reloads whenever Windows reports a theme or system color change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.CommonUI.ThemeColor;

namespace ElleLix.Visualization.GraphicLibrary
{
	public class AnalogUserInput : System.Windows.Forms.Form
	{

		/// <summary>
		/// The link that supplies the current value, limits, number format and message, and that
		/// receives the entered text. Initialize sets it, and it must run before OK is clicked or
		/// BypassDialog is called, because btnOK_Click dereferences it.
		/// </summary>
		protected aaAnalogUserInputLink m_link;

		/// <summary>
		/// Shared by all instances: the localized conversion error text is looked up on the first
		/// dialog whose link reports a failed type conversion, then reused.
		/// </summary>
		static protected string m_conversionErrorMsg = null;

		/// <summary>
		/// A font owned by this form; Dispose detaches it from the form with ResetFont before
		/// disposing it.
		/// </summary>
		private Font m_uiFont;

		/// <summary>
		/// Set to true only by BypassDialog and passed on to WriteData.
		/// </summary>
		bool m_bSilentMode = false;

		#region Theme Change Colors
		/// <summary>
		/// Start and end colors of the background gradient drawn in OnPaintBackground; filled by
		/// UpdateThemeColors.
		/// </summary>
		private System.Drawing.Color m_dialogBackColor1;
		private System.Drawing.Color m_dialogBackColor2;
		#endregion

		protected System.Windows.Forms.Button btnCancel;
		protected System.Windows.Forms.Button btnOK;
		protected System.Windows.Forms.TextBox txtCurrentValue;
		protected System.Windows.Forms.TextBox txtNewValue;
		protected System.Windows.Forms.Label labelCurrentValue;
		protected System.Windows.Forms.Label labelNewValue;
		protected System.Windows.Forms.TextBox txtMaxValue;
		protected System.Windows.Forms.TextBox txtMinValue;
		protected System.Windows.Forms.Label labelMaxValue;
		private CustomBorderPanel panel1;
		private System.Windows.Forms.TextBox txtMessage;
		protected System.Windows.Forms.Label labelMinValue;

		//===========================================================
		public AnalogUserInput()
		{
			InitializeComponent();

			m_uiFont = new Font("Tahoma", 8.0f);
			this.Font = m_uiFont;
			this.panel1.PanelBorderStyle = eBorderStyle.FixedSingle;

			#region Theme Change Integration
			// initialize theme color
			UpdateThemeColors();
			#endregion			
		}

		/// <summary>
		/// Unhooks the OK handler and disposes the base form. It then resets the form font to the
		/// ambient one before disposing the private font, so the form no longer points at a
		/// disposed font.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			btnOK.Click -= new System.EventHandler( this.btnOK_Click );
			
			base.Dispose(disposing);
			
			this.ResetFont();
			
			if (m_uiFont != null) {
				m_uiFont.Dispose();
				m_uiFont = null;
			}
			
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.txtCurrentValue = new System.Windows.Forms.TextBox();
			this.txtNewValue = new System.Windows.Forms.TextBox();
			this.labelCurrentValue = new System.Windows.Forms.Label();
			this.labelNewValue = new System.Windows.Forms.Label();
			this.labelMaxValue = new System.Windows.Forms.Label();
			this.labelMinValue = new System.Windows.Forms.Label();
			this.txtMaxValue = new System.Windows.Forms.TextBox();
			this.txtMinValue = new System.Windows.Forms.TextBox();
			this.panel1 = new ElleLix.Visualization.GraphicLibrary.CustomBorderPanel();
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancel.Location = new System.Drawing.Point(407, 129);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			//
			// btnOK
			//
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnOK.Location = new System.Drawing.Point(324, 129);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// txtCurrentValue
			//
			this.txtCurrentValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtCurrentValue.Location = new System.Drawing.Point(90, 62);
			this.txtCurrentValue.Name = "txtCurrentValue";
			this.txtCurrentValue.ReadOnly = true;
			this.txtCurrentValue.Size = new System.Drawing.Size(134, 13);
			this.txtCurrentValue.TabIndex = 2;
			this.txtCurrentValue.TabStop = false;
			this.txtCurrentValue.Text = "";
			//
			// txtNewValue
			//
			this.txtNewValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.txtNewValue.Location = new System.Drawing.Point(330, 58);
			this.txtNewValue.Name = "txtNewValue";
			this.txtNewValue.Size = new System.Drawing.Size(134, 20);
			this.txtNewValue.TabIndex = 0;
			this.txtNewValue.Text = "";
			//
			// labelCurrentValue
			//
			this.labelCurrentValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelCurrentValue.Location = new System.Drawing.Point(7, 57);
			this.labelCurrentValue.Name = "labelCurrentValue";
			this.labelCurrentValue.Size = new System.Drawing.Size(80, 23);
			this.labelCurrentValue.TabIndex = 0;
			this.labelCurrentValue.Text = "Current value: ";
			this.labelCurrentValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// labelNewValue
			//
			this.labelNewValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelNewValue.Location = new System.Drawing.Point(250, 57);
			this.labelNewValue.Name = "labelNewValue";
			this.labelNewValue.Size = new System.Drawing.Size(72, 23);
			this.labelNewValue.TabIndex = 0;
			this.labelNewValue.Text = "&New value: ";
			this.labelNewValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// labelMaxValue
			//
			this.labelMaxValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelMaxValue.Location = new System.Drawing.Point(250, 81);
			this.labelMaxValue.Name = "labelMaxValue";
			this.labelMaxValue.Size = new System.Drawing.Size(72, 23);
			this.labelMaxValue.TabIndex = 5;
			this.labelMaxValue.Text = "Max value: ";
			this.labelMaxValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelMaxValue.Visible = false;
			//
			// labelMinValue
			//
			this.labelMinValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelMinValue.Location = new System.Drawing.Point(7, 81);
			this.labelMinValue.Name = "labelMinValue";
			this.labelMinValue.Size = new System.Drawing.Size(80, 23);
			this.labelMinValue.TabIndex = 6;
			this.labelMinValue.Text = "Min value: ";
			this.labelMinValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelMinValue.Visible = false;
			//
			// txtMaxValue
			//
			this.txtMaxValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMaxValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.txtMaxValue.Location = new System.Drawing.Point(330, 86);
			this.txtMaxValue.Name = "txtMaxValue";
			this.txtMaxValue.ReadOnly = true;
			this.txtMaxValue.Size = new System.Drawing.Size(134, 13);
			this.txtMaxValue.TabIndex = 4;
			this.txtMaxValue.TabStop = false;
			this.txtMaxValue.Text = "";
			this.txtMaxValue.Visible = false;
			//
			// txtMinValue
			//
			this.txtMinValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMinValue.Location = new System.Drawing.Point(90, 86);
			this.txtMinValue.Name = "txtMinValue";
			this.txtMinValue.ReadOnly = true;
			this.txtMinValue.Size = new System.Drawing.Size(134, 13);
			this.txtMinValue.TabIndex = 3;
			this.txtMinValue.TabStop = false;
			this.txtMinValue.Text = "";
			this.txtMinValue.Visible = false;
			//
			// panel1
			//
			this.panel1.Controls.Add(this.txtMessage);
			this.panel1.Controls.Add(this.labelCurrentValue);
			this.panel1.Controls.Add(this.labelNewValue);
			this.panel1.Controls.Add(this.labelMaxValue);
			this.panel1.Controls.Add(this.labelMinValue);
			this.panel1.Controls.Add(this.txtMaxValue);
			this.panel1.Controls.Add(this.txtMinValue);
			this.panel1.Controls.Add(this.txtCurrentValue);
			this.panel1.Controls.Add(this.txtNewValue);
			this.panel1.Location = new System.Drawing.Point(8, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(474, 113);
			this.panel1.TabIndex = 0;
			//
			// txtMessage
			//
			this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMessage.Location = new System.Drawing.Point(7, 7);
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ReadOnly = true;
			this.txtMessage.Size = new System.Drawing.Size(459, 43);
			this.txtMessage.TabIndex = 1;
			this.txtMessage.TabStop = false;
			this.txtMessage.Text = "";
			//
			// AnalogUserInput
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(490, 160);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AnalogUserInput";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Analog User Input";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		//===========================================================
		public void Initialize(aaGraphicContainer graphicContainer, aaAnalogUserInputLink link)
		{
			m_link = link;
			// Each caption gets a trailing colon, and each button text gets a leading ampersand so
			// its first letter becomes the keyboard mnemonic.
			labelCurrentValue.Text = graphicContainer.UserInputCurrentValueString + ":";
			labelNewValue.Text = graphicContainer.UserInputNewValueString + ":";
			labelMinValue.Text = graphicContainer.UserInputMinValueString + ":";
			labelMaxValue.Text = graphicContainer.UserInputMaxValueString + ":";
			btnCancel.Text = "&" + graphicContainer.DialogCancelButtonString;
			btnOK.Text = "&" + graphicContainer.DialogOKButtonString;	

			txtMessage.Text = m_link.UserMessage;

			// NaN means there is no limit, and the min or max label and box stay hidden as
			// InitializeComponent left them. Otherwise the limit is formatted with the link's
			// NumberFormat and shown.
			if (!double.IsNaN(m_link.MinValue))
			{
				txtMinValue.Text = m_link.MinValue.ToString(m_link.NumberFormat);
				labelMinValue.Visible = true;
				txtMinValue.Visible = true;
			}

			if (!double.IsNaN(m_link.MaxValue))
			{
				txtMaxValue.Text = m_link.MaxValue.ToString(m_link.NumberFormat);
				labelMaxValue.Visible = true;
				txtMaxValue.Visible = true;
			}

			// When the link failed to convert its value, the current-value box shows the shared
			// error text instead of a number.
			if (m_link.TypeConversionFailed)
			{
				if (m_conversionErrorMsg == null)
					m_conversionErrorMsg = aaGraphicLibraryResource.GetString("ConversionError");

				txtCurrentValue.Text = m_conversionErrorMsg;
			}
			else
				txtCurrentValue.Text = m_link.Value.ToString(m_link.NumberFormat);
		}
		/// <summary>
		/// set a new value for the OPCListItem
		/// silently terminate
		/// </summary>
		/// <param name="sBypassValue"></param>
		public void BypassDialog(string sBypassValue)
		{
			// Silent mode must be set before the OK handler runs so that WriteData receives true.
			// The null sender and args are never read by the handler.
			m_bSilentMode = true;
			this.txtNewValue.Text = sBypassValue;
			btnOK_Click(null, null);
		}
		
		//===========================================================
		protected void btnOK_Click(object sender, System.EventArgs e)
		{
			// WriteData decides the dialog outcome. On any result other than OK, focus goes back
			// to the new-value box so the entry can be corrected.
			this.DialogResult = m_link.WriteData(txtNewValue.Text,m_bSilentMode);
			if (this.DialogResult != DialogResult.OK)
				txtNewValue.Focus();
		}
		#region Theme Support
		// update color
		private void UpdateThemeColors()
		{
			// The two gradient colors take effect on the next background paint, while the panel
			// and the read-only boxes are recolored at once.
			m_dialogBackColor1 = aaThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ggScriptEditUiDownLightColor);
			m_dialogBackColor2 = aaThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ggScriptEditUiDownColor);
			this.panel1.BorderColor = aaThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ggGIConnectionPropertiesBorderColor);
			this.panel1.BackColor = aaThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ggGIConnectionPropertiesBackColor);
			this.txtMessage.BackColor = aaThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ggGIConnectionPropertiesBackColor);
			this.txtCurrentValue.BackColor = aaThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ggGIConnectionPropertiesBackColor);
			this.txtMaxValue.BackColor = aaThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ggGIConnectionPropertiesBackColor);
			this.txtMinValue.BackColor = aaThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ggGIConnectionPropertiesBackColor);
		}
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
            using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, m_dialogBackColor1, m_dialogBackColor2,
                    System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
            {
                // The gradient is laid out over the client rectangle, but the fill covers the full
                // form width and height.
                pevent.Graphics.FillRectangle(brush, 0, 0, this.Width, this.Height);
            }
		}
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// WM_THEMECHANGED arrives when the Windows theme changes. The shared theme provider is
			// notified first so the colors UpdateThemeColors reads are current.
			const int WM_THEMECHANGED  = 0x031A;
			if(m.Msg == WM_THEMECHANGED )
			{
				if( aaThemeColor.ThemeColorProvider != null)
				{
					aaThemeColor.ThemeColorProvider.OnThemeChanged();
				}
				// update system color
				UpdateThemeColors();
			}
			base.WndProc (ref m);
		}
		/// <summary>
		/// Runs the same refresh as WM_THEMECHANGED, here for system color changes.
		/// </summary>
		protected override void OnSystemColorsChanged(System.EventArgs e )
		{
			if( aaThemeColor.ThemeColorProvider != null)
			{
				aaThemeColor.ThemeColorProvider.OnThemeChanged();
			}
			// update system color
			UpdateThemeColors();
			base.OnSystemColorsChanged (e);
		}
		#endregion			
	}
}
