/*
 * A Windows Forms dialog for choosing a fill: solid color, gradient, pattern, texture or no fill.
 * The constructors set the editor reference first and then call Initialize, which builds the
 * designer controls and hooks the color panels, color wheel, brightness panel, gradient and
 * pattern color buttons, and the variant, pattern, texture and preview panels to handlers.
 * Initialize also restores the dialog's size and position from the editor's shared ambient data,
 * and OnClosed writes them back, so both use one preferences object. Dispose releases the owned
 * panels, fills, saved original fill styles and images, and stops the mouse hook. Setting ReadOnly
 * to true disables controls by walking the tab pages.
 */
namespace ElleLix.Visualization.GraphicEditor.ColorPicker {
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor.CommonControls;
using ElleLix.Visualization.TextFormatter;
using ElleLix.Diagnostics;

/// <summary>
/// Implements a fill style picker dialog that allows the user to select a solid color,
/// gradient, pattern, texture or no fill.
/// </summary>
public partial class aaFillStyleSelectionDialog : Form {
    private const string PaletteExt = "pal";

    /// <summary>
    /// The filter uses the "description|pattern" format of the Windows Forms file dialogs.
    /// </summary>
    private const string PaletteFilter = "Windows Palette (.pal)|*.pal";

    /// <summary>
    /// Consecutive indices 0 through 4, one per fill kind, in the order solid, gradient, pattern,
    /// texture, no fill.
    /// </summary>
    private const int StyleSelectionTabIndexForSolid = 0;
    private const int StyleSelectionTabIndexForGradient = 1;
    private const int StyleSelectionTabIndexForPattern = 2;
    private const int StyleSelectionTabIndexForTexture = 3;
    private const int StyleSelectionTabIndexForNoFill = 4;

    /// <summary>
    /// Created in Initialize as Tahoma 8 and set as the form font; it is disposed only at the very
    /// end of Dispose, after ResetFont has detached it from the form.
    /// </summary>
    private Font m_uiFont = null;

    // list containing all tabpages
    private ArrayList m_tpList = new ArrayList();

    /// <summary>
    /// Created in Initialize with MouseMoved attached to its OnMouseActivity event; Dispose calls
    /// StopMouseHook on it but keeps the reference.
    /// </summary>
    private aaMouseActivityHook m_actHook = null;

    /// <summary>
    /// Both color panels are disposed and nulled in Dispose; the custom panel's contents come from
    /// the editor's color settings or from m_defaultColorSettings.
    /// </summary>
    private StandardColorPanel m_standardColorPanel = null;
    private CustomColorPanel m_customColorPanel = null;

    /// <summary>
    /// These three stay null unless an editor was passed in and its ServiceProvider is non-null;
    /// the selection and change services are looked up once in Initialize and cached.
    /// </summary>
    private EditorServiceProvider m_serviceProvider = null;
    private ISelectionService m_selectionService = null;
    private ComponentChangeService m_changeService = null;

    internal aaFillType m_fillType;

    // Original fillstyle
    private ArrayList m_originalFillStyleList = new ArrayList();

    // Original fillstyle preview
    private ArrayList m_originalFillStylePreviewList = new ArrayList();
    /// <summary>
    /// The original fill style list owns its entries: Dispose disposes each aaFillStyle in it, then
    /// clears and nulls the list.
    /// </summary>
    private ArrayList m_originalColorList = new ArrayList();
    private ArrayList m_originalHasTransparentColorList = new ArrayList();
    /// <summary>
    /// Starts at -1 until an original tab is recorded.
    /// </summary>
    private int m_originalTabIndex = -1;

    internal bool CustomGradient = false;

    // Fillstyle operationType has been added as a fill method
    private aaFillStyleChangeType m_fillStyleChangeType;
    private aaSolidColorChangeType m_solidColorChangeType;

    private int m_colorNumber = 0;

    /// <summary>
    /// Seeded in Initialize from the second gradient color button, so it starts as black.
    /// </summary>
    private Color m_brightnessGradientColor;
    private bool m_customPaletteDirty = false;

    // Whether only color is set not the transparency
    private bool m_showColorOnly = false;

