/*
 * Edits a date/time picker element and its animation through a property page built on
 * WinCCControlTemplate. Initialize has to run first, because it builds the format dictionary that
 * the format combo binds to and that both element load and save read. The min and max time
 * expressions move between the animation and two expression edits in LoadData and SaveData.
 * Format, custom pattern and four calendar colours move between the element and the page, but only
 * while the element is in RunTime state. The splitter position is kept in a preferences object in
 * the element's shared ambient data: it is fetched on Load, applied in LoadData and recorded in
 * SaveVariables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary.CommonControls;
using ElleLix.Visualization.GraphicEditor.ColorPicker;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
   /// <summary>
   /// Property page for a date/time picker element. It edits the display format, custom format
   /// string, min/max time expressions and calendar colours.
   /// </summary>
   public class DateTimePickerControl : WinCCControlTemplate
   {

      #region Static members

      /// <summary>
      /// Loaded once per type from resources. These are the preset custom patterns offered in the
      /// format-string list.
      /// </summary>
      static string[] s_CustomFormatStrings = new string[] {
         aaGraphicEditorResource.GetString("CustomDateTimePicker1"),
         aaGraphicEditorResource.GetString("CustomDateTimePicker2"),
         aaGraphicEditorResource.GetString("CustomDateTimePicker3"),
         aaGraphicEditorResource.GetString("CustomDateTimePicker4"),
         aaGraphicEditorResource.GetString("CustomDateTimePicker5"),
         aaGraphicEditorResource.GetString("CustomDateTimePicker6"),
         aaGraphicEditorResource.GetString("CustomDateTimePicker7"),
         aaGraphicEditorResource.GetString("CustomDateTimePicker8"),
         aaGraphicEditorResource.GetString("CustomDateTimePicker9")};

      #endregion

      #region Private Fields

      /// <summary>
      /// Set by the Load handler from the animation. SaveVariables uses it to reach the shared
      /// ambient data, and it stays null if Load found no animation.
      /// </summary>
      private aaGraphicElement m_GraphicElement = null;
      /// <summary>
      /// Holds the splitter position. LoadData reads SplitDistance from it and SaveVariables writes
      /// it.
      /// </summary>
      private aaDateTimePickerControlPagePreferences m_DateTimePickerControlPagePreference = null;
      /// <summary>
      /// A field initializer, so the instant is taken before the constructor body runs and is the
      /// same for every later draw and measure call.
      /// </summary>
      private DateTime m_sampleDateTime = DateTime.Now;
      /// <summary>
      /// Maps each DateTimePickerFormat's integer value to its display text. It is null before
      /// Initialize and again after Dispose, and the combo handler and element load/save read it.
      /// </summary>
      private Dictionary<int, string> m_dateTimePickerDic = null;
      
      #endregion

      #region Constructor
      /// <summary>
      /// Load is hooked after InitializeComponent, so the preferences lookup runs when the control
      /// loads, not at construction. m_animation has to be set by then, or no preferences are read.
      /// </summary>
      public DateTimePickerControl()
      {
         InitializeComponent();
         Load += DateTimePickerControl_Load;

      }

      

      /// <summary>
      /// Page preferences live in the element's shared ambient data, so later openings of this page
      /// reuse the stored splitter position. On first use a default instance is created and stored.
      /// </summary>
      private void DateTimePickerControl_Load(object sender, EventArgs e)
      {
         // With no animation, m_GraphicElement and the preferences stay null. LoadData then skips
         // the splitter restore and SaveVariables does nothing.
         if (m_animation != null)
         {
            m_GraphicElement = m_animation.GraphicElement;
            if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
            {
               // The 'as' cast turns both a missing entry and an entry of another type into null,
               // and both cases fall through to creating a default.
               m_DateTimePickerControlPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.DateTimePickerControlPagePreferences) as aaDateTimePickerControlPagePreferences;
               if (m_DateTimePickerControlPagePreference == null)
               {
                  this.m_DateTimePickerControlPagePreference = new aaDateTimePickerControlPagePreferences();
                  //Save the Default control preferences
                  if (m_DateTimePickerControlPagePreference != null)
                     m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.DateTimePickerControlPagePreferences, m_DateTimePickerControlPagePreference);
               }

            }
         }
      }

      #endregion

      #region Animation Overrides

      /// <summary>
      /// Must run before LoadGraphicElementData, SaveGraphicElementData and the format combo's
      /// selection events, since it creates the dictionary they read.
      /// </summary>
      public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
      {
         base.Initialize(animationEditor, animation);
         // A new dictionary is made on each call, so Add cannot meet a key left over from an
         // earlier call.
         m_dateTimePickerDic = new Dictionary<int, string>();
         // For an Int32-based enum, GetHashCode returns the underlying value, so each key equals
         // (int)format. LoadGraphicElementData and SaveGraphicElementData rely on that when
         // casting between the key and DateTimePickerFormat.
         foreach (DateTimePickerFormat dptFormat in Enum.GetValues(typeof(DateTimePickerFormat)))
         {
            // Display text comes from resources, keyed as "DateTimePickerFormat." plus the enum
            // name. When no text is found, the enum name is shown.
            string value = aaGraphicEditorResource.GetString("DateTimePickerFormat." + dptFormat.ToString());
            // Every enum member gets an entry either way, so the combo lists one item per format,
            // and Add would throw only if two members shared a value.
            if (!string.IsNullOrEmpty(value))
               m_dateTimePickerDic.Add(dptFormat.GetHashCode(), value);
            else
               m_dateTimePickerDic.Add(dptFormat.GetHashCode(), dptFormat.ToString());
         }

         // Assigning DataSource can raise SelectedIndexChanged, and OnFormatComboSelectedChanged
         // then reads m_dateTimePickerDic. The dictionary must therefore be filled before this
         // line.
         m_comboFormat.DataSource = new BindingSource(m_dateTimePickerDic, null);
         // Key and Value are the KeyValuePair property names, so SelectedValue yields the int key
         // that OnFormatComboSelectedChanged compares as text.
         m_comboFormat.ValueMember = "Key";
         m_comboFormat.DisplayMember = "Value";

         // Items are raw format patterns. Picking one puts the pattern itself into Text, which
         // SaveGraphicElementData writes as CustomFormat for the Custom format, while the
         // owner-draw handlers show a formatted sample instead.
         foreach (string val in s_CustomFormatStrings)
         {
            m_comboFormatString.Items.Add(val);
         }

         // Each expression edit is paired with its switch button, which is disabled below when the
         // editor is read-only.
         this.m_exprMinTime.Initialize(animationEditor, animation, m_btnSwitchMinTime);
         this.m_exprMaxTime.Initialize(animationEditor, animation, m_btnSwitchMaxTime);

         // The colour buttons are locked through ReadOnly and the other controls through Enabled.
         if (m_animationEditor != null && m_animationEditor.IsReadOnly)
         {
            this.m_comboFormat.Enabled = false;
            this.m_comboFormatString.Enabled = false;
            this.m_btnBackColor.ReadOnly = true;
            this.m_btnTrailingColor.ReadOnly = true;
            this.m_btnTitleBackColor.ReadOnly = true;
            this.m_btnTitleForeColor.ReadOnly = true;
            this.m_btnSwitchMinTime.Enabled = false;
            this.m_btnSwitchMaxTime.Enabled = false;
         }
      }

      public override void LoadData()
      {
         base.LoadData();
         // A failed cast returns before the splitter restore below, so pages for other animation
         // types keep the default split.
         aaDateTimePickerAnimation anim = m_animation as aaDateTimePickerAnimation;
         if (anim == null)
            return;
         m_exprMinTime.LoadData(anim.MinTime);
         m_exprMaxTime.LoadData(anim.MaxTime);

         if (m_DateTimePickerControlPagePreference != null)
         {
            int iSplitDist = m_DateTimePickerControlPagePreference.SplitDistance;
            // Zero or less means no position has been stored. The SplitterDistance setter throws
            // when the value does not fit the current container, so the error is logged and the
            // default split is kept.
            if (iSplitDist > 0)
            {
               try
               {
                  this.m_splitContainer.SplitterDistance = iSplitDist;
               }
               catch (Exception ex)
               {
                  // ex.ToString includes the exception type and stack trace, so the log shows
                  // where the setter failed.
                  string s = string.Format("Error: DateTime Picker Control animation session variable settings failed for the following reason: '{0}'", ex.ToString());
                  Logger.LogError(s);
               }
            }
         }

      }

      /// <summary>
      /// Handles the element side only; the time expressions are loaded separately from the
      /// animation in LoadData.
      /// </summary>
      public override void LoadGraphicElementData(aaGraphicElement graphicElement)
      {
         base.LoadGraphicElementData(graphicElement);
         aaDateTimePicker dtPicker = graphicElement as aaDateTimePicker;
         // Elements of other types get only the base handling, and the controls keep whatever
         // state they had.
         if (dtPicker == null)
            return;

         // Outside RunTime the format and colour controls are disabled and left unloaded.
         // SaveGraphicElementData skips the same case, so unloaded control values never overwrite
         // the element.
         if (dtPicker.ControlState != ControlState.RunTime)
         {
            // Here the colour buttons are locked through Enabled, unlike the ReadOnly lock that
            // Initialize applies for a read-only editor.
            this.m_comboFormat.Enabled = false;
            this.m_comboFormatString.Enabled = false;
            this.m_btnBackColor.Enabled = false;
            this.m_btnTrailingColor.Enabled = false;
            this.m_btnTitleBackColor.Enabled = false;
            this.m_btnTitleForeColor.Enabled = false;
            return;
         }

         // FirstOrDefault returns a KeyValuePair, which is a struct. The pair matches the bound
         // item by value, so the combo selects that item. If the format has no entry, the default
         // pair (0, null) is passed instead.
         m_comboFormat.SelectedItem = m_dateTimePickerDic.FirstOrDefault(x => x.Key == (int)dtPicker.Format);
         // The format-string box is filled from the element only for Custom. For other formats its
         // text comes from the culture pattern chosen in OnFormatComboSelectedChanged.
         if (dtPicker.Format == DateTimePickerFormat.Custom)
            m_comboFormatString.Text = dtPicker.CustomFormat;

         // Each button maps to one element colour, and SaveGraphicElementData writes the same four
         // properties back in the same pairing, so the two lists must stay matched.
         m_btnBackColor.Color = dtPicker.MonthBackColor;
         m_btnTrailingColor.Color = dtPicker.MonthTrailingForeColor;
         m_btnTitleBackColor.Color = dtPicker.TitleBackColor;
         m_btnTitleForeColor.Color = dtPicker.TitleForeColor;
      }

      /// <summary>
      /// Handles the animation side; format and colours are written to the element separately in
      /// SaveGraphicElementData.
      /// </summary>
      public override void SaveData()
      {
         base.SaveData();
         aaDateTimePickerAnimation anim = m_animation as aaDateTimePickerAnimation;
         if (anim == null)
            return;

         // Each edit saves into the same MinTime or MaxTime object it was loaded from in LoadData,
         // so the edit-to-property pairing must match in both methods.
         m_exprMinTime.SaveData(anim.MinTime);
         m_exprMaxTime.SaveData(anim.MaxTime);

      }

      /// <summary>
      /// The counterpart of the splitter restore in LoadData.
      /// </summary>
      public override void SaveVariables()
      {
         // Nothing is stored when the Load handler found no element.
         if (m_GraphicElement != null)
         {
            if (m_GraphicElement.SharedAmbientData == null)
               return;

            //At this point If there is no instance of this object that means this is first time animation is being loaded so create the instance
            if (m_DateTimePickerControlPagePreference == null)
               m_DateTimePickerControlPagePreference = new aaDateTimePickerControlPagePreferences();

            if (m_DateTimePickerControlPagePreference != null)
            {
               m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.DateTimePickerControlPagePreferences, m_DateTimePickerControlPagePreference);
               // The current splitter position is recorded here so LoadData can restore it the
               // next time the page is shown.
               m_DateTimePickerControlPagePreference.SplitDistance = this.m_splitContainer.SplitterDistance;
            }
         }
      }

      public override void SaveGraphicElementData(aaGraphicElement graphicElement)
      {
         base.SaveGraphicElementData(graphicElement);
         aaDateTimePicker dtPicker = graphicElement as aaDateTimePicker;
         if (dtPicker == null)
            return;

         if (dtPicker.ControlState != ControlState.RunTime)
            return;

         // SelectedItem is a KeyValuePair<int, string> because the combo is bound to
         // m_dateTimePickerDic in Initialize. The key is the DateTimePickerFormat value as an int.
         dtPicker.Format = (DateTimePickerFormat)((KeyValuePair<int, string>)m_comboFormat.SelectedItem).Key;
         // CustomFormat is written only for Custom. For other formats the element keeps its
         // previous CustomFormat.
         if (dtPicker.Format == DateTimePickerFormat.Custom)
            dtPicker.CustomFormat = m_comboFormatString.Text;

         // The colours are written for any selected format, including ones other than Custom.
         dtPicker.MonthBackColor = m_btnBackColor.Color;
         dtPicker.MonthTrailingForeColor = m_btnTrailingColor.Color;
         dtPicker.TitleBackColor = m_btnTitleBackColor.Color;
         dtPicker.TitleForeColor = m_btnTitleForeColor.Color;
      }

      public override void UpdateErrorStatus()
      {
         // Each expression edit refreshes its own error display after the base status update.
         base.UpdateErrorStatus();

         this.m_exprMinTime.UpdateErrorStatus();
         this.m_exprMaxTime.UpdateErrorStatus();
      }

      #endregion

      #region UI Events

      private void OnFormatComboSelectedChanged(object sender, EventArgs e)
      {
         // SelectedValue is an object, so keys are compared as text. Example: Custom has the value
         // 8, so SelectedValue 8 gives "8" and picks key 8. If nothing matches, the default pair's
         // key 0 is used, which hits no case below.
         var selectedDptFormat = (DateTimePickerFormat)m_dateTimePickerDic.FirstOrDefault(x => x.Key.ToString() == m_comboFormat.SelectedValue.ToString()).Key;
         // Long, Short and Time put the current culture's pattern into the format-string box.
         // Custom is left out, so whatever text is already there is kept for editing.
         switch (selectedDptFormat)
         {
            // Example: under the en-US culture, Long gives "dddd, MMMM d, yyyy" and Short gives
            // "M/d/yyyy".
            case DateTimePickerFormat.Long:
               m_comboFormatString.Text = DateTimeFormatInfo.CurrentInfo.LongDatePattern;
               break;
            case DateTimePickerFormat.Short:
               m_comboFormatString.Text = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
               break;
            case DateTimePickerFormat.Time:
               m_comboFormatString.Text = DateTimeFormatInfo.CurrentInfo.ShortTimePattern;
               break;
         }

         // The box is only toggled when the editor is writable. This keeps the lock applied in
         // Initialize from being undone by a selection change.
         if (m_animationEditor != null && !m_animationEditor.IsReadOnly)
         {
            m_comboFormatString.Enabled = (selectedDptFormat == DateTimePickerFormat.Custom);
         }
      }

      /// <summary>
      /// Called for each visible entry because DrawMode is OwnerDrawVariable.
      /// </summary>
      private void m_comboFormatString_DrawItem(object sender, DrawItemEventArgs e)
      {
         // Items are the pattern strings added in Initialize, so the cast to string holds for
         // them.
         string sItemString = (string)m_comboFormatString.Items[e.Index];
         // The background is painted first, so a selected entry's highlight sits under the text.
         e.DrawBackground();
         
         // The brush takes e.ForeColor, so a selected entry uses the highlight text colour. The
         // using block frees the brush after each item.
         using (Brush brush = new SolidBrush(e.ForeColor))
         {
            // Each entry is shown as the sample date formatted with that pattern rather than as
            // the pattern itself. m_sampleDateTime is fixed when the page is created, so every
            // entry shows the same instant.
            e.Graphics.DrawString(m_sampleDateTime.ToString(sItemString), e.Font, brush, e.Bounds);
         }

         // This is an equality test, so the focus rectangle is drawn only when Focus is the sole
         // state flag and not when it is combined with others.
         if (e.State == DrawItemState.Focus)
            e.DrawFocusRectangle();
      }

      private void m_comboFormatString_MeasureItem(object sender, MeasureItemEventArgs e)
      {
         // Only the width is set here; ItemHeight keeps the value the combo supplies.
         string sItemString = (string)m_comboFormatString.Items[e.Index];
         // DrawMode is OwnerDrawVariable, so each entry is measured with the same sample text that
         // DrawItem renders. This keeps the width in step with what is drawn.
         e.ItemWidth = Convert.ToInt32(e.Graphics.MeasureString(m_sampleDateTime.ToString(sItemString), this.m_comboFormatString.Font).Width);
         
      }

      #endregion



      #region Dispose

      /// <summary>
      /// The colour buttons are disposed and nulled here, and the format dictionary is cleared
      /// before the base dispose runs.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // Child controls and the dictionary are released only on an explicit dispose; a finalizer
         // call goes straight to the base.
         if (disposing)
         {
            if (this.m_btnBackColor != null)
            {
               // Nulling each button after disposing it lets a repeated Dispose call pass the null
               // checks without touching a disposed object.
               this.m_btnBackColor.Dispose();
               this.m_btnBackColor = null;
            }
            if (this.m_btnTitleBackColor != null)
            {
               this.m_btnTitleBackColor.Dispose();
               this.m_btnTitleBackColor = null;
            }
            if (m_btnTitleForeColor!= null)
            {
               m_btnTitleForeColor.Dispose();
               m_btnTitleForeColor = null;
            }
            if (m_btnTrailingColor!= null)
            {
               m_btnTrailingColor.Dispose();
               m_btnTrailingColor = null;
            }
            // The dictionary ends up null, as it was before Initialize.
            if (m_dateTimePickerDic != null)
            {
               m_dateTimePickerDic.Clear();
               m_dateTimePickerDic = null;
            }
            if (components != null)
            {
               // InitializeComponent does not assign components, so this branch runs only if other
               // code sets it.
               components.Dispose();
            }
         }
         // The base dispose runs last on both the explicit and the finalizer path.
         base.Dispose(disposing);
      }

      #endregion

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateTimePickerControl));
         this.label1 = new System.Windows.Forms.Label();
         this.label2 = new System.Windows.Forms.Label();
         this.m_comboFormat = new System.Windows.Forms.ComboBox();
         this.label3 = new System.Windows.Forms.Label();
         this.label4 = new System.Windows.Forms.Label();
         this.label5 = new System.Windows.Forms.Label();
         this.m_btnTitleBackColor = new aaColorButton();
         this.label6 = new System.Windows.Forms.Label();
         this.m_btnTitleForeColor = new aaColorButton();
         this.m_btnBackColor = new aaColorButton();
         this.label8 = new System.Windows.Forms.Label();
         this.label7 = new System.Windows.Forms.Label();
         this.m_btnTrailingColor = new aaColorButton();
         this.label9 = new System.Windows.Forms.Label();
         this.m_exprMaxTime = new aaExpressionEdit();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.panel1 = new System.Windows.Forms.Panel();
         this.m_comboFormatString = new System.Windows.Forms.ComboBox();
         this.panel4 = new System.Windows.Forms.Panel();
         this.panel3 = new System.Windows.Forms.Panel();
         this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
         this.m_btnSwitchMaxTime = new aaStaticTextButton();
         this.panel2 = new System.Windows.Forms.Panel();
         this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
         this.m_exprMinTime = new aaExpressionEdit();
         this.m_btnSwitchMinTime = new aaStaticTextButton();
         this.label10 = new System.Windows.Forms.Label();
         this.label11 = new System.Windows.Forms.Label();
         this.textBox1 = new System.Windows.Forms.TextBox();
         this.label12 = new System.Windows.Forms.Label();
         this.aaExpressionEdit1 = new aaExpressionEdit();
         this.panel7 = new System.Windows.Forms.Panel();
         this.m_panelHost.SuspendLayout();
         this.m_splitContainer.Panel2.SuspendLayout();
         this.m_splitContainer.SuspendLayout();
         this.tableLayoutPanel1.SuspendLayout();
         this.panel1.SuspendLayout();
         this.panel4.SuspendLayout();
         this.panel3.SuspendLayout();
         this.tableLayoutPanel3.SuspendLayout();
         this.panel2.SuspendLayout();
         this.tableLayoutPanel2.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_panelHost
         // 
         this.m_panelHost.Controls.Add(this.tableLayoutPanel1);
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         // 
         // label2
         // 
         resources.ApplyResources(this.label2, "label2");
         this.label2.Name = "label2";
         // 
         // m_comboFormat
         // 
         this.m_comboFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_comboFormat.FormattingEnabled = true;
         resources.ApplyResources(this.m_comboFormat, "m_comboFormat");
         this.m_comboFormat.Name = "m_comboFormat";
         this.m_comboFormat.SelectedIndexChanged += new System.EventHandler(this.OnFormatComboSelectedChanged);
         // 
         // label3
         // 
         resources.ApplyResources(this.label3, "label3");
         this.label3.Name = "label3";
         // 
         // label4
         // 
         resources.ApplyResources(this.label4, "label4");
         this.label4.Name = "label4";
         // 
         // label5
         // 
         resources.ApplyResources(this.label5, "label5");
         this.label5.Name = "label5";
         // 
         // m_btnTitleBackColor
         // 
         this.m_btnTitleBackColor.CellPreview = false;
         this.m_btnTitleBackColor.CheckerImageScale = 3;
         this.m_btnTitleBackColor.Color = System.Drawing.Color.Empty;
         this.m_btnTitleBackColor.ColorOnly = true;
         this.m_btnTitleBackColor.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_btnTitleBackColor.DrawBorderAllways = true;
         this.m_btnTitleBackColor.EnablePreview = true;
         this.m_btnTitleBackColor.FillStyle = null;
         this.m_btnTitleBackColor.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
         this.m_btnTitleBackColor.Hover = false;
         this.m_btnTitleBackColor.Image = null;
         resources.ApplyResources(this.m_btnTitleBackColor, "m_btnTitleBackColor");
         this.m_btnTitleBackColor.Name = "m_btnTitleBackColor";
         this.m_btnTitleBackColor.ReadOnly = false;
         this.m_btnTitleBackColor.Selected = false;
         this.m_btnTitleBackColor.ShowTransparency = false;
         // 
         // label6
         // 
         resources.ApplyResources(this.label6, "label6");
         this.label6.Name = "label6";
         // 
         // m_btnTitleForeColor
         // 
         this.m_btnTitleForeColor.CellPreview = false;
         this.m_btnTitleForeColor.CheckerImageScale = 3;
         this.m_btnTitleForeColor.Color = System.Drawing.Color.Empty;
         this.m_btnTitleForeColor.ColorOnly = true;
         this.m_btnTitleForeColor.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_btnTitleForeColor.DrawBorderAllways = true;
         this.m_btnTitleForeColor.EnablePreview = true;
         this.m_btnTitleForeColor.FillStyle = null;
         this.m_btnTitleForeColor.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
         this.m_btnTitleForeColor.Hover = false;
         this.m_btnTitleForeColor.Image = null;
         resources.ApplyResources(this.m_btnTitleForeColor, "m_btnTitleForeColor");
         this.m_btnTitleForeColor.Name = "m_btnTitleForeColor";
         this.m_btnTitleForeColor.ReadOnly = false;
         this.m_btnTitleForeColor.Selected = false;
         this.m_btnTitleForeColor.ShowTransparency = false;
         // 
         // m_btnBackColor
         // 
         this.m_btnBackColor.CellPreview = false;
         this.m_btnBackColor.CheckerImageScale = 3;
         this.m_btnBackColor.Color = System.Drawing.Color.Empty;
         this.m_btnBackColor.ColorOnly = true;
         this.m_btnBackColor.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_btnBackColor.DrawBorderAllways = true;
         this.m_btnBackColor.EnablePreview = true;
         this.m_btnBackColor.FillStyle = null;
         this.m_btnBackColor.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
         this.m_btnBackColor.Hover = false;
         this.m_btnBackColor.Image = null;
         resources.ApplyResources(this.m_btnBackColor, "m_btnBackColor");
         this.m_btnBackColor.Name = "m_btnBackColor";
         this.m_btnBackColor.ReadOnly = false;
         this.m_btnBackColor.Selected = false;
         this.m_btnBackColor.ShowTransparency = false;
         // 
         // label8
         // 
         resources.ApplyResources(this.label8, "label8");
         this.label8.Name = "label8";
         // 
         // label7
         // 
         resources.ApplyResources(this.label7, "label7");
         this.label7.Name = "label7";
         // 
         // m_btnTrailingColor
         // 
         this.m_btnTrailingColor.CellPreview = false;
         this.m_btnTrailingColor.CheckerImageScale = 3;
         this.m_btnTrailingColor.Color = System.Drawing.Color.Empty;
         this.m_btnTrailingColor.ColorOnly = true;
         this.m_btnTrailingColor.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_btnTrailingColor.DrawBorderAllways = true;
         this.m_btnTrailingColor.EnablePreview = true;
         this.m_btnTrailingColor.FillStyle = null;
         this.m_btnTrailingColor.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
         this.m_btnTrailingColor.Hover = false;
         this.m_btnTrailingColor.Image = null;
         resources.ApplyResources(this.m_btnTrailingColor, "m_btnTrailingColor");
         this.m_btnTrailingColor.Name = "m_btnTrailingColor";
         this.m_btnTrailingColor.ReadOnly = false;
         this.m_btnTrailingColor.Selected = false;
         this.m_btnTrailingColor.ShowTransparency = false;
         // 
         // label9
         // 
         resources.ApplyResources(this.label9, "label9");
         this.label9.Name = "label9";
         // 
         // m_exprMaxTime
         // 
         resources.ApplyResources(this.m_exprMaxTime, "m_exprMaxTime");
         this.m_exprMaxTime.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
         this.m_exprMaxTime.Expression = "";
         this.m_exprMaxTime.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.m_exprMaxTime.MinimumSize = new System.Drawing.Size(30, 34);
         this.m_exprMaxTime.Name = "m_exprMaxTime";
         // 
         // tableLayoutPanel1
         // 
         resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
         this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 4);
         this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 3);
         this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.m_comboFormatString);
         this.panel1.Controls.Add(this.label1);
         this.panel1.Controls.Add(this.label2);
         this.panel1.Controls.Add(this.m_comboFormat);
         resources.ApplyResources(this.panel1, "panel1");
         this.panel1.Name = "panel1";
         // 
         // m_comboFormatString
         // 
         resources.ApplyResources(this.m_comboFormatString, "m_comboFormatString");
         this.m_comboFormatString.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
         this.m_comboFormatString.FormattingEnabled = true;
         this.m_comboFormatString.Name = "m_comboFormatString";
         this.m_comboFormatString.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.m_comboFormatString_DrawItem);
         this.m_comboFormatString.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.m_comboFormatString_MeasureItem);
         // 
         // panel4
         // 
         this.panel4.Controls.Add(this.label5);
         this.panel4.Controls.Add(this.m_btnTitleBackColor);
         this.panel4.Controls.Add(this.label9);
         this.panel4.Controls.Add(this.label6);
         this.panel4.Controls.Add(this.m_btnTrailingColor);
         this.panel4.Controls.Add(this.m_btnTitleForeColor);
         this.panel4.Controls.Add(this.label7);
         this.panel4.Controls.Add(this.m_btnBackColor);
         this.panel4.Controls.Add(this.label8);
         resources.ApplyResources(this.panel4, "panel4");
         this.panel4.Name = "panel4";
         // 
         // panel3
         // 
         this.panel3.Controls.Add(this.tableLayoutPanel3);
         resources.ApplyResources(this.panel3, "panel3");
         this.panel3.Name = "panel3";
         // 
         // tableLayoutPanel3
         // 
         resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
         this.tableLayoutPanel3.Controls.Add(this.m_exprMaxTime, 2, 0);
         this.tableLayoutPanel3.Controls.Add(this.label4, 0, 0);
         this.tableLayoutPanel3.Controls.Add(this.m_btnSwitchMaxTime, 1, 0);
         this.tableLayoutPanel3.Name = "tableLayoutPanel3";
         // 
         // m_btnSwitchMaxTime
         // 
         resources.ApplyResources(this.m_btnSwitchMaxTime, "m_btnSwitchMaxTime");
         this.m_btnSwitchMaxTime.Name = "m_btnSwitchMaxTime";
         // 
         // panel2
         // 
         this.panel2.Controls.Add(this.tableLayoutPanel2);
         resources.ApplyResources(this.panel2, "panel2");
         this.panel2.Name = "panel2";
         // 
         // tableLayoutPanel2
         // 
         resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
         this.tableLayoutPanel2.Controls.Add(this.m_exprMinTime, 2, 0);
         this.tableLayoutPanel2.Controls.Add(this.label3, 0, 0);
         this.tableLayoutPanel2.Controls.Add(this.m_btnSwitchMinTime, 1, 0);
         this.tableLayoutPanel2.Name = "tableLayoutPanel2";
         // 
         // m_exprMinTime
         // 
         resources.ApplyResources(this.m_exprMinTime, "m_exprMinTime");
         this.m_exprMinTime.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
         this.m_exprMinTime.Expression = "";
         this.m_exprMinTime.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.m_exprMinTime.MinimumSize = new System.Drawing.Size(30, 34);
         this.m_exprMinTime.Name = "m_exprMinTime";
         // 
         // m_btnSwitchMinTime
         // 
         resources.ApplyResources(this.m_btnSwitchMinTime, "m_btnSwitchMinTime");
         this.m_btnSwitchMinTime.Name = "m_btnSwitchMinTime";
         // 
         // label10
         // 
         resources.ApplyResources(this.label10, "label10");
         this.label10.Name = "label10";
         // 
         // label11
         // 
         resources.ApplyResources(this.label11, "label11");
         this.label11.Name = "label11";
         // 
         // textBox1
         // 
         resources.ApplyResources(this.textBox1, "textBox1");
         this.textBox1.Name = "textBox1";
         // 
         // label12
         // 
         resources.ApplyResources(this.label12, "label12");
         this.label12.Name = "label12";
         // 
         // aaExpressionEdit1
         // 
         resources.ApplyResources(this.aaExpressionEdit1, "aaExpressionEdit1");
         this.aaExpressionEdit1.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
         this.aaExpressionEdit1.Expression = "";
         this.aaExpressionEdit1.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.aaExpressionEdit1.MinimumSize = new System.Drawing.Size(30, 24);
         this.aaExpressionEdit1.Name = "aaExpressionEdit1";
         // 
         // panel7
         // 
         resources.ApplyResources(this.panel7, "panel7");
         this.panel7.Name = "panel7";
         // 
         // HeaderCaption
         // 
         this.HeaderCaption = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("DateTimePicker.DateTimeValue");
         // 
         // DateTimePickerControl
         // 
         this.Name = "DateTimePickerControl";
         // 
         // ValueCaption
         // 
         this.ValueCaption = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("DateTimePicker.TimeExpression");
         this.m_panelHost.ResumeLayout(false);
         this.m_splitContainer.Panel2.ResumeLayout(false);
         this.m_splitContainer.ResumeLayout(false);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.panel4.ResumeLayout(false);
         this.panel4.PerformLayout();
         this.panel3.ResumeLayout(false);
         this.tableLayoutPanel3.ResumeLayout(false);
         this.tableLayoutPanel3.PerformLayout();
         this.panel2.ResumeLayout(false);
         this.tableLayoutPanel2.ResumeLayout(false);
         this.tableLayoutPanel2.PerformLayout();
         this.ResumeLayout(false);

      }

      #endregion

      #region Component Designer generated variables

      /// <summary>
      /// The designer container that Dispose releases when it is not null.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.Label label3;
      /// <summary>
      /// Bound in Initialize to the format dictionary, so its SelectedItem is a
      /// KeyValuePair&lt;int, string&gt;.
      /// </summary>
      private System.Windows.Forms.ComboBox m_comboFormat;
      private System.Windows.Forms.Label label5;
      private aaColorButton m_btnTitleBackColor;
      private System.Windows.Forms.Label label6;
      private aaColorButton m_btnTitleForeColor;
      private System.Windows.Forms.Label label7;
      private aaColorButton m_btnBackColor;
      private System.Windows.Forms.Label label8;
      private aaColorButton m_btnTrailingColor;
      private System.Windows.Forms.Label label9;
      private System.Windows.Forms.Label label4;
      /// <summary>
      /// Holds the MaxTime expression and is placed beside m_btnSwitchMaxTime in tableLayoutPanel3.
      /// </summary>
      private aaExpressionEdit m_exprMaxTime;
      /// <summary>
      /// The root layout inside m_panelHost: rows 0, 1, 3 and 4 hold the format, min time, max time
      /// and colour panels.
      /// </summary>
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Label label10;
      private System.Windows.Forms.Label label11;
      private System.Windows.Forms.TextBox textBox1;
      private System.Windows.Forms.Label label12;
      private aaExpressionEdit aaExpressionEdit1;
      /// <summary>
      /// An owner-drawn list of preset patterns whose Text is the custom format string written to
      /// the element.
      /// </summary>
      private System.Windows.Forms.ComboBox m_comboFormatString;
      private System.Windows.Forms.Panel panel2;
      private System.Windows.Forms.Panel panel3;
      private System.Windows.Forms.Panel panel4;
      /// <summary>
      /// Holds the MinTime expression and is placed beside m_btnSwitchMinTime in tableLayoutPanel2.
      /// </summary>
      private aaExpressionEdit m_exprMinTime;
      /// <summary>
      /// The switch buttons are handed to the expression edits in Initialize and disabled there for
      /// a read-only editor.
      /// </summary>
      private aaStaticTextButton m_btnSwitchMaxTime;
      private aaStaticTextButton m_btnSwitchMinTime;
      private System.Windows.Forms.Panel panel7;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
      #endregion


   }
}
