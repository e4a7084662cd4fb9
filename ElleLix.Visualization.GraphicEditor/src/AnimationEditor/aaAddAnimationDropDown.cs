/*
 * Shows a borderless, topmost drop-down form that lists animation types as push-button menu items
 * with icons, arranged in two columns split by a vertical divider. The constructor builds the
 * layout, loads the icons, tags each item with its aaAnimationType and sorts the items into left
 * and right lists. ShowMenu must be called to place and display the form: it disables items that
 * cannot be added and marks types that are already configured. Clicking an item closes the
 * drop-down and hands the tagged type to the animation manager. The Left and Right keys move focus
 * across columns to the enabled item nearest in height.
 */
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicEditor.ColorPicker;
using ElleLix.Visualization.GraphicEditor.CommonControls;
using ElleLix.Visualization.GraphicLibrary;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
	public class aaAddAnimationDropDown : aaDropDownForm
	{
		private aaCustomBorderPanel m_visulizationTitlePanel;

		private Label m_visualizationLabel;

		private Label m_interactionLabel;

		private PictureBox m_visibilityIcon;

		private PictureBox m_fillStyleIcon;

		private PictureBox m_percentFillHorizontalIcon;

		private PictureBox m_locationHorizontalIcon;

		private PictureBox m_showValueIcon;

		private PictureBox m_disableIcon;

		private PictureBox m_userInputIcon;

		private PictureBox m_horizontalSliderIcon;

		private PictureBox m_pushButtonIcon;

		private aaAddAnimationMenuItem m_visibilityLabel;

		private aaAddAnimationMenuItem m_fillColorLabel;

		private aaAddAnimationMenuItem m_blinkLabel;

		private aaAddAnimationMenuItem m_lineColorLabel;

		private aaAddAnimationMenuItem m_textColorLabel;

		private aaAddAnimationMenuItem m_namedStyleLabel;

		private aaAddAnimationMenuItem m_percentFillVertLabel;

		private aaAddAnimationMenuItem m_percentFillHorizLabel;

		private aaAddAnimationMenuItem m_XLabel;

		private aaAddAnimationMenuItem m_YLabel;

		private aaAddAnimationMenuItem m_heightLabel;

		private aaAddAnimationMenuItem m_widthLabel;

		private aaAddAnimationMenuItem m_rotationLabel;

		private aaAddAnimationMenuItem m_valueDisplayLabel;

		private aaAddAnimationMenuItem m_TooltipLabel;

		private aaAddAnimationMenuItem m_hyperlinkLabel;

		private aaAddAnimationMenuItem m_disableLabel;

		private aaAddAnimationMenuItem m_userInputLabel;

		private aaAddAnimationMenuItem m_sliderVertLabel;

		private aaAddAnimationMenuItem m_sliderHorizLabel;

		private aaAddAnimationMenuItem m_hideSymbolLlabel;

		private aaAddAnimationMenuItem m_pushbuttonLabel;

		private aaAddAnimationMenuItem m_showSymbolLlabel;

		private aaAddAnimationMenuItem m_scriptLlabel;

		private aaCustomBorderPanel m_horizontalLine1;

		private aaCustomBorderPanel m_horizontalLine2;

		private aaCustomBorderPanel m_horizontalLine3;

		private aaCustomBorderPanel m_horizontalLine4;

		private aaCustomBorderPanel m_horizontalLine5;

		private aaCustomBorderPanel m_horizontalLine6;

		private aaCustomBorderPanel m_horizontalLine7;

		private aaCustomBorderPanel m_centerVerticalLine;

		private PictureBox m_widthIcon;

		private PictureBox m_rotationIcon;

		private PictureBox m_tooltipIcon;

		private PictureBox m_showSymbolIcon;

		private Button m_dummyButton;

		/// <summary>
		/// When the anchor is the enum's zero value or TopRight, the Control theme colour is used;
		/// every other anchor gets the menu background colour.
		/// </summary>
		internal override Color DroppedStateBackColor
		{
			get
			{
				if (m_dropDownAnchor != 0 && m_dropDownAnchor != aaDropDownAnchor.TopRight)
				{
					return ThemeColor.MenuBackgroundColor;
				}
				return ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.Control);
			}
		}

		private Container components = null;

		/// <summary>
		/// Every menu item, in base.Controls order; ShowMenu walks this list to set each item's
		/// enabled and selected state.
		/// </summary>
		private ArrayList m_animationMenuButtons = new ArrayList();

		/// <summary>
		/// Items left of the center divider; together with m_rightItems this gives the column
		/// targets for Left and Right arrow navigation.
		/// </summary>
		private ArrayList m_leftItems = new ArrayList();

		private ArrayList m_rightItems = new ArrayList();

		/// <summary>
		/// May be null; AnimationMenuButton_Click then only closes the drop-down and adds nothing.
		/// </summary>
		private IAnimationManager m_animationManager;

		private PictureBox m_hideSymbolIcon;

		private PictureBox m_scriptIcon;

		private PictureBox m_verticalSliderIcon;

		private PictureBox m_heightIcon;

		private PictureBox m_locationVerticalIcon;

		private PictureBox m_percentFillVerticalIcon;

		private PictureBox m_blinkIcon;

		private PictureBox m_textStyleIcon;

		private PictureBox m_lineStyleIcon;

		private PictureBox m_pointAnimationIcon;

		private aaAddAnimationMenuItem m_PointAnimationLabel;

		private PictureBox m_namedStyleIcon;

		private PictureBox m_alarmAnimationIcon;

		private PictureBox m_hyperlinkAnimationIcon;

		private aaAddAnimationMenuItem m_AlarmAnimationLabel;

		internal aaAddAnimationDropDown(IAnimationManager animationManager, IDropDownButton dropDownButton)
			: base(dropDownButton)
		{
			// InitializeComponent creates every control field, so the styling and tagging below
			// must come after it.
			m_animationManager = animationManager;
			InitializeComponent();
			base.IntegrateBorderWithDropDownButton = true;
			m_visulizationTitlePanel.BackgroundStyle = aaBackgroundStyle.SolidColor;
			m_visulizationTitlePanel.BackColor1 = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.Control);
			m_horizontalLine1.PanelBorderStyle = aaBorderStyle.HorizontalLine;
			m_horizontalLine2.PanelBorderStyle = aaBorderStyle.HorizontalLine;
			m_horizontalLine3.PanelBorderStyle = aaBorderStyle.HorizontalLine;
			m_horizontalLine4.PanelBorderStyle = aaBorderStyle.HorizontalLine;
			m_horizontalLine5.PanelBorderStyle = aaBorderStyle.HorizontalLine;
			m_horizontalLine6.PanelBorderStyle = aaBorderStyle.HorizontalLine;
			m_horizontalLine7.PanelBorderStyle = aaBorderStyle.HorizontalLine;
			m_centerVerticalLine.PanelBorderStyle = aaBorderStyle.VerticalLine;
			m_visibilityIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_Visibility.png");
			m_fillStyleIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_FillStyle.png");
			m_lineStyleIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_LineStyle.png");
			m_namedStyleIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_NamedStyle.png");
			m_textStyleIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_TextStyle.png");
			m_blinkIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_Blink.png");
			m_percentFillHorizontalIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_FillHorizontal.png");
			m_percentFillVerticalIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_FillVertical.png");
			m_locationHorizontalIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_LocationHorizontal.png");
			m_locationVerticalIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_LocationVertical.png");
			m_widthIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_Width.png");
			m_heightIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_Height.png");
			m_rotationIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_Orientation.png");
			m_showValueIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_ValueDisplay.png");
			m_tooltipIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_Tooltip.png");
			m_disableIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_Disabled.png");
			m_userInputIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_UserInput.png");
			m_horizontalSliderIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_SliderHorizontal.png");
			m_verticalSliderIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_SliderVertical.png");
			m_pushButtonIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_ActionScript.png");
			m_scriptIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_Script.png");
			m_showSymbolIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_SymbolShow.png");
			m_hideSymbolIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_SymbolHide.png");
			m_pointAnimationIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_Point.png");
			m_alarmAnimationIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_AlarmBorder.png");
			m_hyperlinkAnimationIcon.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationMenu_Hyperlink.png");
			// ShowMenu and AnimationMenuButton_Click both unbox Tag to aaAnimationType for every
			// menu item, so any item added to Controls needs a tag here or those casts fail.
			m_visibilityLabel.Tag = aaAnimationType.Visibility;
			m_fillColorLabel.Tag = aaAnimationType.FillColor;
			m_blinkLabel.Tag = aaAnimationType.Blink;
			m_lineColorLabel.Tag = aaAnimationType.LineColor;
			m_textColorLabel.Tag = aaAnimationType.TextColor;
			m_namedStyleLabel.Tag = aaAnimationType.NamedStyle;
			m_percentFillVertLabel.Tag = aaAnimationType.PercentFillVert;
			m_percentFillHorizLabel.Tag = aaAnimationType.PercentFillHoriz;
			m_XLabel.Tag = aaAnimationType.X;
			m_YLabel.Tag = aaAnimationType.Y;
			m_heightLabel.Tag = aaAnimationType.Height;
			m_widthLabel.Tag = aaAnimationType.Width;
			m_rotationLabel.Tag = aaAnimationType.Rotation;
			m_valueDisplayLabel.Tag = aaAnimationType.ValueDisplay;
			m_TooltipLabel.Tag = aaAnimationType.Tooltip;
			m_hyperlinkLabel.Tag = aaAnimationType.HyperLink;
			m_disableLabel.Tag = aaAnimationType.Disabled;
			m_userInputLabel.Tag = aaAnimationType.UserInput;
			m_sliderVertLabel.Tag = aaAnimationType.SliderVert;
			m_sliderHorizLabel.Tag = aaAnimationType.SliderHoriz;
			m_hideSymbolLlabel.Tag = aaAnimationType.SymbolHide;
			m_pushbuttonLabel.Tag = aaAnimationType.Pushbutton;
			m_showSymbolLlabel.Tag = aaAnimationType.SymbolShow;
			m_scriptLlabel.Tag = aaAnimationType.Script;
			m_PointAnimationLabel.Tag = aaAnimationType.PointAnimation;
			m_AlarmAnimationLabel.Tag = aaAnimationType.AlarmBorder;
			// Only direct children of the form are scanned; the two labels inside the title panel
			// are not reached.
			foreach (Control control in base.Controls)
			{
				if (control is aaAddAnimationMenuItem)
				{
					aaAddAnimationMenuItem menuItem = control as aaAddAnimationMenuItem;
					menuItem.Click += AnimationMenuButton_Click;
					menuItem.PushButton = true;
					control.KeyDown += AnimationMenuButton_KeyDown;
					// Positions come from the resources applied in InitializeComponent; an item
					// whose Left equals the divider's Left goes into the right column.
					if (control.Left < m_centerVerticalLine.Left)
					{
						m_leftItems.Add(control);
					}
					else
					{
						m_rightItems.Add(control);
					}
					m_animationMenuButtons.Add(control);
				}
				else if (control is PictureBox)
				{
					PictureBox pictureBox = control as PictureBox;
					// The layout gives icons a FixedSingle border; it is removed at runtime so the
					// icons appear without frames.
					pictureBox.BorderStyle = BorderStyle.None;
				}
			}
			// The dummy button hides itself as soon as it loses focus.
			m_dummyButton.LostFocus += new EventHandler(m_dummyButton_LostFocus);
		}

		/// <summary>
		/// Disposes the components container if one exists, then lets the base form release the
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
				components = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sizes, positions and texts are loaded through ApplyResources using each control's name
		/// as the resource key, so renaming a Name string breaks its lookup and can move an item
		/// into the other column.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaAddAnimationDropDown));
			this.m_visulizationTitlePanel = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
			this.m_visualizationLabel = new System.Windows.Forms.Label();
			this.m_interactionLabel = new System.Windows.Forms.Label();
			this.m_visibilityIcon = new System.Windows.Forms.PictureBox();
			this.m_fillStyleIcon = new System.Windows.Forms.PictureBox();
			this.m_percentFillHorizontalIcon = new System.Windows.Forms.PictureBox();
			this.m_locationHorizontalIcon = new System.Windows.Forms.PictureBox();
			this.m_showValueIcon = new System.Windows.Forms.PictureBox();
			this.m_disableIcon = new System.Windows.Forms.PictureBox();
			this.m_userInputIcon = new System.Windows.Forms.PictureBox();
			this.m_horizontalSliderIcon = new System.Windows.Forms.PictureBox();
			this.m_pushButtonIcon = new System.Windows.Forms.PictureBox();
			this.m_visibilityLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_fillColorLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_lineColorLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_textColorLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_blinkLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_percentFillVertLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_percentFillHorizLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_YLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_heightLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_XLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_widthLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_rotationLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_TooltipLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_hyperlinkLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_valueDisplayLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_disableLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_userInputLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_sliderVertLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_sliderHorizLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_hideSymbolLlabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_pushbuttonLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_showSymbolLlabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_scriptLlabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_horizontalLine1 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
			this.m_horizontalLine2 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
			this.m_horizontalLine3 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
			this.m_horizontalLine4 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
			this.m_horizontalLine5 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
			this.m_horizontalLine6 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
			this.m_horizontalLine7 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
			this.m_centerVerticalLine = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
			this.m_widthIcon = new System.Windows.Forms.PictureBox();
			this.m_rotationIcon = new System.Windows.Forms.PictureBox();
			this.m_tooltipIcon = new System.Windows.Forms.PictureBox();
			this.m_showSymbolIcon = new System.Windows.Forms.PictureBox();
			this.m_dummyButton = new System.Windows.Forms.Button();
			this.m_hideSymbolIcon = new System.Windows.Forms.PictureBox();
			this.m_scriptIcon = new System.Windows.Forms.PictureBox();
			this.m_verticalSliderIcon = new System.Windows.Forms.PictureBox();
			this.m_heightIcon = new System.Windows.Forms.PictureBox();
			this.m_locationVerticalIcon = new System.Windows.Forms.PictureBox();
			this.m_percentFillVerticalIcon = new System.Windows.Forms.PictureBox();
			this.m_blinkIcon = new System.Windows.Forms.PictureBox();
			this.m_textStyleIcon = new System.Windows.Forms.PictureBox();
			this.m_lineStyleIcon = new System.Windows.Forms.PictureBox();
			this.m_pointAnimationIcon = new System.Windows.Forms.PictureBox();
			this.m_PointAnimationLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_namedStyleLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_namedStyleIcon = new System.Windows.Forms.PictureBox();
			this.m_alarmAnimationIcon = new System.Windows.Forms.PictureBox();
			this.m_hyperlinkAnimationIcon = new System.Windows.Forms.PictureBox();
			this.m_AlarmAnimationLabel = new ElleLix.Visualization.AnimationEditor.aaAddAnimationMenuItem();
			this.m_visulizationTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_visibilityIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_fillStyleIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_percentFillHorizontalIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_locationHorizontalIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_showValueIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_disableIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_userInputIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_horizontalSliderIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pushButtonIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_widthIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_rotationIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_tooltipIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_showSymbolIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_hideSymbolIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_scriptIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_verticalSliderIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_heightIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_locationVerticalIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_percentFillVerticalIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_blinkIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_textStyleIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_lineStyleIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pointAnimationIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_namedStyleIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_alarmAnimationIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_hyperlinkAnimationIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// m_visulizationTitlePanel
			// 
			this.m_visulizationTitlePanel.Controls.Add(this.m_visualizationLabel);
			this.m_visulizationTitlePanel.Controls.Add(this.m_interactionLabel);
			this.m_visulizationTitlePanel.GradientStopPosition = ElleLix.Visualization.GraphicEditor.ColorPicker.aaGradientStop.Start;
			resources.ApplyResources(this.m_visulizationTitlePanel, "m_visulizationTitlePanel");
			this.m_visulizationTitlePanel.Name = "m_visulizationTitlePanel";
			// 
			// m_visualizationLabel
			// 
			resources.ApplyResources(this.m_visualizationLabel, "m_visualizationLabel");
			this.m_visualizationLabel.Name = "m_visualizationLabel";
			// 
			// m_interactionLabel
			// 
			resources.ApplyResources(this.m_interactionLabel, "m_interactionLabel");
			this.m_interactionLabel.Name = "m_interactionLabel";
			// 
			// m_visibilityIcon
			// 
			this.m_visibilityIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_visibilityIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_visibilityIcon, "m_visibilityIcon");
			this.m_visibilityIcon.Name = "m_visibilityIcon";
			this.m_visibilityIcon.TabStop = false;
			// 
			// m_fillStyleIcon
			// 
			this.m_fillStyleIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_fillStyleIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_fillStyleIcon, "m_fillStyleIcon");
			this.m_fillStyleIcon.Name = "m_fillStyleIcon";
			this.m_fillStyleIcon.TabStop = false;
			// 
			// m_percentFillHorizontalIcon
			// 
			this.m_percentFillHorizontalIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_percentFillHorizontalIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_percentFillHorizontalIcon, "m_percentFillHorizontalIcon");
			this.m_percentFillHorizontalIcon.Name = "m_percentFillHorizontalIcon";
			this.m_percentFillHorizontalIcon.TabStop = false;
			// 
			// m_locationHorizontalIcon
			// 
			this.m_locationHorizontalIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_locationHorizontalIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_locationHorizontalIcon, "m_locationHorizontalIcon");
			this.m_locationHorizontalIcon.Name = "m_locationHorizontalIcon";
			this.m_locationHorizontalIcon.TabStop = false;
			// 
			// m_showValueIcon
			// 
			this.m_showValueIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_showValueIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_showValueIcon, "m_showValueIcon");
			this.m_showValueIcon.Name = "m_showValueIcon";
			this.m_showValueIcon.TabStop = false;
			// 
			// m_disableIcon
			// 
			this.m_disableIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_disableIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_disableIcon, "m_disableIcon");
			this.m_disableIcon.Name = "m_disableIcon";
			this.m_disableIcon.TabStop = false;
			// 
			// m_userInputIcon
			// 
			this.m_userInputIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_userInputIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_userInputIcon, "m_userInputIcon");
			this.m_userInputIcon.Name = "m_userInputIcon";
			this.m_userInputIcon.TabStop = false;
			// 
			// m_horizontalSliderIcon
			// 
			this.m_horizontalSliderIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_horizontalSliderIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_horizontalSliderIcon, "m_horizontalSliderIcon");
			this.m_horizontalSliderIcon.Name = "m_horizontalSliderIcon";
			this.m_horizontalSliderIcon.TabStop = false;
			// 
			// m_pushButtonIcon
			// 
			this.m_pushButtonIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_pushButtonIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_pushButtonIcon, "m_pushButtonIcon");
			this.m_pushButtonIcon.Name = "m_pushButtonIcon";
			this.m_pushButtonIcon.TabStop = false;
			// 
			// m_visibilityLabel
			// 
			resources.ApplyResources(this.m_visibilityLabel, "m_visibilityLabel");
			this.m_visibilityLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_visibilityLabel.DrawBorderAllways = false;
			this.m_visibilityLabel.Hover = false;
			this.m_visibilityLabel.Image = null;
			this.m_visibilityLabel.Name = "m_visibilityLabel";
			this.m_visibilityLabel.Selected = false;
			// 
			// m_fillColorLabel
			// 
			resources.ApplyResources(this.m_fillColorLabel, "m_fillColorLabel");
			this.m_fillColorLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_fillColorLabel.DrawBorderAllways = false;
			this.m_fillColorLabel.Hover = false;
			this.m_fillColorLabel.Image = null;
			this.m_fillColorLabel.Name = "m_fillColorLabel";
			this.m_fillColorLabel.Selected = false;
			// 
			// m_lineColorLabel
			// 
			resources.ApplyResources(this.m_lineColorLabel, "m_lineColorLabel");
			this.m_lineColorLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_lineColorLabel.DrawBorderAllways = false;
			this.m_lineColorLabel.Hover = false;
			this.m_lineColorLabel.Image = null;
			this.m_lineColorLabel.Name = "m_lineColorLabel";
			this.m_lineColorLabel.Selected = false;
			// 
			// m_textColorLabel
			// 
			resources.ApplyResources(this.m_textColorLabel, "m_textColorLabel");
			this.m_textColorLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_textColorLabel.DrawBorderAllways = false;
			this.m_textColorLabel.Hover = false;
			this.m_textColorLabel.Image = null;
			this.m_textColorLabel.Name = "m_textColorLabel";
			this.m_textColorLabel.Selected = false;
			// 
			// m_blinkLabel
			// 
			resources.ApplyResources(this.m_blinkLabel, "m_blinkLabel");
			this.m_blinkLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_blinkLabel.DrawBorderAllways = false;
			this.m_blinkLabel.Hover = false;
			this.m_blinkLabel.Image = null;
			this.m_blinkLabel.Name = "m_blinkLabel";
			this.m_blinkLabel.Selected = false;
			// 
			// m_percentFillVertLabel
			// 
			resources.ApplyResources(this.m_percentFillVertLabel, "m_percentFillVertLabel");
			this.m_percentFillVertLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_percentFillVertLabel.DrawBorderAllways = false;
			this.m_percentFillVertLabel.Hover = false;
			this.m_percentFillVertLabel.Image = null;
			this.m_percentFillVertLabel.Name = "m_percentFillVertLabel";
			this.m_percentFillVertLabel.Selected = false;
			// 
			// m_percentFillHorizLabel
			// 
			resources.ApplyResources(this.m_percentFillHorizLabel, "m_percentFillHorizLabel");
			this.m_percentFillHorizLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_percentFillHorizLabel.DrawBorderAllways = false;
			this.m_percentFillHorizLabel.Hover = false;
			this.m_percentFillHorizLabel.Image = null;
			this.m_percentFillHorizLabel.Name = "m_percentFillHorizLabel";
			this.m_percentFillHorizLabel.Selected = false;
			// 
			// m_YLabel
			// 
			resources.ApplyResources(this.m_YLabel, "m_YLabel");
			this.m_YLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_YLabel.DrawBorderAllways = false;
			this.m_YLabel.Hover = false;
			this.m_YLabel.Image = null;
			this.m_YLabel.Name = "m_YLabel";
			this.m_YLabel.Selected = false;
			// 
			// m_heightLabel
			// 
			resources.ApplyResources(this.m_heightLabel, "m_heightLabel");
			this.m_heightLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_heightLabel.DrawBorderAllways = false;
			this.m_heightLabel.Hover = false;
			this.m_heightLabel.Image = null;
			this.m_heightLabel.Name = "m_heightLabel";
			this.m_heightLabel.Selected = false;
			// 
			// m_XLabel
			// 
			resources.ApplyResources(this.m_XLabel, "m_XLabel");
			this.m_XLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_XLabel.DrawBorderAllways = false;
			this.m_XLabel.Hover = false;
			this.m_XLabel.Image = null;
			this.m_XLabel.Name = "m_XLabel";
			this.m_XLabel.Selected = false;
			// 
			// m_widthLabel
			// 
			resources.ApplyResources(this.m_widthLabel, "m_widthLabel");
			this.m_widthLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_widthLabel.DrawBorderAllways = false;
			this.m_widthLabel.Hover = false;
			this.m_widthLabel.Image = null;
			this.m_widthLabel.Name = "m_widthLabel";
			this.m_widthLabel.Selected = false;
			// 
			// m_rotationLabel
			// 
			resources.ApplyResources(this.m_rotationLabel, "m_rotationLabel");
			this.m_rotationLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_rotationLabel.DrawBorderAllways = false;
			this.m_rotationLabel.Hover = false;
			this.m_rotationLabel.Image = null;
			this.m_rotationLabel.Name = "m_rotationLabel";
			this.m_rotationLabel.Selected = false;
			// 
			// m_TooltipLabel
			// 
			resources.ApplyResources(this.m_TooltipLabel, "m_TooltipLabel");
			this.m_TooltipLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_TooltipLabel.DrawBorderAllways = false;
			this.m_TooltipLabel.Hover = false;
			this.m_TooltipLabel.Image = null;
			this.m_TooltipLabel.Name = "m_TooltipLabel";
			this.m_TooltipLabel.Selected = false;
			// 
			// m_hyperlinkLabel
			// 
			resources.ApplyResources(this.m_hyperlinkLabel, "m_hyperlinkLabel");
			this.m_hyperlinkLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_hyperlinkLabel.DrawBorderAllways = false;
			this.m_hyperlinkLabel.Hover = false;
			this.m_hyperlinkLabel.Image = null;
			this.m_hyperlinkLabel.Name = "m_hyperlinkLabel";
			this.m_hyperlinkLabel.Selected = false;
			// 
			// m_valueDisplayLabel
			// 
			resources.ApplyResources(this.m_valueDisplayLabel, "m_valueDisplayLabel");
			this.m_valueDisplayLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_valueDisplayLabel.DrawBorderAllways = false;
			this.m_valueDisplayLabel.Hover = false;
			this.m_valueDisplayLabel.Image = null;
			this.m_valueDisplayLabel.Name = "m_valueDisplayLabel";
			this.m_valueDisplayLabel.Selected = false;
			// 
			// m_disableLabel
			// 
			resources.ApplyResources(this.m_disableLabel, "m_disableLabel");
			this.m_disableLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_disableLabel.DrawBorderAllways = false;
			this.m_disableLabel.Hover = false;
			this.m_disableLabel.Image = null;
			this.m_disableLabel.Name = "m_disableLabel";
			this.m_disableLabel.Selected = false;
			// 
			// m_userInputLabel
			// 
			resources.ApplyResources(this.m_userInputLabel, "m_userInputLabel");
			this.m_userInputLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_userInputLabel.DrawBorderAllways = false;
			this.m_userInputLabel.Hover = false;
			this.m_userInputLabel.Image = null;
			this.m_userInputLabel.Name = "m_userInputLabel";
			this.m_userInputLabel.Selected = false;
			// 
			// m_sliderVertLabel
			// 
			resources.ApplyResources(this.m_sliderVertLabel, "m_sliderVertLabel");
			this.m_sliderVertLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_sliderVertLabel.DrawBorderAllways = false;
			this.m_sliderVertLabel.Hover = false;
			this.m_sliderVertLabel.Image = null;
			this.m_sliderVertLabel.Name = "m_sliderVertLabel";
			this.m_sliderVertLabel.Selected = false;
			// 
			// m_sliderHorizLabel
			// 
			resources.ApplyResources(this.m_sliderHorizLabel, "m_sliderHorizLabel");
			this.m_sliderHorizLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_sliderHorizLabel.DrawBorderAllways = false;
			this.m_sliderHorizLabel.Hover = false;
			this.m_sliderHorizLabel.Image = null;
			this.m_sliderHorizLabel.Name = "m_sliderHorizLabel";
			this.m_sliderHorizLabel.Selected = false;
			// 
			// m_hideSymbolLlabel
			// 
			resources.ApplyResources(this.m_hideSymbolLlabel, "m_hideSymbolLlabel");
			this.m_hideSymbolLlabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_hideSymbolLlabel.DrawBorderAllways = false;
			this.m_hideSymbolLlabel.Hover = false;
			this.m_hideSymbolLlabel.Image = null;
			this.m_hideSymbolLlabel.Name = "m_hideSymbolLlabel";
			this.m_hideSymbolLlabel.Selected = false;
			// 
			// m_pushbuttonLabel
			// 
			resources.ApplyResources(this.m_pushbuttonLabel, "m_pushbuttonLabel");
			this.m_pushbuttonLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_pushbuttonLabel.DrawBorderAllways = false;
			this.m_pushbuttonLabel.Hover = false;
			this.m_pushbuttonLabel.Image = null;
			this.m_pushbuttonLabel.Name = "m_pushbuttonLabel";
			this.m_pushbuttonLabel.Selected = false;
			// 
			// m_showSymbolLlabel
			// 
			resources.ApplyResources(this.m_showSymbolLlabel, "m_showSymbolLlabel");
			this.m_showSymbolLlabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_showSymbolLlabel.DrawBorderAllways = false;
			this.m_showSymbolLlabel.Hover = false;
			this.m_showSymbolLlabel.Image = null;
			this.m_showSymbolLlabel.Name = "m_showSymbolLlabel";
			this.m_showSymbolLlabel.Selected = false;
			// 
			// m_scriptLlabel
			// 
			resources.ApplyResources(this.m_scriptLlabel, "m_scriptLlabel");
			this.m_scriptLlabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_scriptLlabel.DrawBorderAllways = false;
			this.m_scriptLlabel.Hover = false;
			this.m_scriptLlabel.Image = null;
			this.m_scriptLlabel.Name = "m_scriptLlabel";
			this.m_scriptLlabel.Selected = false;
			// 
			// m_horizontalLine1
			// 
			this.m_horizontalLine1.GradientStopPosition = ElleLix.Visualization.GraphicEditor.ColorPicker.aaGradientStop.Start;
			resources.ApplyResources(this.m_horizontalLine1, "m_horizontalLine1");
			this.m_horizontalLine1.Name = "m_horizontalLine1";
			// 
			// m_horizontalLine2
			// 
			this.m_horizontalLine2.GradientStopPosition = ElleLix.Visualization.GraphicEditor.ColorPicker.aaGradientStop.Start;
			resources.ApplyResources(this.m_horizontalLine2, "m_horizontalLine2");
			this.m_horizontalLine2.Name = "m_horizontalLine2";
			// 
			// m_horizontalLine3
			// 
			this.m_horizontalLine3.GradientStopPosition = ElleLix.Visualization.GraphicEditor.ColorPicker.aaGradientStop.Start;
			resources.ApplyResources(this.m_horizontalLine3, "m_horizontalLine3");
			this.m_horizontalLine3.Name = "m_horizontalLine3";
			// 
			// m_horizontalLine4
			// 
			this.m_horizontalLine4.GradientStopPosition = ElleLix.Visualization.GraphicEditor.ColorPicker.aaGradientStop.Start;
			resources.ApplyResources(this.m_horizontalLine4, "m_horizontalLine4");
			this.m_horizontalLine4.Name = "m_horizontalLine4";
			// 
			// m_horizontalLine5
			// 
			this.m_horizontalLine5.GradientStopPosition = ElleLix.Visualization.GraphicEditor.ColorPicker.aaGradientStop.Start;
			resources.ApplyResources(this.m_horizontalLine5, "m_horizontalLine5");
			this.m_horizontalLine5.Name = "m_horizontalLine5";
			// 
			// m_horizontalLine6
			// 
			this.m_horizontalLine6.GradientStopPosition = ElleLix.Visualization.GraphicEditor.ColorPicker.aaGradientStop.Start;
			resources.ApplyResources(this.m_horizontalLine6, "m_horizontalLine6");
			this.m_horizontalLine6.Name = "m_horizontalLine6";
			// 
			// m_horizontalLine7
			// 
			this.m_horizontalLine7.GradientStopPosition = ElleLix.Visualization.GraphicEditor.ColorPicker.aaGradientStop.Start;
			resources.ApplyResources(this.m_horizontalLine7, "m_horizontalLine7");
			this.m_horizontalLine7.Name = "m_horizontalLine7";
			// 
			// m_centerVerticalLine
			// 
			this.m_centerVerticalLine.GradientStopPosition = ElleLix.Visualization.GraphicEditor.ColorPicker.aaGradientStop.Start;
			resources.ApplyResources(this.m_centerVerticalLine, "m_centerVerticalLine");
			this.m_centerVerticalLine.Name = "m_centerVerticalLine";
			// 
			// m_widthIcon
			// 
			this.m_widthIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_widthIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_widthIcon, "m_widthIcon");
			this.m_widthIcon.Name = "m_widthIcon";
			this.m_widthIcon.TabStop = false;
			// 
			// m_rotationIcon
			// 
			this.m_rotationIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_rotationIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_rotationIcon, "m_rotationIcon");
			this.m_rotationIcon.Name = "m_rotationIcon";
			this.m_rotationIcon.TabStop = false;
			// 
			// m_tooltipIcon
			// 
			this.m_tooltipIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_tooltipIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_tooltipIcon, "m_tooltipIcon");
			this.m_tooltipIcon.Name = "m_tooltipIcon";
			this.m_tooltipIcon.TabStop = false;
			// 
			// m_showSymbolIcon
			// 
			this.m_showSymbolIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_showSymbolIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_showSymbolIcon, "m_showSymbolIcon");
			this.m_showSymbolIcon.Name = "m_showSymbolIcon";
			this.m_showSymbolIcon.TabStop = false;
			// 
			// m_dummyButton
			// 
			resources.ApplyResources(this.m_dummyButton, "m_dummyButton");
			this.m_dummyButton.Name = "m_dummyButton";
			// 
			// m_hideSymbolIcon
			// 
			this.m_hideSymbolIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_hideSymbolIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_hideSymbolIcon, "m_hideSymbolIcon");
			this.m_hideSymbolIcon.Name = "m_hideSymbolIcon";
			this.m_hideSymbolIcon.TabStop = false;
			// 
			// m_scriptIcon
			// 
			this.m_scriptIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_scriptIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_scriptIcon, "m_scriptIcon");
			this.m_scriptIcon.Name = "m_scriptIcon";
			this.m_scriptIcon.TabStop = false;
			// 
			// m_verticalSliderIcon
			// 
			this.m_verticalSliderIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_verticalSliderIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_verticalSliderIcon, "m_verticalSliderIcon");
			this.m_verticalSliderIcon.Name = "m_verticalSliderIcon";
			this.m_verticalSliderIcon.TabStop = false;
			// 
			// m_heightIcon
			// 
			this.m_heightIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_heightIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_heightIcon, "m_heightIcon");
			this.m_heightIcon.Name = "m_heightIcon";
			this.m_heightIcon.TabStop = false;
			// 
			// m_locationVerticalIcon
			// 
			this.m_locationVerticalIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_locationVerticalIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_locationVerticalIcon, "m_locationVerticalIcon");
			this.m_locationVerticalIcon.Name = "m_locationVerticalIcon";
			this.m_locationVerticalIcon.TabStop = false;
			// 
			// m_percentFillVerticalIcon
			// 
			this.m_percentFillVerticalIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_percentFillVerticalIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_percentFillVerticalIcon, "m_percentFillVerticalIcon");
			this.m_percentFillVerticalIcon.Name = "m_percentFillVerticalIcon";
			this.m_percentFillVerticalIcon.TabStop = false;
			// 
			// m_blinkIcon
			// 
			this.m_blinkIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_blinkIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_blinkIcon, "m_blinkIcon");
			this.m_blinkIcon.Name = "m_blinkIcon";
			this.m_blinkIcon.TabStop = false;
			// 
			// m_textStyleIcon
			// 
			this.m_textStyleIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_textStyleIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_textStyleIcon, "m_textStyleIcon");
			this.m_textStyleIcon.Name = "m_textStyleIcon";
			this.m_textStyleIcon.TabStop = false;
			// 
			// m_lineStyleIcon
			// 
			this.m_lineStyleIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_lineStyleIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_lineStyleIcon, "m_lineStyleIcon");
			this.m_lineStyleIcon.Name = "m_lineStyleIcon";
			this.m_lineStyleIcon.TabStop = false;
			// 
			// m_pointAnimationIcon
			// 
			this.m_pointAnimationIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_pointAnimationIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_pointAnimationIcon, "m_pointAnimationIcon");
			this.m_pointAnimationIcon.Name = "m_pointAnimationIcon";
			this.m_pointAnimationIcon.TabStop = false;
			// 
			// m_PointAnimationLabel
			// 
			resources.ApplyResources(this.m_PointAnimationLabel, "m_PointAnimationLabel");
			this.m_PointAnimationLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_PointAnimationLabel.DrawBorderAllways = false;
			this.m_PointAnimationLabel.Hover = false;
			this.m_PointAnimationLabel.Image = null;
			this.m_PointAnimationLabel.Name = "m_PointAnimationLabel";
			this.m_PointAnimationLabel.Selected = false;
			// 
			// m_namedStyleLabel
			// 
			resources.ApplyResources(this.m_namedStyleLabel, "m_namedStyleLabel");
			this.m_namedStyleLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_namedStyleLabel.DrawBorderAllways = false;
			this.m_namedStyleLabel.Hover = false;
			this.m_namedStyleLabel.Image = null;
			this.m_namedStyleLabel.Name = "m_namedStyleLabel";
			this.m_namedStyleLabel.Selected = false;
			// 
			// m_namedStyleIcon
			// 
			this.m_namedStyleIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_namedStyleIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_namedStyleIcon, "m_namedStyleIcon");
			this.m_namedStyleIcon.Name = "m_namedStyleIcon";
			this.m_namedStyleIcon.TabStop = false;
			// 
			// m_alarmAnimationIcon
			// 
			this.m_alarmAnimationIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_alarmAnimationIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_alarmAnimationIcon, "m_alarmAnimationIcon");
			this.m_alarmAnimationIcon.Name = "m_alarmAnimationIcon";
			this.m_alarmAnimationIcon.TabStop = false;
			// 
			// m_hyperlinkAnimationIcon
			// 
			this.m_hyperlinkAnimationIcon.BackColor = System.Drawing.Color.Transparent;
			this.m_hyperlinkAnimationIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.m_hyperlinkAnimationIcon, "m_hyperlinkAnimationIcon");
			this.m_hyperlinkAnimationIcon.Name = "m_hyperlinkAnimationIcon";
			this.m_hyperlinkAnimationIcon.TabStop = false;
			// 
			// m_AlarmAnimationLabel
			// 
			resources.ApplyResources(this.m_AlarmAnimationLabel, "m_AlarmAnimationLabel");
			this.m_AlarmAnimationLabel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_AlarmAnimationLabel.DrawBorderAllways = false;
			this.m_AlarmAnimationLabel.Hover = false;
			this.m_AlarmAnimationLabel.Image = null;
			this.m_AlarmAnimationLabel.Name = "m_AlarmAnimationLabel";
			this.m_AlarmAnimationLabel.Selected = false;
			// 
			// aaAddAnimationDropDown
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.m_hyperlinkAnimationIcon);
			this.Controls.Add(this.m_AlarmAnimationLabel);
			this.Controls.Add(this.m_alarmAnimationIcon);
			this.Controls.Add(this.m_pointAnimationIcon);
			this.Controls.Add(this.m_PointAnimationLabel);
			this.Controls.Add(this.m_lineStyleIcon);
			this.Controls.Add(this.m_textStyleIcon);
			this.Controls.Add(this.m_blinkIcon);
			this.Controls.Add(this.m_percentFillVerticalIcon);
			this.Controls.Add(this.m_locationVerticalIcon);
			this.Controls.Add(this.m_heightIcon);
			this.Controls.Add(this.m_verticalSliderIcon);
			this.Controls.Add(this.m_scriptIcon);
			this.Controls.Add(this.m_hideSymbolIcon);
			this.Controls.Add(this.m_centerVerticalLine);
			this.Controls.Add(this.m_horizontalLine1);
			this.Controls.Add(this.m_visibilityLabel);
			this.Controls.Add(this.m_visibilityIcon);
			this.Controls.Add(this.m_visulizationTitlePanel);
			this.Controls.Add(this.m_fillStyleIcon);
			this.Controls.Add(this.m_percentFillHorizontalIcon);
			this.Controls.Add(this.m_locationHorizontalIcon);
			this.Controls.Add(this.m_showValueIcon);
			this.Controls.Add(this.m_disableIcon);
			this.Controls.Add(this.m_userInputIcon);
			this.Controls.Add(this.m_horizontalSliderIcon);
			this.Controls.Add(this.m_pushButtonIcon);
			this.Controls.Add(this.m_fillColorLabel);
			this.Controls.Add(this.m_lineColorLabel);
			this.Controls.Add(this.m_textColorLabel);
			this.Controls.Add(this.m_blinkLabel);
			this.Controls.Add(this.m_percentFillVertLabel);
			this.Controls.Add(this.m_percentFillHorizLabel);
			this.Controls.Add(this.m_YLabel);
			this.Controls.Add(this.m_heightLabel);
			this.Controls.Add(this.m_XLabel);
			this.Controls.Add(this.m_widthLabel);
			this.Controls.Add(this.m_rotationLabel);
			this.Controls.Add(this.m_TooltipLabel);
			this.Controls.Add(this.m_hyperlinkLabel);
			this.Controls.Add(this.m_valueDisplayLabel);
			this.Controls.Add(this.m_disableLabel);
			this.Controls.Add(this.m_userInputLabel);
			this.Controls.Add(this.m_sliderVertLabel);
			this.Controls.Add(this.m_sliderHorizLabel);
			this.Controls.Add(this.m_hideSymbolLlabel);
			this.Controls.Add(this.m_pushbuttonLabel);
			this.Controls.Add(this.m_showSymbolLlabel);
			this.Controls.Add(this.m_scriptLlabel);
			this.Controls.Add(this.m_horizontalLine2);
			this.Controls.Add(this.m_horizontalLine3);
			this.Controls.Add(this.m_horizontalLine4);
			this.Controls.Add(this.m_horizontalLine5);
			this.Controls.Add(this.m_horizontalLine6);
			this.Controls.Add(this.m_horizontalLine7);
			this.Controls.Add(this.m_widthIcon);
			this.Controls.Add(this.m_rotationIcon);
			this.Controls.Add(this.m_tooltipIcon);
			this.Controls.Add(this.m_showSymbolIcon);
			this.Controls.Add(this.m_dummyButton);
			this.Controls.Add(this.m_namedStyleIcon);
			this.Controls.Add(this.m_namedStyleLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "aaAddAnimationDropDown";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.m_visulizationTitlePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_visibilityIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_fillStyleIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_percentFillHorizontalIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_locationHorizontalIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_showValueIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_disableIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_userInputIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_horizontalSliderIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pushButtonIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_widthIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_rotationIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_tooltipIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_showSymbolIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_hideSymbolIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_scriptIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_verticalSliderIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_heightIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_locationVerticalIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_percentFillVerticalIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_blinkIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_textStyleIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_lineStyleIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pointAnimationIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_namedStyleIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_alarmAnimationIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_hyperlinkAnimationIcon)).EndInit();
			this.ResumeLayout(false);

		}

		internal void ShowMenu(aaAnimationList animations)
		{
			// The form is positioned before any item state changes and is shown only at the end.
			SetDropDownLocation();
			// The configured types come back as one combined flag value and are tested per item
			// below.
			aaAnimationType configuredTypes = animations.GetConfiguredTypes();
			foreach (aaAddAnimationMenuItem animationMenuButton in m_animationMenuButtons)
			{
				// Each item's tag is the single animation type that the item adds.
				aaAnimationType animationType = (aaAnimationType)animationMenuButton.Tag;
				string reason = string.Empty;
				// Asks whether the type could be added if it replaced an existing animation; the
				// returned reason is discarded.
				if (animations.CanAdd(animationType, out reason, willReplace: true))
				{
					// A bitwise containment test: if the configured value holds the bits of
					// Visibility and Blink, those two items are selected and FillColor is left
					// unselected.
					if ((configuredTypes & animationType) == animationType)
					{
						animationMenuButton.Selected = true;
					}
				}
				else
				{
					// Selected and Enabled are only ever set here, never cleared, so any state
					// left from an earlier call on the same instance stays in place.
					animationMenuButton.Enabled = false;
				}
			}
			Show();
		}

		/// <summary>
		/// Handles only Left and Right. Left moves focus from the right column to the left one and
		/// Right does the reverse. Pressing Left while already in the left column does nothing.
		/// </summary>
		private void AnimationMenuButton_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
			{
				Control activeControl = ActiveControl;
				ArrayList sourceItems = (e.KeyCode == Keys.Left) ? m_rightItems : m_leftItems;
				ArrayList targetItems = (e.KeyCode == Keys.Left) ? m_leftItems : m_rightItems;
				// Focus moves only when the active control is a menu item in the column being
				// left.
				if (activeControl is aaAddAnimationMenuItem && sourceItems.Contains(activeControl))
				{
					int top = activeControl.Top;
					Control control = null;
					// Chooses the enabled target whose Top is closest to the active item's Top.
					// For example, from Top 40 with targets at 20, 44 and 70, the item at 44 wins
					// with distance 4. Because the comparison is strict, a tie keeps the earlier
					// item in Controls order.
					foreach (Control item in targetItems)
					{
						if (item.Enabled)
						{
							if (control == null)
							{
								control = item;
							}
							else if (Math.Abs(item.Top - top) < Math.Abs(control.Top - top))
							{
								control = item;
							}
						}
					}
					// If no item in the target column is enabled, focus stays where it is.
					if (control != null)
					{
						ActiveControl = control;
					}
				}
			}
		}

		private void AnimationMenuButton_Click(object sender, EventArgs e)
		{
			// The drop-down closes before the manager is called, so the menu is gone even if Add
			// throws.
			CloseDropDown();
			if (m_animationManager != null && sender is aaAddAnimationMenuItem)
			{
				aaAddAnimationMenuItem menuItem = sender as aaAddAnimationMenuItem;
				// The tag set in the constructor supplies the type; a manager that is null is
				// skipped.
				m_animationManager.Add((aaAnimationType)menuItem.Tag);
			}
		}

		private void m_dummyButton_LostFocus(object sender, EventArgs e)
		{
			// Hides the dummy button whenever focus leaves it.
			m_dummyButton.Visible = false;
		}
	}
}