    // Holds reference to either the passed in fillstyle or a new one
    private aaPatternFill m_patternFill = null;
    /// <summary>
    /// The pattern, texture and gradient fills are disposed through aaFillBase in Dispose and then
    /// set to null.
    /// </summary>
    private aaTextureFill m_textureFill = null;
    private aaGradientFill m_gradientFill = null;

    private bool m_textureMapConfigured = false;

    private bool m_firstPreviewCompleted = false;
    private bool m_disableTransparencyEvents = false;

    // Whether to show preview
    private bool m_realtimePreviewEnabled = false;

    //Disable any update in UI from clicking events.
    // This is useful for brightness panel gray scale gradient
    private bool m_uiUpdate;

    // Whether text control is read-only
    private bool m_readOnly = false;

    private aaFloatingColorSwatch m_floatingColorSwatch;
    private Cursor m_eyedropperCursor;
    private aaGraphicElement[] selectedElementList;

    /// <summary>
    /// Designer component container, disposed first in Dispose when it exists.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private aaGradientChangeType m_gradientChange;
    private TabControl m_tabControl1;
    private TabPage m_tabPageColors;
    private Button m_btnOK;
    private Button m_btnCancel;
    private aaTrackBar m_trackBarTransparency;
    private Label m_lblTransparency;
    private aaNumericUpDown m_nudRed;
    private aaNumericUpDown m_nudGreen;
    private aaNumericUpDown m_nudBlue;
    private Label m_lblRed;
    private Label m_lblGreen;
    private Label m_lblBlue;
    private Label m_lblTriangular;
    private aaFlatButton m_btnAddCustomColor;

    // To indicate whether a textbox is changing
    private bool m_textChanging = false;

    // To indicate whether a numericUpDown is changing
    private bool m_valueChanging = false;
    private int m_hue;
    private int m_saturation;
    private int m_luminance;
    private BrightnessPanel m_pnlBrightness = null;
    private ColorWheelPanel m_pnlColorWheel = null;
    private Label m_label3;
    private GroupBox m_groupBox1;
    private GroupBox m_groupBox2;

    private bool m_previewUpdate;

    private bool m_firstColorPreviewCompleted = false;
    private bool m_suspendTabUpdate = false;

    private bool m_suspendInvalidate = false;
    private TabPage m_tabPageGradient;
    private TabPage m_tabPageTexture;
    private TabPage m_tabPagePattern;
    private aaFillStyleDlgPreferences m_preferences = null;
    private PatternPanel m_patternPanel;
    private GroupBox m_groupBoxPattern;
    private Label label1;
    private Label label4;
    private GroupBox m_groupBoxColors;
    private RadioButton m_rbOneColor;
    private RadioButton m_rbTwoColors;
    private Label m_labelDark;
    private Label m_labelLight;
    private Label m_labelPatternName;
    private TexturePanel m_texturePanel;
    private Button m_btnSelectTexture;
    private Label m_lblCurrentColor;
    private Label m_lblNew;
    private PreviewPanel m_pnlCurrentColor;
    private PreviewPanel m_pnlNewColor;
    private aaColorButton m_patternForeColor;
    private aaColorButton m_patternBackColor;
    private aaColorButton m_gradientColor1;
    private aaColorButton m_gradientColor2;
    private aaTrackBar m_trackBarOneColorBrightness;
    private RadioButton m_rbThreeColors;
    private aaColorButton m_gradientColor3;
    private Label m_labelFalloff;
    private aaNumericUpDown m_upDownFallOffRate;
    private aaTrackBar m_trackBarFallOffrate;
    private Label m_labelPeak;
    private RadioButton m_rbBell;
    private RadioButton m_rbTriangular;
    private aaNumericUpDown m_upDownPeakPosition;
    private aaTrackBar m_trackBarPeakPosition;
    private aaTrackBar m_trackBarFocusHeight;
    private aaNumericUpDown m_upDownFocusHeight;
    private aaNumericUpDown m_upDownFocusWidth;
    private aaTrackBar m_trackBarFocusWidth;
    private CheckBox m_lockWidthHeight;
    private Label m_labelHeight;
    private Label m_labelWidth;
    private GroupBox m_groupBoxShape;
    private GroupBox m_groupBoxFocus;
    private CheckBox m_checkBoxPreview;
    private Label m_labelAngle;
    private aaNumericUpDown m_upDownAngle;
    private RadioButton m_rbPointBased;
    private RadioButton m_rbCustom;
    private RadioButton m_rbVertical;
    private RadioButton m_rbHorizontal;
    private RadioButton m_rbRadial;
    private GroupBox m_groupBoxDirection;

