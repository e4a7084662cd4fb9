/*
 * A WPF combo box whose drop-down holds a GroupCombo, found by name in the control template.
 * SetItems turns the styles it is given into GroupNamedStyle entries, sets each entry's group and
 * order from the id arrays of ElementStyleOrderList, and measures each name to size the drop-down.
 * When the drop-down opens and the combo box has no GroupCombo, it looks one up, subscribes once
 * to its selection delegate and hands it the items. A selection then sets the combo box's text,
 * closes the drop-down and is passed on through ItemSelectedionChanged.
 */
using ElleLix.Visualization.GraphicEditor.PropertyEditors;
using ElleLix.Visualization.GraphicLibrary;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// Interaction logic for SearchableComboBox.xaml
    /// </summary>
    public partial class SearchableComboBox : System.Windows.Controls.ComboBox
    {
        /// <summary>
        /// Signature of ItemSelectedionChanged, which mirrors the GroupCombo delegate.
        /// </summary>
        public delegate void ItemSelected(GroupNamedStyle e);
        /// <summary>
        /// Set from the template when the drop-down opens; SetItems clears it so the next open
        /// repeats the lookup.
        /// </summary>
        public GroupCombo groupCombo;
        /// <summary>
        /// Built by SetItems. Until the first non-null collection it stays null, and nothing is
        /// passed to the GroupCombo.
        /// </summary>
        List<GroupNamedStyle> styleInfo;

        public ItemSelected ItemSelectedionChanged;
        /// <summary>
        /// Never reset, so the selection handler is attached at most once over the control's life,
        /// even when groupCombo is looked up again.
        /// </summary>
        bool isSubscribed = false;
        /// <summary>
        /// Width of the widest name measured so far. It only grows, across all SetItems calls.
        /// </summary>
        double popUpWidth = 0;
        #region Constructors
        public SearchableComboBox()
        {
            this.InitializeComponent();
            this.DropDownOpened += this.CutomComboBox_DropDownOpened;
        }

        #endregion

        #region Methods

        private void CutomComboBox_DropDownOpened(object sender, EventArgs e)
        {
            // Lookup, subscription and data hand-off run on the open that first finds the
            // GroupCombo, and again on the first open after SetItems gives new items.
            if (this.groupCombo == null)
            {
                // The template must define an element named "cmbGroupCombo" of type GroupCombo;
                // otherwise the field stays null and the next open tries again.
                this.groupCombo = this.Template?.FindName("cmbGroupCombo", this) as GroupCombo;

                if (this.groupCombo != null && !isSubscribed)
                {
                    this.groupCombo.ItemSelectedionChanged += this.groupCombo_ItemSelected;
                    isSubscribed = true;
                }

                if (this.groupCombo != null && styleInfo != null)
                {
                    // GroupBy keeps groups in the order their first member appears, not sorted by
                    // GroupOrderID, and names are ordered within each group. Example: entries
                    // Trend "B", HMI "Z", Trend "A" come out as Trend "A", Trend "B", HMI "Z".
                    this.groupCombo.SetDataContext(styleInfo.GroupBy(g => g.GroupOrderID)
                    .SelectMany(p => p.OrderBy(x => x.Name))
                    .ToList());
                }
            }

            // Makes the list 30 units wider than the widest name, so a widest name of 120 gives
            // 150. This runs on every open and is skipped while nothing has been measured.
            if (this.groupCombo != null && popUpWidth > 0)
            {
                this.groupCombo.Width = popUpWidth + 30;
            }

            // Keeps keyboard focus on the combo box after the drop-down opens.
            Keyboard.Focus(this);
        }

        private void groupCombo_ItemSelected(GroupNamedStyle groupNamedStyle)
        {
            // A null style is ignored. Otherwise Text shows the style's Name and the drop-down
            // closes before the style is passed on.
            if (groupNamedStyle != null)
            {
                this.Text = groupNamedStyle.Name;
                this.IsDropDownOpen = false;

                if (groupNamedStyle != null && ItemSelectedionChanged != null)
                {
                    ItemSelectedionChanged(groupNamedStyle);
                }
            }
        }

        /// <summary>
        /// A null collection leaves the current items and groupCombo as they are. Each entry gets
        /// its Name and Id copied, and then a group.
        /// </summary>
        public void SetItems(aaNamedStyleInfo[] namedStyleCollection)
        {
            if (namedStyleCollection != null)
            {
                List<aaNamedStyleInfo> items = new List<aaNamedStyleInfo>();

                // The next open looks the GroupCombo up again and hands it the new items.
                this.groupCombo = null;
                styleInfo = new List<GroupNamedStyle>();
                foreach (aaNamedStyleInfo item in namedStyleCollection)
                {
                    items.Add(item);
                    GroupNamedStyle groupic = new GroupNamedStyle();
                    groupic.Name = item.Name;
                    groupic.Id = item.Id;

                    var elementStyleOrderList = new ElementStyleOrderList();
                    // The arrays are checked in the order Alarm, Trend, User Defined, HMI, so an
                    // Id in more than one array takes the first group matched. An Id in none of
                    // them keeps whatever GroupName and GroupOrderID a new GroupNamedStyle has.
                    if (elementStyleOrderList.AlarmQueue.Contains(groupic.Id))
                    {
                        groupic.GroupName = "Alarm";
                        groupic.GroupOrderID = 2;
                    }
                    else if (elementStyleOrderList.TrendQueue.Contains(groupic.Id))
                    {
                        groupic.GroupName = "Trend";
                        groupic.GroupOrderID = 3;
                    }
                    else if (elementStyleOrderList.UserDefinedQueue.Contains(groupic.Id))
                    {
                        groupic.GroupName = "User Defined";
                        groupic.GroupOrderID = 4;
                    }
                    else if (elementStyleOrderList.HMIQueue.Contains(groupic.Id))
                    {
                        groupic.GroupName = "HMI";
                        groupic.GroupOrderID = 1;
                    }

                    styleInfo.Add(groupic);
                }
            }

            // Also runs for a null collection, in which case MeasureString returns at once.
            MeasureString(namedStyleCollection);
        }

        /// <summary>
        /// Measures each non-null name with the combo box's font family, style, weight, stretch and
        /// size at one pixel per DIP, and raises popUpWidth to the largest width found. Null
        /// entries are skipped.
        /// </summary>
        private void MeasureString(aaNamedStyleInfo[] aaNamedStyleInfos)
        {
            if (aaNamedStyleInfos == null)
            {
                return;
            }

            foreach (var namedStyle in aaNamedStyleInfos)
            {
                if (namedStyle != null)
                {
                    var formattedText = new FormattedText(namedStyle.Name,
                   CultureInfo.CurrentCulture,
                   FlowDirection.LeftToRight,
                   new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch),
                   this.FontSize,
                   Brushes.Black,
                   new NumberSubstitution(), 1);

                    if (formattedText.Width > popUpWidth)
                    {
                        popUpWidth = formattedText.Width;
                    }
                }
            }
        }

        public void Dispose(bool disposing)
        {
        }

        #endregion
    }

    /// <summary>
    /// Holds four arrays of ushort ids, one per group, and the group display names. Each instance
    /// is filled by its constructor, and every property can be replaced.
    /// </summary>
    public class ElementStyleOrderList
    {
        /// <summary>
        /// Each instance gets its own arrays, so changing the arrays of one instance doesn't affect
        /// another.
        /// </summary>
        public ElementStyleOrderList()
        {
            //ItemStyle - 20
            //SolidRectStyle - 30
            //Triangle - 60
            //Rounded Rectangle - 70
            //ProcessVariablStyle - 77
            // Ellipse - 10
            // PipeGroupStyle - 80
            // FrameTextStyle - 83
            // SingleImageStyle - 85
            // PolygonStyle - 90
            // TrendGaugelStyle -100
            // BinaryCharacterStyle -140
            // HorizontalBowtieStyle - 150
            // AnimatedImageStyle - 160
            // VerticalTrapezoidStyle - 165
            // AnimatedMultiImageStyle - 180
            // TivoliGaugeStyle - 190
            // TivoliActivityMapStyle - 200
            // TivoliEventRateStyle -210
            // TivoliGroupedImageStyle - 215
            // TivoliHorizontalBarChartStyle - 220
            // TivoliIndicatorStyle - 230
            // GradientEllipseStyle - 250
            // VerticalBowtieStyle  - 260
            // TimeStyle - 263
            // MultiStateCompositeStyle - 270
            // TivoliGroupedBarChartStyle - 275
            // HorizontalTrapezoidStyle - 278
            // TivoliHistoryBarChartStyle - 480
            // TivoliPieChartStyle - 484
            // TivoliLineGraphStyle4 - 488
            // TivoliGroupedLineGraphStyle - 501
            // TivoliMultiAreaGraphStyle - 502
            // TivoliStackedAreaGraphStyle - 503
            // TivoliStackedLineGraphStyle - 504
            // TivoliStackedBarChartStyle - 505
            // TivoliStackedHistoryChartStyle - 506
            // TivoliDirectableIndicatorStyle - 520
            // ItemAlarmStatusStyle - 570
            // FacePlateStyle - 580 
            // Faceplate2Style - 590
            // AlarmsBannerStyle - 600
            // HistoryBannerStyle - 610
            // ItemWindowFileNameStyle - 620
            // ItemWindowObjectNameStyle - 630
            // ParentWindowFileNameStyle - 640
            // TransparentButtonStyle - 1040
            HMIQueue = new ushort[] { 83, 80, 120, 110, 60, 488, 170, 200, 215, 210, 590, 570, 640, 620, 630, 580, 610, 600, 35, 277, 50, 220, 230, 275, 480, 20, 501, 502, 503, 504, 505, 506, 100, 30, 260, 1040, 265, 250, 278, 85, 77, 150, 165, 160, 70, 180, 190, 140, 263, 484, 130, 40, 10, 270, 90 };

            // AlarmBeginStyle - 280
            // AlarmAckStyle - 290
            // AlarmAckOrRTNStyle - 300
            // AlarmRtnStyle - 310
            // AlarmStateAndTextStyle - 320
            // AlarmStateStyle - 330
            // AlarmOverdueStyle - 340
            // AlarmAckInProgressStyle - 350
            // AlarmAckNeededStyle - 360
            // AlarmCountStyle - 370
            // AlarmIconStyle - 380
            // AlarmEnableStyle - 390
            // AlarmInhibitStyle - 400
            // AlarmTimeStampStyle - 410
            // AlarmTextStyle - 420
            // AlarmGroupStyle - 1050
            // AlarmPriorityStyle - 1060
            // AlarmProviderStyle - 1080
            // AlarmStatisticsStyle - 1090
            // AlarmSuppressedStyle - 1100
            // AlarmSuppressionStyle - 1110
            // AlarmThresholdStyle - 1120
            // AlarmTimeStampAckStyle - 1130
            // AlarmTimeStampRtnStyle - 1140
            // AlarmTimeStampUnackStyle - 1150
            // AlarmUnackAndAnalogPriorityStyle - 1160
            // AlarmUnackOrAnalogPriorityStyle - 1170
            // AlarmUnackStyle - 1180
            // AlarmUserCommentStyle - 1190
            // AlarmWarningStyle - 1200
            AlarmQueue = new ushort[] { 320, 360, 280, 330, 370, 290, 400, 350, 390, 310, 380, 340, 300, 420, 410, 1090, 1130, 1050, 1100, 1140, 1060, 1170, 1120, 1160, 1080, 1150, 1110, 1070, 1190, 1200, 1180 };

            // TrendCursorsStyle - 510
            // TrendCursorReadoutsStyle - 520
            // TrendGraphDisplayStyle - 530
            // TrendHorizontalAxisStyle - 540
            // TrendVerticalAxisStyle - 550
            // TrendHoverInfoStyle - 560 
            TrendQueue = new ushort[] { 510, 520, 530, 540, 550, 560 };

            // UserDefinedControllableWindowStyle - 800
            // UserDefinedPictureBoxStyle - 810
            // UserDefinedDataDotNETStyle - 820
            // UserDefinedButtonDotNETStyle - 830
            // UserDefinedCheckBoxDotNETStyle - 840
            // UserDefinedRadioButtonDotNETStyle - 850
            // UserDefinedLabelDotNETStyle - 860
            // UserDefinedTextBoxDotNETStyle - 870
            // UserDefinedDataCellStyle - 880
            // UserDefinedDataGridDotNETStyle - 890
            // UserDefinedGroupBoxDotNETStyle - 900
            // UserDefinedToolTipDotNETFormStyle - 920
            // UserDefinedToolTipDotNETStyle - 910
            // UserDefinedDataFilterStyle - 930
            // UserDefinedDataFilterPropertyPageStyle - 940
            // UserDefinedHeaderStyle - 950
            // UserDefinedHeaderFormStyle - 960
            // UserDefinedHeaderPropertyPageStyle - 970
            // UserDefinedFooterStyle - 980
            // UserDefinedFooterFormStyle - 990
            // UserDefinedFooterPropertyPageStyle - 1000
            // UserDefinedOpItemStyle - 1010
            // UserDefinedOpItemFormStyle - 1020
            // UserDefinedOpItemPropertyPageStyle - 1030
            UserDefinedQueue = new ushort[] { 800, 810, 820, 830, 840, 850, 860, 870, 880, 890, 900, 910, 920, 930, 940, 950, 960, 970, 980, 990, 1000, 1010, 1020, 1030 };

            // These equal the GroupName strings that SetItems writes.
            HMIGroupName = "HMI";
            AlarmGroupName = "Alarm";
            TrendGroupName = "Trend";
            UserDefinedGroupName = "User Defined";
        }

        /// <summary>
        /// SetItems only tests these arrays for membership, so the order of the ids in them has no
        /// effect there.
        /// </summary>
        public ushort[] HMIQueue { get; set; }
        public ushort[] AlarmQueue { get; set; }
        public ushort[] TrendQueue { get; set; }
        public ushort[] UserDefinedQueue { get; set; }
        public string HMIGroupName { get; set; }
        public string AlarmGroupName { get; set; }
        public string TrendGroupName { get; set; }
        public string UserDefinedGroupName { get; set; }
    }
}
