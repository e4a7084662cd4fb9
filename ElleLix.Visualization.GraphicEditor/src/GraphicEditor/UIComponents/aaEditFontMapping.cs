using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
	/// <summary>
	/// Summary description for aaEditFontMapping.
	/// </summary>
	
	public class aaEditFontMapping : UserControl
	{
		#region Member Variables
		/// <summary>
		/// Starts as an empty string, so the property returns empty rather than null until a name
		/// is set.
		/// </summary>
		string m_mappedFontName = "";
		TextBox m_txtFont;
		Button m_btnFontSelection;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Events
		// add an eventhandler for the event 'CurrentFontNameChanged'
		public event FontNameChangedEventHandler CurrentFontNameChanged;
		#endregion

		#region Constructor/Destructror
		public aaEditFontMapping()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components!= null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_txtFont = new System.Windows.Forms.TextBox();
			this.m_btnFontSelection = new System.Windows.Forms.Button();
			this.SuspendLayout();
            this.m_txtFont.Anchor = (((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
			this.m_txtFont.BackColor = System.Drawing.Color.White;
			this.m_txtFont.Location = new System.Drawing.Point(0, 0);
			this.m_txtFont.Name = "m_txtFont";
			this.m_txtFont.ReadOnly = true;
			this.m_txtFont.Size = new System.Drawing.Size(145, 20);
			this.m_txtFont.TabIndex = 0;
			this.m_txtFont.Text = "";
            this.m_btnFontSelection.Anchor = (((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right));
			this.m_btnFontSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnFontSelection.Location = new System.Drawing.Point(147, 0);
			this.m_btnFontSelection.Name = "m_btnFontSelection";
			this.m_btnFontSelection.Size = new System.Drawing.Size(24, 20);
			this.m_btnFontSelection.TabIndex = 1;
			this.m_btnFontSelection.Text = "...";
			this.m_btnFontSelection.Click += new System.EventHandler(this.btnFontSelection_Click);
			this.Controls.Add(this.m_btnFontSelection);
			this.Controls.Add(this.m_txtFont);
			this.Name = "aaEditFontMapping";
			this.Size = new System.Drawing.Size(172, 22);
			this.ResumeLayout(false);
		}
		#endregion

		#region Methods
		public string MappedFontName
		{
			get
			{
				return m_mappedFontName;
			}
			set
			{
				// Setting the name in code updates the text box but never raises
				// CurrentFontNameChanged.
				m_mappedFontName = value;
				m_txtFont.Text = m_mappedFontName;
			}
		}

		protected virtual void OnFontNameChanged(FontNameChangedEventArgs e)
		{
			// if the event valiable is not null then fire event.
			if (CurrentFontNameChanged != null)
				// raise the event to the client, the eventhandler 'EventHandler' will be executed at the client-side 
				CurrentFontNameChanged(this, e);
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// The selection dialog opens with the current name. Only OK changes the name and raises
		/// the event, even when the same name is picked; any other result leaves everything as it
		/// was.
		/// </summary>
		private void btnFontSelection_Click(object sender, System.EventArgs e)
		{
			aaSupportedFontSelection supportFontSelection = new aaSupportedFontSelection(m_mappedFontName);
			if (supportFontSelection.ShowDialog(this) == DialogResult.OK)
			{
				string newFontName = supportFontSelection.SelectedFontName;
				m_txtFont.Text =newFontName;
				m_mappedFontName = newFontName;

				// Inform the user
				OnFontNameChanged(new FontNameChangedEventArgs(newFontName));
			}
		}
		#endregion
	}

	#region FontNameChangedEventArgs
	/// <summary>
	/// Event argument for the CurrentFontNameChanged event
	/// </summary>
	public class FontNameChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Carries the font name chosen in the selection dialog.
		/// </summary>
		string m_fontName;

		public FontNameChangedEventArgs(string fontName)
		{
			m_fontName = fontName;
		}

		public string FontName
		{
			get
			{
				return m_fontName;
			}
		}
	}	
	#endregion
}