    /// <summary>
    /// Initialize sets these together with the gradient color buttons: color 1 starts white, colors
    /// 2 and 3 start black.
    /// </summary>
    private Color m_color1;
    private Color m_color2;
    private Color m_color3;

    /// <summary>
    /// Always created in Initialize; its custom colors fill the custom color panel when no editor
    /// is available, and Dispose releases it.
    /// </summary>
    private aaColorSettings m_defaultColorSettings;

    private int m_originalTransparency;

    private Color m_pnlNewLastColor;

    /// <summary>
    /// Loaded in Initialize, exposed through CheckerImage and disposed in Dispose, so callers must
    /// not keep using it after the dialog is disposed.
    /// </summary>
    private Image m_checkerImage = null;

    private aaNumericUpDown m_nudTransparency;
    private RadioButton m_rbStretch;
    private RadioButton m_rbTile;
    private Label label2;
    private Label m_lblColor1;
    private Label m_lblColor2;
    private Label m_lblColor3;
    private Label m_lblColor1Pattern;
    private Label m_lblColor2Pattern;
    private Label label3;
    private Label label5;
    private Label label6;
    private Button m_btnLoadPalette;
    private Button m_btnSavePalette;
    private aaNumericUpDown m_nudLum;
    private aaNumericUpDown m_nudSat;
    private aaNumericUpDown m_nudHue;

    // Editor ference. Used to get saved colors for picker
    private aaGraphicEditorForm m_graphicEditor;

    /// <summary>
    /// Starts as true and is read and written through UpdateEditorPreview.
    /// </summary>
    protected bool m_updateEditorPreview = true;

    private Label m_lblDragText;
    private Label m_lblVerticalLocation;
    private Label m_lblHorizontalLocation;
    private aaNumericUpDown m_upDownCenterY;
    private aaNumericUpDown m_upDownCenterX;
    private GradientPreviewPanel m_previewPanel;
    private VariantPanel panelVariant;
    private GroupBox m_groupBoxVariants;
    private Label m_lblCenter;
    private Button m_btnColorPicker;
    private aaFlatButton m_removeCustomColor;
    private bool m_showTransparency;
    private ToolTip m_toolTip;
    private Label m_emptyCustomColorLabel;
    private TabPage m_tabPageNoFill;
    private Label m_lblNoFill;
    private aaNumericUpDown m_nudOneColorBrightness;

    /// <summary>
    /// Starts as true; AllowNoFill is its only accessor here.
    /// </summary>
    private bool m_allowNoFill = true;

    private string heightAndWidthLabelText = string.Empty;
    /// <summary>
    /// Compatibility mode copies this text into the width label.
    /// </summary>
    private string compatabilityModeHeightAndWidth = string.Empty;
    /// <summary>
    /// Raised when the selected color has changed.
    /// Clients of this class should attach this even handler to receive
    /// change notifications.
    /// </summary>
    public event ColorChangedEventHandler ColorChanged;
        #region Constructor

        /// <summary>
        /// Initializes a new aaFillStyleSelectionDialog instance.
        /// </summary>
        public aaFillStyleSelectionDialog() {
                // With no editor, m_graphicEditor stays null, so Initialize takes custom colors
                // from the default settings, caches no services and restores no saved location.
                Initialize();
        }


        /// <summary>
        /// Initializes a new aaFillStyleSelectionDialog instance.
        /// </summary>
        /// <param name="graphicEditor">Graphics Editor instance</param>
        public aaFillStyleSelectionDialog(aaGraphicEditorForm graphicEditor) {
                // Must be set before Initialize, which reads it to pick the custom color source,
                // cache services, give the color buttons their editor and restore the dialog
                // location.
                m_graphicEditor = graphicEditor;
                Initialize();

                if (m_graphicEditor != null) {
                        // Runs after Initialize because the ReadOnly setter walks m_tabControl1's
                        // pages, which exist only once InitializeComponent has run; the editor
                        // also gets a reference back to this dialog.
                        ReadOnly = m_graphicEditor.m_isReadOnly;
                        m_graphicEditor.StyleSelectionDialog = this;
                }
        }


