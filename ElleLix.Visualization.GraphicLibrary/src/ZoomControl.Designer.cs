using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary.Touch;

namespace ElleLix.Visualization.GraphicLibrary
{
    partial class ZoomControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZoomControl));
            this.toolStripPanZoom = new ElleLix.Visualization.GraphicLibrary.Touch.ZoomToolStrip();
            this.btnZoomOut = new System.Windows.Forms.ToolStripButton();
            this.btnZoomIn = new System.Windows.Forms.ToolStripButton();
            this.btnZoomNormal = new System.Windows.Forms.ToolStripButton();
            this.btnRubberBandZoom = new System.Windows.Forms.ToolStripButton();
            this.btnPan = new System.Windows.Forms.ToolStripButton();
            this.cbxZoomPercent = new ElleLix.Visualization.GraphicLibrary.Touch.ZoomPercentComboBox();
            this.toolStripPanZoom.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripPanZoom
            // 
            this.toolStripPanZoom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripPanZoom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripPanZoom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnZoomOut,
            this.btnZoomIn,
            this.btnZoomNormal,
            this.btnRubberBandZoom,
            this.btnPan,
            this.cbxZoomPercent});
            this.toolStripPanZoom.Location = new System.Drawing.Point(0, 0);
            this.toolStripPanZoom.Name = "toolStripPanZoom";
            this.toolStripPanZoom.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripPanZoom.Size = new System.Drawing.Size(250, 25);
            this.toolStripPanZoom.TabIndex = 7;
            this.toolStripPanZoom.Text = "toolStrip2";
            this.toolStripPanZoom.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripPanZoom_ItemClicked);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.CheckOnClick = true;
            this.btnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.Image")));
            this.btnZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomOut.Margin = new System.Windows.Forms.Padding(2);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(23, 21);
            resources.ApplyResources(this.btnZoomOut, "btnZoomOut");
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.CheckOnClick = true;
            this.btnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.Image")));
            this.btnZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomIn.Margin = new System.Windows.Forms.Padding(2);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(23, 21);
            resources.ApplyResources(this.btnZoomIn, "btnZoomIn");
            // 
            // btnZoomNormal
            // 
            this.btnZoomNormal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomNormal.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomNormal.Image")));
            this.btnZoomNormal.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomNormal.Margin = new System.Windows.Forms.Padding(2);
            this.btnZoomNormal.Name = "btnZoomNormal";
            this.btnZoomNormal.Size = new System.Drawing.Size(23, 21);
            resources.ApplyResources(this.btnZoomNormal, "btnZoomNormal");
            // 
            // btnRubberBandZoom
            // 
            this.btnRubberBandZoom.CheckOnClick = true;
            this.btnRubberBandZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRubberBandZoom.Image = ((System.Drawing.Image)(resources.GetObject("btnRubberBandZoom.Image")));
            this.btnRubberBandZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRubberBandZoom.Margin = new System.Windows.Forms.Padding(2);
            this.btnRubberBandZoom.Name = "btnRubberBandZoom";
            this.btnRubberBandZoom.Size = new System.Drawing.Size(23, 21);
            resources.ApplyResources(this.btnRubberBandZoom, "btnRubberBandZoom");
            // 
            // btnPan
            // 
            this.btnPan.CheckOnClick = true;
            this.btnPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPan.Image = ((System.Drawing.Image)(resources.GetObject("btnPan.Image")));
            this.btnPan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPan.Margin = new System.Windows.Forms.Padding(2);
            this.btnPan.Name = "btnPan";
            this.btnPan.Size = new System.Drawing.Size(23, 21);
            resources.ApplyResources(this.btnPan, "btnPan");
            // 
            // cbxZoomPercent
            // 
            this.cbxZoomPercent.Items.AddRange(new object[] {
            "100",
            "125",
            "150",
            "200",
            "300",
            "400",
            "500",
            "700",
            "1000",
            "2000",
            "3000",
            "4000",
            "5000"});
            this.cbxZoomPercent.Margin = new System.Windows.Forms.Padding(1);
            this.cbxZoomPercent.Name = "cbxZoomPercent";
            this.cbxZoomPercent.Size = new System.Drawing.Size(75, 23);
            this.cbxZoomPercent.Text = "100";
            this.cbxZoomPercent.SelectedIndexChanged += new System.EventHandler(this.cbxZoomPercent_SelectedIndexChanged);
            this.cbxZoomPercent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxZoomPercent_KeyDown);
            this.cbxZoomPercent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbxZoomPercent_KeyPress);
            this.cbxZoomPercent.DropDown += new System.EventHandler(this.cbxZoomPercent_DropDown);
            // 
            // ZoomControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripPanZoom);
            this.Name = "ZoomControl";
            this.Size = new System.Drawing.Size(225, 24);
            this.toolStripPanZoom.ResumeLayout(false);
            this.toolStripPanZoom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ElleLix.Visualization.GraphicLibrary.Touch.ZoomToolStrip toolStripPanZoom;
        private ToolStripButton btnZoomOut;
        private ToolStripButton btnZoomIn;
        private ToolStripButton btnZoomNormal;
        private ToolStripButton btnRubberBandZoom;
        private ToolStripButton btnPan;
        private ZoomPercentComboBox cbxZoomPercent;
    }
}
