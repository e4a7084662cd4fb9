/*
 * Adapts a custom animation's own configuration control to the animation editor's page model.
 * Initialize takes the editor and animation, subscribes to the animation's UpdateStatus, Compiling
 * and Clearing events, picks up its custom control, and sets up a page-owned Galaxy browser
 * settings object. Every later call into the custom control (initialize, theme update, commit,
 * cancel, validate, clear, error query) is wrapped so that an exception is only logged. The custom
 * control calls back through the site members to report error changes, open the Galaxy browser and
 * read the read-only flag. Dispose undoes the subscriptions Initialize made and releases the
 * browser settings.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;

using ElleLix;
using ElleLix.Diagnostics;
using ElleLix.CommonUI;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.AnimationEditor
{
/// <summary>
/// Keeps this page class out of the designer toolbox.
/// </summary>
[ToolboxItem(false)]
public class aaCustomPage :
    IAnimationPage, IDisposable, IAnimationControl, ICustomConfigurationSite
{

    #region Local variables

    private aaAnimationType                  m_type;
    private aaCustomAnimation                m_animation;
    /// <summary>
    /// Null when the animation is not an aaCustomAnimation or supplies no custom control, so every
    /// use below checks it first.
    /// </summary>
    private ICustomConfigurationControl      m_customConfigControl;
    /// <summary>
    /// Built on first read of AnimationPage and cached after that.
    /// </summary>
    private Control                          m_control = null;
    private IAnimationEditor                 m_animationEditor = null;
    /// <summary>
    /// Set up in Initialize and partly reset by every ShowGalaxyBrowser call, so settings from one
    /// browse carry into the next except the fields that call assigns; disposed in Dispose.
    /// </summary>
    private aaGalaxyBrowserInitialization    m_galBrowserInit;
        
    #endregion

    #region Constructors and Destructors

    public aaCustomPage(aaAnimationType type)
    {    
        m_type = type;
    }

    /// <summary>
    /// Unsubscribing matters because the animation's event delegates hold references to this page
    /// and would otherwise keep calling its handlers after disposal.
    /// </summary>
    public void Dispose()
    {
         if (m_animation != null)
         {
            m_animation.UpdateStatus -= OnUpdateStatus;
            m_animation.Compiling -= OnAnimationCompiling;
            m_animation.Clearing  -= OnAnimationClearing;
            m_animation          = null;
         }

         m_customConfigControl = null;

         m_control = null;

         m_animationEditor = null;

         if (null != m_galBrowserInit)
         {
             m_galBrowserInit.Dispose();
             m_galBrowserInit = null;
         }
    }

    #endregion

    #region IAnimationPage Members

    public aaAnimationControlList GetSupportedTabs()
    {
        // Returns no tab list.
        return null;
    }

    public void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
    {
        // Any other animation type leaves m_animation null, so no events are hooked, no custom
        // control is taken, and the page later falls back to a blank DefaultControl.
        m_animation        = animation as aaCustomAnimation;
        // Must not be null, since its GalaxyBrowserInit is read a few lines below without a check.
        m_animationEditor  = animationEditor;
        
        if (null != m_animation)
        {
           m_animation.UpdateStatus            += OnUpdateStatus;
           m_animation.Compiling               += OnAnimationCompiling;
           m_animation.Clearing                += OnAnimationClearing;
           m_customConfigControl                = m_animation.CustomControl;
        }
       
        //clone the Galaxy browser initialization object and save it locally for local modification
        m_galBrowserInit                        = m_animationEditor.GalaxyBrowserInit.Clone();
        // Without a custom animation, the graphic element that came with the editor's settings is
        // kept.
        m_galBrowserInit.GraphicElement         = (null != m_animation) ? m_animation.GraphicElement : m_galBrowserInit.GraphicElement;
        // Fixed browser settings for choosing expressions in an animation compile context rather
        // than for object symbols.
        m_galBrowserInit.ExpressionEditType     = aaExpressionEditType.Expression;
        m_galBrowserInit.IsObjectSymbol         = false;
        m_galBrowserInit.CompileContext         = aaCompileContext.aaContext_Animation;

        if (m_customConfigControl != null)
        {
            try
            {
                // The page passes itself as the site, which is how the control reaches
                // ErrorStateChanged, ShowGalaxyBrowser and IsReadOnly.
                m_customConfigControl.Initialize(this);
            }
            catch (Exception exc)
            {
                // The failure is only traced, so Initialize still returns normally and the page
                // remains usable.
                Logger.LogTrace(string.Format("Exception when calling Initialize on {0}-{1}", m_customConfigControl.GetType(), exc));
            }
        }
    }

    /// <summary>
    /// These interface members do no work here; the custom control is driven only through the
    /// wrapped calls in this class.
    /// </summary>
    public void LoadData()
    {
    }

    public void SaveData()
    {
    }

    public void SaveVariables()
    {
    }

    public void LoadGraphicElementData(aaGraphicElement graphicElement)
    {
    }

    public void SaveGraphicElementData(aaGraphicElement graphicElement)
    {
    }

    public void UpdateErrorStatus()
    {
    }

    public void UpdateThemeColors()
    {
        if (m_customConfigControl != null)
        {
            try
            {
                m_customConfigControl.UpdateThemeColors();
            }
            catch (Exception exc)
            {
                Logger.LogTrace(string.Format("Exception when calling UpdateThemeColors on {0}-{1}", m_customConfigControl.GetType(), exc));
            }
        }
    }

    public Control AnimationPage
    {
        get
        {
            // The first read decides the page: the custom control if it is also a WinForms
            // Control, otherwise a blank DefaultControl; later reads return that same object.
            if (m_control == null)
            {
                m_control = m_customConfigControl as Control;

                if (m_control == null)
                {
                    m_control = new DefaultControl();
                }
            }

            return m_control;
        }
    }

    public IAnimationControl CurrentControl
    {
        get
        {
            // The page serves as its own current animation control.
            return this;
        }
    }


    /// <summary>
    /// Forwards a commit to the custom control, logging rather than rethrowing any exception.
    /// </summary>
    internal void Commit()
    {
        if (m_customConfigControl != null)
        {
            try
            {
                m_customConfigControl.Commit();
            }
            catch (Exception exc)
            {
                Logger.LogTrace(string.Format("Exception when calling Commit on {0}-{1}", m_customConfigControl.GetType(), exc));
            }
        }
    }

    internal void Cancel()
    {
        if (m_customConfigControl != null)
        {
            try
            {
                m_customConfigControl.Cancel();
            }
            catch (Exception exc)
            {
                Logger.LogTrace(string.Format("Exception when calling Cancel on {0}-{1}", m_customConfigControl.GetType(), exc));
            }
        }
    }

    #endregion

    /// <summary>
    /// Compiling the animation triggers validation in the custom control.
    /// </summary>
    private void OnAnimationCompiling(object sender, EventArgs args)
    {
        if (m_customConfigControl != null)
        {
            try
            {
                m_customConfigControl.Validate();
            }
            catch (Exception exc)
            {
                Logger.LogTrace(string.Format("Exception when calling Validate on {0}-{1}", m_customConfigControl.GetType(), exc));
            }
        }
    }

    /// <summary>
    /// Clearing the animation asks the custom control to clear its own state.
    /// </summary>
    private void OnAnimationClearing(object sender, EventArgs e)
    {
        if (m_customConfigControl != null)
        {
            try
            {
                m_customConfigControl.Clear();
            }
            catch (Exception exc)
            {
                Logger.LogTrace(string.Format("Exception when calling Clear on {0}-{1}", m_customConfigControl.GetType(), exc));
            }
        }
    }

    /// <summary>
    /// Copies the control's HasErrors into the event arguments for the animation to read; if that
    /// throws, the arguments keep whatever value they had.
    /// </summary>
    private void OnUpdateStatus(object sender, aaCustomAnimation.StatusEventArgs args)
    {
        if (m_customConfigControl != null)
        {
            try
            {
                args.HasErrors = m_customConfigControl.HasErrors;
            }
            catch (Exception exc)
            {
                Logger.LogTrace(string.Format("Exception when calling HasErrors on {0}-{1}", m_customConfigControl.GetType(), exc));
            }
        }
    }

    #region ICustomConfigurationSite members
    public void ErrorStateChanged()
    {
        // Always reports the change to the editor with a true argument.
        m_animationEditor.ErrorStateChanged(true);
    }

    public string ShowGalaxyBrowser(GalaxyBrowserInitParams initparams)
    {
        m_galBrowserInit.InitialSelection = initparams.InitialSelection;
        // Only AttributeType.All maps to Any; every other filter value narrows the browser to
        // Analog attributes.
        m_galBrowserInit.AttributeFilterType = (initparams.AttributeFilter == AttributeType.All) ?
                                            aaAttributeFilterType.Any :
                                            aaAttributeFilterType.Analog;

        // Custom and GraphicProperty map to their matching display types; any other value turns
        // the element display off.
        switch (initparams.GraphicPropertyFilter)
        {
            case GraphicPropertyType.Custom:
                m_galBrowserInit.ElementBrowserDisplayType = aaElementBrowserDisplayType.CustomProperties;
                break;
            case GraphicPropertyType.GraphicProperty:
                m_galBrowserInit.ElementBrowserDisplayType = aaElementBrowserDisplayType.GraphicProperties;
                break;
            default:
                m_galBrowserInit.ElementBrowserDisplayType = aaElementBrowserDisplayType.None;
                break;
        }

        // Returns whatever string the browser returns for the selection.
        return aaGalaxyBrowser.ShowGalaxyBrowser(m_galBrowserInit);
    }

    public bool IsReadOnly
    {
        get
        {
            return m_animationEditor.IsReadOnly;           
        }
    }

    public Control AnimationControl
    {
        // Same object as AnimationPage, so reading either one can create the cached control.
        get { return this.AnimationPage; }
    }

    public Control DefaultControl
    {
        get { return null; }
    }

    #endregion

}

/// <summary>
/// Used for showing blank pages in the animation editor
/// </summary>
public class DefaultControl : aaAnimationControl
{
    private System.ComponentModel.IContainer components = null;

    public DefaultControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Disposes the designer container before the base class cleanup.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
    }
}

}