        /// <summary>
        /// Initialize the dialog
        /// </summary>
        private void Initialize() {
                // The checker image and default color settings are created before
                // InitializeComponent; they do not depend on the designer controls.
                m_checkerImage = aaGraphicEditorResource.GetLocaleIndependentImage("checker.bmp");
                m_defaultColorSettings = new aaColorSettings();

                // Create mouse activity hook utility to awake the auto hidden menu with mouse movement
                m_actHook = new aaMouseActivityHook();

                // Handle mouse activity hook to the tool window displaying
                m_actHook.OnMouseActivity += new MouseEventHandler(MouseMoved);

                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                // Set after InitializeComponent so it replaces the designer font on the form, and
                // with it on child controls that take their font from the parent.
                m_uiFont = new Font("Tahoma", 8f);
                this.Font = m_uiFont;

                // Initialize custom color button
                m_btnAddCustomColor.Image = aaGraphicEditorResource.GetLocaleIndependentImage("Add.png");
                // Both custom color buttons are image-only push buttons on a transparent
                // background, one to add and one to remove a custom color.
                m_btnAddCustomColor.ImageOnly = true;
                m_btnAddCustomColor.PushButton = true;
                m_btnAddCustomColor.BackColor = Color.Transparent;

                m_removeCustomColor.Image = aaGraphicEditorResource.GetLocaleIndependentImage("delete_14x14.png");
                m_removeCustomColor.ImageOnly = true;
                m_removeCustomColor.PushButton = true;
                m_removeCustomColor.BackColor = Color.Transparent;

                // Load Icon
                m_eyedropperCursor = aaGraphicEditorResource.GetLocaleIndependentCursor("ColorPicker.cur");
                // Each color source is initialized before its change handler is attached.
                m_standardColorPanel.Initialize(true);
                m_standardColorPanel.ColorChanged += new ColorChangedEventHandler(this.standardColorPanel_ColorChanged);
                m_standardColorPanel.ColorChangeEventOnlyOnEnter = false;

                m_customColorPanel.ColorChanged += new ColorChangedEventHandler(this.customColorPanel_ColorChanged);
                m_customColorPanel.ColorChangeEventOnlyOnEnter = false;

                // The wheel reports hue, saturation and value changes and the brightness panel
                // reports brightness changes, each to its own handler on this dialog.
                m_pnlColorWheel.Initialize();
                m_pnlColorWheel.HSVChanged += new HSVChangedEventHandler(this.ColorWheel_HSVChanged);

                m_pnlBrightness.Initialize();
                m_pnlBrightness.BrightnessChanged += new BrightnessChangedEventHandler(this.m_brightness_BrightnessChanged);

                // Get reference to the graphic editor
                if (m_graphicEditor != null) {

                        // The custom color panel is filled from the editor's saved custom colors;
                        // in the branch without an editor, the dialog's own default settings are
                        // used instead.
                        m_customColorPanel.Initialize(m_graphicEditor.ColorSettings.CustomColors, true);

                        EditorServiceProvider tServiceProvider = m_graphicEditor.ServiceProvider;
                        if (tServiceProvider != null) {
                                m_serviceProvider = tServiceProvider;

                                // Store reference to the various services.
                                // The selection service and change services are cached because
                                // they will be used frequently.

                                m_selectionService = (ISelectionService)m_serviceProvider.GetService(typeof(ISelectionService));
                                // GetService returns object, so a null result leaves the field
                                // null, while the direct cast throws if a non-null service of
                                // another type comes back.
                                m_changeService = (ComponentChangeService)m_serviceProvider.GetService(typeof(IComponentChangeService));
                        }

                        // All five color buttons get the editor reference, but only when one
                        // exists.
                        m_gradientColor1.EditorForm = m_graphicEditor;
                        m_gradientColor2.EditorForm = m_graphicEditor;
                        m_gradientColor3.EditorForm = m_graphicEditor;
                        m_patternForeColor.EditorForm = m_graphicEditor;
                        m_patternBackColor.EditorForm = m_graphicEditor;
                }
                else
                {
                        // Getting editor reference failed (the old pickers uses dummy editor form for initializing the preset colors)
                        if (m_defaultColorSettings != null)
                        {
                                // This is reached only when no editor was given;
                                // m_defaultColorSettings was created above, so the custom panel is
                                // initialized here too.
                                m_customColorPanel.Initialize(m_defaultColorSettings.CustomColors, true);
                        }
                }

                // Initialize empty custom color default text
                m_emptyCustomColorLabel.Visible = (m_customColorPanel.ColorCount == 0);

                // Runs once the custom panel holds its colors.
                UpdateCustomColorButtonsState();

                // Each chained assignment sets the button's color and stores the same value in the
                // matching field: white, black, black.
                m_color1 = m_gradientColor1.Color = Color.White;
                m_color2 = m_gradientColor2.Color = Color.Black;
                m_color3 = m_gradientColor3.Color = Color.Black;

                // The brightness gradient color starts equal to gradient color 2, which is black
                // at this point.
                m_brightnessGradientColor = m_gradientColor2.Color;

                m_patternForeColor.Color = Color.FromArgb(97, 97, 97);
                m_patternBackColor.Color = Color.White;

                // Defaults are horizontal gradient direction and zero transparency, kept equal on
                // the track bar and the numeric box.
                m_rbHorizontal.Checked = true;
                m_trackBarTransparency.Value = 0;
                m_nudTransparency.Value = 0;

                // Initialize variant panel
                panelVariant.Initialize(this, aaGradientVariant.Linear);
                panelVariant.GradientVariantChanged += new GradientVariantChangedEventHandler(panelVariant_GradientVariantChanged);

                // Each of the five color buttons reports to the shared GenericColorChanged
                // handler, takes its caption from the resources, shows transparency and has editor
                // preview turned off.
                m_gradientColor1.ColorChanged += new ColorChangedEventHandler(this.GenericColorChanged);
                m_gradientColor1.StyleDialogText = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectGradientColor1");
                m_gradientColor1.ShowTransparency = true;
                m_gradientColor1.UpdateEditorPreview = false;
                m_gradientColor2.ColorChanged += new ColorChangedEventHandler(this.GenericColorChanged);
                m_gradientColor2.StyleDialogText = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectGradientColor2");
                m_gradientColor2.ShowTransparency = true;
                m_gradientColor2.UpdateEditorPreview = false;
                m_gradientColor3.ColorChanged += new ColorChangedEventHandler(this.GenericColorChanged);
                m_gradientColor3.StyleDialogText = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectGradientColor3");
                m_gradientColor3.ShowTransparency = true;
                m_gradientColor3.UpdateEditorPreview = false;
                m_patternForeColor.Color = Color.FromArgb(87, 87, 87);
                m_patternForeColor.ColorChanged += new ColorChangedEventHandler(this.GenericColorChanged);
                m_patternForeColor.StyleDialogText = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectPatternForeColor");
                m_patternForeColor.ShowTransparency = true;
                m_patternForeColor.UpdateEditorPreview = false;
                m_patternBackColor.Color = Color.White;
                m_patternBackColor.ColorChanged += new ColorChangedEventHandler(this.GenericColorChanged);
                m_patternBackColor.StyleDialogText = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectPatternBackColor");
                m_patternBackColor.ShowTransparency = true;
                m_patternBackColor.UpdateEditorPreview = false;

                // Initialize pattern and texture panels
                m_patternPanel.Initialize(this);
                m_texturePanel.Initialize(this);

                // Initialize preview panel
                m_previewPanel.Initialize(this);
                // Dragging in the preview panel reports angle and center changes back to the
                // dialog.
                m_previewPanel.GradientAngleChanged += new GradientAngleChangedEventHandler(m_previewPanel_GradientAngleChanged);
                m_previewPanel.GradientCenterChanged += new GradientCenterChangedEventHandler(m_previewPanel_GradientCenterChanged);

                // Update callbacks
                m_rbStretch.Click += new EventHandler(this.WrapMode_CheckedChanged);
                m_rbTile.Click += new EventHandler(this.WrapMode_CheckedChanged);
                m_rbOneColor.Click += new EventHandler(Colors_CheckedChanged);
                m_rbTwoColors.Click += new EventHandler(Colors_CheckedChanged);
                m_rbThreeColors.Click += new EventHandler(Colors_CheckedChanged);

                // Allow events
                m_upDownAngle.TextChanged += new EventHandler(m_upDownAngle_TextChanged);
                m_upDownCenterX.TextChanged += new EventHandler(m_upDownCenterX_TextChanged);
                m_upDownCenterY.TextChanged += new EventHandler(m_upDownCenterY_TextChanged);
                m_upDownFallOffRate.TextChanged += new EventHandler(m_upDownFallOffRate_TextChanged);
                m_upDownFocusHeight.TextChanged += new EventHandler(m_upDownFocusHeight_TextChanged);
                m_upDownFocusWidth.TextChanged += new EventHandler(m_upDownFocusWidth_TextChanged);
                m_upDownPeakPosition.TextChanged += new EventHandler(m_upDownPeakPosition_TextChanged);

                // Show only color 1. Hide other colorsz
                m_rbOneColor.Checked = true;
                m_trackBarOneColorBrightness.Show();
                m_nudOneColorBrightness.Show();
                m_gradientColor2.Hide();
                m_gradientColor3.Hide();
                m_labelDark.Show();
                m_labelLight.Show();

                // Tile
                m_rbTile.Checked = true;
                m_checkBoxPreview.Checked = true;

                // Runs last, after all controls exist, so the restored size is applied to the
                // finished layout.
                InitializeFillStyleDialogLocation();
        }


