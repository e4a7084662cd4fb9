/*
 * Hosts an enum list editor inside a WinCC animation page and keeps the page's splitter position
 * on the graphic element being edited. Initialize, LoadData, SaveData and UpdateErrorStatus each
 * call the base page first and the embedded list control second. On Load the preferences object is
 * fetched from, or created in, the element's shared ambient data under the
 * LBEnumControlPagePreferences key. LoadData applies its SplitDistance, and SaveVariables stores
 * the current one. A change of the value expression also makes the list control refresh its items.
 */
using System;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    public partial class BaseEnumListControl : WinCCControlTemplate
    {
        /// <summary>
        /// Cached by the Load handler from the animation; while it is null SaveVariables does
        /// nothing.
        /// </summary>
        private aaGraphicElement m_GraphicElement;
        /// <summary>
        /// Shared through the element's ambient data, so a later page for the same element reads
        /// back the stored splitter distance.
        /// </summary>
        private aaListBoxEnumControlPagePreferences m_ListBoxEnumControlPagePreference = null;

        public BaseEnumListControl()
        {
            InitializeComponent();

            // Both handlers are unhooked again in Dispose when disposing is true.
            this.Load += new EventHandler(BaseEnumListControl_Load);
            this.SizeChanged += new EventHandler(BaseEnumListControl_SizeChanged);
        }

        /// <summary>
        /// Every resize of the page calls AdjustPosition.
        /// </summary>
        private void BaseEnumListControl_SizeChanged(object sender, System.EventArgs e)
        {
            AdjustPosition();
        }

        private void BaseEnumListControl_Load(object sender, System.EventArgs e)
        {
            // If m_animation is still null when the control loads, no preferences are cached, so
            // Initialize has to run first.
            if (m_animation != null)
            {
                m_GraphicElement = m_animation.GraphicElement;
                if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
                {
                    // The as cast gives null both when no entry exists and when the entry has
                    // another type; in either case a fresh object is created and stored under the
                    // key.
                    m_ListBoxEnumControlPagePreference = m_GraphicElement.SharedAmbientData
                        .GetData(aaSharedAmbientData.aaSharedDataKey.LBEnumControlPagePreferences)
                            as aaListBoxEnumControlPagePreferences;
                    if (m_ListBoxEnumControlPagePreference == null)
                    {
                        m_ListBoxEnumControlPagePreference = new aaListBoxEnumControlPagePreferences();
                        if (m_ListBoxEnumControlPagePreference != null)
                        {
                            m_GraphicElement.SharedAmbientData
                                    .SetData(aaSharedAmbientData.aaSharedDataKey.LBEnumControlPagePreferences,
                                              m_ListBoxEnumControlPagePreference);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Override the Initialize method of the base class and makes sure the member variables
        /// are also initialized
        /// </summary>
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);

            // Initialize the member variables
            m_ctrlList.Initialize(animationEditor, animation);
        }
        

        #region IChildControl implementation

        public override void LoadData()
        {
            // AnimationSourceControl
            base.LoadData();

            // LoadEnumListControl
            m_ctrlList.LoadData();

            if (m_ListBoxEnumControlPagePreference != null)
            {
                int splitDist = m_ListBoxEnumControlPagePreference.SplitDistance;
                // Zero or a negative value keeps the designer's splitter position.
                if (splitDist > 0)
                {
                    // The SplitterDistance setter throws when the value is outside what the
                    // current container size allows, for example a distance stored from a wider
                    // page; the error is logged and loading goes on.
                    try
                    {
                        m_splitContainer.SplitterDistance = splitDist;
                    }
                    catch (Exception ex)
                    {
                        string msg = string.Format(
                            "Error: ListBox Enum Control animation session variable settings failed " +
                            "for the following reason: '{0}'", ex.ToString());
                        Logger.LogError(msg);
                    }
                }
            }
        }

        public override void SaveData()
        {
            // AnimationSourceControl
            base.SaveData();

            // SaveEnumListControl
            m_ctrlList.SaveData();
        }

        /// <summary>
        /// Save the list box control dialog session variables if any are available.
        /// </summary>
        public override void SaveVariables()
        {
            // exit if element is null or ambient data is not initialized.
            if (m_GraphicElement != null)
            {
                // Without ambient data there is nowhere to keep the preferences, so nothing is
                // created or saved.
                if (m_GraphicElement.SharedAmbientData == null)
                {
                    return;
                }
                if (m_ListBoxEnumControlPagePreference == null)
                {
                    m_ListBoxEnumControlPagePreference = new aaListBoxEnumControlPagePreferences();
                }

                if (m_ListBoxEnumControlPagePreference != null)
                {
                    // Save to element
                    m_GraphicElement.SharedAmbientData.SetData(
                        ElleLix.Visualization.GraphicLibrary.aaSharedAmbientData.aaSharedDataKey.LBEnumControlPagePreferences,
                        m_ListBoxEnumControlPagePreference);
                    // The distance is written into the same object that was just passed to
                    // SetData, so the entry under the key holds the current splitter position.
                    m_ListBoxEnumControlPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                    
                }
            }
        }

        /// <summary>
        /// Do the update of the error labels.
        /// </summary>
        public override void UpdateErrorStatus()
        {
            // AnimationSourceControl
            base.UpdateErrorStatus();

            // EnumListControl
            m_ctrlList.UpdateErrorStatus();
        }

        /// <summary>
        /// The list control refreshes after the base handler has run, so its items are rebuilt each
        /// time the value expression changes.
        /// </summary>
        protected override void OnValueExpressionChanged()
        {
            // Refresh "Selected Item" combo box contents
            base.OnValueExpressionChanged();

            // Refresh the contents
            m_ctrlList.RefreshItems();
        }

        #endregion

    }
}
