/*
 * Hosts a Windows Forms control as an element of a graphic: it loads the control's type by
 * reflection from a vendor assembly and keeps the control, its saved property values and its
 * layout in step with the element. CreateClientControl resolves the reference to an assembly path
 * and instantiates the type. It then caches the property maps and records the dependent
 * assemblies, which the AppDomain resolve handler serves from the loaded-assemblies map. Save and
 * LoadControl persist a header and then either a tree of browsable control property values or an
 * opaque, length-prefixed block written by an IWellKnownClientControl; ReloadPendingGraphics
 * replays that same format to rebuild the control. Dock, Anchor, SetBounds and AdjustControlSize
 * keep the element's base rectangle and the control's real size together. At runtime the element
 * is a polled property source that reports changes through PropertyValueChanged.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Resources;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using System.Xml;
using System.Diagnostics;
using Microsoft.Win32;

using ElleLix.Visualization.GraphicLibrary.Common;
using ElleLix.Visualization.GraphicLibrary.CommonControls;
using ElleLix.Visualization.GraphicLibraryPublic;
using ElleLix.Visualization.GraphicLibraryInternal;
using ElleLix.Diagnostics;
using ElleLix.Configuration.GraphicHelper;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.ExceptionServices;
namespace ElleLix.Visualization.GraphicLibrary
{
    public class aaEmbeddedClientControl : aaControlBase, IaaRuntimePropertyProvider, ISite, IServiceProvider, IArrangedElement, IGraphicSite, IExpressionCreator, IUpdateErrorStatus, IUndoRedoService, IControlContext, IContainerHost
    {
        /// <summary>
        /// Shared by every instance and filled from the registry by the first constructor that
        /// finds it empty. While the registry value is absent, each new instance retries the
        /// lookup.
        /// </summary>
        static internal string m_ClientControlsDir = string.Empty;
        #region Core

        protected string m_assemblyName = string.Empty;
        protected string m_controlName = string.Empty;
        protected string m_vendorName = string.Empty;
        protected string m_fileVersion = string.Empty;
        /// <summary>
        /// Reference of the form "type:name". It is compared case-insensitively with master-change
        /// and rename notifications, and it is the fallback key for locating the control when the
        /// lookup index cannot be used.
        /// </summary>
        protected string m_strVEReference = string.Empty;
        /// <summary>
        /// Index into the owning container's embedded visual element map. -1 makes
        /// CreateControlOnLoad build the reference from m_strVEReference instead; it is reset to -1
        /// on rename, reload, duplicate and paste.
        /// </summary>
        protected int m_lookupIndex = -1;
        protected IComponentChangeService m_ComponentChangeService;
        protected IGraphicContainerHost m_graphicContainerHost;
        protected ResolveEventHandler m_ResolveAssemblyEventHandler;

        private Type m_TypeClientControl = null;
        private aaPropertyDictionary m_mapControlProperties = null;
        private aaPropertyDictionary m_mapFlatProperties = null;
        private aaPropertyDictionary m_mapBrowseableProperties = null;
        private aaControlPropertyInfo m_propInfoRoot = null;
        /// <summary>
        /// File locations exposed by DependantAssemblies: the main assembly comes first and the
        /// assembly defining Color comes last, see PopulateDependentAssemblies.
        /// </summary>
        private List<string> m_dependentAssemblies = null;
        /// <summary>
        /// Maps an assembly full name to the loaded Assembly. OnCurrentDomainAssemblyResolve and
        /// CreateCollectionItem look names up here before trying anything else.
        /// </summary>
        private Hashtable m_names2LoadedAssembliesMap = null;
        /// <summary>
        /// Set when a master graphic this element references changes. HasPendingGraphics reports
        /// it, and ReloadPendingGraphics clears it after rebuilding.
        /// </summary>
        private bool m_bClientControlChanged;
        private string m_controlDisplayName = string.Empty;
        /// <summary>
        /// Cache built once by PopulateProperties and released in DisposeControlData, so after a
        /// reload the descriptors are rebuilt for the new type.
        /// </summary>
        protected PropertyDescriptorCollection m_aggregatePropertyDescriptors;
        /// <summary>
        /// Last captured or loaded tree of property values. Save writes it, LoadControlPropertyTree
        /// replays it, and AdjustControlSize replays its Multiline entry.
        /// </summary>
        private PropertyData m_dataTreeProperties = null;
        /// <summary>
        /// Result of the last OnPropsChanged posted to the control's thread, kept so
        /// OnControlInvalidated does not queue another call while one is still pending.
        /// </summary>
        private IAsyncResult m_resultInvokeSnapshot = null;

        /// <summary>
        /// True while a size change is driven by docking, anchoring or SetBounds;
        /// UpdateOriginalBounds then leaves m_originalBaseRect untouched.
        /// </summary>
        protected bool m_layoutRelatedSizeChange = false;
        private bool m_clientControlVisualElementLoaded = false;

        /// <summary>
        /// Rectangle the control had when it was created or loaded; SetOriginalSize restores its
        /// size.
        /// </summary>
        protected aaRectangleStruct m_originalControlRect;
        /// <summary>
        /// Raised when the control assembly's file version differs from the one saved with the
        /// element.
        /// </summary>
        protected internal bool m_regenerateSnapShot;
        /// <summary>
        /// Opaque configuration bytes of a well-known control, kept so Save can write them back
        /// even when no IWellKnownClientControl instance is available to produce them.
        /// </summary>
        protected byte[] m_bPrivateData;
        private aaExpressionSubscription m_ExpressionSubscription;
        /// <summary>
        /// Passed with every undo request the control raises, telling the container whether an undo
        /// is already being processed.
        /// </summary>
        internal bool m_bProcessingWKCCUndo;

        /// <summary>
        /// Distances from the element's base rectangle to the owning container's display rectangle,
        /// filled per anchored edge by UpdateAnchorDistances and returned by
        /// AnchoredPixelsDistances.
        /// </summary>
        private float m_anchoredPixelsToTop;
        private float m_anchoredPixelsToBottom;
        private float m_anchoredPixelsToRight;
        private float m_anchoredPixelsToLeft;
        /// <summary>
        /// Size recorded by SetControlSize before the control is attached;
        /// LoadClientControlFromAssembly resizes to it when the control is recreated.
        /// </summary>
        private Size m_baseRectSize;

        #region Constants
        private const string FS_MAGELLAN_PROGRAMSDIR = "RootPath";
        private const string FS_PLATFORMCFG_ROOT = "SOFTWARE\\ElleLix\\Framework\\";
        /// <summary>
        /// A simple value whose text equals this one-character null string is not stored by
        /// ConstructSimplePropertyData.
        /// </summary>
        private const string STR_TERMINATOR = "\0";
        private const string NodeName = "EmbeddedClientControl";
        #endregion Constants



        /// <summary>
        /// Creates the Embedded client control.
        /// </summary>
        /// 
        internal aaEmbeddedClientControl(IGraphicContainerHost host)
        {
            this.m_type = aaGraphicElementType.EmbeddedClientControl;
            Logger.LogTrace("Enter aaEmbeddedClientControl constructor");

            this.m_graphicContainerHost = host;
            InitControlData();

            if (m_ClientControlsDir == string.Empty)
            {
                InitializeRootPath();
            }

            // The resolve handler is attached to the whole AppDomain and is answered from this
            // instance's loaded-assemblies map. Dispose detaches it, so an instance that is never
            // disposed stays registered.
            this.m_ResolveAssemblyEventHandler = new ResolveEventHandler(this.OnCurrentDomainAssemblyResolve);
            AppDomain.CurrentDomain.AssemblyResolve += this.m_ResolveAssemblyEventHandler;

            Logger.LogTrace("Exit aaEmbeddedClientControl constructor");
        }

        /// <summary>
        /// Reports transparency from the live window's extended style: true only when the
        /// WS_EX_TRANSPARENT bit is set. Reading Handle creates the control's window if it does not
        /// exist yet.
        /// </summary>
        public override bool SupportsTransparencyEx
        {
            get {
                if (null != m_control)
                {
                    int windowLong = Win32.GetWindowLong(m_control.Handle.ToInt32(), (int)Win32.GetWindowLongIndex.GWL_EXSTYLE);
                    if ((windowLong & Win32.WS_EX_TRANSPARENT) == Win32.WS_EX_TRANSPARENT)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Resets the cached property maps to null and creates fresh, empty polling and dependency
        /// collections. Called by the constructor and by ReloadPendingGraphics between tearing down
        /// and reloading.
        /// </summary>
        private void InitControlData()
        {
            this.m_propInfoRoot = null;
            this.m_mapControlProperties = null;
            this.m_mapFlatProperties = null;
            this.m_mapBrowseableProperties = null;
            this.m_lstPropertiesToPoll = new ArrayList();

            this.m_dependentAssemblies = new List<string>();
            this.m_names2LoadedAssembliesMap = new Hashtable();
        }

        /// <summary>
        /// Reads the root folder, whose vendor subfolders hold client control assemblies, from the
        /// local machine registry. When the key or value is absent, m_ClientControlsDir stays empty
        /// and later paths start at the vendor folder name.
        /// </summary>
        private void InitializeRootPath()
        {
            // Get the system path
            RegistryKey platformKey = Registry.LocalMachine.OpenSubKey(FS_PLATFORMCFG_ROOT);

            if (platformKey != null)
            {
                object val = platformKey.GetValue(FS_MAGELLAN_PROGRAMSDIR);
                if (val != null)
                {
                    // set the client control path.
                    m_ClientControlsDir = (string) val;
                }

                platformKey.Close();
            }
        }

        /// <summary>
        /// Tears down in a fixed order: control data and its shared registrations, the AppDomain
        /// resolve handler, the designer change subscription, the host link, and finally the base
        /// element.
        /// </summary>
        public override void Dispose()
        {
            DisposeControlData();

            if (null != m_ResolveAssemblyEventHandler)
            {
                AppDomain.CurrentDomain.AssemblyResolve -= this.m_ResolveAssemblyEventHandler;
                m_ResolveAssemblyEventHandler = null;
            }

            if (null != m_ComponentChangeService)
            {
                // Removing a newly created delegate works because delegates bound to the same
                // method and target compare equal.
                m_ComponentChangeService.ComponentChanged -= new ComponentChangedEventHandler(OnComponentChanged);
            }

            this.m_graphicContainerHost = null;

            base.Dispose();
        }

        /// <summary>
        /// Drops every cache tied to the current control type and instance so that a different type
        /// can be loaded. ReloadPendingGraphics and Dispose both rely on this.
        /// </summary>
        private void DisposeControlData()
        {
            if (null != m_propInfoRoot)
            {
                // Clears the values the root property info holds for this control, so the shared
                // property info no longer references it.
                m_propInfoRoot.ClearPropertyValues(m_control);
                m_propInfoRoot = null;
            }
            m_mgrSubscription = null;
            if (null != m_mapControlProperties)
            {
                m_mapControlProperties = null;
            }
            m_mapFlatProperties = null;
            if (null != m_mapBrowseableProperties)
            {
                m_mapBrowseableProperties = null;
            }
            if (null != m_aggregatePropertyDescriptors)
            {
                m_aggregatePropertyDescriptors.Clear();
                m_aggregatePropertyDescriptors = null;
            }
            if (null != m_dependentAssemblies)
            {
                m_dependentAssemblies.Clear();
                m_dependentAssemblies = null;
            }
            if (null != m_names2LoadedAssembliesMap)
            {
                m_names2LoadedAssembliesMap.Clear();
                m_names2LoadedAssembliesMap = null;
            }
            // While CheckForPropertyChanges is enumerating m_lstPropertiesToPoll, the list is not
            // cleared here; the flag asks that method to call DisposePropertiesData once its loop
            // ends.
            if (this.bUpdatePropertiesIsInProgress)
            {
                this.bDisposePropertiesDataPending = true;
            }
            else
            {
                DisposePropertiesData();                
            }
            this.m_resultInvokeSnapshot = null;
            if (null != m_control)
            {
                m_control.Invalidated -= new InvalidateEventHandler(OnControlInvalidated);
                // Undoes the AddControlInstance and AddControlTypeReference registrations made in
                // CreateClientControl.
                aaControlPropertyInfo.RemoveControlInstance(m_control);
            }
            if (null != this.m_TypeClientControl)
            {
                aaControlPropertyInfo.RemoveControlTypeReference(m_TypeClientControl);
            }
            this.m_bPrivateData = null;
            this.m_TypeClientControl = null;
            this.m_dataTreeProperties = null;
            if (null != m_ComponentChangeService)
            {
                m_ComponentChangeService.ComponentChanged -= new ComponentChangedEventHandler(OnComponentChanged);
            }
            m_ComponentChangeService = null;
            m_arrCustomConfigurations = null;
            m_arrCustomAnimationTypes = null;

        }

        /// <summary>
        /// Releases the polling list and clears the pending flag. It is reached directly, or
        /// deferred through CheckForPropertyChanges.
        /// </summary>
        private void DisposePropertiesData()
        {
            if (null != m_lstPropertiesToPoll)
            {
                m_lstPropertiesToPoll.Clear();
                m_lstPropertiesToPoll = null;
            }

            this.bDisposePropertiesDataPending = false;
        }

        #endregion Core
        #region aaEmbeddedReference Reference

        public override bool SupportChangePropagation
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Case-insensitive comparison of the full reference, type prefix included.
        /// </summary>
        internal override bool IsGraphicReferenced(string absoluteGraphicReference)
        {
            bool bReferenced = false;

            if (String.Compare(m_strVEReference, absoluteGraphicReference, true) == 0)
                bReferenced = true;

            return bReferenced;
        }

        /// <summary>
        /// Adds this element's reference once, keyed by the full string, with its type and name
        /// split at the colon; for example "T:Pump" yields Type "T" and Name "Pump". Null
        /// arguments, an empty reference or an existing key add nothing.
        /// </summary>
        internal override void GetAllEmbeddedGraphicReferences(
            System.Collections.Generic.Dictionary<string, ElleLix.Visualization.GraphicLibraryInternal.IaaVisualElementReference> embeddedGraphicList,
            ElleLix.Visualization.GraphicLibraryInternal.IaaGalaxyGraphics galaxyGraphics)
        {
            if (embeddedGraphicList == null || galaxyGraphics == null)
                return;

            if (this.m_strVEReference != null && this.m_strVEReference != String.Empty && !embeddedGraphicList.ContainsKey(this.m_strVEReference))
            {
                IaaVisualElementReference newVisual = galaxyGraphics.CreateVisualElementReference();

                if (newVisual != null)
                {
                    string[] splits = this.m_strVEReference.Split(new char[] { ':' });
                    newVisual.Type = splits[0];
                    newVisual.Name = splits[1];

                    // If a Client Control is embedded directly in a Symbol there is no way to specify the Object Context in the Client Control Dialog
                    // so we default the ContextObject value to String.Empty.
                    // We therefore also need to handle in aaEmbeddedClientControl load static and load dynamic 
                    // This was done to stop improper evaluation in aaSymbolEditor "Copy Reference To Clipboard" method which was using Expression the IAanimationContext
                    // Also see commit SVN115676
                    newVisual.ContextObject = String.Empty;

                    embeddedGraphicList.Add(this.m_strVEReference, newVisual);
                }
            }
        }

        /// <summary>
        /// The stored reference is already absolute, so the work is delegated.
        /// </summary>
        internal override void GetAllEmbeddedGraphicAbsoluteReferences(
            System.Collections.Generic.Dictionary<string, ElleLix.Visualization.GraphicLibraryInternal.IaaVisualElementReference> embeddedGraphicList,
            ElleLix.Visualization.GraphicLibraryInternal.IaaGalaxyGraphics galaxyGraphics)
        {
            GetAllEmbeddedGraphicReferences(embeddedGraphicList, galaxyGraphics);
        }
        #endregion aaEmbeddedReference Reference

  
        #region aaEmbeddedClientControl Reference
        public override bool HasPendingGraphics()
        {
            return this.m_bClientControlChanged;
        }

        /// <summary>
        /// Rebuilds the control by round-tripping the element through its own binary format. Save
        /// writes to memory, and every control-related cache and animation binding is disposed. The
        /// collections are then reinitialised and Load reads the same bytes back, so the element
        /// keeps its saved settings but picks up the changed assembly or type.
        /// </summary>
        public override void ReloadPendingGraphics()
        {
            if (this.m_bClientControlChanged == true)
            {
                this.SuspendPropertyChangeEvents();
                using (Stream controlStream = new MemoryStream())
                {
                    try
                    {
                        // With the index at -1, the reload locates the control through
                        // m_strVEReference rather than through a map position that may no longer
                        // match.
                        m_lookupIndex = -1;
                        BinaryWriter veBinWriter = new BinaryWriter(controlStream);
                        Save(veBinWriter);

                        // The stream must be rewound so Load starts at the first byte written.
                        controlStream.Seek(0, SeekOrigin.Begin);

                        DisposeControlData();
                        DisposeControl();

                        // Bindings and event hookups point at the old control instance and are
                        // released before it is replaced.
                        aaDataBindingAnimation dataBindingAnimation = Animations[aaAnimationType.DataBinding] as aaDataBindingAnimation;
                        if (dataBindingAnimation != null)
                            dataBindingAnimation.DisposeBindingItems();

                        aaEventAnimation eventAnimation = Animations[aaAnimationType.Events] as aaEventAnimation;
                        if (eventAnimation != null)
                            eventAnimation.DisposeControlEvents();

                        InitControlData();

                        BinaryReader veBinReader = new BinaryReader(controlStream);
                        Load(veBinReader);

                        // The writer is closed only after Load, because closing a BinaryWriter
                        // also closes the memory stream it wraps.
                        veBinWriter.Close();

                        this.NotifyDimensionChangeToOwningContainer();

                        ClearPropertyDescriptorsCache();
                        base.Invalidate();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("ReloadPendingGraphics method for Client Control " + this.Name + "failed-" + ex);
                    }
                }
                // Change events resume and the pending flag clears even when the reload failed and
                // was only logged.
                this.ResumePropertyChangeEvents();
                this.m_bClientControlChanged = false;
            }
        }

        /// <summary>
        /// Marks this element pending when any changed master matches its reference
        /// case-insensitively. The loop stops at the first match, and the return value tells the
        /// caller whether anything was marked.
        /// </summary>
        public override bool MarkAsPendingOnGraphicMasterChanged(aaGraphicChangeItem[] changedMasterGraphics)
        {
            for (int i = 0; i < changedMasterGraphics.Length; ++i)
            {
                if (String.Compare(this.m_strVEReference, changedMasterGraphics[i].VisualElementReference, true) == 0)
                {
                    this.m_bClientControlChanged = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Handles two cases. If the stored reference equals the old one, it is rewritten as
        /// ClientControlTypeName, a colon and the new name, the lookup index is reset, and false is
        /// returned. If the control's visual element was never loaded and the stored reference
        /// already equals the new name, the element is marked pending and true is returned, so
        /// ReloadPendingGraphics will rebuild it.
        /// </summary>
        public override bool RenameEmbeddedGraphicReference(string oldAbsoluteGraphicReference, string newAbsoluteGraphicReferenceWithoutTypePrefix)
        {
            bool bRenamed = false;
            if (String.Compare(this.m_strVEReference, oldAbsoluteGraphicReference, true) == 0)
            {
                this.m_strVEReference = aaPackageSupport.ClientControlTypeName + ":" + newAbsoluteGraphicReferenceWithoutTypePrefix;
                this.m_lookupIndex = -1;
            }
            else if (this.m_clientControlVisualElementLoaded == false)
            {
                string newVERef = aaPackageSupport.ClientControlTypeName + ":" + newAbsoluteGraphicReferenceWithoutTypePrefix;
                if (String.Compare(this.m_strVEReference, newVERef, true) == 0)
                {
                    this.m_bClientControlChanged = true;
                    bRenamed = true;
                }
            }

            return bRenamed;
        }
        #endregion 

        #region Public Methods

        /// <summary>
        /// Refreshes the cached value of the named property and its ancestors from the control,
        /// then reads it. Returns null when there is no control, the name is unknown, or the read
        /// throws.
        /// </summary>
        internal object GetPropertyValue(string propName)
        {
            object val = null;
            if (null != m_control)
            {
                try
                {
                    aaControlPropertyInfo propInfo = GetControlPropertyInfo(propName);
                    if (null != propInfo)
                    {
                        this.UpdatePropertyValue(propInfo);
                        val = propInfo.GetPropertyValue(this.m_control);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError("GetPropertyValue method failed. Message: " + ex.Message);
                    Logger.LogTrace("StackTrace: " + ex.StackTrace);
                }
            }
            return val;
        }

        /// <summary>
        /// Writes through the property info. When a field inside a value-type property changed, the
        /// containing value-type properties are written back through UpdateParentProperty so the
        /// change reaches the control. OnPropsChanged runs for any known property, even if nothing
        /// changed.
        /// </summary>
        internal void SetPropertyValue(string propName, object newValue)
        {
            if (null != m_control)
            {
                try
                {
                    aaControlPropertyInfo propInfo = GetControlPropertyInfo(propName);
                    if (null != propInfo)
                    {
                        bool isModified = false;
                        propInfo.SetPropertyValue(m_control, newValue, out isModified);

                        if (isModified && propInfo.IsValueTypeDescendant)
                        {
                            this.UpdateParentProperty(propInfo);
                        }
                        this.OnPropsChanged();
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError("SetPropertyValue method failed. Message: " + ex.Message);
                    Logger.LogTrace("StackTrace: " + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Acts only at design time in a writable container. Writable properties are reported with
        /// new and old values through OnGraphicElementPropertyValueChanged; for read-only ones only
        /// the container's modified flag is raised.
        /// </summary>
        internal void OnPropertyValueChangedViaGrid(string propName, object oldValue, object newValue)
        {
            if (null != m_control)
            {
                aaControlPropertyInfo propInfo = this.GetControlPropertyInfo(propName);
                if (null != propInfo
                    && null != this.m_container && (!this.m_container.ReadOnly) && this.m_container.DesignMode == aaDesignMode.DesignTime)
                {
                    if (propInfo.CanWrite)
                    {
                        this.m_container.OnGraphicElementPropertyValueChanged(
                            this, aaPropertyName.ClientControl, propName, newValue, oldValue);
                    }
                    else if (!this.m_container.IsModified)
                    {
                        this.m_container.IsModified = true; 
                    }

                    this.OnPropsChanged();
                }
            }            
        }

        /// <summary>
        /// Creates the control only once per element and only when a host exists. m_bLoading stays
        /// true for the whole call, which SupportedAnimations reads, and is cleared in finally.
        /// </summary>
        internal void LoadClientControlFromAssembly(int veId, string strveref)
        {
            Logger.LogTrace("Enter LoadClientControlFromAssembly method.");
            try
            {
                m_bLoading = true;
                // Try to create client control only if it hasn't been created.
                if (null == m_control && null != m_graphicContainerHost)
                {
                    aaVisualElementReference veRef = new aaVisualElementReference(veId, strveref, this.OwningContainer.OwningObjectTagname, aaPackageSupport.ClientControlTypeName);
                    CreateClientControl(veRef);

                    // When recreating, the saved property tree is reapplied, and the control is
                    // resized from its current outer size to the size remembered in
                    // m_baseRectSize.
                    if (IsRecreateControl)
                    {
                        LoadControlPropertyTree();
                        Size oldsize = this.m_controlOuter.Bounds.Size;
                        this.AdjustControlSize(true, oldsize, this.m_baseRectSize);
                        SyncSize();
                    }

                    this.OnEndInit();//We need dock and anchor properties properly set on startup
                    if (this.m_container.DesignMode == aaDesignMode.DesignTime)
                        this.CreateControlHandle();
                    UpdateDocking();
                    UpdateAnchoring();

                    // Afterwards the element adopts the control's own AutoSize and, if the type
                    // has one, its AutoSizeMode. This is the reverse direction of LoadControl,
                    // which pushes the element's values into the control.
                    if (null != m_control)
                    {
                        this.m_autoSize = m_control.AutoSize;
                        object autoSizeMode = GetBasePropertyValue("AutoSizeMode");
                        if (null != autoSizeMode)
                        {
                            m_autoSizeMode = (AutoSizeMode)autoSizeMode;
                        }
                    }
                }

            }
            catch (Exception excep)
            {
                Logger.LogError(@"Failed to load client control. Message : " + excep.Message);
                Logger.LogTrace(excep.StackTrace);
            }
            finally
            {
                m_bLoading = false;
            }

            Logger.LogTrace("Exit LoadClientControlFromAssembly method.");
        }

        /// <summary>
        /// Resizes the control to the base rectangle rounded to whole pixels (120.6 by 40.4 becomes
        /// 121 by 40) and returns whether the size differed. Without a control the rounded size is
        /// only remembered. Anchor distances are refreshed unless SetBounds has suppressed that.
        /// </summary>
        protected override bool SetControlSize(bool p_recalculateBounds)
        {
            bool isModified = false;
            if (null != this.m_controlOuter)
            {
                Size oldsize = this.m_controlOuter.Bounds.Size;
                Size newsize = new Size(aaMath.Round(m_baseRect.Width), aaMath.Round(m_baseRect.Height));
                isModified = AdjustControlSize(p_recalculateBounds, oldsize, newsize);
            }
            else if (!IsRecreateControl)
            {
                //Size set before control is attached to Graphic Editor
                m_baseRectSize = new Size(aaMath.Round(m_baseRect.Width), aaMath.Round(m_baseRect.Height));
            }
            //Update Anchor Distance
            if (!m_supressAnchorDistanceUpdate)
            {
                UpdateAnchorDistances(this.m_anchor);
            }

            return isModified;
        }

        /// <summary>
        /// Applies newsize to the outer and inner controls, then lets the control's real size win.
        /// If the control clamps a 200x50 request to 200x21, the base rectangle's height becomes 21
        /// and its width keeps its previous value because it matched. Returns true whenever the
        /// sizes differed, even if an exception was swallowed along the way.
        /// </summary>
        private bool AdjustControlSize(bool p_recalculateBounds, Size oldsize, Size newsize)
        {
            bool isModified = false;
            if (oldsize != newsize)
            {
                // Size tracking and inner-size syncing are off while the sizes are being set;
                // m_bSyncToInnerSize is restored in finally.
                SuppressSizeTracking();
                m_bSyncToInnerSize = false;
                try
                {
                    if (SupportsChangeSize)
                    {
                        if (m_dataTreeProperties != null && m_dataTreeProperties.m_Children != null)
                        {
                            // The saved Multiline entry, matched by upper-casing its name, is
                            // applied again before the new size is set.
                            PropertyData prop = m_dataTreeProperties.m_Children.Cast<PropertyData>().SingleOrDefault(x => x.m_Name.ToUpper() == "MULTILINE");
                            if (prop != null)
                            {
                                aaControlPropertyInfo propInfo = m_mapControlProperties[prop.m_Name] as aaControlPropertyInfo;
                                LoadDataTree(prop, propInfo, m_propInfoRoot, m_control);
                            }
                        }
                        this.m_controlOuter.Size = newsize;
                        this.m_control.Size = this.m_controlOuter.Size;
                    }
                    // When the control sits inside a separate outer control, the outer one takes
                    // the size the inner control accepted, and the inner control is placed at the
                    // outer one's origin.
                    if (this.m_controlOuter != this.m_control)
                    {
                        this.m_controlOuter.Size = this.m_control.Size;
                    }
                    this.m_control.Location = new Point(0, 0);

                    // use actual sizes from the control
                    aaRectangleStruct newBaseRect = m_baseRect;

                    if (this.m_controlOuter.Width != newsize.Width)
                    {
                        newBaseRect.Width = this.m_controlOuter.Width;
                    }
                    if (this.m_controlOuter.Height != newsize.Height)
                    {
                        newBaseRect.Height = this.m_controlOuter.Height; 
                    }

                    // At design time the bounds are recalculated before the new rectangle is
                    // stored; the local base rectangle is then rebuilt from it.
                    if ( m_baseRect != newBaseRect  || p_recalculateBounds)
                    {
                        if (this.m_container != null && this.m_container.DesignMode == aaDesignMode.DesignTime)
                            RecalculateBounds(false, false);
                        m_baseRect = newBaseRect;
                        RecalculateBaseRect_Local();
                    }
                    ResumeSizeTracking();
                    UpdateOriginalBounds();
                }
                catch
                {
                }
                finally
                {
                    m_bSyncToInnerSize = true;
                }
                isModified = true;
            }
            else
            {
                UpdateOriginalBounds();
            }
            return isModified;
        }

        /// <summary>
        /// Unless the change is layout-related, records the size the user set. Undocked, the whole
        /// rectangle is kept; Left and Right docking keep only the width; Top and Bottom keep only
        /// the height; Fill keeps nothing.
        /// </summary>
        protected void UpdateOriginalBounds()
        {
            if (!m_layoutRelatedSizeChange)
            {
                switch (Dock)
                {
                    case DockStyle.None:
                        m_originalBaseRect = m_baseRect;
                        break;
                    case DockStyle.Left:
                    case DockStyle.Right:
                        m_originalBaseRect.Width = m_baseRect.Width;
                        break;
                    case DockStyle.Top:
                    case DockStyle.Bottom:
                        m_originalBaseRect.Height = m_baseRect.Height;
                        break;
                }
            }
        }
        #endregion
        #region Private Methods


        /// <summary>
        /// Without a control the base element's properties are returned; otherwise the combined,
        /// cached collection built by PopulateProperties.
        /// </summary>
        public override PropertyDescriptorCollection GetSupportedProperties()
        {
            Logger.LogTrace("Enter GetSupportedProperties for ClientControl method.");
            if (null == m_control)
            {
                return base.GetSupportedProperties();
            }

            PopulateProperties();

            Logger.LogTrace("Exit GetSupportedProperties for ClientControl method.");
            return m_aggregatePropertyDescriptors;
        }

        /// <summary>
        /// AutoSize and AutoSizeMode descriptors are removed when the control type has no public
        /// instance property of that name, so the grid offers them only for controls that support
        /// them.
        /// </summary>
        public override PropertyDescriptorCollection GetCurrentProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection descriptorPropCollection = base.GetCurrentProperties(attributes);
            PropertyDescriptor propDescriptor = null;

            //remove the autosize or autosizemode properties if base doesn't have them
            string strProp = "AutoSize";
            if (GetBasePropertyInfo(strProp) == null)
            {
                propDescriptor = descriptorPropCollection.Find(strProp, false);
                if (propDescriptor != null)
                {
                    int index = descriptorPropCollection.IndexOf(propDescriptor);
                    descriptorPropCollection.Remove(propDescriptor);
                }
            }

            strProp = "AutoSizeMode";
            if (GetBasePropertyInfo(strProp) == null)
            {
                propDescriptor = descriptorPropCollection.Find(strProp, false);
                if (propDescriptor != null)
                {
                    int index = descriptorPropCollection.IndexOf(propDescriptor);
                    descriptorPropCollection.Remove(propDescriptor);
                }
            }

            return descriptorPropCollection;
        }

        /// <summary>
        /// Descriptors created for control properties are directed at the control itself, so the
        /// property grid reads and writes the control; everything else targets this element.
        /// </summary>
        public override object GetPropertyOwner(PropertyDescriptor pd)
        {
            //if property is descriptor and if it is a client control property then return the client control.
            if (null != m_control)
            {
                if (null != pd)
                {
                    if (pd is aaControlPropertyDescriptor)
                        return m_control;
                }
            }

            return this;
        }

        /// <summary>
        /// Combines the base element's runtime methods with public instance methods declared on the
        /// control type and its ancestors, up to the nearest Windows Forms base class. Entries are
        /// keyed by signature text, so base entries win over control methods with the same
        /// signature. Property and event accessors are excluded by IsSpecialName.
        /// </summary>
        public override MethodInfo[] GetRuntimeMethods()
        {
            Dictionary<string, MethodInfo> mapMethodsToInfo = new Dictionary<string, MethodInfo>();
            MethodInfo[] methods = base.GetRuntimeMethods();
            if (methods != null && methods.Length != 0)
            {
                foreach (MethodInfo methodinfo in methods)
                {
                    mapMethodsToInfo.Add(methodinfo.ToString(), methodinfo);
                }
            }

            if (m_TypeClientControl != null)
            {
                MethodInfo[] clientMethods = m_TypeClientControl.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                if (clientMethods != null && clientMethods.Length != 0)
                {
                    // parentType climbs from UserControl until it is a base of the control type. A
                    // UserControl subclass stops at UserControl, while a control derived directly
                    // from Control climbs through ContainerControl and ScrollableControl to
                    // Control. The second loop then walks the control's own chain up to that
                    // class, exclusive.
                    Type targetType = this.m_TypeClientControl;
                    Type parentType = typeof(UserControl);
                    while (!parentType.IsAssignableFrom(targetType))
                    {
                        parentType = parentType.BaseType;
                    }
                    while (targetType != parentType)
                    {
                        foreach (MethodInfo methodinfo in targetType.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
                        {
                            if (methodinfo.IsSpecialName || methodinfo.IsConstructor)
                                continue;
                            string strTypeName = methodinfo.ToString();
                            if (false == mapMethodsToInfo.ContainsKey(strTypeName))
                            {
                                mapMethodsToInfo.Add(strTypeName, methodinfo);
                            }
                        }
                        targetType = targetType.BaseType;
                    }
                }
            }
            MethodInfo[] methodinfoCol = new MethodInfo[mapMethodsToInfo.Values.Count];
            mapMethodsToInfo.Values.CopyTo(methodinfoCol, 0);
            return methodinfoCol;
        }

        [Browsable(false)]
        internal List<string> DependantAssemblies
        {
            get { return m_dependentAssemblies; }
        }

        /// <summary>
        /// Instantiates the resolved type through its parameterless constructor; the result is null
        /// if the instance is not a Control.
        /// </summary>
        protected override Control CreateControl()
        {
            return Activator.CreateInstance(m_TypeClientControl) as Control;
        }

        protected override void OnAfterInitialize()
        {
            SyncSize();
        }

        /// <summary>
        /// Copies the control's AutoScaleDimensions to the hosting container when the control is a
        /// ContainerControl whose type exposes that property.
        /// </summary>
        protected override void ApplyAutoScaleMode(ContainerControl containerControl)
        {
            if (m_TypeClientControl != null && m_control != null)
            {
                ContainerControl targetContainer = m_control as ContainerControl;
                if (targetContainer != null)
                {
                    // Whether control is AutoScaleMode=inherit in graphic or the control has no AutoScaleMode in its code (then we use Inherit)
                    bool noScaleMode = (m_TypeClientControl.GetProperty("AutoScaleMode") == null);
                    if (m_TypeClientControl.GetProperty("AutoScaleDimensions") != null)
                    {
                        // Control already has AutoScaleDimensions propery,
                        containerControl.AutoScaleDimensions = targetContainer.AutoScaleDimensions;
                    }
                }
            }
        }
        /// <summary>
        /// After the base compile, a well-known control compiles its own configuration. Unless
        /// individual info is shown, its messages get the prefix "[hierarchical name, localized
        /// CustomConfiguration label] ", which is reset in finally so it does not carry over to
        /// later messages.
        /// </summary>
        public override void Compile(aaExpressionClientScriptCompiler compiler, aaCompiledData compiledData)
        {
            base.Compile(compiler, compiledData);
            IWellKnownClientControl wkcc = this.m_control as IWellKnownClientControl;
            if (null != wkcc && null != compiledData)
            {
                try
                {
                    if (!compiledData.ShowIndividualCompiledInfo)
                    {
                        compiledData.SetPrefix("[" + this.HierarchicalName + ", "
                            + aaGraphicLibraryResource.GetString("CustomConfiguration") + "] ");
                    }
                    wkcc.Compile(compiledData);
                }
                catch (Exception ex)
                {
                    LogWKCCError("Compile", ex.Message);
                }
                finally
                {
                    compiledData.SetPrefix(null);
                }
            }

            compiledData.RetriveIndividualInfos(this, this.HierarchicalName, aaAnimationType.Custom,
                aaScriptType.Unknown, string.Empty, false, false);
        }
        /// <summary>
        /// Resolves the reference to an assembly path and a type, instantiates the control and
        /// wires it up. A missing assembly or type, or failed initialization, leaves
        /// m_TypeClientControl null and the state NotFound, and the element carries on without a
        /// control. The wait cursor is shown throughout.
        /// </summary>
        private void CreateClientControl(aaVisualElementReference veRef)
        {
            Logger.LogTrace("Enter CreateClientControl method.");
            Cursor oldcursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            Assembly assembly = null;
            try
            {
                m_strVEReference = veRef.VisualElementReference;
                // The display name is everything after the first colon, so "T:Pump" gives "Pump".
                // Without a colon, IndexOf returns -1 and the whole string is kept.
                m_controlDisplayName = m_strVEReference.Substring(m_strVEReference.IndexOf(':') + 1);
                this.m_clientControlVisualElementLoaded = false;
                string clientControlName;
                string vendorName;
                string assemblyName;
                // Loading goes ahead only if the host names both an assembly and a class, and the
                // root container is not set to skip client controls.
                if (this.m_graphicContainerHost.GetClientControl(veRef, out assemblyName, out clientControlName, out vendorName)
                    && assemblyName != null && assemblyName != string.Empty
                    && clientControlName != null && clientControlName != string.Empty
                    && !this.RootContainer.SkipLoadingClientCommonControls)
                {
                    this.m_vendorName = vendorName != null ? vendorName : string.Empty;
                    this.m_controlName = clientControlName;
                    // The file is expected at root folder, then vendor subfolder, then assembly
                    // file name. At design time, if that file does not exist and the configuration
                    // supplies an existing folder, the same vendor subfolder under that folder is
                    // used instead.
                    string clientControlAssemblyFilePath = Path.Combine(m_ClientControlsDir, m_vendorName);
                    clientControlAssemblyFilePath = Path.Combine(clientControlAssemblyFilePath, assemblyName);
                    this.m_assemblyName = clientControlAssemblyFilePath;

                    if (!File.Exists(this.m_assemblyName) && this.m_container.DesignMode == aaDesignMode.DesignTime)
                    {
                        string cloudName = this.GetClientControlPathFromCloud();
                        if (Directory.Exists(cloudName))
                        {
                            this.m_assemblyName = Path.Combine(cloudName, this.m_vendorName, assemblyName);
                        }
                    }
                    // For performance reasons we are implementing custom loading of dependent client control assemblies until we've
                    // something better from FW like ability for in-memory assemblies to resolve assemblies from its folder.
                    assembly = Assembly.LoadFrom(this.m_assemblyName);
                    if (null != assembly)
                    {                        
                        this.m_TypeClientControl = assembly.GetType(clientControlName);

                        // A changed file version marks the snapshot for regeneration, and the new
                        // version is saved with the element.
                        FileVersionInfo ver = FileVersionInfo.GetVersionInfo(this.m_assemblyName);
                        string fileVersion = ver.FileVersion;
                        if (fileVersion != this.m_fileVersion)
                        {
                            this.m_fileVersion = fileVersion;
                            m_regenerateSnapShot = true;
                        }
                    }
                    if(null == this.m_TypeClientControl )
                    {
                        m_stateControl = ControlState.NotFound;
                        Logger.LogWarning("Unable to find Client Control " + clientControlName + " in assembly " + this.m_assemblyName + " (Original filename: " + FileVersionInfo.GetVersionInfo(this.m_assemblyName).OriginalFilename + ")");
                    }

                    this.m_clientControlVisualElementLoaded = true;
                }
            }
            catch (Exception excep)
            {
                Logger.LogError("Unable to load client control. Message : " + excep.Message);
                Logger.LogTrace(excep.StackTrace);
            }

            if ((null == this.m_TypeClientControl))
            {
                m_stateControl = ControlState.NotFound;
                if (veRef.VisualElementReference != null)
                {
                    string[] references = veRef.VisualElementReference.Split(new char[] { ':' });
                    if (!string.IsNullOrEmpty(references[1]))
                    {
                        Logger.LogTrace("Unable to load client control. Name: " + references[1]);
                    }
                }
            }

            // Initialize using the base implementation using Bounds 
            // so that the baseRect can later be updated from the placement rectangle.
            if (this.m_TypeClientControl != null)
            {
                // A false result from InitializeControl clears the type, so the registration steps
                // below are skipped.
                if (!InitializeControl(true))
                {
                    this.m_TypeClientControl = null;
                }
            } 

            if (this.m_TypeClientControl != null)
            {
                // These registrations are undone in DisposeControlData.
                aaControlPropertyInfo.AddControlTypeReference(m_TypeClientControl);
                if (null != m_control)
                    aaControlPropertyInfo.AddControlInstance(m_control);

                //Populate props before linking designer so that any props in GetSupportedProperties
                //in control are retained
                PopulateProperties();
                PopulateDependentAssemblies(assembly);
                
                SetControlPropertyIsDesignTime();

                // Designer change events and custom configuration pages are set up only at design
                // time.
                if (null != m_control && this.m_container.DesignMode == aaDesignMode.DesignTime)
                {
                    HookChangeEvents();
                    QueryCustomConfigurations();
                }                
            }
            Cursor.Current = oldcursor;

            // Both original rectangles start from the current base rectangle; SetOriginalSize
            // later restores the size of m_originalControlRect.
            this.m_originalBaseRect = this.m_baseRect;
            this.m_originalControlRect = this.m_baseRect;
            Logger.LogTrace("Exit CreateClientControl method.");
        }


        /// <summary>
        /// Asks the configuration service for a folder only when its configuration object has one
        /// specific runtime type, matched by full type name, and calls GetPath with the display
        /// name through dynamic dispatch. Returns an empty string when the service, the type match
        /// or the folder is absent.
        /// </summary>
        private string GetClientControlPathFromCloud()
        {
            IaaGalaxyConfiguration configurationServices = this.m_graphicContainerHost.Services[typeof(IaaGalaxyConfiguration)] as IaaGalaxyConfiguration;
            if (configurationServices != null)
            {
                dynamic galaxyConfigurationObj = configurationServices.GalaxyConfiguration;
                if (galaxyConfigurationObj != null && galaxyConfigurationObj.GetType().ToString().Equals("CCP.Core.Services.ContentOnPrem.SDK.GraphicConfiguration.CloudConfigurationManager", StringComparison.OrdinalIgnoreCase))
                {
                    // This is the path where Client Control assemblies are copied and this location (cloud path) will take preference
                    // if there is a conflict between a Client Control assembly in the local client controls folder and the cloud cache folder
                    dynamic cloudPath = galaxyConfigurationObj.GetPath(this.m_controlDisplayName);
                    if (Directory.Exists(cloudPath))
                    {
                        return cloudPath;
                    }
                }
            }

            return string.Empty;
        }
        
        /// <summary>
        /// Subscribes to the designer's component change service, obtained from the parent
        /// container's host, and to the control's Invalidated event. Both subscriptions are removed
        /// in DisposeControlData.
        /// </summary>
        private void HookChangeEvents()
        {
            if (null != this.ParentContainer && null != this.ParentContainer.Host)
            {
                IServiceProvider serviceProvider = this.ParentContainer.Host as IServiceProvider;
                if (serviceProvider != null)
                {
                    m_ComponentChangeService = (IComponentChangeService)serviceProvider.GetService(typeof(IComponentChangeService));
                    if (m_ComponentChangeService != null)
                    {
                        m_ComponentChangeService.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
                    }
                    serviceProvider = null;
                }
            }

            if (null != m_control)
            {
                m_control.Invalidated += new InvalidateEventHandler(OnControlInvalidated);
            }
        }
       
        /// <summary>
        /// Answers AppDomain resolve requests from the map filled by PopulateDependentAssemblies.
        /// An unknown name returns null, which leaves resolution to other handlers.
        /// </summary>
        private Assembly OnCurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
        {
            return m_names2LoadedAssembliesMap[args.Name] as Assembly;
        }

        /// <summary>
        /// Built once. Base descriptors come first, then one wrapper per control property carrying
        /// the container's read-only flag. The root property info and the full, flat and browsable
        /// maps for the type are cached alongside.
        /// </summary>
        private void PopulateProperties()
        {
            if (null == m_aggregatePropertyDescriptors)
            {
                ArrayList propDescriptorList = new ArrayList();
                PropertyDescriptorCollection propDescriptorCollection = base.GetSupportedProperties();

                if (null != propDescriptorCollection)
                {
                    propDescriptorList.AddRange(propDescriptorCollection);
                }

                if (m_TypeClientControl != null)
                {
                    PropertyDescriptor[] controlProps = aaControlPropertyInfo.GetControlProperties(m_TypeClientControl);
                    if (controlProps != null)
                    {
                        foreach (PropertyDescriptor propDescriptor in controlProps)
                        {
                            propDescriptorList.Add(new aaControlPropertyDescriptor(propDescriptor, m_container.ReadOnly));
                        }
                    }

                    m_propInfoRoot = aaControlPropertyInfo.GetControlPropertyInfoRoot(m_TypeClientControl);
                    m_mapControlProperties = aaControlPropertyInfo.GetControlPropertyMap(m_TypeClientControl);
                    m_mapFlatProperties = aaControlPropertyInfo.GetFlatControlPropertyMap(m_TypeClientControl);
                    m_mapBrowseableProperties = aaControlPropertyInfo.GetBrowseablePropertyMap(m_TypeClientControl);
                }

                m_aggregatePropertyDescriptors = new PropertyDescriptorCollection((PropertyDescriptor[])propDescriptorList.ToArray(typeof(PropertyDescriptor)));
            }
        }

        /// <summary>
        /// Tells the control whether it is hosted at design time, if it exposes a public DesignTime
        /// property.
        /// </summary>
        private void SetControlPropertyIsDesignTime()
        {
            if (m_container != null)
            {
                SetSpecificControlProperty(m_control, "DesignTime", (m_container.DesignMode == aaDesignMode.DesignTime));
            }
        }

        /// <summary>
        /// Sets an optional public IsLoading property while saved values are being applied.
        /// </summary>
        private void SetControlPropertyLoading(bool loading)
        {
            SetSpecificControlProperty(m_control, "IsLoading", loading);
        }

        /// <summary>
        /// Sets a public property by name when the control type has one. An ArgumentException, as
        /// raised for a wrong value type or a property without a setter, is ignored, so controls
        /// need not implement these properties.
        /// </summary>
        private void SetSpecificControlProperty(Control clientControl, string propertyName, object value)
        {
            if (clientControl != null && !string.IsNullOrWhiteSpace(propertyName))
            {
                PropertyInfo pi = null;
                pi = clientControl.GetType().GetProperty(propertyName);
                if (pi != null)
                {
                    try
                    {
                        pi.SetValue(clientControl, value);
                    }catch (ArgumentException)
                    {                        
                    }
                }
            }
        }

        /// <summary>
        /// Captures fresh values first. When no tree exists an empty one is written, so the reader
        /// finds a tree at this position.
        /// </summary>
        private void SaveControlProperties(BinaryWriter binWriter)
        {
            this.UpdateControlPropertyTree();

            if (m_dataTreeProperties != null)
            {
                m_dataTreeProperties.Save(binWriter);
            }
            else
            {
                PropertyData newData = new PropertyData();
                newData.Save(binWriter);
            }
        }

        /// <summary>
        /// XML variant: only the tree's children are written, into the supplied node, and nothing
        /// is written when there is no tree.
        /// </summary>
        private void SaveControlProperties(XmlDocument doc, XmlElement node)
        {
            UpdateControlPropertyTree();
            if (m_dataTreeProperties != null)
            {
                m_dataTreeProperties.SaveChildren(doc, node, false);
            }
        }

        /// <summary>
        /// Skipped for elements loaded in a package, where the loaded tree is kept as it is. The
        /// control is made visible while values are read and hidden again in finally.
        /// </summary>
        private void UpdateControlPropertyTree()
        {
            if (null == m_control)
                return;
            
            if (!this.IsLoadedInPackage)
            {
                try
                {
                    SetControlVisible(true);
                    m_dataTreeProperties = ConstructDataTree(m_propInfoRoot, m_propInfoRoot, m_control);
                }
                finally
                {
                    SetControlVisible(false);
                }
            }
        }

        /// <summary>
        /// Builds a PropertyData node for a property and its browsable descendants. propInfoRoot is
        /// either m_propInfoRoot for the control or the root of one collection item; in the item
        /// case, type and assembly names are also stored so the item can be recreated. Nodes left
        /// with no value, children, items or keys are dropped, and an exception logs the property
        /// and skips it.
        /// </summary>
        private PropertyData ConstructDataTree(aaControlPropertyInfo propInfo, aaControlPropertyInfo propInfoRoot, object objRootOwner)
        {
            if (propInfo == propInfoRoot || propInfo.IsBrowsable)
            {
                try
                {
                    PropertyData data = new PropertyData();

                    if (propInfo != propInfoRoot)
                    {
                        data.m_Name = propInfo.Name;

                        propInfo.UpdatePropertyValue(objRootOwner);

                        // Writable simple values are stored as text with no children; read-only
                        // simple values are not saved at all.
                        if (propInfo.IsNativeType || IsSimpleType(propInfo.PropertyType))
                        {
                            if (propInfo.CanWrite)
                            {
                                ConstructSimplePropertyData(data, propInfo.GetPropertyValue(objRootOwner), false);
                                return data;
                            }
                            else
                            {
                                return null;
                            }
                        }

                        if (m_propInfoRoot != propInfoRoot)
                        {
                            data.m_Type = propInfo.PropertyType.FullName;
                            data.m_Assembly = propInfo.PropertyType.Assembly.FullName;
                        }

                        // A writable property whose info converts in both directions stores the
                        // text of GetIntegralValue. A read-only value type is skipped, because
                        // nothing could be written back into it.
                        if (propInfo.CanWrite)
                        {
                            if (propInfo.SupportsConversionsTo && propInfo.SupportsConversionsFrom)
                            {
                                object enumerationValue = propInfo.GetIntegralValue(objRootOwner);
                                if (enumerationValue != null)
                                {
                                    data.m_Value = enumerationValue.ToString();
                                }
                            }
                        }
                        else
                        {
                            if (propInfo.PropertyType.IsValueType)
                            {
                                return null;
                            }
                        }

                        // For the control tree, the child infos are filled in on demand before
                        // they are walked.
                        if (propInfoRoot == m_propInfoRoot)
                        {
                            aaControlPropertyInfo.PopulateControlProperty(m_TypeClientControl, propInfo);
                        }
                    }

                    foreach (aaControlPropertyInfo childInfo in propInfo.ChildProperties)
                    {
                        PropertyData childdata = ConstructDataTree(childInfo, propInfoRoot, objRootOwner);

                        if (childdata != null)
                        {
                            data.m_Children.Add(childdata);
                        }
                    }

                    // Collection contents are captured in addition to child properties.
                    if (propInfo.IsCollection)
                    {
                        object objCollection = propInfo.GetPropertyValue(objRootOwner);
                        if (null != objCollection)
                            ConstructCollectionDataTree(data, objCollection);
                    }

                    if (propInfo != m_propInfoRoot)
                    {
                        if ((null == data.m_Value || data.m_Value.Length == 0)
                            && (data.m_Children.Count == 0 && data.m_Items.Count == 0 && data.m_Keys.Count == 0))
                        {
                            return null;
                        }
                    }

                    return data;
                }
                catch (Exception ex)
                {
                    Logger.LogError("Failed to serialize property " + (propInfo != null ? propInfo.Name : string.Empty) + ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Serializes the items of a non-fixed-size IDictionary or IList; arrays and other
        /// fixed-size collections are skipped with a trace. Dictionary keys and values are
        /// enumerated in lockstep, and an entry is added only if its value and, for dictionaries,
        /// its key both serialized, so m_Keys[i] always pairs with m_Items[i] for
        /// LoadCollectionItems. Entries with a null key are skipped.
        /// </summary>
        private void ConstructCollectionDataTree(PropertyData dataElement, object objCollection)
        {
            bool isFixedSize = false;
            IEnumerator valueEnumerator = null;
            IEnumerator keyEnumerator = null;
            if (objCollection is IDictionary)
            {
                IDictionary collection = (IDictionary)objCollection;
                isFixedSize = collection.IsFixedSize;
                if (!isFixedSize)
                {
                    valueEnumerator = collection.Values.GetEnumerator();
                    keyEnumerator = collection.Keys.GetEnumerator();
                }
            }
            else if (objCollection is IList)
            {
                IList collection = (IList)objCollection;
                isFixedSize = collection.IsFixedSize;
                if (!isFixedSize)
                {
                    valueEnumerator = collection.GetEnumerator();
                }
            }

            if (!isFixedSize)
            {
                if (valueEnumerator != null)
                    while (valueEnumerator.MoveNext() && (keyEnumerator == null || keyEnumerator.MoveNext()))
                    {
                        if (keyEnumerator == null || keyEnumerator.Current != null)
                        {
                            //for dictionary get the information of its key
                            PropertyData keyData = null;
                            PropertyData valueData = null;
                            if (keyEnumerator != null)
                            {
                                keyData = ConstructItemDataTree(keyEnumerator.Current);
                            }

                            //get information of the collection item
                            valueData = ConstructItemDataTree(valueEnumerator.Current);
                        
                            //add the serialized information to the collection.
                            if (valueData != null && (keyEnumerator == null || keyData != null))
                            {
                                if (keyData != null)
                                {
                                    dataElement.m_Keys.Add(keyData);
                                }
                                dataElement.m_Items.Add(valueData);
                            }
                        }
                    }
                else
                {
                    Logger.LogTrace(string.Format("Failed to serialize {0}. Unable to get enumerator.", dataElement.m_Name));
                }              
            }
            else
            {
                Logger.LogTrace(string.Format("Failed to serialize {0}. It is fixed size collection.", dataElement.m_Name));
            }

        }

        /// <summary>
        /// A null item gives an empty node that is still kept. Simple items carry type and value.
        /// Other items are walked from their own property root and stamped with type and assembly
        /// names, and the root's cached values are then cleared so it does not keep the item.
        /// </summary>
        private PropertyData ConstructItemDataTree(object item)
        {
            if (null == item)
            {
                return new PropertyData(); // empty property data. There is no information to serialize.
            }

            try
            {
                Type typeElement = item.GetType();

                if (IsSimpleType(typeElement))
                {
                    PropertyData data = new PropertyData();
                    ConstructSimplePropertyData(data, item, true);
                    return data;
                }

                aaControlPropertyInfo proprootElement = aaControlPropertyInfo.GetItemPropertyInfoRoot(item);

                PropertyData dataElement = ConstructDataTree(proprootElement, proprootElement, item);
                // clear property values of the root so that it won't hold the reference of collection item.
                proprootElement.ClearPropertyValues(item);

                if (dataElement != null)
                {
                    dataElement.m_Type = typeElement.FullName;
                    dataElement.m_Assembly = typeElement.Assembly.FullName;
                }
                return dataElement;

            }
            catch (Exception ex)
            {
                Logger.LogError("Failed to serialize item. Message: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Only primitives, enums and string count as simple; decimal and DateTime, for instance,
        /// take the property path.
        /// </summary>
        private bool IsSimpleType(Type type)
        {
            return (type.IsPrimitive || type.IsEnum || (type == typeof(string))); 
        }

        /// <summary>
        /// Enums always record their assembly and type so they can be parsed back. Other simple
        /// values record their type only when includetypeinfo is set, as for collection items. A
        /// null value stores nothing.
        /// </summary>
        private void ConstructSimplePropertyData(PropertyData data, object objSimple, bool includetypeinfo)
        {
            if (null != objSimple)
            {
                //serialize type for primitive or enum type.
                Type typeObjSimple = objSimple.GetType();

                if (typeObjSimple.IsEnum)
                {
                    data.m_Assembly = typeObjSimple.Assembly.FullName;
                }

                if (includetypeinfo || typeObjSimple.IsEnum)
                {
                    data.m_Type = typeObjSimple.FullName;
                }

                if (0 != objSimple.ToString().CompareTo(STR_TERMINATOR))
                {
                    data.m_Value = objSimple.ToString();
                }
            }
        }

        /// <summary>
        /// Inverse of ConstructSimplePropertyData: enums are parsed from the stored ToString text,
        /// and other simple types go through Convert.ChangeType.
        /// </summary>
        private object LoadSimplePropertyData(PropertyData data, Type typeSimple)
        {
            if (typeSimple.IsEnum)
            {
                return Enum.Parse(typeSimple, data.m_Value);
            }
            return Convert.ChangeType(data.m_Value, typeSimple);
        }

        /// <summary>
        /// Reads the whole tree from the stream and applies it straight away.
        /// </summary>
        private void LoadControlProperties(BinaryReader binReader)
        {
            m_dataTreeProperties = new PropertyData();
            m_dataTreeProperties.Load(binReader);
            this.LoadControlPropertyTree();
        }

        private void LoadControlProperties(XmlNode node)
        {
            m_dataTreeProperties = new PropertyData();
            m_dataTreeProperties.Load(node, true);
            this.LoadControlPropertyTree();
        }

        /// <summary>
        /// Applies the top-level saved entries to the control by name. Nothing happens in a
        /// package, before the property map exists, or without a control or tree. The control sees
        /// IsLoading set to true while the values are applied.
        /// </summary>
        private void LoadControlPropertyTree()
        {
            if (null == m_control || null == m_dataTreeProperties)
                return;

            if (!this.IsLoadedInPackage && m_mapControlProperties != null)
            {
                SetControlPropertyLoading(true);
                SetControlPropertyIsDesignTime();
                foreach (PropertyData childData in m_dataTreeProperties.m_Children)
                {
                    aaControlPropertyInfo propInfo = m_mapControlProperties[childData.m_Name] as aaControlPropertyInfo;
                    LoadDataTree(childData, propInfo, m_propInfoRoot, m_control);
                }
                SetControlPropertyLoading(false);
            }
        }

        /// <summary>
        /// Writes saved values back into objRootOwner. A writable property with non-empty stored
        /// text, or any string property, is set from that text when it is simple or convertible;
        /// simple ones stop there. Other properties refresh their cached value and descend into
        /// children and collection items, resolving child infos on demand for the control tree.
        /// Errors are logged per property and the rest continue.
        /// </summary>
        private void LoadDataTree(PropertyData dataTree, aaControlPropertyInfo propInfo, aaControlPropertyInfo propInfoRoot, object objRootOwner)
        {
            try
            {
                if (propInfo != null)
                {
                    if (propInfo != propInfoRoot)
                    {
                        if (propInfo.CanWrite && (dataTree.m_Value != string.Empty || propInfo.PropertyType == typeof(string)))
                        {
                            bool isPrimitiveType = (propInfo.IsNativeType || IsSimpleType(propInfo.PropertyType));

                            if (isPrimitiveType || propInfo.SupportsConversionsFrom)
                            {
                                propInfo.UpdatePropertyValue(objRootOwner);
                                bool isPropertyIndexChanged = false;
                                propInfo.SetPropertyValue(objRootOwner, dataTree.m_Value, out isPropertyIndexChanged);

                                if (isPrimitiveType)
                                {
                                    return;
                                }
                            }

                        }

                        propInfo.UpdatePropertyValue(objRootOwner);
                    }

                    for (int index = 0; index < dataTree.m_Children.Count; index++)
                    {
                        PropertyData childDataTree = dataTree.m_Children[index] as PropertyData;
                        aaControlPropertyInfo childPropInfo = null;
                        if (propInfoRoot == m_propInfoRoot)
                        {
                            childPropInfo = this.FindControlPropertyInfo(childDataTree.m_Name, propInfo);
                        }
                        else
                        {
                            childPropInfo = propInfo.FindPropertyInfo(childDataTree.m_Name);
                        }

                        if (childPropInfo != null)
                        {
                            LoadDataTree(childDataTree, childPropInfo, propInfoRoot, objRootOwner);
                        }
                    }

                    if (propInfo.IsCollection)
                    {
                        object objCollection = propInfo.GetPropertyValue(objRootOwner);
                        if (null != objCollection)
                            LoadCollectionItems(objCollection, dataTree);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Failed to deserialize property " + (propInfo != null ? propInfo.Name : String.Empty) + ex);
            }
        }

        /// <summary>
        /// Restores items into a non-fixed-size dictionary or list. Existing contents are cleared
        /// only when there are saved items, so an empty saved collection leaves the current items
        /// in place. Keys are rebuilt first, and an entry whose key cannot be created is skipped; a
        /// failing item is traced and the loop moves on.
        /// </summary>
        private void LoadCollectionItems(object objCollection, PropertyData dataTree)
        {
            IDictionary dictionaryCollection = null;
            IList listCollection = null;
            if (objCollection is IDictionary)
            {
                dictionaryCollection = objCollection as IDictionary;
                if (dictionaryCollection.IsFixedSize)
                {
                    return;
                }
            }
            else if (objCollection is IList)
            {
                listCollection = objCollection as IList;
                if (listCollection.IsFixedSize)
                {
                    return;
                }
            }

            //Clear the collection.
            if (dataTree.m_Items.Count > 0)
            {
                if (dictionaryCollection != null)
                {
                    dictionaryCollection.Clear();
                }
                else if (listCollection != null)
                {
                    listCollection.Clear();
                }
            }

            for (int index = 0; index < dataTree.m_Items.Count; index++)
            {
                try
                {
                    object keyElement = null;
                    object valueElement = null;
                    if (dictionaryCollection != null)
                    {
                        //de-serialize the key first
                        keyElement = CreateCollectionItem(dataTree.m_Keys[index] as PropertyData);
                        if (null == keyElement)
                        {
                            continue;
                        }
                    }

                    //de-serialize the array item.
                    valueElement = CreateCollectionItem(dataTree.m_Items[index] as PropertyData);

                    if (dictionaryCollection != null)
                    {
                        dictionaryCollection.Add(keyElement, valueElement);
                    }
                    else if (listCollection != null)
                    {
                        listCollection.Add(valueElement);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogTrace("Failed to deserialize an item for collection." + dataTree.m_Name + "-" + ex);
                }
            }
        }

        /// <summary>
        /// Recreates one collection item from its stored type. With no assembly name the core
        /// library is used; otherwise the loaded-assemblies map is tried before Assembly.Load.
        /// Unknown types, and reference types without a parameterless constructor, give null.
        /// Simple types are parsed; others are instantiated, filled through LoadDataTree, and then
        /// have their item root's cached values cleared.
        /// </summary>
        private object CreateCollectionItem(PropertyData propData)
        {
            if (propData == null)
            {
                return null;
            }

            Type typeItem = null;
            Assembly assemblyItem = null;
            
            if (propData.m_Assembly == null || propData.m_Assembly.Length == 0)
            {
                // typeof(int).Assembly is the core library that holds the primitive types.
                assemblyItem = typeof(int).Assembly;
            }
            else
            {
                assemblyItem = this.m_names2LoadedAssembliesMap[propData.m_Assembly] as Assembly;
                if (assemblyItem == null)
                {
                    try
                    {
                        assemblyItem = Assembly.Load(propData.m_Assembly);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(@"Unable to load client control. Message : " + ex.Message);
                        Logger.LogTrace(ex.StackTrace);
                    }
                }
            }

            if (assemblyItem != null)
            {
                typeItem = assemblyItem.GetType(propData.m_Type);
            }

            if (typeItem == null)
            {
                return null; //no assembly for collection item. don't serialize it.
            }

            if (IsSimpleType(typeItem))
            {
                return LoadSimplePropertyData(propData, typeItem);
            }
            else if (typeItem.GetConstructor(System.Type.EmptyTypes) == null && typeItem.BaseType != typeof(System.ValueType))
            {
                return null; //can't serialize a type with no default constructor and the type isn't a value type
            }

            object objItem = Activator.CreateInstance(typeItem);

            //get the type information
            aaControlPropertyInfo proprootItem = aaControlPropertyInfo.GetItemPropertyInfoRoot(objItem);

            //read the serialized information
            this.LoadDataTree(propData, proprootItem, proprootItem, objItem);
            proprootItem.ClearPropertyValues(objItem);

            return objItem;
        }

        /// <summary>
        /// Fills the child infos of propInfo for the control type before looking the name up among
        /// them.
        /// </summary>
        private aaControlPropertyInfo FindControlPropertyInfo(string strPropName, aaControlPropertyInfo propInfo)
        {
            aaControlPropertyInfo.PopulateControlProperty(m_TypeClientControl, propInfo);
            return propInfo.FindPropertyInfo(strPropName);
        }

        /// <summary>
        /// Lists the main assembly first, then each non-system dependency found recursively, and
        /// appends the location of the assembly defining Color last. The name map is reset and
        /// seeded with the main assembly.
        /// </summary>
        private void PopulateDependentAssemblies(Assembly assembly)
        {
            m_dependentAssemblies.Clear();

            // Ensure the main assembly is at the first location in the list.
            m_dependentAssemblies.Add(assembly.Location);

            m_names2LoadedAssembliesMap.Clear();
            m_names2LoadedAssembliesMap[assembly.FullName] = assembly;

            PopulateAssemblies(assembly);
            m_dependentAssemblies.Add(typeof(Color).Assembly.Location);
        }

        /// <summary>
        /// For each reference not yet mapped, first tries a DLL named after it in the vendor folder
        /// (or, at design time, in the configured folder's vendor subfolder), then Assembly.Load by
        /// name. Each new assembly is mapped by full name. Non-system ones whose location is not
        /// yet listed are added and walked in turn, so assemblies already seen end the recursion. A
        /// failing reference is traced and the others continue.
        /// </summary>
        private void PopulateAssemblies(Assembly assembly)
        {
            try
            {
                if (assembly != null)
                {
                    AssemblyName[] assemblyNameCol = assembly.GetReferencedAssemblies();
                    if (assemblyNameCol != null && assemblyNameCol.Length != 0)
                    {
                        foreach (AssemblyName assemblyName in assemblyNameCol)
                        {
                            try
                            {
                                Assembly referencedAssembly = this.m_names2LoadedAssembliesMap[assemblyName.FullName] as Assembly;
                                if (null == referencedAssembly)
                                {
                                    try
                                    {
                                        //try to load dependent assembly from folder where the main assembly is located
                                        string clientLocalAssemblyFilePath = Path.Combine(m_ClientControlsDir, m_vendorName);
                                        // The file name is the simple assembly name plus ".dll"; a
                                        // reference to Vendor.Charts becomes "Vendor.Charts.dll"
                                        // in that folder.
                                        string dependentAssemblyFilePath = Path.Combine(clientLocalAssemblyFilePath, assemblyName.Name) + ".dll";

                                        if (!File.Exists(dependentAssemblyFilePath) && this.m_container.DesignMode == aaDesignMode.DesignTime)
                                        {
                                            string cloudAssemblyFilePath = GetClientControlPathFromCloud();
                                            if (Directory.Exists(cloudAssemblyFilePath))
                                            {   
                                                clientLocalAssemblyFilePath = Path.Combine(cloudAssemblyFilePath, m_vendorName);
                                                dependentAssemblyFilePath = Path.Combine(clientLocalAssemblyFilePath, assemblyName.Name) + ".dll";
                                            }
                                        }
                                        if (File.Exists(dependentAssemblyFilePath))
                                        {
                                            referencedAssembly = Assembly.LoadFrom(dependentAssemblyFilePath);
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    if (null == referencedAssembly)
                                    {
                                        referencedAssembly = Assembly.Load(assemblyName);
                                    }

                                    if (null != referencedAssembly)
                                    {
                                        if (!this.m_names2LoadedAssembliesMap.ContainsKey(referencedAssembly.FullName))
                                        {
                                            this.m_names2LoadedAssembliesMap[referencedAssembly.FullName] = referencedAssembly;
                                        }
                                        if (false == ElleLix.Configuration.GraphicHelper.ClientControlInfo.IsSystemAssembly(referencedAssembly.FullName)
                                            && false == m_dependentAssemblies.Contains(referencedAssembly.Location))
                                        {
                                            m_dependentAssemblies.Add(referencedAssembly.Location);
                                            PopulateAssemblies(referencedAssembly);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.LogTrace(@"Failed to retrieve client control's dependent assemblies. Message : " + ex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(@"Failed to retrieve client control's dependent assemblies. Message : " + ex.Message);
                Logger.LogTrace(ex.StackTrace);
            }
        }

        /// <summary>
        /// Reacts only to changes of this element or of its control.
        /// </summary>
        private void OnComponentChanged(object sender, ComponentChangedEventArgs eargs)
        {
            if ((eargs.Component == this) || (eargs.Component == m_control))
            {
                OnControlModified();
            }
        }

        /// <summary>
        /// While no snapshot is being generated, marks the editor dirty and posts OnPropsChanged to
        /// the control's thread. A new post is made only when none is pending.
        /// </summary>
        private void OnControlInvalidated(object sender, InvalidateEventArgs e)
        {
            if (false == this.m_bGeneratingSnapShot)
            {
                MarkEditorDirty();
                if (null != m_control && null == m_resultInvokeSnapshot || m_resultInvokeSnapshot.IsCompleted)
                {
                    {
                        this.m_resultInvokeSnapshot = m_control.BeginInvoke(new SnapShotDelegate(OnPropsChanged));
                    }
                }
            }
        }

        private void OnControlModified()
        {
            OnPropsChanged();

            MarkEditorDirty();
        }

        /// <summary>
        /// Sets the modified flag once, and never for a read-only container.
        /// </summary>
        private void MarkEditorDirty()
        {
            if (null != m_container && (!m_container.ReadOnly) && false == m_container.IsModified)
            {
                m_container.IsModified = true;
            }
        }

        /// <summary>
        /// Looks a top-level name up in the control property map. Returns null for a null or empty
        /// name, or before the map exists.
        /// </summary>
        private aaControlPropertyInfo GetControlPropertyInfo(string propName)
        {
            aaControlPropertyInfo propInfo = null;
            if (null != m_mapControlProperties && null != propName && propName != string.Empty)
            {
                propInfo = m_mapControlProperties[propName] as aaControlPropertyInfo;
            }
            return propInfo;
        }

        /// <summary>
        /// Get the base property information for control if it supports the property with provided name
        /// </summary>
        /// <param name="propname"></param>
        /// <returns></returns>
        private PropertyInfo GetBasePropertyInfo(string propname)
        {
            // Only public instance properties are found, so static or non-public members with the
            // same name are treated as absent.
            if (null != m_TypeClientControl)
            {
                return m_TypeClientControl.GetProperty( propname, BindingFlags.Instance | BindingFlags.Public);
            }

            return null;
        }

        /// <summary>
        /// Reads a public property of the control by reflection. Returns null when there is no
        /// control or no such property, or when the getter throws.
        /// </summary>
        private object GetBasePropertyValue(string propname)
        {
            if (null != m_control)
            {
                try
                {
                    PropertyInfo info = this.GetBasePropertyInfo(propname);
                    if (null != info)
                    {
                        return info.GetValue(m_control, null);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError("GetBasePropertyValue method failed. Message: " + ex.Message);
                    Logger.LogTrace("StackTrace: " + ex.StackTrace);
                }
            }
            return null;

        }

        /// <summary>
        /// Returns true only if the property exists and its setter accepted the value; the
        /// AutoSizeMode setter relies on this to decide whether to record the new mode.
        /// </summary>
        private bool SetBasePropertyValue(string propname, object value)
        {
            if (null != m_control)
            {
                try
                {
                    PropertyInfo info = this.GetBasePropertyInfo(propname);
                    if (null != info)
                    {
                        info.SetValue(m_control, value, null);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError("SetBasePropertyValue method failed. Message: " + ex.Message);
                    Logger.LogTrace("StackTrace: " + ex.StackTrace); 
                }
            }
            return false;
        }

        #endregion
        #region Persistence

        /// <summary>
        /// Save writes m_elementId itself at the start of the record, so this hook writes nothing.
        /// </summary>
        public override void SaveElementID(BinaryWriter w)
        {
        }

        /// <summary>
        /// Record layout: element id, file version, reference, lookup index, base element data,
        /// then a flag. With the flag false, the property tree follows; with it true, a 64-bit
        /// length and that many bytes of configuration follow. Without a well-known control, stored
        /// private bytes are written back as they were read.
        /// </summary>
        public override void Save(BinaryWriter binWriter)
        {
            if (binWriter != null)
            {
                binWriter.Write(m_elementId);
                binWriter.Write(m_fileVersion);
                binWriter.Write(m_strVEReference);
                binWriter.Write(m_lookupIndex);

                base.Save(binWriter);

                IWellKnownClientControl wkcc = m_control as IWellKnownClientControl;
                if (null == wkcc && null == m_bPrivateData)
                {
                    binWriter.Write(false);
                    SaveControlProperties(binWriter);
                    return;
                }
                else
                {
                    binWriter.Write(true);

                    // save configuration data
                    if (null == wkcc && null != m_bPrivateData)
                    {
                        // if it's null, press on saving the settings as opaque.
                        binWriter.Write((long)m_bPrivateData.Length);
                        binWriter.Write(m_bPrivateData);
                        return;
                    }

                    // A zero placeholder reserves the length field. After the control writes its
                    // data, the length is computed and written over the placeholder: data starting
                    // at offset 100 and ending at 140 gives 40, written at offset 92.
                    Int64 ConfigurationDataLength = 0;
                    binWriter.Write(ConfigurationDataLength);
                    long nConfigurationDataStart = binWriter.BaseStream.Position;
                    try
                    {
                        WKCCBinaryWriter wkccBinWriter = new WKCCBinaryWriter(binWriter);
                        wkcc.Save(wkccBinWriter);
                    }
                    catch (Exception ex)
                    {
                        LogWKCCError("Save", ex.Message);
                    }

                    ConfigurationDataLength = binWriter.BaseStream.Position - nConfigurationDataStart;
                    binWriter.BaseStream.Seek(nConfigurationDataStart - sizeof(Int64), SeekOrigin.Begin);
                    binWriter.Write(ConfigurationDataLength);
                    // The writer returns to the end of the stream so whatever is written next
                    // follows this record.
                    binWriter.Seek(0, SeekOrigin.End);
                }
            }
        }

        /// <summary>
        /// Reads the layout written by Save, with version checks for older streams. The file
        /// version is present from 0x0074 on and the flag from 0x007A on. A stream at 0x0079 has no
        /// flag, so it reads the property tree and then a length-prefixed block; streams below
        /// 0x0078 have only the tree.
        /// </summary>
        protected override void LoadControl(BinaryReader binReader, uint graphicVersion)
        {
            if (binReader != null)
            {
                LoadElementId(binReader, graphicVersion);

                if (graphicVersion >= 0x0074)
                    m_fileVersion = binReader.ReadString();

                m_strVEReference = binReader.ReadString();
                m_lookupIndex = binReader.ReadInt32();

                // load external references
                aaSymbolDisplayContainerBase container = this.RootContainer as aaSymbolDisplayContainerBase;
                if ( null != container)
                {
                    if (container.DesignMode == aaDesignMode.DesignTime)
                    {
                        // Duplicates and pastes reset the index, so the copy is resolved through
                        // its reference string.
                        if (container.GraphicLoadMode == aaGraphicLoadMode.Duplicate || container.GraphicLoadMode == aaGraphicLoadMode.Paste)
                        {
                            //Reset lookup index when the graphic is duplicated or copy pasted. This will force loading of client control thru VERef.
                            m_lookupIndex = -1;
                        }
                    }
                }

                // The control is created before the base element data is read and before its saved
                // values are applied.
                CreateControlOnLoad();

                // Default Positioning
                {
                    base.LoadControl(binReader, graphicVersion);
                }

                // Manual Loading of advanced properties
                bool manuallySerializedData = false;
                if (graphicVersion >= 0x007A)
                {
                    manuallySerializedData = binReader.ReadBoolean();
                }
                if (!manuallySerializedData)
                {
                    LoadControlProperties(binReader);
                }

                if (null != m_control)
                {
                    m_control.Name = m_name;
                }

                // determine if the data was saved in a save-safe mode
                bool loadAdditionalData = false;
                if (graphicVersion >= 0x007A)
                {
                    loadAdditionalData = manuallySerializedData;
                }
                else if (graphicVersion >= 0x0078)
                {
                    loadAdditionalData = true;
                }

                // load the explicit private data
                if (loadAdditionalData)
                {
                    // However much the control reads, the stream ends at start plus length, so a
                    // control that reads too little or too much does not shift the rest of the
                    // graphic.
                    Int64 ConfigurationDataLength = binReader.ReadInt64();
                    Int64 nConfigurationDataStart = binReader.BaseStream.Position;
                    if (ConfigurationDataLength > 0)
                    {
                        // if we are reading a configuration, but were unable to create a configurable control, 
                        // then the control will not be configured.
                        if (m_control != null)
                        {
                            ValidateCtrlFontHeight(m_control);
                        }

                        IWellKnownClientControl wkcc = m_control as IWellKnownClientControl;
                        if (null != wkcc)
                        {
                            try
                            {
                                // After the control has loaded, the block is read again as raw
                                // bytes and kept in m_bPrivateData. If loading throws, the raw
                                // bytes are also written to a temporary file whose name goes into
                                // the logged error.
                                WKCCBinaryReader wkccBinReader = new WKCCBinaryReader(binReader);
                                wkcc.Load(wkccBinReader);

                                // retrive the opaque chunk in a save-safe manner.
                                binReader.BaseStream.Seek(nConfigurationDataStart, SeekOrigin.Begin);
                                m_bPrivateData = binReader.ReadBytes((int)ConfigurationDataLength);
                            }
                            catch(Exception ex)
                            {
                                // save the data in a temp file
                                string sTempFile = Path.GetTempFileName();
                                try
                                {
                                    binReader.BaseStream.Seek(nConfigurationDataStart, SeekOrigin.Begin);
                                    m_bPrivateData = binReader.ReadBytes((int)ConfigurationDataLength);
                                    File.WriteAllBytes(sTempFile, m_bPrivateData);
                                }
                                catch(Exception)
                                {
                                }

                                LogWKCCError("Load", ex.Message + String.Format(" Saved data to '{0}'", sTempFile));
                            }
                        }
                        else
                        {
                            // just haul in the opaque data so that binReader is in save state.
                            m_bPrivateData = binReader.ReadBytes((int)ConfigurationDataLength);
                        }
                    }

                    // jump over the data in a safe
                    binReader.BaseStream.Seek(nConfigurationDataStart + ConfigurationDataLength, SeekOrigin.Begin);
                }

                // Same finishing steps as LoadClientControlFromAssembly: end initialization,
                // create the handle at design time, apply anchor and dock, then push the element's
                // AutoSize and AutoSizeMode into the control.
                this.OnEndInit();//We need dock and anchor properties properly set on startup

                if (this.m_container.DesignMode == aaDesignMode.DesignTime)
                    this.CreateControlHandle();

                this.UpdateAnchoring();
                this.UpdateDocking();

                if (null != this.m_control)
                {
                    this.m_control.AutoSize = this.m_autoSize;
                    this.SetBasePropertyValue("AutoSizeMode", m_autoSizeMode);
                }
            }

            this.m_originalBaseRect = this.m_baseRect;
            if (m_originalControlRect.IsEmpty())
            {
                //BaseRect saved in Graphic is used as original control rect in earlier versions (<7.0) (Svn107366: Unrecoverable change within embedded clientcontrol scenario where the client control goes back to its default size in small graphic editor window)
                m_originalControlRect = this.m_baseRect;
            }
        }

        /// <summary>
        /// The DockChanged handler is detached while the element's dock is assigned, so the
        /// assignment is not copied back into Dock, and reattached afterwards. The control is then
        /// resized to the base rectangle.
        /// </summary>
        protected void UpdateDocking()
        {
            if (null != this.m_control)
            {
                this.m_control.DockChanged -= new EventHandler(m_control_DockChanged);
                this.m_control.Dock = m_dock;
                this.m_control.DockChanged += new EventHandler(m_control_DockChanged);
                this.SetControlSize(true);
                if (this.m_container != null && this.m_container.DesignMode == aaDesignMode.DesignTime)
                {
                    this.RecalculateBounds(false, false);
                }
            }
        }

        /// <summary>
        /// The control docked itself: the element takes the control's dock style.
        /// </summary>
        private void m_control_DockChanged(object sender, EventArgs e)
        {
            this.Dock = this.m_control.Dock;
        }

        protected void UpdateAnchoring()
        {
            if (null != this.m_control)
            {
                this.m_control.Anchor = m_anchor;
            }
        }

        /// <summary>
        /// Resizes the element to the size recorded when the control was created or loaded.
        /// </summary>
        public void SetOriginalSize()
        {
            SetSize(this.m_originalControlRect.Size);
        }

        /// <summary>
        /// Writes into an EmbeddedClientControl node, created under nodeIn unless nodeIn already is
        /// one. The reference attribute and the property tree are written only when a control
        /// exists, and the tree only for controls that are not well-known.
        /// </summary>
        public override void Save(XmlDocument doc, XmlNode nodeIn, aaXMLFormat eFormat)
        {
            // if the input node is the graphic root, create child node with our name.
            // if not, then the parent symbol should have created the ec root node.
            XmlNode myNode = nodeIn;
            if (nodeIn.Name != NodeName)
                myNode = nodeIn.AppendChild(doc.CreateElement(NodeName));

            base.Save(doc, myNode, eFormat);

            XmlAttribute veRef = null;
            if (null != this.m_control)
            {
                veRef = doc.CreateAttribute(m_xmlAttr_VERef);
                veRef.Value = this.m_strVEReference;
                myNode.Attributes.SetNamedItem(veRef);

                IWellKnownClientControl wkcc = m_control as IWellKnownClientControl;
                if (null == wkcc)
                {
                    XmlElement node = doc.CreateElement(m_xmlElm_ControlProperties);
                    SaveControlProperties(doc, node);
                    myNode.AppendChild(node);
                }
            }

            SaveRequiredAnimations(doc, myNode, eFormat);
        }

        /// <summary>
        /// Names of the reference attribute, the property element and the configuration element
        /// used by the XML format.
        /// </summary>
        private const string m_xmlAttr_VERef = "VEReference";
        private const string m_xmlElm_ControlProperties = "ControlProperties";
        private const string m_xmlAttr_Configuration = "Configuration";
        /// <summary>
        /// Writes the DataBinding and Events animations and, for a well-known control, a
        /// Configuration child holding the control's own settings.
        /// </summary>
        private void SaveRequiredAnimations(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            aaAnimation animation = this.Animations[aaAnimationType.DataBinding];
            if (animation != null)
            {
                animation.Save(doc, node, eFormat);
            }

            animation = this.Animations[aaAnimationType.Events];
            if (animation != null)
            {
                animation.Save(doc, node, eFormat);
            }

            IWellKnownClientControl wkcc = m_control as IWellKnownClientControl;
            if (null != wkcc)
            {
                XmlNode configData = node.AppendChild(doc.CreateElement(m_xmlAttr_Configuration));
                wkcc.Save(doc, configData);
            }
        }

        /// <summary>
        /// Nodes from graphic version 0 are ignored.
        /// </summary>
        protected override void LoadControl(XmlNode node, uint graphicVersion)
        {
            if (graphicVersion >= 1)
            {
                LoadLatestVersion(node, graphicVersion);
            }
        }

        /// <summary>
        /// Reads the XML written by Save; a node with another name is ignored. As in the binary
        /// path, the control is created before the base data is read. Well-known controls skip the
        /// property tree and load their Configuration node instead.
        /// </summary>
        private void LoadLatestVersion(XmlNode node, uint graphicVersion)
        {
            if (node == null || node.Name != NodeName)
            {
                // invalid node
                return;
            }
            string strVEReference = String.Empty;
            XmlNode refNode = node.Attributes.GetNamedItem(m_xmlAttr_VERef);
            if (refNode != null)
            {
                // read the value only if the veReference attribute exists.
                this.m_strVEReference = refNode.Value;
            }


            CreateControlOnLoad();

            base.LoadControl(node, graphicVersion);

            IWellKnownClientControl wkcc = m_control as IWellKnownClientControl;
            if (null == wkcc)
            {
                XmlNode controlProps = node.SelectSingleNode(m_xmlElm_ControlProperties);
                if (controlProps != null)
                {
                    this.LoadControlProperties(controlProps);
                }
            }

            LoadRequiredAnimations(node, graphicVersion);
        }

        /// <summary>
        /// Loads each animation only when both the animation and its child node, "DataBindings" or
        /// "Events", exist; the Configuration node goes to a well-known control.
        /// </summary>
        private void LoadRequiredAnimations(XmlNode node, uint graphicVersion)
        {
            aaAnimation dataBindingAnimation = this.Animations[aaAnimationType.DataBinding];

            XmlNode animationNode = node.SelectSingleNode("DataBindings");
            if ((dataBindingAnimation != null) && (animationNode != null))
            {
                dataBindingAnimation.Load(animationNode, graphicVersion);
            }

            aaAnimation eventAnimation = this.Animations[aaAnimationType.Events];
            animationNode = node.SelectSingleNode("Events");
            if (eventAnimation != null && animationNode != null)
            {
                eventAnimation.Load(animationNode, graphicVersion);
            }


            IWellKnownClientControl wkcc = m_control as IWellKnownClientControl;
            if (null != wkcc)
            {
                animationNode = node.SelectSingleNode( m_xmlAttr_Configuration );
                if (null != animationNode)
                {
                    wkcc.Load(animationNode);
                }
            }
        }

        /// <summary>
        /// A well-known control answers for itself; if it throws, the element reports that it has
        /// no localizable text.
        /// </summary>
        [Browsable(false)]
        internal override bool HasLocalizableText
        {
            get
            {
                if (null != this.m_control)
                {
                    IWellKnownClientControl wkcc = m_control as IWellKnownClientControl;
                    if (null != wkcc)
                    {
                        try
                        {
                            return wkcc.HasLocalizableContent;
                        }
                        catch (Exception ex)
                        {
                            LogWKCCError("HasLocalizableContent", ex.Message);
                            return false;
                        }
                    }
                }
                return base.HasLocalizableText;
            }
        }

        /// <summary>
        /// For a well-known control, drops the ElementFont entry and copies the control's
        /// id-to-text dictionary into the WellKnownClientControl entry. When the control returns
        /// any substitutable string ids, they replace the stored list. Base content is then added.
        /// Without that entry, or on an exception, only base content is added.
        /// </summary>
        internal override void GetLocalizedContent(aaLocalizedElementLocale translationItem)
        {
            if (null != this.m_control)
            {
                IWellKnownClientControl wkcc = m_control as IWellKnownClientControl;
                if (null != wkcc)
                {
                    try
                    {
                        if (translationItem != null)
                        {
                            if (translationItem.Contains(aaLocalizedElementTypes.ElementFont))
                                translationItem.Remove(aaLocalizedElementTypes.ElementFont, true);

                            // release existing values.
                            aaWellKnownClientControlLocalizations localizedContent = translationItem[aaLocalizedElementTypes.WellKnownClientControl] as aaWellKnownClientControlLocalizations;

                            if (localizedContent != null)
                            {
                                Dictionary<int, string> locale = null;

                                wkcc.GetLocalizedContent(out locale);

                                if (locale != null)
                                {
                                    localizedContent.FromDictionary(locale);
                                    locale.Clear();

                                    List<int> list = null;
                                    wkcc.GetStringsForSubstitution(out list);

                                    if (null != list && list.Count > 0)
                                    {
                                        if (localizedContent.m_substituablestrings == null)
                                        {
                                            localizedContent.m_substituablestrings = new List<int>();
                                        }

                                        localizedContent.m_substituablestrings.Clear();

                                        foreach (int i in list)
                                        {
                                            localizedContent.m_substituablestrings.Add(i);
                                        }
                                    }
                                }

                                base.GetLocalizedContent(translationItem);
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWKCCError("GetLocalizableContent", ex.Message);
                    }
                }
            }
            base.GetLocalizedContent(translationItem);
        }

        /// <summary>
        /// Hands the translated dictionary to a well-known control and applies translated text to
        /// the animations with change events suspended. At design time it then regenerates the
        /// snapshot. Base handling runs instead for other controls, or when this throws.
        /// </summary>
        internal override void SetLocalizedContent(aaLocalizedElementLocale translationItem)
        {
            if (null != this.m_control)
            {
                IWellKnownClientControl wkcc = m_control as IWellKnownClientControl;
                if (null != wkcc)
                {
                    try
                    {
                        aaWellKnownClientControlLocalizations localizedContent = translationItem[aaLocalizedElementTypes.WellKnownClientControl] as aaWellKnownClientControlLocalizations;

                        // release existing values.
                        Dictionary<int, string> locale = localizedContent.ToDictionary();

                        wkcc.SetLocalizedContent(locale);
                        locale.Clear();

                        if (null != base.m_animations)
                        { // symbol's do not have animations.
                            this.SuspendPropertyChangeEvents();
                            base.m_animations.SetLocalizedText(translationItem);
                            this.ResumePropertyChangeEvents();
                        }
                        if (this.m_container.DesignMode == aaDesignMode.DesignTime)
                        {
                            ReGenerateSnapshot();
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWKCCError("SetLocalizableContent", ex.Message);
                        base.SetLocalizedContent(translationItem);
                    }
                    return;
                }
            }

            base.SetLocalizedContent(translationItem);
        }

        /// <summary>
        /// Returns a copy of the control's substitutable string ids. The result is null when there
        /// is no well-known control, when the list is empty, or when the call throws.
        /// </summary>
        internal List<int> GetStringsForSubstitution()
        {
            List<int> list = null;
            if (null != this.m_control)
            {
                IWellKnownClientControl wkcc = m_control as IWellKnownClientControl;
                if (null != wkcc)
                {
                    try
                    {
                        List<int> l;
                        wkcc.GetStringsForSubstitution(out l);
                        if (l != null && l.Count > 0)
                        {
                            list = new List<int>();
                            foreach (int i in l)
                            {
                                list.Add(i);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWKCCError("GetStringsForSubstitution", ex.Message);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Builds an error line naming the element, the method and the control assembly with its
        /// file version. The symbol name is taken from the parent symbol's reference, or failing
        /// that the root container's, after its first colon.
        /// </summary>
        private void LogWKCCError(string strMethod, string strMsg)
        {
            aaGraphicContainer rootContainer = this.ParentSymbolContainer;
            string strLoc = String.Empty;
            if (rootContainer == null)
                rootContainer = this.RootContainer;
            FileVersionInfo ver = FileVersionInfo.GetVersionInfo(this.m_TypeClientControl.Assembly.Location);
            strMsg += String.Format(" Assembly: {0}, Version: {1}", this.m_TypeClientControl.Assembly.CodeBase, ver.FileVersion);
            if (rootContainer != null)
            {
                string strSymbol = rootContainer.VisualElementReference;
                int i = strSymbol.IndexOf(':');
                if (i >= 0)
                    strSymbol = strSymbol.Substring(i + 1);
                strLoc = "Well-known client control [" + this.HierarchicalName + "] from symbol [" + strSymbol
                    + "] threw an exception in the '" + strMethod + "' method. " + strMsg;
            }
            else
            {
                strLoc = "Well-known client control [" + this.HierarchicalName + "] threw an exception in the '" + strMethod
                    + "' method. " + strMsg;
            }

            if (strLoc != String.Empty)
            {
                Logger.LogError(strLoc);
            }
        }

        /// <summary>
        /// Prefers the entry at m_lookupIndex in the owning container's embedded element map. An
        /// index past the end logs every entry in the map. That case, an index of -1 and an absent
        /// map all fall back to a reference built from m_strVEReference with id -1.
        /// </summary>
        private void CreateControlOnLoad()
        {
            //Load/Reload Client Control
            aaVisualElementReference veRef = null;
            // see if the graphic lookup index is in range.
            if (m_lookupIndex != -1)
            {
                aaVisualElementReference[] keys = OwningContainer.EmbeddedVisualElementsIdMap;
                if (null != keys)
                {
                    if (m_lookupIndex < keys.Length)
                    {
                        veRef = keys[m_lookupIndex];
                    }
                    else
                    {
                        // Log the Visual element reference dictionay for debugging purposes.
                        int nCount = keys.Length;
                        Logger.LogError("Visual element reference list incomplete or corrupted. Failed to get client control at index " + m_lookupIndex.ToString());
                        Logger.LogError("Visual element reference list count: " + nCount.ToString());
                        for (int i = 0; i < nCount; i++)
                        {
                            aaVisualElementReference vRef = keys[i];
                            Logger.LogError("Visual element data at index: " + i.ToString());
                            Logger.LogError("Visual element absolute reference: " + vRef.AbsoluteVisualElementReference);
                            Logger.LogError("Visual element ID: " + vRef.VisualElementId);
                            Logger.LogError("Visual element reference: " + vRef.VisualElementReference);
                        }
                    }
                }
            }

            if (null == veRef)
            {
                veRef = new aaVisualElementReference(-1, m_strVEReference, OwningContainer.OwningObjectTagname, aaPackageSupport.ClientControlTypeName);
            }

            CreateClientControl(veRef);
        }

        /// <summary>
        /// Check if a control Font is set to a supported value
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        private int ValidateCtrlFontHeight(Control control)
        {
            // Reading Height throws ArgumentException for an unusable font; the control then gets
            // DefaultFont, and that font's height is returned.
            try
            {
                return control.Font.Height;
            }
            catch (ArgumentException)
            {
                /////////SVN105498: Exceptions after pasting a graphic with PID into a symbol/////////
                m_control.Font = Control.DefaultFont;
                Logger.LogTrace("Control Font may be in disposed state. Resetting Font to DefaultFont.");
            }
            return m_control.Font.Height;
        }
        
        #endregion

        #region Public Properties

        [Browsable(false)]
        [aaLocalizedCategory("Design")]
        [ReadOnly(true)]
        internal string AssemblyName
        {
            // Full path computed by CreateClientControl from the root folder, the vendor folder
            // and the file name.
            get { return this.m_assemblyName; }
            set { m_assemblyName = value; }
        }

        [Browsable(false)]
        [aaLocalizedCategory("Design")]
        [ReadOnly(true)]
        internal string ControlName
        {
            get { return this.m_controlName; }
            set { m_controlName = value; }
        }
        [Browsable(true)]
        [aaLocalizedCategory("Design")]
        [ReadOnly(true)]
        public string ClientControlReference
        {
            // The stored "type:name" reference, shown read-only in the grid.
            get { return m_strVEReference; }
            set { m_strVEReference = value; }
        }

        /// <summary>
        /// Gets or sets which control borders are docked to and determines how a aaEmbeddedClientControl behaves when its parent is resized.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(DockStyle.None)]
        [Category("Layout")]
        [aaLocalizedDescription("Layout.DockDescription")]
        public override DockStyle Dock
        {
            get { return m_dock; }
            // Acts only when a control, container and owning container exist and the value
            // differs. Going from None to a dock clears the anchor and remembers the rectangle,
            // which returning to None restores. The container hears the new and old values before
            // the change, and the owning layout stays suspended until finally.
            set
            {
                if (value == m_dock || null == m_control || null == m_container || null == m_owningContainer)
                    return;

                // The Anchor setter sets Dock only for a non-None anchor, so assigning
                // AnchorStyles.None here does not call back into Dock.
                if (value != DockStyle.None && m_dock == DockStyle.None)
                {
                    //Canel the anchoring
                    this.Anchor = AnchorStyles.None;//setting dock cannot remove anchoring
                    this.m_preDockingBaseRect = this.m_baseRect;
                }

                if (m_container.DesignMode == aaDesignMode.DesignTime)
                {
                    m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.Dock, value, m_dock);
                }

                try
                {
                    if (null != this.m_owningContainer)
                        this.m_owningContainer.SuspendLayout();

                    m_dock = value;
                    m_control.Dock = value;

                    if (value == DockStyle.None)
                    {
                        // The layout-related flag keeps UpdateOriginalBounds from recording the
                        // restored rectangle as a user-set size.
                        this.m_layoutRelatedSizeChange = true;
                        //Fix client control size becoming zero on switching back to dockstyle.none and reset the base rect as after docking it counts as layout related sizechange
                        //In above case, layout related size change doesn't update the new size in base rect and because of firstload = true, it would have stayed with old size
                        if (!Bounds.Equals(m_preDockingBaseRect))
                        {
                            this.SetBounds(m_preDockingBaseRect, BoundsSpecified.None);
                            this.m_owningContainer.OnChildElementDimensionChanged();//Child element's bounds are compared with ownercontainer's bounds. On dock style none, it doesn't work as we are setting the bounds. So explicitly call OnChildElementDimensionChanged functionality.
                        }

                        if (this.m_controlOuter != this.m_control)
                        {
                            this.m_control.Size = this.m_controlOuter.Size;
                            this.m_controlOuter.Size = this.m_control.Size;
                            this.m_control.Location = new Point(0, 0);
                        }
                        this.m_layoutRelatedSizeChange = false;
                    }
                }
                finally
                {
                    if (null != this.m_owningContainer)
                        this.m_owningContainer.ResumeLayout(true);
                }

                if (m_container.DesignMode == aaDesignMode.DesignTime && null != this.RootContainer && null != m_animations)
                    this.RootContainer.OnGraphicElementAnimationStateChanged(this, m_animations.State);

                this.ClearPropertyDescriptorsCache();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control resizes itself to fit its contents.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Layout")]
        [aaLocalizedDescription("Layout.AutoSizeDescription")]
        public override bool AutoSize
        {
            get { return m_autoSize; }
            // Notifies the design-time container before storing the value, then applies it to the
            // control; descriptors are reset so the grid refreshes.
            set
            {
                if (value == m_autoSize || null == m_control || null == m_container || null == m_owningContainer)
                    return;

                if (m_container.DesignMode == aaDesignMode.DesignTime)
                {
                    m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.AutoSize, value, this.m_autoSize);
                }

                m_autoSize = value;
                m_control.AutoSize = m_autoSize;

                if (m_container.DesignMode == aaDesignMode.DesignTime && null != this.RootContainer && null != m_animations)
                    this.RootContainer.OnGraphicElementAnimationStateChanged(this, m_animations.State);

                this.ClearPropertyDescriptorsCache();
                this.OnPropsChanged();
            }
        }


        /// <summary>
        /// Gets or sets a value specifying how the Client Control grows and shrinks when AutoSize is enabled.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(AutoSizeMode.GrowOnly)]
        [Category("Layout")]
        [aaLocalizedDescription("Layout.AutoSizeModeDescription")]
        public override AutoSizeMode AutoSizeMode
        {
            get { return m_autoSizeMode; }
            // The mode is stored and reported only if the control exposes and accepts
            // AutoSizeMode; the descriptor reset and OnPropsChanged run either way.
            set
            {
                if (value == m_autoSizeMode || null == m_control || null == m_container || null == m_owningContainer)
                    return;

                if (this.SetBasePropertyValue("AutoSizeMode", value))
                {
                    if (m_container.DesignMode == aaDesignMode.DesignTime)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.AutoSizeMode, value, this.m_autoSizeMode);
                    }
                    m_autoSizeMode = value;
                }
                this.ClearPropertyDescriptorsCache();
                this.OnPropsChanged();
            }
        }


        /// <summary>
        /// Gets or sets which edges of the control are anchored to the container's edges. 
        /// </summary>
        [Browsable(true)]
        [DefaultValue(AnchorStyles.None)]
        [Category("Layout")]
        [aaLocalizedDescription("Layout.AnchorDescription")]
        public override AnchorStyles Anchor
        {
            get { return m_anchor; }
            // Any anchor other than None cancels docking first. Distances are then measured for
            // the new anchor while the owning layout is suspended.
            set
            {
                if (value == m_anchor || null == m_control || null == m_container || null == m_owningContainer)
                    return;

                if (value != AnchorStyles.None)
                {
                    //Cancel the dock
                    this.Dock = DockStyle.None;
                }

                if (m_container.DesignMode == aaDesignMode.DesignTime)
                {
                    m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.Anchor, value, m_anchor);
                }

                try
                {
                    if (null != this.m_owningContainer)
                        this.m_owningContainer.SuspendLayout();

                    m_anchor = value;
                    UpdateAnchorDistances(m_anchor);

                    if (value == AnchorStyles.None)
                    {
                        this.m_layoutRelatedSizeChange = true;
                        if (this.m_controlOuter != this.m_control)
                        {
                            this.m_control.Size = this.m_controlOuter.Size;
                            this.m_controlOuter.Size = this.m_control.Size;
                            this.m_control.Location = new Point(0, 0);
                        }
                        this.m_layoutRelatedSizeChange = false;
                    }
                }
                finally
                {
                    if (null != this.m_owningContainer)
                        this.m_owningContainer.ResumeLayout(true);
                }

                if (m_container.DesignMode == aaDesignMode.DesignTime && null != this.RootContainer && null != m_animations)
                    this.RootContainer.OnGraphicElementAnimationStateChanged(this, m_animations.State);

                this.ClearPropertyDescriptorsCache();
            }
        }

        /// <summary>
        /// Measures how far each anchored edge of the base rectangle lies from the owning
        /// container's display rectangle. Edges outside the anchor keep their previous distances,
        /// and None resets all four to 0. For an owner spanning X 0 to 800 and an element at X 100,
        /// width 200, anchored Left and Right, left is 100 and right is 800 - 300 = 500. Nothing is
        /// measured without an owning container.
        /// </summary>
        public override void UpdateAnchorDistances(AnchorStyles anchor)
        {
            //No update as it has no meaning
            if (null == this.m_owningContainer)
                return;

            if (this.m_owningContainer is aaGroup)
            {
                //No update as it has no meaning
                bool bHasAnchoredChild = false;
                foreach (object obj in this.m_owningContainer.m_graphicElementList)
                {
                    if ((obj is aaGraphicElement) && ((aaGraphicElement)obj).Anchor == AnchorStyles.None)
                    {
                        bHasAnchoredChild = true;
                        break;
                    }
                }

                if (!bHasAnchoredChild)
                        return;
            }

            aaRectangleStruct myRect = this.m_baseRect;
            aaRectangleStruct ownerRect = this.m_owningContainer.DisplayRectangle; //It's better to use the control than the OwningContainer

            switch (anchor)
            {
                case AnchorStyles.Top:
                    this.m_anchoredPixelsToTop = myRect.Y - ownerRect.Y; break;
                case AnchorStyles.Bottom:
                    this.m_anchoredPixelsToBottom = ownerRect.Bottom - myRect.Bottom; break;
                case AnchorStyles.Right:
                    this.m_anchoredPixelsToRight = ownerRect.Right - myRect.Right; break;
                case AnchorStyles.Left:
                    this.m_anchoredPixelsToLeft = myRect.X - ownerRect.X; break;
                case (AnchorStyles.Top | AnchorStyles.Left):
                    this.m_anchoredPixelsToTop = myRect.Y - ownerRect.Y;
                    this.m_anchoredPixelsToLeft = myRect.X - ownerRect.X;
                    break;
                case (AnchorStyles.Top | AnchorStyles.Right):
                    this.m_anchoredPixelsToTop = myRect.Y - ownerRect.Y;
                    this.m_anchoredPixelsToRight = ownerRect.Right - myRect.Right;
                    break;
                case (AnchorStyles.Bottom | AnchorStyles.Left):
                    this.m_anchoredPixelsToBottom = ownerRect.Bottom - myRect.Bottom;
                    this.m_anchoredPixelsToLeft = myRect.X - ownerRect.X;
                    break;
                case (AnchorStyles.Bottom | AnchorStyles.Right):
                    this.m_anchoredPixelsToBottom = ownerRect.Bottom - myRect.Bottom;
                    this.m_anchoredPixelsToRight = ownerRect.Right - myRect.Right;
                    break;
                case (AnchorStyles.Top | AnchorStyles.Bottom):
                    this.m_anchoredPixelsToTop = myRect.Y - ownerRect.Y;
                    this.m_anchoredPixelsToBottom = ownerRect.Bottom - myRect.Bottom;
                    break;
                case (AnchorStyles.Left | AnchorStyles.Right):
                    this.m_anchoredPixelsToLeft = myRect.X - ownerRect.X;
                    this.m_anchoredPixelsToRight = ownerRect.Right - myRect.Right;
                    break;
                case (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right):
                    this.m_anchoredPixelsToTop = myRect.Y - ownerRect.Y;
                    this.m_anchoredPixelsToLeft = myRect.X - ownerRect.X;
                    this.m_anchoredPixelsToRight = ownerRect.Right - myRect.Right;
                    break;
                case (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left):
                    this.m_anchoredPixelsToTop = myRect.Y - ownerRect.Y;
                    this.m_anchoredPixelsToLeft = myRect.X - ownerRect.X;
                    this.m_anchoredPixelsToBottom = ownerRect.Bottom - myRect.Bottom;
                    break;
                case (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right):
                    this.m_anchoredPixelsToTop = myRect.Y - ownerRect.Y;
                    this.m_anchoredPixelsToBottom = ownerRect.Bottom - myRect.Bottom;
                    this.m_anchoredPixelsToRight = ownerRect.Right - myRect.Right;
                    break;
                case (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right):
                    this.m_anchoredPixelsToBottom = ownerRect.Bottom - myRect.Bottom;
                    this.m_anchoredPixelsToLeft = myRect.X - ownerRect.X;
                    this.m_anchoredPixelsToRight = ownerRect.Right - myRect.Right;
                    break;
                case (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right):
                    this.m_anchoredPixelsToTop = myRect.Y - ownerRect.Y;
                    this.m_anchoredPixelsToBottom = ownerRect.Bottom - myRect.Bottom;
                    this.m_anchoredPixelsToRight = ownerRect.Right - myRect.Right;
                    this.m_anchoredPixelsToLeft = myRect.X - ownerRect.X;
                    break;
                default: //AnchorStyles.None
                    this.m_anchoredPixelsToTop = 0.0f;
                    this.m_anchoredPixelsToBottom = 0.0f;
                    this.m_anchoredPixelsToRight = 0.0f;
                    this.m_anchoredPixelsToLeft = 0.0f;
                    break;
            }
        }

        /// <summary>
        /// Array order is top, bottom, right, left.
        /// </summary>
        [Browsable(false)]
        public override float[] AnchoredPixelsDistances
        {
            get
            {
                float[] distances = new float[4];
                distances[0] = this.m_anchoredPixelsToTop;
                distances[1] = this.m_anchoredPixelsToBottom;
                distances[2] = this.m_anchoredPixelsToRight;
                distances[3] = this.m_anchoredPixelsToLeft;
                return distances;
            }
        }

        /// <summary>
        /// Width is fixed when the minimum and maximum widths are equal and positive and the
        /// control is at that width, for example min and max 120 at width 120. A maximum of 0
        /// leaves the width changeable.
        /// </summary>
        public override bool CanChangeWidth
        {
            get
            {
                bool canChange = true;
                if (null != m_control)
                {
                    if (m_control.MaximumSize.Width == m_control.MinimumSize.Width &&
                            (m_control.Size.Width == m_control.MinimumSize.Width && m_control.MaximumSize.Width > 0))
                    {
                        canChange = false; // if the client control has no size variance available we canot change width
                    }
                }

                return canChange && base.CanChangeWidth;
            }
        }

        /// <summary>
        /// Probes which size the control accepts: it is set to the requested size, the result is
        /// read, and the old size is restored, all with size tracking off. The location is taken
        /// unchanged from the request; without a control the request is returned as it is.
        /// </summary>
        public override Rectangle TrySetBounds(Rectangle p_newRect)
        {
            Rectangle currentSize = p_newRect;

            if (null != m_control)
            {
                // suppress size change events.
                Size oldsize = m_control.Size;

                try
                {
                    SuppressSizeTracking();
                    m_bSyncToInnerSize = false;

                    m_control.Size = p_newRect.Size;
                    currentSize.Size = m_control.Size;

                    m_control.Size = oldsize;

                }
                catch
                {

                }
                finally
                {
                    m_bSyncToInnerSize = true;
                    ResumeSizeTracking();
                }
            }
            return currentSize;
        }

        /// <summary>
        /// Same rule as CanChangeWidth, applied to heights.
        /// </summary>
        public override bool CanChangeHeight
        {
            get
            {
                bool canChange = true;
                if (null != m_control)
                {
                    if (m_control.MaximumSize.Height == m_control.MinimumSize.Height &&
                            (m_control.Size.Height == m_control.MinimumSize.Height && m_control.MaximumSize.Height > 0))
                    {
                        canChange = false; // if the client control has no size variance available we canot change height
                    }
                }

                return canChange && base.CanChangeHeight;
            }
        }

        /// <summary>
        /// GrowAndShrink auto-sizing blocks user resizing; other modes defer to the base.
        /// </summary>
        public override bool CanChangeSize
        {
            get
            {
                bool canChange = true;

                // Automatic resizing depends on content
                if ( this.AutoSize && this.AutoSizeMode == AutoSizeMode.GrowAndShrink )
                {
                    // if a client control is loaded its difficult to tell if it can grow or shrink based on automatic sizing.
                    canChange = false; // control prevents user interaction.
                }


                return canChange && base.CanChangeSize;
            }
        }


        [Browsable(false)]
        internal string ControlDisplayName
        {
            get { return this.m_controlDisplayName; }
        }

        protected override bool HasDefaultSize
        {
            get { return true; }
        }
        
        /// <summary>
        /// Docked or anchored elements lose position, rotation and size animations. Once loading is
        /// over, an auto-sizing control also loses resizing.
        /// </summary>
        public override aaAnimationType SupportedAnimations
        {
            get
            {
                aaAnimationType types = base.SupportedAnimations;

                if (null != this.m_control)
                {
                    if (m_dock != DockStyle.None || m_anchor != AnchorStyles.None)
                    {   // Allow base position only if the control does not have any of these properties set
                        types &= ~(aaAnimationType.Position | aaAnimationType.Rotation | aaAnimationType.Size);
                    }

                }
                if ( !this.m_bLoading && null != this.m_control )
                {
                    // Disable resizing of client control by mouse resize gesture handler. It conflicts with automatic resizing from control.
                    if (AutoSize)
                    {
                        types &= ~aaAnimationType.Resizing;
                    }
                }


                return types;
            }
        }

        protected override bool SupportsValidation
        {
            get { return true; }
        }

        [Browsable(false)]
        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.EmbeddedClientControl; }
        }

        [Browsable(false)]
        public int InternalId
        {
            // Exposes the lookup index; -1 means the control is located through its reference
            // string.
            get { return m_lookupIndex; }
            set { m_lookupIndex = value; }
        }

        [Browsable(false)]
        internal Control ClientControl
        {
            get
            {
                return m_control;
            }
        }

        public override Object InnerControl
        {
            get
            {
                return this.m_control;
            }
        }

        public override Type InnerControlType
        {
            get
            {
                return m_TypeClientControl;
            }
        }

        /// <summary>
        /// Data binding and events are always required. A well-known control with custom
        /// configurations adds the Custom flag and each of its custom types.
        /// </summary>
        public override aaAnimationType RequiredAnimation
        {
            get
            {
                aaAnimationType animation = aaAnimationType.DataBinding | aaAnimationType.Events;
                if (null != m_arrCustomAnimationTypes)
                {
                    animation |= aaAnimationType.Custom;
                    foreach (aaAnimationType custom in m_arrCustomAnimationTypes)
                    {
                        animation |= custom;
                    }
                }
                return animation;
            }
        }

        /// <summary>
        /// Renaming also renames the control, keeping the two names aligned as LoadControl does.
        /// </summary>
        public override string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                base.Name = value;
                if (null != m_control)
                {
                    m_control.Name = value;
                }
            }
        }

        #endregion
        #region IaaRuntimePropertyProvider Members

        /// <summary>
        /// Subscription manager received by Startup; RegisterForPropertyChange uses it to register
        /// once polling first becomes needed.
        /// </summary>
        private aaDataSubscriptionManager m_mgrSubscription = null;
        /// <summary>
        /// The deepest registered properties, which are polled. Their ancestors need no entry
        /// because UpdatePropertyValue refreshes parents first.
        /// </summary>
        private ArrayList /*<aaControlPropertyInfo>*/ m_lstPropertiesToPoll = null;
        /// <summary>
        /// Set during CheckForPropertyChanges, so that DisposeControlData defers clearing the list
        /// being enumerated.
        /// </summary>
        internal bool bUpdatePropertiesIsInProgress = false;
        internal bool bDisposePropertiesDataPending = false; 

        /// <summary>
        /// Registers as a polled property source if properties are already waiting, and places the
        /// outer control in the host window at the element's bounds. It then calls the control's
        /// OnStartup when it implements IRuntimeEvents; a failure there is only traced.
        /// </summary>
        internal override void Startup(
            aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicContainer l_aaParentContainer, aaGraphicContainer l_aaOwningContainer )
        {
            base.Startup( p_aaSubscriptionManager, l_aaParentContainer, l_aaOwningContainer );
            this.m_mgrSubscription = p_aaSubscriptionManager;
            if (m_lstPropertiesToPoll.Count > 0)
            {
                m_mgrSubscription.RegisterPropertySource(this);
            }

            // The running display shows the control in its window, at the element's bounds.
            Control window = this.RootContainer.Host;
            if (null != this.m_controlOuter && null != window)
            {
                this.ApplyBounds();
                window.Controls.Add(this.m_controlOuter);
            }

            // perform and post client control specific actions.
            if (this.m_control is IRuntimeEvents)
            {
                try
                {
                    (this.m_control as IRuntimeEvents).OnStartup();
                }
                catch (Exception ex)
                {
                    Logger.LogTrace(@"Exception when calling IRuntimeEvents.OnStartUp() for control " + this.m_TypeClientControl.ToString() + ". Details are -" + ex);
                }
            }

        }

        /// <summary>
        /// Mirrors Startup in reverse: the control's OnShutDown, removal from its parent window,
        /// unregistering as a source, then the base shutdown.
        /// </summary>
        internal override void Shutdown(aaDataSubscriptionManager p_aaSubscriptionManager)
        {
            // perform and post client control specific actions.
            if (this.m_control is IRuntimeEvents)
            {
                try
                {
                    (this.m_control as IRuntimeEvents).OnShutDown();
                }
                catch (Exception ex)
                {
                    Logger.LogTrace(@"Exception when calling IRuntimeEvents.OnShutDown() for control " + this.m_TypeClientControl.ToString() + ". Details are -" + ex);
                }
            }
            // The control leaves the display's window.
            if (null != this.m_controlOuter && null != this.m_controlOuter.Parent)
            {
                this.m_controlOuter.Parent.Controls.Remove(this.m_controlOuter);
            }
            if (m_lstPropertiesToPoll.Count > 0)
            {
                p_aaSubscriptionManager.UnregisterPropertySource(this);
            }
            base.Shutdown(p_aaSubscriptionManager);
        }

        internal override void OnShow(aaDataSubscriptionManager p_aaSubscriptionManager, bool runOnShowScript)
        {
            base.OnShow(p_aaSubscriptionManager, true); // let the control decide if its script is needed.

            if (this.m_control is IRuntimeEvents)
            {
                try
                {
                    (this.m_control as IRuntimeEvents).OnShow();
                }
                catch (Exception ex)
                {
                    Logger.LogTrace(@"Exception when calling IRuntimeEvents.OnShow() for control " + this.m_TypeClientControl.ToString() + ". Details are -" + ex);
                }
            }

        }

        /// <summary>
        /// The control's OnHide runs before the base, the reverse of the order in OnShow.
        /// </summary>
        internal override void OnHide(aaDataSubscriptionManager p_aaSubscriptionManager, bool runOnHideScript)
        {
            if (this.m_control is IRuntimeEvents)
            {
                try
                {
                    (this.m_control as IRuntimeEvents).OnHide();
                }
                catch (Exception ex)
                {
                    Logger.LogTrace(@"Exception when calling IRuntimeEvents.OnHide() for control " + this.m_TypeClientControl.ToString() + ". Details are -" + ex);
                }
            }

            base.OnHide(p_aaSubscriptionManager, true); // let the control decide if its script is needed
        }

        /// <summary>
        /// Each of these getters returns a new array copied from its map, or null before the maps
        /// are populated.
        /// </summary>
        [Browsable(false)]
        aaControlPropertyInfo[] IaaRuntimePropertyProvider.Properties
        {
            get
            {
                if (m_mapControlProperties != null)
                {
                    aaControlPropertyInfo[] arrPropInfo = new aaControlPropertyInfo[m_mapControlProperties.Count];
                    m_mapControlProperties.Values.CopyTo(arrPropInfo, 0);
                    return arrPropInfo;
                }
                return null;
            }
        }

        [Browsable(false)]
        aaControlPropertyInfo[] IaaRuntimePropertyProvider.FlatProperties
        {
            get
            {
                if (m_mapFlatProperties != null)
                {
                    aaControlPropertyInfo[] arrPropInfo = new aaControlPropertyInfo[m_mapFlatProperties.Count];
                    m_mapFlatProperties.Values.CopyTo(arrPropInfo, 0);
                    return arrPropInfo;
                }
                return null;
            }
        }

        [Browsable(false)]
        aaControlPropertyInfo[] IaaRuntimePropertyProvider.BrowseableProperties
        {
            get
            {
                if (m_mapBrowseableProperties != null)
                {
                    aaControlPropertyInfo[] arrPropInfo = new aaControlPropertyInfo[m_mapBrowseableProperties.Count];
                    m_mapBrowseableProperties.Values.CopyTo(arrPropInfo, 0);
                    return arrPropInfo;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns null before the map exists or for an unknown name.
        /// </summary>
        aaControlPropertyInfo IaaRuntimePropertyProvider.this[string name]
        {
            get
            {
                if (m_mapControlProperties == null)
                    return null;
                return m_mapControlProperties[name] as aaControlPropertyInfo;
            }
        }

        Object IaaRuntimePropertyProvider.RootValue
        {
            get
            {
                return this.m_control;
            }
        }

        /// <summary>
        /// Returns false without a control or for an unknown name, otherwise true. On the first
        /// registration the notify flag is set, and the property is added to polling unless a
        /// descendant is already polled. The manager is registered when the list grows from empty
        /// to one entry, and the property's current value is then read.
        /// </summary>
        bool IaaRuntimePropertyProvider.RegisterForPropertyChange(string name)
        {
            if (null == m_control || null == m_mapControlProperties)
                return false;
            aaControlPropertyInfo propinfo = m_mapControlProperties[name] as aaControlPropertyInfo;
            if (null == propinfo)
                return false;

            if (false == propinfo.GetNotifyChange(m_control))
            {
                propinfo.SetNotifyChange(m_control, true);
                //Check if all the things want to register are into the list.
                //Reason behind trying to notify the deepest property is to limit the number of time framework is loaded
                if(ShouldRegisterForPolling(propinfo))
                {
                    int iSizeBefore = m_lstPropertiesToPoll.Count;
                    RegisterForPolling(propinfo);
                    if (0 == iSizeBefore && 1 == m_lstPropertiesToPoll.Count && null != m_mgrSubscription)
                    {   // m_lstPropertiesToPoll will be reset on deactivation, so I make sure to register if it did indeed go from 
                        // empty to non-empty
                        m_mgrSubscription.RegisterPropertySource(this);
                    }
                }
                
                UpdatePropertyValue(propinfo);
            }

            return true;
        }

        /// <summary>
        /// Skips a property already listed or one with a listed descendant; Font is skipped after
        /// Font.Size, since polling Font.Size refreshes Font anyway.
        /// </summary>
        private bool ShouldRegisterForPolling(aaControlPropertyInfo propinfo)
        {
            if (m_lstPropertiesToPoll.Contains(propinfo))
            {
                //Already Registered
                return false;
            }
            foreach (aaControlPropertyInfo childinfo in m_lstPropertiesToPoll)
            {
                if (childinfo.IsChildOf(propinfo))
                {
                    //Child Registered, no use of registering with parent
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes listed ancestors of the new property before adding it, so Font is replaced when
        /// Font.Size arrives. Removals go through a separate list because the polled list cannot
        /// change while it is being enumerated.
        /// </summary>
        private void RegisterForPolling(aaControlPropertyInfo propinfo)
        {
            ArrayList lstChildren = new ArrayList();//not to modify the collection inside the collection
            foreach (aaControlPropertyInfo childinfo in m_lstPropertiesToPoll)
            {
                //search for redundant childs in list
                if (propinfo.IsChildOf(childinfo))
                {
                    //add them to remove them out of the list
                    lstChildren.Add(childinfo);
                }
            }
            foreach (aaControlPropertyInfo childinfo in lstChildren)
            {
                m_lstPropertiesToPoll.Remove(childinfo);
            }
            m_lstPropertiesToPoll.Add(propinfo);
        }

        public event PropertyChangedEventHandler PropertyValueChanged;

        /// <summary>
        /// Refreshes every polled property, raising events for changed ones that have notify set,
        /// and runs any deferred disposal of the list after the loop.
        /// </summary>
        void IaaRuntimePropertyProvider.CheckForPropertyChanges()
        {
            if (null == m_control)
                return;

            this.bUpdatePropertiesIsInProgress = true;
            foreach (aaControlPropertyInfo propinfo in m_lstPropertiesToPoll)
            {
                UpdatePropertyValue(propinfo);
            }
            this.bUpdatePropertiesIsInProgress = false;
            if ( bDisposePropertiesDataPending )
            {
                DisposePropertiesData();
            }
        }

        private bool UpdatePropertyValue(aaControlPropertyInfo propinfo)
        {
            return UpdatePropertyValue(propinfo, null, false);
        }

        private bool UpdatePropertyValue(aaControlPropertyInfo propinfo, bool bForceUpdate)
        {
            return UpdatePropertyValue(propinfo, null, bForceUpdate);
        }

        /// <summary>
        /// Refreshes ancestors first, top-down, then the property itself. Returns true when the
        /// value changed or the update is forced. The change is reported only if notify is set: as
        /// an event, or, when a list is passed, by adding the property to that list for the caller
        /// to announce.
        /// </summary>
        private bool UpdatePropertyValue(aaControlPropertyInfo propinfo, ArrayList lstPropertiesChanged, bool bForceUpdate)
        {
            //Subchildren's changes are not handled unless parent is informed beforehand which is not the case all the time
            if (!propinfo.IsTopLevel)
                UpdatePropertyValue(propinfo.Parent, lstPropertiesChanged, bForceUpdate);

            bool updated = propinfo.UpdatePropertyValue(m_control);
            if (updated || bForceUpdate)
            {
                if (m_control != null && propinfo.GetNotifyChange(m_control))
                {
                    if(null != lstPropertiesChanged)
                    {
                        //Do not directly notify to UI if ValueType property. Let the owner of the property notify to UI after setting the property in case of ValueType
                        lstPropertiesChanged.Add(propinfo);
                    }
                    else
                    {
                        OnPropertyValueChanged(propinfo.HierarchicalName);
                    }
                }
                return true;
            }
            return false;
        }

        private void OnPropertyValueChanged(string propname)
        {
            if (PropertyValueChanged != null)
                PropertyValueChanged(this, new PropertyChangedEventArgs(propname));
        }

        /// <summary>
        /// Returns null without a control or for an unknown name; otherwise the value converted to
        /// the preferred data type.
        /// </summary>
        aaData IaaRuntimePropertyProvider.GetPropertyValue(string name, aaDataType preferredtype)
        {
            if (null == m_control || null == m_mapControlProperties)
                return null;
            aaControlPropertyInfo propinfo = m_mapControlProperties[name] as aaControlPropertyInfo;
            if (null == propinfo)
                return null;

            return propinfo.GetPropertyDataValue(m_control, preferredtype);
        }

        /// <summary>
        /// Refreshes the property and its ancestors into a list before writing, then writes
        /// value-type parents back. Events are raised first for the collected ancestors, then for
        /// the property itself if it had changed or the write modified it. Returns what the write
        /// reported.
        /// </summary>
        bool IaaRuntimePropertyProvider.SetPropertyValue(string name, aaData value)
        {
            if (null == m_control || null == m_mapControlProperties)
                return false;
            aaControlPropertyInfo propinfo = m_mapControlProperties[name] as aaControlPropertyInfo;
            if (null == propinfo)
                return false;

            ArrayList lstChangedAncestorProps = new ArrayList();
            bool valueUpdated = UpdatePropertyValue(propinfo, lstChangedAncestorProps, false);

            bool bIsModified = false;
            bool retVal = propinfo.SetPropertyDataValue(m_control, value, out bIsModified);

            if (bIsModified && propinfo.IsValueTypeDescendant)
            {
                //Update other impacted Parent Properties and Notify owners to UI
                this.UpdateParentProperty(propinfo, lstChangedAncestorProps);
            }

            //Notify all updated Properties
            foreach (aaControlPropertyInfo childinfo in lstChangedAncestorProps)
            {
                this.OnPropertyValueChanged(childinfo.HierarchicalName);
            }

            if (valueUpdated || bIsModified)
            {
                OnPropertyValueChanged(propinfo.HierarchicalName);
            }
            return retVal;
        }

        private void UpdateParentProperty(aaControlPropertyInfo propinfo)
        {
               UpdateParentProperty(propinfo, null);
        }

        /// <summary>
        /// Walks the parents up to, but not including, the root. Each value-type parent has its
        /// setter invoked, so the modified copy is stored into its owner.
        /// </summary>
        private void UpdateParentProperty(aaControlPropertyInfo propinfo, ArrayList lstChangedAncestorProps)
        {
            for (aaControlPropertyInfo parentValueTypeinfo = propinfo.Parent; parentValueTypeinfo != null && parentValueTypeinfo != m_propInfoRoot; parentValueTypeinfo = parentValueTypeinfo.Parent)
            {
                //if parents are value type then their set methods must be called so that their changes are propogated upwards
                //Otherwise their value wiull be set but will not be updated in Graphic Element 
                //Svn93571 is an example regarding AutoSize property
                if (parentValueTypeinfo.PropertyType.IsValueType)
                {
                    parentValueTypeinfo.SetPropertyValue(m_control);
                    if (lstChangedAncestorProps != null && !lstChangedAncestorProps.Contains(parentValueTypeinfo))
                    {
                        //Reason behing adding this property information again to the list is that SetPropertyValue has already updated the property value
                        //And UpdatePropertyValue will return False
                        lstChangedAncestorProps.Add(parentValueTypeinfo);
                    }
                }
            }
        }

        #endregion

        #region ISite Members

        /// <summary>
        /// ISite members: there is no component or container, DesignMode follows the container, and
        /// the name comes from the element and cannot be set through the site.
        /// </summary>
        IComponent ISite.Component
        {
            get { return null; }
        }

        IContainer ISite.Container
        {
            get { return null; }
        }

        bool ISite.DesignMode
        {
            get
            {
                if ((m_container != null) && (m_container.DesignMode == aaDesignMode.DesignTime))
                    return true;

                return false;
            }
        }

        string ISite.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
            }
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// IServiceProvider offers no services; control requests are answered by
        /// IGraphicSite.GetService.
        /// </summary>
        object IServiceProvider.GetService(Type serviceType)
        {
            return null;
        }

        #endregion
        
        #region Size Tracking
        // Overriding following methods to track the original control size.
        // This is done since in-process client controls can control how much
        // they can grow or shrink through the location/ max size/min size properties
        public override Size GetPreferredSize(Size proposedSize)
        {
            // Uses TrySetBounds to learn what size the control would accept for the proposed size;
            // without a control, the base rectangle rounded to whole pixels is returned.
            if (null != this.m_control)
            {
                // PreferredSize is not available as we need a proposedSize in this version of framework
                Rectangle applyBounds = TrySetBounds(new Rectangle(0, 0, proposedSize.Width, proposedSize.Height));
                return applyBounds.Size;
            }

            return m_baseRect.Size_Rounded;
        }

        /// <summary>
        /// Applies new bounds only with a control and when the rounded rectangles differ. Dock is
        /// None for the duration so layout does not resize the control, and the owning layout is
        /// suspended. The layout-related and anchor-suppression flags keep the original bounds and
        /// anchor distances unchanged. The snapshot is regenerated when the control's size changed,
        /// and bounds are rebuilt when the base rectangle ends up different.
        /// </summary>
        public override void SetBounds(aaRectangleStruct bounds, BoundsSpecified specified)
        {
            if (null != this.m_control && ((Rectangle)this.m_baseRect) != (Rectangle)bounds)
            {
                DockStyle oldDock = this.m_dock;
                try
                {
                    this.m_dock = DockStyle.None; // temporarily prevent layout from changing the size of this control
                    this.m_owningContainer.SuspendLayout();
                    m_layoutRelatedSizeChange = true;

                    aaRectangleStruct oldsize = m_baseRect;
                    m_baseRect.Width = bounds.Width;
                    m_baseRect.Height = bounds.Height;
                    m_baseRect.X = bounds.X;
                    m_baseRect.Y = bounds.Y;

                    this.RecalculateBaseRect_Local();

                    // While loading, only the rectangle is stored; the load path sizes the control
                    // later through UpdateDocking, which calls SetControlSize.
                    if (!m_bLoading)
                    {
                        this.m_supressAnchorDistanceUpdate = true;
                        if (this.SetControlSize(true))
                            this.ReGenerateSnapshot();
                        this.m_supressAnchorDistanceUpdate = false;
                    }

                    // Bounds are rebuilt only when the base rectangle actually moved or resized.
                    if ((Rectangle)oldsize != (Rectangle)this.m_baseRect)
                    {
                        this.RecalculateBounds(false, true);
                    }
                    this.m_layoutRelatedSizeChange = false;
                }
                finally
                {
                    this.m_owningContainer.ResumeLayout(false);
                }

                this.m_dock = oldDock;
            }
        }

        public override bool ParticipatesInLayout
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Custom Animation
        /// <summary>
        /// One custom animation type per custom configuration, in the same order.
        /// </summary>
        private aaAnimationType[] m_arrCustomAnimationTypes = null;
        private ElleLix.Visualization.GraphicLibraryPublic.ICustomConfigurationData[] m_arrCustomConfigurations = null;

        /// <summary>
        /// For a well-known control, stores its configurations, assigns each index a custom
        /// animation type through AnimationTypeFromIndex, and adds each type to the element's
        /// animations. Nothing is stored when it returns none, and an exception is only traced.
        /// </summary>
        private void QueryCustomConfigurations()
        {
            IWellKnownClientControl wkcc = m_control as IWellKnownClientControl;
            if (null != wkcc)
            {
                try
                {
                    ICustomConfigurationData[] configurations = wkcc.CustomConfigurations;
                    if (null != configurations && configurations.Length != 0)
                    {
                        int count = configurations.Length;
                        m_arrCustomConfigurations = configurations;
                        m_arrCustomAnimationTypes = new aaAnimationType[count];
                        for (int i = 0; i < count; ++i)
                        {
                            this.m_arrCustomAnimationTypes[i] = aaCustomAnimation.AnimationTypeFromIndex(i);
                        }
                        // The element has the custom animations it requires, each configured
                        // by the control's configuration of its place.
                        foreach (aaAnimationType customType in m_arrCustomAnimationTypes)
                        {
                            this.Animations.Add(customType);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogTrace(@"Exception when querying for custom configuration pages from control " + this.m_TypeClientControl.ToString() + ". Details are -" + ex);
                }
            }
        }

        internal aaAnimationType[] CustomAnimationTypes
        {
            get { return m_arrCustomAnimationTypes; }
        }

        internal ElleLix.Visualization.GraphicLibraryPublic.ICustomConfigurationData[] CustomConfigurations
        {
            get { return m_arrCustomConfigurations; }
        }
        #endregion

        #region Expression
        /// <summary>
        /// Expressions reported by a well-known control; null for other controls or if the call
        /// throws.
        /// </summary>
        internal List<IExpression> GetIExpressionFromWKCC()
        {
            try
            {
                List<ElleLix.Visualization.GraphicLibraryPublic.IExpression> listExpressions = null;
                //SVN86954: Unable to drop static variable as client control substitutable data on graphic / symbol. If this substitutable data is an expression then it cannot be dropped.
                if (null != m_control)
                {
                    IWellKnownClientControl wkcc = m_control as IWellKnownClientControl;
                    if (null != wkcc)
                    {
                        wkcc.GetExpressions(out listExpressions);
                    }
                }

                return listExpressions;
            }
            catch (Exception ex)
            {
                Logger.LogTrace("Failed to get client control substitutable reference. Message: " + ex.Message);
                return null; // Return no expressions, don't crash.
            }
        }

        /// <summary>
        /// Falls back to the status of the expressions the control uses when the base element
        /// reports none.
        /// </summary>
        internal override bool GetStatusSimple(ref aaErrorState p_aaErrorState, ref aaQuality p_quality)
        {
            bool bGetTagState = base.GetStatusSimple(ref p_aaErrorState, ref p_quality);

            if (!bGetTagState)
            {
                /////////SVN116153: Good Quality shown on Expression in clientControl if no source available// QEV/////////
                //Try to get status for expression in substitutable references.
                if (m_ExpressionSubscription != null)
                    bGetTagState = m_ExpressionSubscription.GetStatusSimple(ref p_aaErrorState, ref p_quality);
            }

            return bGetTagState;
        }

        /// <summary>
        /// For tag requests, adds the references of each expression of a well-known control. Each
        /// expression gets its index as retrieval order, so the references keep the control's
        /// order. Expressions that are not aaExpression are traced and skipped, and any exception
        /// is only traced.
        /// </summary>
        internal override void GetConfiguredReferences(ref aaReferenceList ReferenceList)
        {
            try
            {
                base.GetConfiguredReferences(ref ReferenceList);

                if ((TextSubstitutionRequestType.Tag & ReferenceList.RequestType) != 0)
                {
                    if (null != this.m_control)
                    {
                        IWellKnownClientControl wkcc = m_control as IWellKnownClientControl;
                        if (null == wkcc)
                            return;

                        List<ElleLix.Visualization.GraphicLibraryPublic.IExpression> listExpressions;
                        wkcc.GetExpressions(out listExpressions);
                        if (null != listExpressions && listExpressions.Count > 0)
                        {
                            for (int i = 0; i < listExpressions.Count; i++)
                            {
                                aaExpression expression = listExpressions[i] as aaExpression;
                                if (null != expression)
                                {
                                    expression.ReferenceRetrievingOrder = i;
                                    expression.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN,
                                        this, string.Empty, "", "", "");
                                }
                                else
                                {
                                    Logger.LogTrace("WKCC not returning aaExpression for reference substitution");
                                }
                            }
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                Logger.LogTrace("Failed to get client control substitutable reference. Message: " + ex.Message);
            }
        }
        #endregion
        #region IGraphicSite Members

        /// <summary>
        /// True only with a container at design time.
        /// </summary>
        bool IGraphicSite.DesignMode
        {
            get
            {
                if (null != this.m_container)
                {
                    if ( this.m_container.DesignMode != aaDesignMode.DesignTime )
                        return false;

                    return true;
                }

                return false;
            }

        }

        /// <summary>
        /// Serves the control's service requests. Expression creation and error status are answered
        /// by this element, undo only in a writable design-time container, and the expression
        /// subscription is created lazily once and reused. The galaxy configuration object is
        /// matched by interface full name, the data provider manager needs a subscription manager,
        /// and IContainerHost is given only at runtime. Anything else returns null.
        /// </summary>
        object IGraphicSite.GetService(Type serviceType)
        {
            if (null == serviceType)
                return null;

            if (serviceType == typeof(IExpressionCreator))
            {
                return this;
            }
            if (serviceType == typeof(IUndoRedoService))
            {
                if (null != this.m_container && !this.m_container.ReadOnly && this.m_container.DesignMode == aaDesignMode.DesignTime)
                {
                    return this;
                }

                return null;
            }
            if (serviceType == typeof(IUpdateErrorStatus))
            {
                return this;
            }
            if (serviceType == typeof(IExpressionSubscription))
            {
                if (null == this.m_ExpressionSubscription)
                {
                    this.m_ExpressionSubscription = new aaExpressionSubscription(this);
                }
                return this.m_ExpressionSubscription; 
            }
            if (serviceType.FullName == "ElleLix.Configuration.IGalaxyConfiguration")
            {
                if (null != this.m_container && null != this.m_container.m_graphicContainerHost && null != m_container.m_graphicContainerHost.Services)
                {
                    // bridge to engine services in configuration/ ide environments.
                    IaaGalaxyConfiguration configurationServices = m_container.m_graphicContainerHost.Services[typeof(IaaGalaxyConfiguration)] as IaaGalaxyConfiguration;
                    if (null != configurationServices)
                    {
                        return configurationServices.GalaxyConfiguration;
                    }
                }
            }
            else if (serviceType == typeof(IDataProviderService))
            {
                if (aaGlobalGraphicData.m_subscriptionManager != null)
                {
                    return aaGlobalGraphicData.m_subscriptionManager.m_dataProviderManager;
                }
            }

            else if (serviceType == typeof(IContainerHost))
            {
                if (this.m_container != null && this.m_container.DesignMode == aaDesignMode.Runtime)
                {
                    //Used by security based client controls to generate Qulified Names.
                    return this;
                }

                return null;
            }

            return null;
        }

        #endregion

        #region IExpressionCreator Members

        IExpression IExpressionCreator.CreateExpression()
        {
            WKCCExpression expression = new WKCCExpression();
            expression.OwningElement = this;
            return expression;
        }

        #endregion

        #region IUpdateErrorStatus Members

        /// <summary>
        /// Escalates the animation state to AnimationsWithErrors when a well-known control reports
        /// errors, then passes the state to the container. If HasErrors throws, the exception is
        /// traced and the animation state is used unchanged.
        /// </summary>
        void IUpdateErrorStatus.Update()
        {
            aaAnimationsState state = this.Animations.State;
            if (state != aaAnimationsState.AnimationsWithErrors)
            {
                try
                {
                    if (m_control is IWellKnownClientControl && ((IWellKnownClientControl)m_control).HasErrors)
                    {
                        state = aaAnimationsState.AnimationsWithErrors;
                    }
                }
                catch ( Exception ex)
                {
                    Logger.LogTrace(@"Exception when calling HasErrors on control " + this.m_TypeClientControl.ToString() + ". Details are -" + ex);
                }
            }

            if (null != m_container)
            {
                m_container.OnGraphicElementAnimationStateChanged(this, state);
            }
        }

        #endregion

        #region IUndoRedoService Members

        /// <summary>
        /// Forwards the control's change to the container, together with whether an undo is
        /// currently being processed.
        /// </summary>
        void IUndoRedoService.AddUndoRedo(object property, object value, string description, IUndoRedo undoRedoCallback)
        {
            this.m_container.OnWKCCPropertyChanging(this, property, value, description, undoRedoCallback, this.m_bProcessingWKCCUndo);
        }

        #endregion

        #region IControlContext Members

        object IControlContext.Control
        {
            get {
                return m_control;
            }
        }

        #endregion

        #region IContainerHost Members
        /// <summary>
        /// Builds the name from the window host's fully qualified name plus the element's path
        /// without the container's name. At level 1, the owning container's name is replaced by its
        /// symbol instance name, turning ".Sym1.Pump" into ".Inst.Pump". Deeper, the first segment
        /// is dropped and the instance name is prefixed, turning ".A.B.Pump" into ".Inst.B.Pump".
        /// </summary>
        void IContainerHost.GetFullyQualifiedName(out string sfullyqyalifiedname)
        {
            string strTempHierarchicalName = string.Empty;
            strTempHierarchicalName = this.HierarchicalName.Remove(0, this.m_container.Name.Length);

            if (this.m_owningContainer.HierarchicalLevel > 1)
            {
                string strSymbol = strTempHierarchicalName;
                strSymbol = strSymbol.Substring(1);
                strSymbol = strSymbol.Substring(strSymbol.IndexOf("."));
                strTempHierarchicalName = "." + this.m_owningContainer.SymbolInstanceName + strSymbol;
            }
            else
            {
                // when hierarchy is 1 then the explorer tree has one more node i.e. the instance name 
                // which is missing here. So we need to add the instance name to the hierarchy name.
                strTempHierarchicalName = strTempHierarchicalName.Replace(this.m_owningContainer.Name, this.m_owningContainer.SymbolInstanceName);


            }
            sfullyqyalifiedname = this.m_container.WindowHostFullyQualifiedName + strTempHierarchicalName;
        }

        #endregion

    }
}
