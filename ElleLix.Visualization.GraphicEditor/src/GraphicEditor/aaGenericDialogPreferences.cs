using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;
using System;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Generic Dialog Preferences class
    /// </summary>
    internal class aaGenericDialogPreferences
    {
        /// <summary>
        /// Generic Editor bounds for popup
        /// </summary>
        internal System.Drawing.Point EditorBounds
        {
            // Holds a Point, so it carries a position but no size.
            get { return m_editorBounds; }
            set { m_editorBounds = value; }
        }

        /// <summary>
        /// Height of dialog
        /// </summary>
        internal int DlgHeight
        {
            // These classes only store values. Nothing here clamps them to the screen or to form
            // limits, and sizes stay 0 until set.
            get { return m_dlgHeight; }
            set { m_dlgHeight = value; }
        }

        /// <summary>
        /// Width of dialog
        /// </summary>
        internal int DlgWidth
        {
            get { return m_dlgWidth; }
            set { m_dlgWidth = value; }
        }
        #region Class Data

        /// <summary>
        /// Point.Empty is (0,0), so an unset position cannot be told apart from one at the origin.
        /// </summary>
        private System.Drawing.Point m_editorBounds = System.Drawing.Point.Empty;
        private int m_dlgHeight;
        private int m_dlgWidth;
        #endregion
    }

    /// <summary>
    /// Dialog Preferences for aaSubstituteDlg
    /// </summary>
    internal class aaSubstitutePreferences : aaGenericDialogPreferences
    {
        /// <summary>
        /// Sorting Order for ListView
        /// </summary>
        internal SortOrder SortOrder
        {
            // Defaults to SortOrder.None, and the sort column defaults to 0.
            get { return m_sortOrder; }
            set { m_sortOrder = value; }
        }

        /// <summary>
        /// Sorting Column for List View
        /// </summary>
        internal int SortColumn
        {
            get { return m_sortColumn; }
            set { m_sortColumn = value; }
        }

        /// <summary>
        /// Expander Control Collapsed state
        /// </summary>
        internal bool ShowOptions
        {
            // Defaults to false.
            get { return m_ShowOptions; }
            set { m_ShowOptions = value; }
        }

        /// <summary>
        /// Setting the width for column 1 - Locale
        /// </summary>
        internal int Column1Width
        {
            // Column widths are 0 until set, and no minimum is enforced.
            get { return m_Column1Width; }
            set { m_Column1Width = value; }
        }

        /// <summary>
        /// Setting the width for column 2 - Value
        /// </summary>
        internal int Column2Width
        {
            get { return m_Column2Width; }
            set { m_Column2Width = value; }
        }
        #region Private Class Data
        private SortOrder m_sortOrder;
        private int m_sortColumn;
        private bool m_ShowOptions;
        private int m_Column1Width;
        private int m_Column2Width;
        #endregion
    };

    /// <summary>
    /// Dialog Preference class for whole string substitution
    /// </summary>
    internal sealed class aaStringReferencePreferences : aaSubstitutePreferences
    {
    };

    /// <summary>
    /// Dialog Preference class for Part string substitution
    /// </summary>
    internal sealed class aaSubstituteStringPreferences : aaSubstitutePreferences
    {
    };

    /// <summary>
    /// Dialog Preference class for Editing ContainerScript
    /// </summary>
    internal sealed class aaContainerScriptPreferences : aaGenericDialogPreferences
    {
        /// <summary>
        /// LeftPane collapsed state.
        /// </summary>
        internal bool LeftPaneCollapsed
        {
            get { return m_leftPaneCollapsed; }
            set { m_leftPaneCollapsed = value; }
        }

        /// <summary>
        /// Split distance value
        /// </summary>
        internal int SplitDistance
        {
            // 0 until set. It is not checked against the panel minimum sizes stored below.
            get { return m_SplitDistance; }
            set { m_SplitDistance = value; }
        }

        /// <summary>
        /// Catogorized View
        /// </summary>
        internal bool CatogorizedView
        {
            get { return m_CatogorizedView; }
            set { m_CatogorizedView = value; }
        }

        /// <summary>
        /// Setting the Min height of the top panel1 (Script Tree View)
        /// </summary>
        internal int LeftMinPanel1MinSize
        {
            get { return m_leftMinPanel1MinSize; }
            set { m_leftMinPanel1MinSize = value; }
        }

        /// <summary>
        /// Setting the Min height for the bottom panel2 (Script Detail)
        /// </summary>
        internal int RightMinPanel2MinSize
        {
            get { return m_rightMinPanel2MinSize; }
            set { m_rightMinPanel2MinSize = value; }
        }

        /// <summary>
        /// Get or set the Maximized draw state of the dialog window.
        /// </summary>
        internal bool FormMaxmizedState
        {
            // A plain bool, so only maximized or not can be recorded. Minimized is not stored.
            get { return m_bFormWindowState; }
            set { m_bFormWindowState = value; }
        }

        /// <summary>
        /// Get or set the state of the structural view expander pane of the 
        /// named script detail panel
        /// </summary>
        internal bool NamedScriptDetailedPanelState
        {
            get { return m_bNamedScriptDetailedPanelState; }
            set { m_bNamedScriptDetailedPanelState = value; }
        }

        /// <summary>
        /// Get or set the state of structural view expander pane of the 
        /// pre defined script detail panel
        /// </summary>
        internal bool PreDefinedScriptDetailedPanelState
        {
            get { return m_bPreDefinedScriptDetailedPanelState; }
            set { m_bPreDefinedScriptDetailedPanelState = value; }
        }
        #region Private Class Data
        private bool m_leftPaneCollapsed;
        private int m_SplitDistance;
        private bool m_CatogorizedView;
        private int m_leftMinPanel1MinSize;
        private int m_rightMinPanel2MinSize;
        private bool m_bFormWindowState;
        private bool m_bNamedScriptDetailedPanelState;
        private bool m_bPreDefinedScriptDetailedPanelState;
        #endregion Private Class Data
    };

    /// <summary>
    /// Dialog Preference class for Editting Line Options
    /// </summary>
    internal sealed class aaLineOptionDialogPreferences : aaGenericDialogPreferences
    {
    };

    /// <summary>
    /// Dialog Preference Class for Editting the Transparency
    /// </summary>
    internal sealed class aaTransparencyDialogPreferences : aaGenericDialogPreferences
    {
    };

    /// <summary>
    /// Dialog Preference class for Pan and Zoom dialog
    /// </summary>
    internal sealed class aaPanZoomDialogPreferences : aaGenericDialogPreferences
    { };

    /// <summary>
    /// Dialog Preference class for Import dialog name
    /// </summary>
    internal sealed class aaImportSmartSymPreferences : aaGenericDialogPreferences
    { };

    /// <summary>
    /// Dialog Preference class for Select Symbol dialog name
    /// </summary>
    internal sealed class aaSelectSymbolPreferences : aaGenericDialogPreferences
    {
        /// <summary>
        /// Get or set the Maximized state of the dialog window.
        /// </summary>
        internal bool FormMaxmizedState
        {
            get { return m_bFormWindowState; }
            set { m_bFormWindowState = value; }
        }

        /// <summary>
        /// Split distance value
        /// </summary>
        internal int SplitDistance
        {
            get { return m_SplitDistance; }
            set { m_SplitDistance = value; }
        }
        #region Private Class Data
        private bool m_bFormWindowState;
        private int m_SplitDistance;
        #endregion
    };

    /// <summary>
    /// Dialog Preference class for Choosing Fill Style 
    /// For Rectangle, Circle, Polygon and Ellipse
    /// </summary>
    internal sealed class aaFillStyleDlgPreferences : aaGenericDialogPreferences
    { };

    /// <summary>
    /// Dialog Preference Class for Editting Configarable Interfonts
    /// </summary>
    internal sealed class aaEditFontMapDlgPreferences:aaGenericDialogPreferences
    {
        /// <summary>
        /// Specifies the status of save font mappings
        /// </summary>
        internal bool SaveMapping
        {
            get { return m_SaveMapping; }
            set { m_SaveMapping = value; }
        }

        /// <summary>
        /// Column Width
        /// </summary>
        internal int Column1Width { get => m_Column1Width; set => m_Column1Width = value; }

        /// <summary>
        /// Column Width
        /// </summary>
        internal int Column2Width { get => m_Column2Width; set => m_Column2Width = value; }

        #region Local Data
        /// <summary>
        /// The only preference in these classes that defaults to true.
        /// </summary>
        private bool m_SaveMapping = true;
        private int m_Column1Width;
        private int m_Column2Width;
        #endregion
    };

    /// <summary>
    /// Dialog Preference class for Symbol Properties dialog
    /// </summary>
    internal class aaSymbolPropertiesPreferences
    {
        /// <summary>
        /// Get or set the state of symbol properties expander pane
        /// </summary>
        internal bool LeftPaneCollapsed
        {
            // This class does not derive from aaGenericDialogPreferences, so it stores no dialog
            // size or position.
            get { return m_leftPaneCollapsed; }
            set { m_leftPaneCollapsed = value; }
        }

        /// <summary>
        /// Get or set the sort order of symbol properties
        /// </summary>
        internal SortOrder SortOrder
        {
            get { return m_sortOrder; }
            set { m_sortOrder = value; }
        }

        /// <summary>
        /// Get or set the sort column by which symbol properties is to be sorted
        /// </summary>
        internal int SortColumn
        {
            get { return m_sortColumn; }
            set { m_sortColumn = value; }
        }

        /// <summary>
        /// Get or set the split distance value for symbol properties expander pane
        /// </summary>
        internal int SplitDistance
        {
            get { return m_splitDistance; }
            set { m_splitDistance = value; }
        }

        /// <summary>
        /// Column width
        /// </summary>
        internal int Column1Width
        {
            get => m_Column1Width;
            set => m_Column1Width = value;
        }

        /// <summary>
        /// Column width
        /// </summary>
        internal int Column2Width
        {
            get => m_Column2Width;
            set => m_Column2Width = value;
        }

        /// <summary>
        /// Primary splitter location
        /// </summary>
        internal int PrimarySplitDistance { get => m_PrimarySplitDistance; set => m_PrimarySplitDistance = value; }
        #region Private Class Data
        private bool m_leftPaneCollapsed;
        private int m_sortColumn;
        private SortOrder m_sortOrder;
        private int m_splitDistance;
        private int m_Column1Width;
        private int m_Column2Width;
        private int m_PrimarySplitDistance;
        #endregion
    };

    /// <summary>
    /// Dialog Preference class for Symbol Properties dialog
    /// </summary>
    internal sealed class aaSymbolPropertiesDialogPreferences : aaGenericDialogPreferences
    {
        /// <summary>
        /// Get/Set the draw state of window.
        /// </summary>
        internal bool FormMaxmizedState
        {
            get { return m_bFormWindowState; }
            set { m_bFormWindowState = value; }
        }

        /// <summary>
        /// Function to add a page to the new page name collection.
        /// </summary>
        /// <param name="propertyPageName">Property page name of the symbol.</param>
        internal void AddPropertyPage(string propertyPageName)
        {
            // Duplicates and null are accepted. A name added twice needs two RemovePropertyPage
            // calls.
            m_PropertyPageNames.Add(propertyPageName);
        }

        /// <summary>
        /// Function to remove a page from the new page name collection.
        /// </summary>
        /// <param name="propertyPageName">Property page name of the symbol.</param>
        /// <returns>True if removed successfully else false.</returns>
        internal bool RemovePropertyPage(string propertyPageName)
        {
            bool bResult = false;
            if (m_PropertyPageNames.Contains(propertyPageName))
            {
                // Removes only the first matching entry and returns false when the name is absent.
                // Strings compare by ordinal, case-sensitive equality.
                bResult = m_PropertyPageNames.Remove(propertyPageName);
            }
            return bResult;
        }

        /// <summary>
        /// Function to check whether a page is present in the new page name collection.
        /// </summary>
        /// <param name="propertyPageName">Property page name of the symbol.</param>
        /// <returns>If page is present returns al true else false.</returns>
        internal bool ContainsPage(string propertyPageName)
        {
            // Case-sensitive, ordinal comparison.
            return m_PropertyPageNames.Contains(propertyPageName);
        }

        /// <summary>
        /// Function to clear all the pages from the new page name collection.
        /// </summary>
        internal void ClearPages()
        {
            m_PropertyPageNames.Clear();
        }

        #region Private Class Data
        private bool m_bFormWindowState;
        /// <summary>
        /// Created per instance, so the page list is never null.
        /// </summary>
        private System.Collections.Generic.List<string> m_PropertyPageNames = new System.Collections.Generic.List<string>();
        #endregion
    };

    /// <summary>
    /// Generic Dialog Page Preferences class
    /// </summary>
    internal class aaGenericPagePreferences
    {
        /// <summary>
        /// Get or set the split distance for property page.
        /// </summary>
        internal int SplitDistance
        {
            // Page preferences keep only a split distance, which is 0 until set.
            get { return m_SplitDistance; }
            set { m_SplitDistance = value; }
        }
        #region Private Class Data
        private int m_SplitDistance;
        #endregion
    };

    /// <summary>
    /// Dialog Page Preference class for Blink dialog
    /// </summary>
    internal sealed class aaBlinkPagePreferences : aaGenericPagePreferences
    { };

    /// <summary>
    /// Dialog Page Preference class for Visibility dialog
    /// </summary>
    internal sealed class aaVisibilityPagePreferences : aaGenericPagePreferences
    { };

    /// <summary>
    /// Dialog Page Preference class for FillHorizontal dialog
    /// </summary>
    internal sealed class aaFillHorizontalPagePreferences : aaGenericPagePreferences
    { };

    /// <summary>
    /// Dialog Page Preference class for Fillvertical dialog
    /// </summary>
    internal sealed class aaFillVerticalPagePreferences : aaGenericPagePreferences
    { };

    /// <summary>
    /// Dialog Page Preference class for Locationhorizontal dialog
    /// </summary>
    internal sealed class aaLocationHorizontalPagePreferences : aaGenericPagePreferences
    { };

    /// <summary>
    /// Dialog Page Preference class for LocationVertical dialog
    /// </summary>
    internal sealed class aaLocationVerticalPagePreferences : aaGenericPagePreferences
    { };

    /// <summary>
    /// Dialog Page Preference class for Width dialog
    /// </summary>
    internal sealed class aaWidthPagePreferences : aaGenericPagePreferences
    { };

    /// <summary>
    /// Dialog Page Preference class for Height dialog
    /// </summary>
    internal sealed class aaHeightPagePreferences : aaGenericPagePreferences
    { };

    /// <summary>
    /// Dialog Page Preference class for Orientation dialog
    /// </summary>
    internal sealed class aaOrientationPagePreferences : aaGenericPagePreferences
    { };

    /// <summary>
    /// Dialog Page Preference class for ToolTip dialog
    /// </summary>
    internal sealed class aaTooltipPagePreferences : aaGenericPagePreferences
    { };
}
