/*
 * Edits a calendar animation. Three expression editors hold the minimum date, maximum date and
 * bolded-dates expressions of an aaCalendarAnimation, while a check box and four colour buttons
 * mirror appearance settings of an aaCalendarControl. The host calls Initialize, then LoadData and
 * LoadGraphicElementData to fill the inputs, and SaveData and SaveGraphicElementData to write them
 * back. Appearance settings are read and written only when the control is in the Runtime state; in
 * any other state those inputs stay disabled and saving skips them. The splitter position persists
 * through a preferences object in the graphic element's SharedAmbientData, which the Load handler
 * fetches or creates and SaveVariables updates.
 */
using System;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicEditor.ColorPicker;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;
using ElleLix.Diagnostics;


namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
   /// <summary>
   /// The page for calendar animation
   /// </summary>
   public class aaCalendarAnimationControl : WinCCControlTemplate
   {
      /// <summary>
      /// Element of the current animation, captured in the Load handler. SaveVariables does nothing
      /// while it is still null.
      /// </summary>
      private aaGraphicElement                     m_GraphicElement                = null;
      /// <summary>
      /// Page preferences holding the splitter distance, looked up in and stored to
      /// SharedAmbientData under the CalendarControlPagePreferences key.
      /// </summary>
      private aaCalendarControlPagePreferences     m_CalendarControlPagePreference = null;

      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Label label1;
      private aaExpressionEdit m_editExprMinDate;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.Label label4;
      /// <summary>
      /// Bolded-dates editor, which InitializeComponent sets to take an attribute reference rather
      /// than a general expression. It is the only expression editor initialized without a switch
      /// button.
      /// </summary>
      private aaExpressionEdit m_editExprBoldedDates;
      private System.Windows.Forms.Label label3;
      private ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_editExprMaxDate;
      private System.Windows.Forms.Label label5;
      private System.Windows.Forms.Label label6;
      /// <summary>
      /// Mirrors the control's ShowToday flag. It is read and written only for Runtime-state
      /// controls.
      /// </summary>
      private System.Windows.Forms.CheckBox m_btnShowToday;
      private aaColorButton m_btnBackColor;
      private ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton m_btnTitleBackColor;
      private System.Windows.Forms.Label label7;
      private ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton m_btnTitleForeColor;
      private System.Windows.Forms.Label label8;
      private ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton m_btnTrailingColor;
      private System.Windows.Forms.Label label9;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.Panel panel6;
      private System.Windows.Forms.Panel panel5;
      private System.Windows.Forms.Panel panel4;
      private System.Windows.Forms.Panel panel3;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Panel panel2;
      private ElleLix.Visualization.AnimationEditor.aaStaticTextButton m_btnSwitchMinDate;
      private ElleLix.Visualization.AnimationEditor.aaStaticTextButton m_btnSwitchMaxDate;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;

      /// <summary>
      /// Constructor
      /// </summary>
      public aaCalendarAnimationControl()
      {
         InitializeComponent();

         // Preferences are resolved when the control loads. LoadData restores the splitter only if
         // this handler or SaveVariables has already set m_CalendarControlPagePreference.
         this.Load += new EventHandler( aaCalendarAnimationControl_Load );
      }

      /// <summary>
      /// Finds the preferences object already stored for this element, or creates a new one and
      /// registers it under the same key. Does nothing when there is no animation, element or
      /// shared data.
      /// </summary>
      void aaCalendarAnimationControl_Load( object sender, EventArgs e )
      {
         // Attempt to create a preference object.
         if (m_animation != null)
         {
            m_GraphicElement = m_animation.GraphicElement;

            if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null )
            {
               // The as cast yields null both when nothing is stored and when the stored value has
               // another type. In either case a new object is created and stored over it.
               m_CalendarControlPagePreference = m_GraphicElement.SharedAmbientData.GetData( aaSharedAmbientData.aaSharedDataKey.CalendarControlPagePreferences ) as aaCalendarControlPagePreferences;

               if (m_CalendarControlPagePreference == null )
               {
                  m_CalendarControlPagePreference = new aaCalendarControlPagePreferences();
                  if (m_CalendarControlPagePreference != null )
                  {
                     m_GraphicElement.SharedAmbientData.SetData( aaSharedAmbientData.aaSharedDataKey.CalendarControlPagePreferences, m_CalendarControlPagePreference );
                  }
               }
            }
         }
      }

      /// <summary>
      /// Initialize the animation editor settings, none accessible through 
      /// the Properties
      /// </summary>
      /// <param name="animationEditor">Reference to hosting animation editor</param>
      /// <param name="animation">Reference to current animation</param>
      public override void Initialize( IAnimationEditor animationEditor, aaAnimation animation )
      {
         base.Initialize( animationEditor, animation );
         // The min and max date editors are handed their switch buttons; the bolded-dates editor
         // gets none.
         this.m_editExprMinDate.Initialize( animationEditor, animation, m_btnSwitchMinDate );
         this.m_editExprMaxDate.Initialize( animationEditor, animation, m_btnSwitchMaxDate );
         this.m_editExprBoldedDates.Initialize( animationEditor, animation );

         // In read-only mode the colour buttons are set ReadOnly, and the check box and both
         // switch buttons are disabled. The expression editors receive the same animationEditor
         // and are not touched here.
         if ( m_animationEditor != null && m_animationEditor.IsReadOnly )
         {
            m_btnShowToday.Enabled        = false;
            m_btnBackColor.ReadOnly       = true;
            m_btnTrailingColor.ReadOnly   = true;
            m_btnTitleBackColor.ReadOnly  = true;
            m_btnTitleForeColor.ReadOnly  = true;

            m_btnSwitchMinDate.Enabled    = false;
            m_btnSwitchMaxDate.Enabled    = false;
         }
      }

      /// <summary>
      /// This function loads up the animation data currently stored 
      /// in the specified animation
      /// </summary>
      public override void LoadData()
      {
         base.LoadData();
         // For an animation of another type the cast fails, and nothing beyond the base load
         // happens.
         aaCalendarAnimation calendarAni = m_animation as aaCalendarAnimation;

         if ( calendarAni == null )
         {
            return;
         }

         this.m_editExprMinDate.LoadData( calendarAni.MinDateExpression );
         this.m_editExprMaxDate.LoadData( calendarAni.MaxDateExpression );
         this.m_editExprBoldedDates.LoadData( calendarAni.BoldedDatesExpression );

         if (m_CalendarControlPagePreference != null )
         {
            int splitDistance = m_CalendarControlPagePreference.SplitDistance;
            // A distance of zero or less is treated as nothing saved, and the current layout is
            // kept.
            if (splitDistance > 0 )
            {
               // The SplitterDistance setter throws when the value does not fit the container's
               // current size, for example a distance saved while the panel was wider. The failure
               // is logged and the layout is left unchanged.
               try
               {
                  m_splitContainer.SplitterDistance = splitDistance;
               } 
               catch ( Exception e )
               {
                  // e.ToString() puts the exception type, message and stack trace into the log
                  // line.
                  string msg = string.Format( "Error: Calender Control animation session variable settings failed for the following reason: '{0}'", e.ToString() );
                  Logger.LogError( msg );
               }
            }
         }
      }

      /// <summary>
      /// This function loads up the graphic element specific data 
      /// currently stored in the specified graphic element
      /// </summary>
      /// <param name="graphicElement"></param>
      public override void LoadGraphicElementData( aaGraphicElement graphicElement )
      {
         base.LoadGraphicElementData( graphicElement );
         aaCalendarControl calendarControl = graphicElement as aaCalendarControl;
         if ( calendarControl == null )
         {
            return;
         }

         // Static calendar case
         if ( calendarControl.ControlState != ControlState.Runtime )
         {
            // Outside the Runtime state these inputs are only disabled. They keep their designer
            // defaults, Color.Empty and unchecked, and SaveGraphicElementData ignores them.
            m_btnShowToday.Enabled = false;
            m_btnBackColor.Enabled = false;
            m_btnTrailingColor.Enabled = false;
            m_btnTitleBackColor.Enabled = false;
            m_btnTitleForeColor.Enabled = false;

         }
         else // Clab child case
         {
            m_btnShowToday.Checked    = calendarControl.ShowToday;
            // Back colour is read through GetEffectiveBackColor rather than a plain property.
            // SaveGraphicElementData writes it back with SetEffectiveBackColor.
            m_btnBackColor.Color      = calendarControl.GetEffectiveBackColor();
            m_btnTrailingColor.Color  = calendarControl.TrailingTextColor;
            m_btnTitleBackColor.Color = calendarControl.TitleFillColor;
            m_btnTitleForeColor.Color = calendarControl.TitleTextColor;
         } 
      }

      
      /// <summary>
      /// This function saves animation data to the animation.
      /// </summary>
      public override void SaveData()
      {
         base.SaveData();
         // Mirror of LoadData: each editor writes into the same expression object it was loaded
         // from. Animations of another type are skipped after the base save.
         aaCalendarAnimation calendarAni = m_animation as aaCalendarAnimation;
         if ( calendarAni == null )
         {
            return;
         }

         this.m_editExprMinDate.SaveData( calendarAni.MinDateExpression );
         this.m_editExprMaxDate.SaveData( calendarAni.MaxDateExpression );
         this.m_editExprBoldedDates.SaveData( calendarAni.BoldedDatesExpression );
      }

      /// <summary>
      /// Save our local variables
      /// </summary>
      public override void SaveVariables()
      {
         // Records the current splitter distance in the shared preferences. If Load never found or
         // created the object, it is created and registered here. Without a graphic element or
         // shared data there is nowhere to store it, so nothing happens.
         if (m_GraphicElement != null )
         {
            if (m_GraphicElement.SharedAmbientData == null )
            {
               return;
            }

            if (m_CalendarControlPagePreference == null )
            {
               m_CalendarControlPagePreference = new aaCalendarControlPagePreferences();
            }

            if (m_CalendarControlPagePreference != null )
            {
               m_GraphicElement.SharedAmbientData.SetData( aaSharedAmbientData.aaSharedDataKey.CalendarControlPagePreferences, m_CalendarControlPagePreference );

               // The distance is read from the splitter at the moment of saving, so a later
               // LoadData on this element restores it when it is positive.
               m_CalendarControlPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
            }
         }
      }


      /// <summary>
      /// This function saves graphic element specific data to the 
      /// graphic element.
      /// </summary>
      /// <param name="graphicElement"></param>
      public override void SaveGraphicElementData( aaGraphicElement graphicElement )
      {
         base.SaveGraphicElementData( graphicElement );
         aaCalendarControl calendarControl = graphicElement as aaCalendarControl;
         if ( calendarControl == null )
         {
            return;
         }

         // Static calendar case
         if ( calendarControl.ControlState != ControlState.Runtime )
         {
            // Static calendar: nothing is written, which matches LoadGraphicElementData leaving
            // these inputs disabled.
            return;
         }

         // Clab child case
         calendarControl.ShowToday           = m_btnShowToday.Checked;
         // Counterpart of GetEffectiveBackColor in LoadGraphicElementData. The other colours and
         // ShowToday are plain property assignments.
         calendarControl.SetEffectiveBackColor( m_btnBackColor.Color );
         calendarControl.TrailingTextColor   = m_btnTrailingColor.Color;
         calendarControl.TitleFillColor      = m_btnTitleBackColor.Color;
         calendarControl.TitleTextColor      = m_btnTitleForeColor.Color;
      }


      /// <summary>
      /// Implements the IAnimationPage interface
      /// </summary>
      public override void UpdateErrorStatus()
      {
         // After the base page, each expression editor refreshes its own error state.
         base.UpdateErrorStatus();
         m_editExprMinDate.UpdateErrorStatus();
         m_editExprMaxDate.UpdateErrorStatus();
         m_editExprBoldedDates.UpdateErrorStatus();
      }

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {      
         // The colour buttons are disposed and set to null before the designer container is
         // disposed. Nulling them makes the null checks skip them if Dispose(true) is called
         // again.
         if ( disposing )
         {
            if ( m_btnBackColor != null )
            {
               m_btnBackColor.Dispose();   
               m_btnBackColor = null;
            }

            if ( m_btnTitleBackColor != null )
            {
               m_btnTitleBackColor.Dispose();
               m_btnTitleBackColor = null;
            }

            if ( m_btnTitleForeColor != null )
            {
               m_btnTitleForeColor.Dispose();
               m_btnTitleForeColor = null;
            }

            if ( m_btnTrailingColor != null )
            {
               m_btnTrailingColor.Dispose();
               m_btnTrailingColor = null;
            }

            if ( components != null ) 
            {
               components.Dispose();
            }

         }         
         
         // Base disposal runs last on both paths, after this control's own members are released
         // when disposing is true.
         base.Dispose( disposing );
      }

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaCalendarAnimationControl));
          this.label1 = new System.Windows.Forms.Label();
          this.label2 = new System.Windows.Forms.Label();
          this.m_editExprMinDate = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
          this.label3 = new System.Windows.Forms.Label();
          this.m_editExprMaxDate = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
          this.label4 = new System.Windows.Forms.Label();
          this.m_editExprBoldedDates = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
          this.label5 = new System.Windows.Forms.Label();
          this.label6 = new System.Windows.Forms.Label();
          this.m_btnBackColor = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
          this.m_btnShowToday = new System.Windows.Forms.CheckBox();
          this.m_btnTitleBackColor = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
          this.label7 = new System.Windows.Forms.Label();
          this.m_btnTitleForeColor = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
          this.label8 = new System.Windows.Forms.Label();
          this.m_btnTrailingColor = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
          this.label9 = new System.Windows.Forms.Label();
          this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
          this.panel6 = new System.Windows.Forms.Panel();
          this.panel5 = new System.Windows.Forms.Panel();
          this.panel4 = new System.Windows.Forms.Panel();
          this.panel3 = new System.Windows.Forms.Panel();
          this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
          this.m_btnSwitchMaxDate = new ElleLix.Visualization.AnimationEditor.aaStaticTextButton();
          this.panel1 = new System.Windows.Forms.Panel();
          this.panel2 = new System.Windows.Forms.Panel();
          this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
          this.m_btnSwitchMinDate = new ElleLix.Visualization.AnimationEditor.aaStaticTextButton();
          this.m_panelHost.SuspendLayout();
          this.m_splitContainer.Panel2.SuspendLayout();
          this.m_splitContainer.SuspendLayout();
          this.tableLayoutPanel1.SuspendLayout();
          this.panel6.SuspendLayout();
          this.panel5.SuspendLayout();
          this.panel4.SuspendLayout();
          this.panel3.SuspendLayout();
          this.tableLayoutPanel3.SuspendLayout();
          this.panel1.SuspendLayout();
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
          // m_editExprMinDate
          // 
          resources.ApplyResources(this.m_editExprMinDate, "m_editExprMinDate");
          this.m_editExprMinDate.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
          this.m_editExprMinDate.Expression = "";
          this.m_editExprMinDate.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
          this.m_editExprMinDate.MinimumSize = new System.Drawing.Size(30, 34);
          this.m_editExprMinDate.Name = "m_editExprMinDate";
          // 
          // label3
          // 
          resources.ApplyResources(this.label3, "label3");
          this.label3.Name = "label3";
          // 
          // m_editExprMaxDate
          // 
          resources.ApplyResources(this.m_editExprMaxDate, "m_editExprMaxDate");
          this.m_editExprMaxDate.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
          this.m_editExprMaxDate.Expression = "";
          this.m_editExprMaxDate.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
          this.m_editExprMaxDate.MinimumSize = new System.Drawing.Size(30, 34);
          this.m_editExprMaxDate.Name = "m_editExprMaxDate";
          // 
          // label4
          // 
          resources.ApplyResources(this.label4, "label4");
          this.label4.Name = "label4";
          // 
          // m_editExprBoldedDates
          // 
          resources.ApplyResources(this.m_editExprBoldedDates, "m_editExprBoldedDates");
          this.m_editExprBoldedDates.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
          this.m_editExprBoldedDates.Expression = "";
          this.m_editExprBoldedDates.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.AttributeReference;
          this.m_editExprBoldedDates.MinimumSize = new System.Drawing.Size(30, 34);
          this.m_editExprBoldedDates.Name = "m_editExprBoldedDates";
          // 
          // label5
          // 
          resources.ApplyResources(this.label5, "label5");
          this.label5.Name = "label5";
          // 
          // label6
          // 
          resources.ApplyResources(this.label6, "label6");
          this.label6.Name = "label6";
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
          // m_btnShowToday
          // 
          resources.ApplyResources(this.m_btnShowToday, "m_btnShowToday");
          this.m_btnShowToday.Name = "m_btnShowToday";
          this.m_btnShowToday.UseVisualStyleBackColor = true;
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
          // label7
          // 
          resources.ApplyResources(this.label7, "label7");
          this.label7.Name = "label7";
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
          // label8
          // 
          resources.ApplyResources(this.label8, "label8");
          this.label8.Name = "label8";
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
          // tableLayoutPanel1
          // 
          resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
          this.tableLayoutPanel1.Controls.Add(this.panel6, 0, 7);
          this.tableLayoutPanel1.Controls.Add(this.panel5, 0, 6);
          this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 5);
          this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 3);
          this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
          this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
          this.tableLayoutPanel1.Name = "tableLayoutPanel1";
          // 
          // panel6
          // 
          this.panel6.Controls.Add(this.m_btnTitleBackColor);
          this.panel6.Controls.Add(this.label6);
          this.panel6.Controls.Add(this.label5);
          this.panel6.Controls.Add(this.m_btnTitleForeColor);
          this.panel6.Controls.Add(this.m_btnBackColor);
          this.panel6.Controls.Add(this.label8);
          this.panel6.Controls.Add(this.label7);
          this.panel6.Controls.Add(this.m_btnTrailingColor);
          this.panel6.Controls.Add(this.label9);
          resources.ApplyResources(this.panel6, "panel6");
          this.panel6.Name = "panel6";
          // 
          // panel5
          // 
          this.panel5.Controls.Add(this.m_btnShowToday);
          resources.ApplyResources(this.panel5, "panel5");
          this.panel5.Name = "panel5";
          // 
          // panel4
          // 
          this.panel4.Controls.Add(this.m_editExprBoldedDates);
          this.panel4.Controls.Add(this.label4);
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
          this.tableLayoutPanel3.Controls.Add(this.m_editExprMaxDate, 2, 0);
          this.tableLayoutPanel3.Controls.Add(this.label3, 0, 0);
          this.tableLayoutPanel3.Controls.Add(this.m_btnSwitchMaxDate, 1, 0);
          this.tableLayoutPanel3.Name = "tableLayoutPanel3";
          // 
          // m_btnSwitchMaxDate
          // 
          resources.ApplyResources(this.m_btnSwitchMaxDate, "m_btnSwitchMaxDate");
          this.m_btnSwitchMaxDate.Name = "m_btnSwitchMaxDate";
          // 
          // panel1
          // 
          this.panel1.Controls.Add(this.label1);
          resources.ApplyResources(this.panel1, "panel1");
          this.panel1.Name = "panel1";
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
          this.tableLayoutPanel2.Controls.Add(this.label2, 0, 0);
          this.tableLayoutPanel2.Controls.Add(this.m_btnSwitchMinDate, 1, 0);
          this.tableLayoutPanel2.Controls.Add(this.m_editExprMinDate, 2, 0);
          this.tableLayoutPanel2.Name = "tableLayoutPanel2";
          // 
          // m_btnSwitchMinDate
          // 
          resources.ApplyResources(this.m_btnSwitchMinDate, "m_btnSwitchMinDate");
          this.m_btnSwitchMinDate.Name = "m_btnSwitchMinDate";
          // 
          // aaCalendarAnimationControl
          // 
          HeaderCaption = aaGraphicEditorResource.GetString( "Calendar.DateValue" );
          this.Name = "aaCalendarAnimationControl";
          ValueCaption = aaGraphicEditorResource.GetString( "Calendar.DateExpression" );
          this.m_panelHost.ResumeLayout(false);
          this.m_splitContainer.Panel2.ResumeLayout(false);
          this.m_splitContainer.ResumeLayout(false);
          this.tableLayoutPanel1.ResumeLayout(false);
          this.panel6.ResumeLayout(false);
          this.panel6.PerformLayout();
          this.panel5.ResumeLayout(false);
          this.panel5.PerformLayout();
          this.panel4.ResumeLayout(false);
          this.panel4.PerformLayout();
          this.panel3.ResumeLayout(false);
          this.tableLayoutPanel3.ResumeLayout(false);
          this.tableLayoutPanel3.PerformLayout();
          this.panel1.ResumeLayout(false);
          this.panel1.PerformLayout();
          this.panel2.ResumeLayout(false);
          this.tableLayoutPanel2.ResumeLayout(false);
          this.tableLayoutPanel2.PerformLayout();
          this.ResumeLayout(false);

      }

      #endregion
   }
}