        /// <summary>
        /// Initialize dialog to work in compatibility mode with style request v4.0 and before
        /// </summary>
        private void InitializeForCompatabilityMode() {
                // Compatibility mode shows only part of the gradient controls: the point-based
                // option is hidden and the custom option moves into its place.
                m_rbPointBased.Visible = false;
                m_rbCustom.Location = m_rbPointBased.Location;

                // Bell and triangular shape options are hidden behind a fixed label, with
                // triangular forced on.
                m_rbBell.Visible = false;
                m_rbTriangular.Visible = false;
                m_lblTriangular.Visible = true;
                m_rbTriangular.Checked = true;

                // Only one focus size control stays visible: the height controls are hidden and
                // the hidden lock checkbox is forced on.
                m_labelWidth.Text = compatabilityModeHeightAndWidth;
                m_labelHeight.Visible = false;
                m_trackBarFocusHeight.Visible = false;
                m_upDownFocusHeight.Visible = false;
                m_lockWidthHeight.Visible = false;
                m_lockWidthHeight.Checked = true;
        }


        /// <summary>
        /// Restores the dialog size and location kept in the shared session data.
        /// </summary>
        internal void InitializeFillStyleDialogLocation() {
                // Any failure is logged and swallowed, leaving the form at its designer start
                // position and size.
                try {
                        if (m_graphicEditor != null && m_graphicEditor.SharedAmbientData != null) {
                                // The as cast gives null when nothing, or an object of another
                                // type, is stored under the key; a new preferences object is then
                                // created.
                                m_preferences = m_graphicEditor.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.ColorPickerDialogState) as aaFillStyleDlgPreferences;
                                if (m_preferences == null) {
                                        m_preferences = new aaFillStyleDlgPreferences();
                                }

                                if (m_preferences != null) {
                                        // The object is stored back under the same key, so
                                        // SavePreferences and later dialogs work on this same
                                        // instance.
                                        m_graphicEditor.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ColorPickerDialogState, m_preferences);
                                        Size declaredDialogSize = new Size(m_preferences.DlgWidth, m_preferences.DlgHeight);
                                        // Only a positive saved width is applied; for example
                                        // DlgWidth 520 and DlgHeight 400 give a 520 by 400 form
                                        // placed at the saved EditorBounds point.
                                        if (m_preferences.DlgWidth > 0) {
                                                // Manual start position is needed so Windows Forms
                                                // keeps the assigned location instead of centering
                                                // or defaulting it.
                                                StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                                                this.Size = declaredDialogSize;
                                                this.DesktopLocation = m_preferences.EditorBounds;
                                        }
                                }
                        }
                }
                catch (Exception exc) {
                        string message = string.Format("Error: Select FillColor/TextColor/LineColor dialog session variable settings failed for the following reason: '{0}'",exc.ToString());
                        Logger.LogError(message);
                }
        }


        /// <summary>
        /// Saves the dialog size and location in the shared session data.
        /// </summary>
        private void SavePreferences() {
                // Failures are logged and not rethrown, so closing the dialog never fails because
                // of this step.
                try {
                        if (m_graphicEditor != null) {
                                // Without an editor or its shared data, nothing is saved.
                                if (m_graphicEditor.SharedAmbientData == null) {
                                        return;
                                }

                                if (m_preferences == null) {
                                        m_preferences = new aaFillStyleDlgPreferences();
                                }

                                if (m_preferences != null) {
                                        // The object is stored before its fields are written;
                                        // since the stored value is this same reference, readers
                                        // of the shared data still see the new size and location.
                                        m_graphicEditor.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ColorPickerDialogState, m_preferences);
                                        m_preferences.EditorBounds = this.DesktopLocation;
                                        m_preferences.DlgHeight = this.Size.Height;
                                        m_preferences.DlgWidth = this.Size.Width;
                                }
                        }
                }
                catch (Exception exc) {
                        string message = string.Format("Error: Select FillColor/TextColor/LineColor dialog session variable saving failed for the following reason: '{0}'",exc.ToString());
                        Logger.LogError(message);
                }
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Form.Closed">Closed</see> event
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        protected override void OnClosed(EventArgs e) {
                // Size and location are saved before the base class raises Closed.
                SavePreferences();

                base.OnClosed(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
                // Only a disposing call releases the managed members: the container, owned images,
                // panels, fills, color buttons, settings and saved original fill styles.
                if (disposing) {
                        if (components != null) {
                                components.Dispose();
                        }

                        if (m_checkerImage != null) {
                                m_checkerImage.Dispose();
                                m_checkerImage = null;
                        }

                        if (m_standardColorPanel != null) {
                                m_standardColorPanel.Dispose();
                                m_standardColorPanel = null;
                        }

                        if (m_customColorPanel != null) {
                                m_customColorPanel.Dispose();
                                m_customColorPanel = null;
                        }

                        if (m_pnlBrightness != null) {
                                m_pnlBrightness.Dispose();
                                m_pnlBrightness = null;
                        }

                        if (m_pnlColorWheel != null) {
                                m_pnlColorWheel.Dispose();
                                m_pnlColorWheel = null;
                        }

                        if (m_patternPanel != null) {
                                m_patternPanel.Dispose();
                                m_patternPanel = null;
                        }

                        if (m_texturePanel != null) {
                                m_texturePanel.Dispose();
                                m_texturePanel = null;
                        }

                        if (m_patternFill != null) {
                                ((aaFillBase)m_patternFill).Dispose();
                                m_patternFill = null;
                        }

                        if (m_textureFill != null) {
                                ((aaFillBase)m_textureFill).Dispose();
                                m_textureFill = null;
                        }

                        if (m_gradientFill != null) {
                                ((aaFillBase)m_gradientFill).Dispose();
                                m_gradientFill = null;
                        }

                        if (m_gradientColor1 != null) {
                                m_gradientColor1.Dispose();
                                m_gradientColor1 = null;
                        }

                        if (m_gradientColor2 != null) {
                                m_gradientColor2.Dispose();
                                m_gradientColor2 = null;
                        }

                        if (m_gradientColor3 != null) {
                                m_gradientColor3.Dispose();
                                m_gradientColor3 = null;
                        }

                        if (m_patternForeColor != null) {
                                m_patternForeColor.Dispose();
                                m_patternForeColor = null;
                        }

                        if (m_patternBackColor != null) {
                                m_patternBackColor.Dispose();
                                m_patternBackColor = null;
                        }

                        if (m_defaultColorSettings != null) {
                                m_defaultColorSettings.Dispose();
                                m_defaultColorSettings = null;
                        }

                        // Entries that are not aaFillStyle are skipped by the as cast; the list is
                        // then cleared and dropped, so a second Dispose skips this block.
                        if (m_originalFillStyleList != null) {
                                for (int i = 0; i < m_originalFillStyleList.Count; i++) {
                                        aaFillStyle fillStyle = m_originalFillStyleList[i] as aaFillStyle;
                                        if (fillStyle != null) {
                                                fillStyle.Dispose();
                                                fillStyle = null;
                                        }
                                }
                                m_originalFillStyleList.Clear();
                                m_originalFillStyleList = null;
                        }

                        // Stopping the hook ends the mouse activity callbacks that MouseMoved
                        // receives.
                        if (m_actHook != null) {
                                // Stop our mouse hook
                                m_actHook.StopMouseHook();
                        }

                        if (m_tabControl1 != null) {
                                // Removing this handler by a new delegate works because delegates
                                // compare equal by target and method; removing one that was never
                                // added has no effect.
                                m_tabControl1.Deselecting -= new TabControlCancelEventHandler(this.m_tabControl1_Deselecting);
                        }
                }
                // The form font is reset after base disposal and only then is m_uiFont disposed,
                // so the form no longer points to a disposed font; this part runs for both values
                // of disposing.
                base.Dispose(disposing);
                this.ResetFont();

                if (m_uiFont != null) {
                        m_uiFont.Dispose();
                        m_uiFont = null;
                }
        }

        /// <summary>
        /// Whether or not to update Editor preview when transparency changes. Default is true.
        /// </summary>
        internal bool UpdateEditorPreview {
                get { return m_updateEditorPreview; }
                set { m_updateEditorPreview = value; }
        }

        /// <summary>
        /// Gets checker image displayed at transparency-aware color swatches
        /// </summary>
        internal Image CheckerImage {
                get { return m_checkerImage; }
        }

        /// <summary>
        /// Gets or sets whether no fill tab is available for selection
        /// </summary>
        internal bool AllowNoFill {
                get { return m_allowNoFill; }
                set { m_allowNoFill = value; }
        }

        /// <summary>
        /// A flag indicating whether the dialog is read-only.
        /// When set to true, the fill style cannot be changed.
        /// </summary>
        internal bool ReadOnly {
                // Only setting true changes the UI; setting false stores the flag but re-enables
                // nothing.
                get { return m_readOnly; }
                set {
                        m_readOnly = value;
                        if (m_readOnly) {
                                // Real-time preview is turned off whenever the dialog becomes
                                // read-only.
                                m_realtimePreviewEnabled = false;

                                // Each tab page's direct children are disabled, except the three
                                // named below, whose own children are disabled unless they are one
                                // of the gradient color buttons.
                                foreach (TabPage tabPage in m_tabControl1.TabPages) {
                                        // Disable all child controls except for the color groups and color buttons
                                        foreach (Control child in tabPage.Controls) {
                                                // Matching is by Control.Name, so renaming these
                                                // controls in the designer changes which ones stay
                                                // enabled.
                                                if (child.Name != "m_groupBoxColors"
                                                    && child.Name != "m_patternForeColor"
                                                    && child.Name != "m_patternBackColor") {
                                                        child.Enabled = false;
                                                }
                                                else {
                                                        foreach (Control childOfChild in child.Controls) {
                                                                if (childOfChild.Name != "m_gradientColor1"
                                                                    && childOfChild.Name != "m_gradientColor2"
                                                                    && childOfChild.Name != "m_gradientColor3"){
                                                                        childOfChild.Enabled = false;
                                                                }
                                                        }
                                                }
                                        }
                                }

                                // The color buttons stay enabled but are switched to read-only
                                // instead.
                                m_gradientColor1.ReadOnly = true;
                                m_gradientColor2.ReadOnly = true;
                                m_gradientColor3.ReadOnly = true;

                                m_patternForeColor.ReadOnly = true;
                                m_patternBackColor.ReadOnly = true;

                                // m_trackbarTransparency
                                m_trackBarTransparency.Enabled = false;
                                m_nudTransparency.Enabled = false;
                                m_lblTransparency.Enabled = false;
                                m_checkBoxPreview.Enabled = false;

                                // m_btnOK
                                m_btnOK.Enabled = false;

                                // m_label3
                                m_label3.Enabled = false;
                        }
                }
        }

        #endregion Constructor
}
}
