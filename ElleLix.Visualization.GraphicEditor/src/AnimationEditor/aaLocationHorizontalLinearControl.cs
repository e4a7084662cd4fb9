using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;
using Diagnostics = ElleLix.Diagnostics;

namespace ElleLix.Visualization.AnimationEditor
{
    public partial class aaLocationHorizontalLinearControl : aaLocationLinearControl
    {
        /// <summary>
        /// This holds the split position per element, stored in the element's SharedAmbientData
        /// under HorLinearLocationPage. It is null until the Load handler runs on an element that
        /// has shared data.
        /// </summary>
        aaGraphicElement m_GraphicElement = null;
        private aaLocationHorizontalPagePreferences m_LocationHorizontalPagePreference;

        public aaLocationHorizontalLinearControl()
        {
            InitializeComponent();
            // The preference is fetched on Load, not here, because it reads m_animation, which
            // nothing has set when the constructor runs.
            Load += new EventHandler(aaLocationHorizontalLinearControl_Load);
        }

        private void aaLocationHorizontalLinearControl_Load(object sender, EventArgs e)
        {
            if (m_animation != null)
            {
                m_GraphicElement = m_animation.GraphicElement;
                if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
                {
                    // A missing or mistyped entry reads as null and is replaced below. The
                    // replacement is registered at once so later reads under the same key find it.
                    m_LocationHorizontalPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.HorLinearLocationPage) as aaLocationHorizontalPagePreferences;

                    //If the storing object is not already instantiated, instantiate it and associate it with the
                    //destination element's SharedAmbientData.
                    if (m_LocationHorizontalPagePreference == null)
                    {
                        m_LocationHorizontalPagePreference = new aaLocationHorizontalPagePreferences();
                        if (m_LocationHorizontalPagePreference != null)
                        {
                            m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.HorLinearLocationPage,
                                                                       m_LocationHorizontalPagePreference);
                        }
                    }
                }
            }
        }

        // save the UI control's data to the animation
        public override void SaveData()
        {
            // save base class's data first
            base.SaveData();

            // base.SaveData runs first, so this type assignment is the last write. An animation
            // that is not a location animation is left as the base saved it.
            aaLocationAnimationBase locationAni = m_animation as aaLocationAnimationBase;
            if (locationAni == null)
                return;

            // set the specific animation type
            locationAni.LocationType = aaLocationType.aaLocationHorizontalLinear;
        }

        /// <summary>
        /// The animation editor is about to close through an OK event.  If the control has any value
        /// it wishes to be persisted for the next session, it should do that here. An example is the
        /// slider position on the Location animation.  Look to the 
        /// aaLocationHorizontalLinearControl.cs[Designer] file for an example
        /// </summary>
        public override void SaveVariables()
        {
            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData == null)
                    return;

                //If there is nothing in the A.D. for LHLER, create a new preference.
                if (m_LocationHorizontalPagePreference == null)
                {
                    m_LocationHorizontalPagePreference = new aaLocationHorizontalPagePreferences();
                }

                if (m_LocationHorizontalPagePreference != null)
                {
                    //Store the preferences in the A.D. object.
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.HorLinearLocationPage,
                                                               m_LocationHorizontalPagePreference);
                    // The splitter position is captured at OK time, so the next LoadData on this
                    // element restores the divider.
                    m_LocationHorizontalPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }
        }

        /// <summary>
        /// Load data from a fill animation into the controls
        /// </summary>
        public override void LoadData()
        {
            // load base class's data first
            base.LoadData();

            aaLocationAnimationBase locationAni = m_animation as aaLocationAnimationBase;
            if (locationAni == null)
                return;

            // The split is restored only for a location animation, after base.LoadData. A value of
            // zero or less is not applied.
            if (m_LocationHorizontalPagePreference != null)
            {
                int splitDistance = m_LocationHorizontalPagePreference.SplitDistance;
                if (splitDistance > 0)
                {
                    // SplitterDistance throws when the value does not fit the current layout. The
                    // error is logged and the designer position is kept.
                    try
                    {
                        m_splitContainer.SplitterDistance = splitDistance;
                    }
                    catch (Exception ex)
                    {
                        string sLogMessage = string.Format(@"Error: Location Horizontal animation session variable settings failed for the following reason: '{0}'", ex.ToString());
                        Diagnostics.Logger.LogError(sLogMessage);
                    }
                }
            }
        }
    }
}
