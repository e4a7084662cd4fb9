namespace ElleLix.Visualization.GraphicLibrary
{
    #region Using statements.

    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Collections;
    using System.Globalization;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Diagnostics;
    using ElleLix.Visualization.GraphicLibraryInternal;
    using ElleLix.Visualization.GraphicLibrary.Common;
    using ElleLix.Diagnostics;
    using ElleLix.Core;
    using ElleLix.Configuration;
    using ElleLix.Configuration.GraphicHelper;
    using ElleLix.Configuration.ObjectWizard;
    using ElleLix.Configuration.GalaxyGraphics;

    #endregion

    /// <summary>
    /// This class can be used by an ElleLix host container to fetch graphics (and other non-graphic viusal element types) from Industrial Graphics storage.
    /// </summary>
    public class aaGraphicContainerHost : IDisposable, IGraphicContainerHost7, IGraphicContainerHost6, IGraphicContainerHost5, IGraphicContainerHost4, IGraphicContainerHost3, IGraphicContainerHost2, IGraphicContainerHost, IWin32Window
    {
        #region Construction and Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="isp"></param>
        public aaGraphicContainerHost(IaaServices isp)
        {
            // SymbolName is used only in log messages here; starting it empty keeps those messages
            // from showing null.
            this.SymbolName = string.Empty;
            m_services = isp;
            InitializeServices();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isp"></param>
        /// <param name="namedStyleCollection"></param>
        public aaGraphicContainerHost(IaaServices isp, aaGlobalNamedStyleCollectionInfo namedStyleCollection)
        {
            this.SymbolName = string.Empty;
            m_services = isp;
            // Only this constructor sets the named style table. With the other constructor,
            // GetNamedStyleCollectionTable returns null.
            m_NamedStyleCollectionTable = namedStyleCollection;
            InitializeServices();
        }

         /// <summary>
        /// Closes the cached graphic streams and clears the caches.
        /// </summary>
        public void Dispose()
        {
            // Only symbol entries own a stream; client control and widget entries hold nothing to
            // close.
            if (m_visualElements != null)
            {
                foreach (DictionaryEntry de in m_visualElements)
                {
                    aaGraphicData element = de.Value as aaGraphicData;
                    if (element is aaGraphicData)
                    {
                        aaGraphicData graphic = element;
                        if (graphic != null && graphic.GraphicStream != null)
                        {
                            graphic.GraphicStream.Close();
                        }
                    }
                }
                m_visualElements.Clear();
                // After this the id table is null. GetVisualElementData and GetVisualElement
                // create a new one on demand.
                m_visualElements = null;
            }

            if (m_visualElementsNameLookupTable != null)
            {
                m_visualElementsNameLookupTable.Clear();
            }

            if (m_hierarchicalNameNameLookupTable != null)
            {
                m_hierarchicalNameNameLookupTable.Clear();
            }

            // The finalizer only logs a missing Dispose, so suppressing it keeps a disposed host
            // out of that log.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With null services every reader stays null, and the matching getters return null.
        /// </summary>
        private void InitializeServices()
        {
            if (m_services != null)
            {
                m_galaxyGraphics = m_services.GetService(typeof(IaaGalaxyGraphics)) as IaaGalaxyGraphics;
                m_galaxyConfiguration = m_services[typeof(IaaGalaxyConfiguration)] as IaaGalaxyConfiguration;
                m_IaaQualityStatusInfoReader = m_services[typeof(IaaQualityStatusInfoReader)] as IaaQualityStatusInfoReader;
                m_IaaNamedStyleInfoReader = m_services[typeof(IaaNamedStyleInfoReader)] as IaaNamedStyleInfoReader;
                alarmBorderReader = m_services[typeof(IaaAlarmBorderInfoReader)] as IaaAlarmBorderInfoReader;
            }
        }

        /// <summary>
        /// Method to remove a cached VE
        /// </summary>
        /// <param name="elements"></param>
        internal void RemoveCachedVisualElements(IaaVisualElementReference[] elements)
        {
            foreach (IaaVisualElementReference element in elements)
            {
                // Names are lowercased to match the lowercase keys of the name table. A null name
                // becomes empty and so removes only the id entry.
                this.RemoveVisualElementFromCache(element.Id, element.Name == null? string.Empty : element.Name.ToLower());
            }
        }

        /// <summary>
        /// Method to remove a cached VE
        /// </summary>
        /// <param name="veIds"></param>
        internal void RemoveCachedVisualElements(IaaVisualElementChangeNotification[] veIds)
        {
            foreach (IaaVisualElementChangeNotification veId in veIds)
            {
                // The old name is used because the name key was stored when the element was
                // fetched, before any rename.
                this.RemoveVisualElementFromCache(veId.VisualElementId, veId.OldVisualElementName == null ? string.Empty : veId.OldVisualElementName.ToLower());
            }
        }

        private void RemoveVisualElementFromCache(int visualElementId, string name)
        {
            // When the id is not cached, the name entry is left untouched as well.
            if(this.m_visualElements == null || !this.m_visualElements.Contains(visualElementId))
            {
                return;
            }

            object galaxyObject = this.m_visualElements[visualElementId];

            if (galaxyObject is aaGraphicData)
            {
                aaGraphicData graphic = galaxyObject as aaGraphicData;
                if (graphic != null && graphic.GraphicStream != null)
                {
                    // The stream is closed before the entry is dropped, since nothing else here
                    // would close it once the entry is gone.
                    graphic.GraphicStream.Close();
                }
            }

            // An empty name skips the name table, so any name entry for this element stays in
            // place.
            if(!string.IsNullOrEmpty(name) && this.m_visualElementsNameLookupTable.ContainsKey(name))
            {
                this.m_visualElementsNameLookupTable.Remove(name);
            }
            
            if (this.m_visualElements.ContainsKey(visualElementId))
            {
                this.m_visualElements.Remove(visualElementId);
                //Keeping track of this, to invalidate the caches for plugins
                this.m_removedVisualElementIds.Add(visualElementId);

            }
        }

        /// <summary>
        /// Deconstructor to catch accidental neglect of dispose call.
        /// </summary>
        ~aaGraphicContainerHost()
        {
            // This only logs; the streams of a host that was never disposed are not closed here.
            aaVisLogger.LogDisposeError(GetType());
        }

        #endregion
        #region Data

        /// <summary>
        /// Input platform services provider.
        /// </summary>
        protected IaaGalaxyGraphics m_galaxyGraphics;

        /// <summary>
        /// IaaGalaxyConfiguration interface from input platform service.
        /// </summary>
        protected IaaGalaxyConfiguration m_galaxyConfiguration;

        /// <summary>
        /// IaaQualityStatusInfoReader interface from input platform service.
        /// </summary>
        protected IaaQualityStatusInfoReader m_IaaQualityStatusInfoReader;

        /// <summary>
        /// IaaNamedStyleInfoReader interface from input platform service.
        /// </summary>
        private IaaNamedStyleInfoReader m_IaaNamedStyleInfoReader;

        /// <summary>
        /// aaGlobalNamedStyleCollectionInfo from input platform service.
        /// </summary>
        private aaGlobalNamedStyleCollectionInfo m_NamedStyleCollectionTable;

        private IaaAlarmBorderInfoReader alarmBorderReader;

        /// <summary>
        /// Hashtable to hold graphics and other visual element Types.
        /// </summary>
        protected Hashtable m_visualElements = new Hashtable();

        /// <summary>
        /// Maps a lowercase element name to its aaVisualElement. Several keys may point at the same
        /// element, because GetVisualElement adds resolved names as aliases.
        /// </summary>
        protected Hashtable m_visualElementsNameLookupTable = new Hashtable();
        /// <summary>
        /// Maps a lowercase hierarchical name to a lowercase tagname, and the first mapping seen
        /// for a key is kept. GetVisualElement uses it to turn hierarchical "me." references into
        /// tagname form.
        /// </summary>
        protected Dictionary<string, string> m_hierarchicalNameNameLookupTable = new Dictionary<string, string>();

        private List<int> m_removedVisualElementIds = new List<int>();

        /// <summary>
        /// Shared by all instances and loaded from resources on first use.
        /// </summary>
        protected static string m_VisualElementListNotEmptyOrNullMsg;
        /// <summary>
        /// Registered once per process as a custom log flag; it gates the timing message of each
        /// repository fetch.
        /// </summary>
        static internal int GetVisualElementLog = ElleLix.Diagnostics.Logger.LogRegisterCustomFlag("GetVisualElement");

        /// <summary>
        /// The process main window handle, shared by every host. A zero result is not kept, so the
        /// lookup is repeated until the process has a main window.
        /// </summary>
        private static IntPtr g_processHwnd = IntPtr.Zero;

        /// <summary>
        /// Set through Handle; when non-zero it is returned instead of the process main window.
        /// </summary>
        private IntPtr m_windowHandle = IntPtr.Zero; // when IDE process equals this handle.

        private IaaServices m_services;

        /// <summary>
        /// Read by FetchVisualElements and overwritten by Initialize.
        /// </summary>
        private bool fetchCheckedOutVersion = true;
        private ObjectSymbolOverrideCollection m_ObjectSymbolOverride = new ObjectSymbolOverrideCollection();
        #endregion

        #region Properties
        /// <summary>
        /// Calling host usually know which graphics they are calling this IaaGraphicContainerHost methods
        /// the name should be the graphic file name or full graphic reference. This should only be used
        /// during debugging.
        /// </summary>
        public string SymbolName { get; set; }
        #endregion

          
        #region Graphic Container Host methods


        /// <summary>
        /// This method is used to initialize the graphic container host with all the graphics that are embedded in the symbol
        /// </summary>
        /// <param name="embeddedVisualElementReferences">Visual Elements embedded in a symbol. There graphics will be added to 
        /// the graphic container host</param>
        /// <param name="useCheckedOutVersion">When false(default), any visual element whose checked out version is there, will
        /// ignore the checked out version and use the latest approved version</param>
        public void Initialize(aaVisualElementReference[] embeddedVisualElementReferences, bool useCheckedOutVersion)
        {
            // Stored before the empty check, so even a call with no references sets the version
            // that FetchVisualElements later uses.
            this.fetchCheckedOutVersion = useCheckedOutVersion;
            if (embeddedVisualElementReferences == null || embeddedVisualElementReferences.Length < 1)
                return;

            IaaVisualElementReference[] veExtRef = new IaaVisualElementReference[embeddedVisualElementReferences.Length];
            int index = 0;
            for (int i = 0; i < embeddedVisualElementReferences.Length; i++)
            {
                IaaVisualElementReference iaaVisualElement = null;
                try
                {
                    // References have the form "type:name". A reference without ':' throws on
                    // veNames[1]. The catch then logs and returns, so nothing in the batch is
                    // fetched, including references already parsed. With "a:b:c" only "b" is used
                    // as the name.
                    string[] veNames = embeddedVisualElementReferences[i].VisualElementReference.Split(':');
                    if (string.Compare(aaPackageSupport.DisplayTypeName, veNames[0], true, CultureInfo.CurrentCulture) == 0)
                    {
                        continue;
                    }
                    iaaVisualElement = m_galaxyGraphics.CreateVisualElementReference();
                    //this does not work when the visual element is a library element.
                    iaaVisualElement.Name = veNames[1];
                    iaaVisualElement.Type = veNames[0];
                    iaaVisualElement.ContextObject = embeddedVisualElementReferences[i].ContextGObject;
                }
                catch (Exception ex)
                {
                    ElleLix.Diagnostics.Logger.LogError("aaGraphicContainerHost.Initialize- Invalid graphic element reference. Graphic element reference should be prefixed with its type and ':'. Given reference = " + embeddedVisualElementReferences[i].VisualElementReference + "Context automation object = " + embeddedVisualElementReferences[i].ContextGObject);
                    return;
                }

                veExtRef[index] = iaaVisualElement;
                index++;
            }
            // Every reference was a display, so no repository call is made.
            if (index == 0)
            {
                return;
            }

            // Worked example: five references of which two are displays give index 3. The array is
            // trimmed to those three, so no null entry reaches the repository.
            if (embeddedVisualElementReferences.Length != index)
            {
                IaaVisualElementReference[] veExtRefClean = new IaaVisualElementReference[index];
                for (int i = 0; i < index; i++)
                {
                    veExtRefClean[i] = veExtRef[i];
                }
                veExtRef = veExtRefClean;
            }

            // When the registry asks for recursive blob fetching, dependencies are not requested
            // in this batch.
            if (aaRegistry.FetchSymbolBlobRecursively())
            {
                GetVisualElementData(veExtRef, false, useCheckedOutVersion);
            }
            else
            {
                GetVisualElementData(veExtRef, true, useCheckedOutVersion);
            }
        }

        /// <summary>
        /// Method to fetch multiple visual elements in one single call to the galaxy repository
        /// </summary>
        /// <param name="embeddedVisualElementReferences">Array of IaaVisualElementReference</param>
        internal void FetchVisualElements(aaVisualElementReference[] embeddedVisualElementReferences, string symbolName)
        {
            if (embeddedVisualElementReferences == null || embeddedVisualElementReferences.Length < 1)
                return;

            List<IaaVisualElementReference> veRefExt = new List<IaaVisualElementReference>();
            foreach (aaVisualElementReference veRef in embeddedVisualElementReferences)
            {
                IaaVisualElementReference iaaVisualElement = null;
                try
                {
                    // A positive id is fetched by id and skipped when it is already cached; other
                    // references go by name. As in Initialize, one malformed reference abandons
                    // the whole batch.
                    if (veRef.VisualElementId > 0)
                    {
                        if (m_visualElements.Contains(veRef.VisualElementId))
                        {
                            continue;
                        }
                        iaaVisualElement = m_galaxyGraphics.CreateVisualElementReference();
                        iaaVisualElement.Id = veRef.VisualElementId;
                        veRefExt.Add(iaaVisualElement);
                    }
                    else
                    {
                        // veNames is null when the reference string is null. The indexing below
                        // then throws and the catch ends the method.
                        string[] veNames = veRef?.VisualElementReference?.Split(':');
                        if (veNames != null && veNames.Length != 0 && string.Compare(aaPackageSupport.DisplayTypeName, veNames[0], true, CultureInfo.CurrentCulture) == 0)
                        {
                            continue;
                        }
                        iaaVisualElement = m_galaxyGraphics.CreateVisualElementReference();
                        //this does not work when the visual element is a library element.
                        iaaVisualElement.Name = veNames[1];
                        iaaVisualElement.Type = veNames[0];
                        iaaVisualElement.ContextObject = veRef.ContextGObject;
                        veRefExt.Add(iaaVisualElement);
                    }
                }
                catch (Exception ex)
                {
                    ElleLix.Diagnostics.Logger.LogError("FetchVisualElements failed for symbol " + symbolName + ". Invalid graphic element reference. Graphic element reference should be prefixed with its type and ':'. Given reference = " + veRef.VisualElementReference + "Context automation object = " + veRef.ContextGObject);
                    return;
                }
            }

            if (veRefExt.Count > 0)
            {
                try
                {
                    // Dependencies are never requested here. The checked-out choice is the one
                    // last set by Initialize, which is true until Initialize is called.
                    GetVisualElementData(veRefExt.ToArray(), false, fetchCheckedOutVersion);
                }
                catch (Exception ex)
                {
                    ElleLix.Diagnostics.Logger.LogError("aaGraphicContainerHost.FetchVisualElements - Failed to fetch visual elements. " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Method to get the id of a visual element without fetching the visual element definition
        /// </summary>
        /// <param name="visualElementReference"></param>
        /// <returns></returns>
        internal int GetVisualElementID(aaVisualElementReference visualElementReference)
        {
            IaaVisualElementReference iaaVisualElement = m_galaxyGraphics.CreateVisualElementReference();

            try
            {
                // Resolves by name only; any id already on the reference is not used.
                string[] veNames = visualElementReference.VisualElementReference.Split(':');

                //this does not work when the visual element is a library element.
                iaaVisualElement.Name = veNames[1];
                iaaVisualElement.Type = veNames[0];
                iaaVisualElement.ContextObject = visualElementReference.ContextGObject;
            }
            catch (Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError("Invalid graphic element reference. Graphic element reference should be prefixed with its type and ':'. Given reference = " + visualElementReference.VisualElementReference + "Context automation object = " + visualElementReference.ContextGObject);
                return 0;
            }

            if (iaaVisualElement == null)
            {
                if (null == m_VisualElementListNotEmptyOrNullMsg)
                {
                    m_VisualElementListNotEmptyOrNullMsg = aaGraphicLibraryResource.GetString("GraphicElementListNotEmptyOrNull");
                }

                throw new ArgumentException(m_VisualElementListNotEmptyOrNullMsg);
            }

            try
            {
                Stopwatch stopWatch = Stopwatch.StartNew();
                // Dependencies are requested only when recursive blob fetching is off, as in
                // GetVisualElement.
                bool includeDependencies = !aaRegistry.FetchSymbolBlobRecursively();
                bool getLatest = true;
                bool getCheckedOut = false;
                ERRORCODE error;
                string errorMessage;
                // The result is not added to the cache and only the id of its first element is
                // returned. Zero means not found: a bad reference, an empty result or an exception
                // all give zero.
                IaaVisualElementData[] allElements = this.m_galaxyGraphics.GetVisualElementData(new IaaVisualElementReference[] { iaaVisualElement }, includeDependencies, getCheckedOut, getLatest, out error, out errorMessage);
                if (allElements.Length < 1)
                {
                    return 0;
                }

                Logger.LogCustom(GetVisualElementLog, String.Format("GetVisualElementID - GetVisualElementData for symbol {0}. Visual elements returned: {1}. Included nested: {2}.  Number of visual elements requested: 1. Time taken: {3}ms", this.SymbolName, allElements.Length, includeDependencies, stopWatch.ElapsedMilliseconds));

                //single element only
                IaaVisualElementDescription veDescriptor = allElements[0].GetVisualElementDescription();
                int id = veDescriptor.GetVisualElementId();

                return id;
            }
            catch (Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError("Error when getting graphic element data. " + ex.ToString());
            }

            return 0;
        }

        /// <summary>
        /// Collect graphic element disk stream or memory stream.
        /// </summary>
        private aaVisualElement GetVisualElementData(IaaVisualElementReference[] veRef, bool includeDependencies, bool useCheckedOutVersion)
        {
            // Null or empty input is a caller error and throws. Every other failure is logged and
            // gives null.
            if (veRef == null || veRef.Length < 1)
            {
                if (null == m_VisualElementListNotEmptyOrNullMsg)
                {
                    m_VisualElementListNotEmptyOrNullMsg = aaGraphicLibraryResource.GetString("GraphicElementListNotEmptyOrNull");
                }

                throw new ArgumentException(m_VisualElementListNotEmptyOrNullMsg);
            }

            try
            {
                Stopwatch stopWatch = Stopwatch.StartNew();
                ERRORCODE error;
                string errorMessage;
                bool getLatest = true;
                var allElements = this.m_galaxyGraphics.GetVisualElementData(veRef, includeDependencies, getLatest, useCheckedOutVersion, out error, out errorMessage);

                if (allElements.Length < 1)
                {
                    return null;
                }

                Logger.LogCustom(GetVisualElementLog, String.Format("GetVisualElementData - GetVisualElementData for symbol {0}. Visual elements returned: {1}. Included nested: {2}.  Number of visual elements requested: {3}. Time taken: {4}ms", this.SymbolName, allElements.Length, includeDependencies, veRef.Length, stopWatch.ElapsedMilliseconds));

                // Names of unsupported types are collected only when the checked-out version was
                // not requested, and only so a warning can be logged afterwards.
                List<string> ignoredReferences = null;
                for (int i = 0; i < allElements.Length; i++)
                {
                    IaaVisualElementDescription veDescriptor = allElements[i].GetVisualElementDescription();
                    if (veDescriptor != null)
                    {
                        string vName = veDescriptor.GetName();
                        int vId = veDescriptor.GetVisualElementId();
                        if (m_visualElements == null)
                        {
                            m_visualElements = new Hashtable();
                        }
                        // The first cached copy of an id wins. An element already in the cache is
                        // not refreshed from this result, so a newer definition only arrives after
                        // the id has been removed.
                        if (!m_visualElements.Contains(vId))
                        {
                            bool isLibraryElement = veDescriptor.IsLibraryVisualElement();
                            // A library element has no owning object, so its owning name stays
                            // empty.
                            string assignedName = isLibraryElement? string.Empty : veDescriptor.GetGObjectTagname();
                            string vType = veDescriptor.GetVisualElementType();
                            aaVisualElement elementContainer = null;
                            int gobjectId;

                            // Type names compare case-insensitively. A symbol with no definition
                            // bytes is cached with a null stream. Its embedded references are
                            // resolved now, so GetGraphic can return them without another call.
                            if (string.Compare(vType, aaPackageSupport.SymbolTypeName, true, CultureInfo.CurrentCulture) == 0)
                            {
                                Stream stream = null;
                                byte[] symbolDef = allElements[i].GetVisualElementDefinition();
                                if (symbolDef != null)
                                {
                                    stream = new MemoryStream(symbolDef);
                                }
                                aaVisualElementReference[] embeddedVisualElementReferences = GetEmbeddedVisualElementReferences(allElements[i]);

                                elementContainer = new aaGraphicData(allElements[i],
                                    assignedName,
                                    stream,
                                    embeddedVisualElementReferences);
                            }
                            else if (string.Compare(vType, aaPackageSupport.ClientControlTypeName, true, CultureInfo.CurrentCulture) == 0)
                            {
                                byte[] newClientControlDefinition = allElements[i].GetVisualElementDefinition();
                                aaClientControlVisualElementDefinition clientControlDefinition = new aaClientControlVisualElementDefinition(newClientControlDefinition);

                                elementContainer = new aaClientControlData(allElements[i],
                                    assignedName,
                                    clientControlDefinition.AssemblyName,
                                    clientControlDefinition.ControlTypeName,
                                    clientControlDefinition.VendorName);
                            }
                            else if (string.Compare(vType, aaPackageSupport.WidgetTypeName, true, CultureInfo.CurrentCulture) == 0)
                            {
                                byte[] newCustomWidgetDefinition = allElements[i].GetVisualElementDefinition();
                                aaCustomWidgetVisualElementDefinition customWidgetDefinition = new aaCustomWidgetVisualElementDefinition(newCustomWidgetDefinition);

                                elementContainer = new aaCustomWidgetData(allElements[i],
                                    assignedName,
                                    customWidgetDefinition.WidgetName);
                            }
                            else
                            {
                                // Elements of unsupported types are not cached at all, so every
                                // request for them goes back to the repository.
                                if (useCheckedOutVersion)
                                {
                                    // Do not log this if we are getting checked out version.
                                    continue;
                                }
                                else
                                {
                                    if (ignoredReferences == null)
                                    {
                                        ignoredReferences = new List<string>();
                                    }

                                    ignoredReferences.Add(vName);
                                }

                                continue;
                            }

                            gobjectId = veDescriptor.GetGObjectId();
                            elementContainer.Type = vType;
                            elementContainer.VisualElementReference = vType + ":" + vName;
                            // Without the configuration service, TagName, HierachicalName and
                            // ContainedName keep their empty defaults and the hierarchical map
                            // gains nothing.
                            if (m_galaxyConfiguration != null)
                            {
                                IGObjectInfo gobjectInfo = m_galaxyConfiguration.GetGObjectInfoFromID(ref gobjectId);
                                if (isLibraryElement)
                                {
                                    // A library element has no object, so its own name stands in
                                    // for all three names.
                                    elementContainer.TagName = vName;
                                    elementContainer.HierachicalName = vName;
                                    elementContainer.ContainedName = vName;
                                }
                                else
                                {
                                    elementContainer.TagName = gobjectInfo.TagName;
                                    elementContainer.HierachicalName = gobjectInfo.HierarchicalName;
                                    elementContainer.ContainedName = gobjectInfo.ContainedName;
                                    // Example: hierarchical name "Area1.Pump" with tagname "P101"
                                    // is stored as "area1.pump" -> "p101".
                                    string hierarchicalNameKey = elementContainer.HierachicalName.ToLower();
                                    if (!m_hierarchicalNameNameLookupTable.ContainsKey(hierarchicalNameKey))
                                    {
                                        m_hierarchicalNameNameLookupTable.Add(hierarchicalNameKey, elementContainer.TagName.ToLower());
                                    }
                                }
                            }

                            // Lowercased only after VisualElementReference is built, so that
                            // string keeps the repository's casing while the name key is
                            // lowercase. Removals and lookups by name lowercase their input to
                            // match.
                            vName = vName.ToLower();

                            elementContainer.VisualElementId = vId;
                            elementContainer.DefingingVisualElementId = veDescriptor.GetDefiningVisualElementId();
                            elementContainer.LinkedVisualElementId = allElements[i].GetLinkedVisualElementId();

                            m_visualElements.Add(vId, elementContainer);

                            // A newer element with the same name takes over the name key. The
                            // older one stays in m_visualElements and can still be reached by id.
                            if (m_visualElementsNameLookupTable.Contains(vName))
                            {
                                // Can this condition happen? When a visual element name gets changed or deleted and created a new one with same name?
                                m_visualElementsNameLookupTable.Remove(vName);
                            }
                            m_visualElementsNameLookupTable.Add(vName, elementContainer);

                        } //end of if ( !m_visualElements.ContainsKey(vId) )
                    }//end if(veDescriptor != null)

                }

                if(null != ignoredReferences)
                {
                    // This costs a second repository call, made only when some type was skipped.
                    LogIgnoredReferences(veRef, ignoredReferences);
                }

                // first element should be the requested element
                int requestedElementId = allElements[0].GetVisualElementDescription().GetVisualElementId();
                if (m_visualElements.Contains(requestedElementId))
                {
                    // update the visual element id if single element was created, similar to the old behavior.
                    veRef[0].Id = requestedElementId;
                    return m_visualElements[requestedElementId] as aaVisualElement;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, and elements cached before the failure stay
                // in the cache.
                ElleLix.Diagnostics.Logger.LogError("Error when getting graphic element data. " + ex.ToString());
            }
            return null;
        }

        private void LogIgnoredReferences(IaaVisualElementReference[] veRef, List<string> ignoredReferences)
        {
            Stopwatch stopWatch = Stopwatch.StartNew();
            IaaVisualElementData[] allElements;
            ERRORCODE error;
            string errorMessage;
            // The request is fetched again, without dependencies, so the types of the skipped
            // names can be reported. Ignored names keep the casing that GetName returned, so the
            // plain Contains match lines up.
            allElements = m_galaxyGraphics.GetVisualElementData(veRef, false, true, false, out error, out errorMessage);
                
            if (allElements != null && allElements.Length != 0)
            {
                Logger.LogCustom(GetVisualElementLog, String.Format("LogIgnoredReferences - GetVisualElementData for symbol {0}. Visual elements returned: {1}. Included nested: {2}.  Number of visual elements requested: {3}. Time taken: {4}ms", this.SymbolName, allElements.Length, aaRegistry.FetchSymbolBlobRecursively(), veRef.Length, stopWatch.ElapsedMilliseconds));
                foreach (var referencedVisualElement in allElements)
                {
                    IaaVisualElementDescription veDescriptor = referencedVisualElement.GetVisualElementDescription();
                    if (ignoredReferences.Contains(veDescriptor.GetName()))
                    {
                        Logger.LogWarning("Type of the referenced '"+ veDescriptor.GetName() +"' is '" + veDescriptor.GetVisualElementType() + "' which is not supported to be used inside a symbol.");
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to get a stream to the requested graphic element. If the graphic is located on itself (e.g. a symbol), 
        /// no stream will return but the embedded graphic references of the symbol are returned.
        /// </summary>
        /// <param name="visualElementReference">Visual element reference as ID, tagname and graphic type.</param>
        /// <returns></returns>
        internal aaVisualElement GetVisualElement(aaVisualElementReference visualElementReference)
        {
            bool includeDependencies = !aaRegistry.FetchSymbolBlobRecursively();
            // when this is related to runtime display, the id is set, we can use the id
            if (visualElementReference.VisualElementId > 0 && !m_removedVisualElementIds.Contains(visualElementReference.VisualElementId))
            {
                if (m_visualElements == null)
                {
                    m_visualElements = new Hashtable();
                }


                if (!m_visualElements.Contains(visualElementReference.VisualElementId))
                {
                    //aaGraphicContainerHost content is not initialized correctly, or graphics might removed from host.
                    //see if we can get graphic again.
                    IaaVisualElementReference iaaVisualElement = m_galaxyGraphics.CreateVisualElementReference();
                    iaaVisualElement.Id = visualElementReference.VisualElementId;
                    // Always asks for the checked-out version, whatever flag was passed to
                    // Initialize.
                    bool useCheckedOutVersion = true;
                    GetVisualElementData(new IaaVisualElementReference[] { iaaVisualElement }, includeDependencies, useCheckedOutVersion);
                }

                if (m_visualElements.Contains(visualElementReference.VisualElementId))
                {
                    aaVisualElement graphicElement = m_visualElements[visualElementReference.VisualElementId] as aaVisualElement;
                    // Fills a blank GraphicType and VisualElementReference on the caller's object,
                    // so the argument changes as a side effect.
                    if (string.IsNullOrEmpty(visualElementReference.GraphicType))
                        visualElementReference.GraphicType = graphicElement.Type;
                    if (string.IsNullOrEmpty(visualElementReference.VisualElementReference))
                        visualElementReference.VisualElementReference = graphicElement.VisualElementReference;
                    return graphicElement;
                }
                else
                {
                    Logger.LogTrace("Requested graphic element can't be found. Graphic element Id = " + visualElementReference.VisualElementId.ToString());
                }
            }
            else
            {
                IaaVisualElementReference iaaVisualElement = m_galaxyGraphics.CreateVisualElementReference();
                try
                {
                    string[] veNames = visualElementReference.VisualElementReference.Split(':');

                    //this does not work when the visual element is a library element.
                    iaaVisualElement.Name = veNames[1];
                    iaaVisualElement.Type = veNames[0];
                    iaaVisualElement.ContextObject = visualElementReference.ContextGObject;
                }
                catch (Exception ex)
                {
                    Logger.LogError("Invalid graphic element reference. Graphic element reference should be prefixed with its type and ':'. Given reference = " + visualElementReference.VisualElementReference + "Context automation object = " + visualElementReference.ContextGObject);
                    return null;
                }

                // Worked example for a relative reference: Name "Me.Sym1" with context object
                // "Pump_001" becomes "me.sym1", then ".sym1" once the first two characters are
                // removed, then "pump_001.sym1". Removing only two characters keeps the dot as the
                // separator.
                string name = iaaVisualElement.Name.ToLower();
                if (name.StartsWith("me."))
                {
                    name = name.Remove(0, 2);
                    name = iaaVisualElement.ContextObject + name;
                    name = name.ToLower();

                    // If the location is opened in the hierarchical structure, we need find up to date name
                    if (aaPackageSupport.IsVisualElementReferenceHierarchical(iaaVisualElement.Name))
                    {
                        // Example: with context "area1.pump", the name "me.sym1" has become
                        // "area1.pump.sym1". The split at the last dot gives "area1.pump" and
                        // "sym1". If the hierarchical map holds "area1.pump" -> "p101", the lookup
                        // key becomes "p101.sym1". Otherwise the hierarchical form is kept.
                        var splitPosition = name.LastIndexOf('.');
                        var objectHierarchicalName = name.Substring(0, splitPosition);
                        var relativeVisualElementName = name.Substring(splitPosition + 1);
                        string dictionaryValue = string.Empty;
                        if (m_hierarchicalNameNameLookupTable.TryGetValue(objectHierarchicalName, out dictionaryValue))
                        {
                            name = dictionaryValue + "." + relativeVisualElementName;
                        }
                    }
                }

                // The name table is scanned linearly instead of looked up by key, because a match
                // on a cached id also counts. Nothing is added while an enumerator is live; the
                // Add below runs only after the second scan has ended.
                IDictionaryEnumerator existingElementsEnum = m_visualElementsNameLookupTable.GetEnumerator();
                bool found = false;

                //check cache, sinece some of this element is already cached, they will have id.
                while(existingElementsEnum.MoveNext() && found == false)
                {
                    aaVisualElement current = existingElementsEnum.Value as aaVisualElement;
                    string key = (string)existingElementsEnum.Key;

                    if(current != null)
                    {
                        if ((current.VisualElementId > 0 && current.VisualElementId == iaaVisualElement.Id) || (key == name))
                        {
                            found = true;
                        }
                    }
                }
                
                if (found == false)
                {
                    // see if this is a dynamic graphic, if yes we need to get the latest graphic from database
                    aaVisualElement graphicElement = GetVisualElementData(new IaaVisualElementReference[] { iaaVisualElement }, includeDependencies, true);

                    //this will get the id collected above.
                    visualElementReference.VisualElementId = iaaVisualElement.Id;

                    if (graphicElement != null)
                    {
                        graphicElement.VisualElementId = iaaVisualElement.Id; //should just be the same thing, but kept to keep semantics the same as code before modification.

                        existingElementsEnum = m_visualElementsNameLookupTable.GetEnumerator();
                        found = false;
                        while (existingElementsEnum.MoveNext() && found == false)
                        {
                            aaVisualElement current = existingElementsEnum.Value as aaVisualElement;
                            string key = (string)existingElementsEnum.Key;

                            if (current != null)
                            {
                                if ((current.VisualElementId > 0 && current.VisualElementId == graphicElement.VisualElementId) || (key == name))
                                //its already there, even thought the name is different, because its already in the table, 
                                //it must have been loaded from the DB earlier on.  There is no need to cache two references to the same element
                                // main case where this is common is if the symbol reference ends in a number: Vis:anothersymbol1 as the name may be different every time.
                                //justification for not adding names in this case, is that it has already found something using the name, and will only cache the name in the 
                                //two cases that it can't find it.
                                {
                                    found = true;
                                }
                            }
                        }

                        if (found == false)
                        {
                            m_visualElementsNameLookupTable.Add(name, graphicElement);
                        }

                        return graphicElement;
                    }
                }

                // Reached when the first scan already matched, or when the fetch returned nothing.
                // A match here also writes its id back onto the caller's reference.
                existingElementsEnum = m_visualElementsNameLookupTable.GetEnumerator();
                found = false;

                //check cache, since some of this element is already cached, they will have id.
                while (existingElementsEnum.MoveNext() && found == false)
                {
                    aaVisualElement current = existingElementsEnum.Value as aaVisualElement;
                    string key = (string)existingElementsEnum.Key;

                    if (current != null)
                    {
                        if ((current.VisualElementId > 0 && current.VisualElementId == iaaVisualElement.Id) || (key == name))
                        {
                            visualElementReference.VisualElementId = current.VisualElementId;
                            return current;
                        }
                    }
                }

                Logger.LogTrace("Requested graphic element can't be found. Name = " + iaaVisualElement.Name + " Type = " + iaaVisualElement.Type + " Context GObject = " + iaaVisualElement.ContextObject);
            }
            return null;
        }


        /// <summary>
        /// A helper method to get sub elements of the current element.
        /// </summary>
        /// <param name="veData"></param>
        /// <returns></returns>
        private aaVisualElementReference[] GetEmbeddedVisualElementReferences(IaaVisualElementData veData)
        {
            // Returns null rather than an empty array when the element embeds nothing, and
            // GetGraphic passes that null on. The owning object's tagname becomes the context
            // object of every embedded reference.
            IaaVisualElementReference[] veRefs = veData.GetVisualElementReferences();
            int length = veRefs.Length;
            if (length > 0)
            {
                string hostName = veData.GetVisualElementDescription().GetGObjectTagname();
                aaVisualElementReference[] embeddedVisualElementReferences = new aaVisualElementReference[length];

                for (int i = 0; i < length; i++)
                {
                    // the IaaVisualElementReference.Name is defined as type:name
                    embeddedVisualElementReferences[i] =
                        new aaVisualElementReference(
                            veRefs[i].Id,
                            aaPackageSupport.GetFullVisualElementReferenceName(veRefs[i]),
                            hostName);
                }

                return embeddedVisualElementReferences;
            }
            return null;
        }

        public IaaServices Services
        {
            get { return m_services; }
        }

        public IaaQualityStatusInfoReader GetQualityStatusInfoReader()
        {
            return m_IaaQualityStatusInfoReader;
        }

        public IaaNamedStyleInfoReader GetNamedStyleInfoReader()
        {
            return m_IaaNamedStyleInfoReader;
        }

        public aaGlobalNamedStyleCollectionInfo GetNamedStyleCollectionTable()
        {
            return m_NamedStyleCollectionTable;
        }

        public IaaAlarmBorderInfoReader GetAlarmBorderInfoReader()
        {
            return this.alarmBorderReader;
        }

        /// <summary>
        /// To get a stream for a graphic element in industrial graphic storage.
        /// </summary>
        /// <param name="visualElementReference">Embedded symbol reference</param>
        /// <param name="embeddedVisualElementReferences"></param>
        /// <param name="symbolInfo"></param>
        /// <returns></returns>
        public virtual Stream GetGraphic(aaVisualElementReference visualElementReference,
            out aaVisualElementReference[] embeddedVisualElementReferences, out aaSymbolInfo symbolInfo)
        {
            // symbolInfo is always created, so callers get a non-null object even on a miss. On a
            // miss only OwningAutomationObjectName is set.
            symbolInfo = new aaSymbolInfo();
            // Only symbol data yields a stream; a reference that resolves to a client control or
            // widget gives null here.
            aaGraphicData graphicElement = GetVisualElement(visualElementReference) as aaGraphicData;
            if (graphicElement != null)
            {
                embeddedVisualElementReferences = graphicElement.VisualElementReferences;
                symbolInfo.OwningAutomationObjectName = graphicElement.OwningAutomationObjectName;
                symbolInfo.Tagname = graphicElement.TagName;
                symbolInfo.HierarchicalName = graphicElement.HierachicalName;
                symbolInfo.ContainedName = graphicElement.ContainedName;
                symbolInfo.DefiningVisualElementId = graphicElement.DefingingVisualElementId;
                symbolInfo.LinkedVisualElementId = graphicElement.LinkedVisualElementId;

                // The host owns this stream. The same instance is returned on every call and is
                // closed by Dispose or on eviction, so callers must not close it. Position is
                // rewound because an earlier reader may have left it at the end.
                Stream fileStream = graphicElement.GraphicStream;

                // stream could be reused, need to reset its position.
                if (fileStream != null && fileStream.Position != 0)
                    fileStream.Position = 0;

                return fileStream;
            }
            else
            {
                embeddedVisualElementReferences = null;
                symbolInfo.OwningAutomationObjectName = string.Empty;
                return null;
            }
        }

        /// <summary>
        /// To find if a display is opened in industrial graphics container host
        /// </summary>
        /// <param name="p_displayName">display (or graphic name), same as what TOP pass in.</param>
        /// <param name="displayHolder"></param>
        /// <returns>true, display is opened in container. flase, display is not opened in host.</returns>
        public bool FindDisplayHolder(string p_displayName, out aaDisplayHolder displayHolder)
        {
            displayHolder = null;

            if (displayHolder == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// To get a client control referenced
        /// </summary>
        /// <param name="visualElementReference"></param>
        /// <param name="assemblyName"></param>
        /// <param name="controlType"></param>
        /// <param name="vendorName"></param>
        /// <returns></returns>
        public bool GetClientControl(aaVisualElementReference visualElementReference, 
            out string assemblyName, out string controlType, out string vendorName)
        {
            // Also returns false when the reference resolves to a different element type.
            aaClientControlData clientControlElement = GetVisualElement(visualElementReference) as aaClientControlData;
            if (clientControlElement != null)
            {
                assemblyName = clientControlElement.AssemplyName;
                controlType = clientControlElement.ControlType;
                vendorName = clientControlElement.VendorName;
                return true;
            }

            assemblyName = string.Empty;
            controlType = string.Empty;
            vendorName = string.Empty;
            return false;
        }

        /// <summary>
        /// Gets the thumbnail image
        /// </summary>
        /// <param name="visualElementReference"></param>
        /// <returns></returns>
        public byte[] GetThumbnail(aaVisualElementReference visualElementReference)
        {
            // The thumbnail is fetched on first access and then kept with the cached element.
            aaVisualElement graphicElement = GetVisualElement(visualElementReference);
            if (graphicElement != null)
            { return graphicElement.Thumbnail; }
            return null;
        }

        /// <summary>
        /// Checks whether embedding the second visual element in the first would cause a circular reference.
        /// </summary>
        public bool WillEmbedCauseCircularReference(string visualElementContextObject1,
            string visualElementReference1,
            string visualElementContextObject2,
            string visualElementReference2,
            out string message)
        {
            message = string.Empty;

            // Blank input and any failure both return false, the same value as "no circular
            // reference".
            if (visualElementReference1 == null || visualElementReference1 == string.Empty ||
                visualElementReference2 == null || visualElementReference2 == string.Empty)
                return false;

            ERRORCODE error = new ERRORCODE();
            string errorMessage = string.Empty;

            try
            {
                // Only the name after ':' is passed on and the type part is dropped. A reference
                // without ':' throws here and ends in the catch.
                string[] splitVisualElementReference1 = visualElementReference1.Split(':');

                string visualElementName1 = splitVisualElementReference1[1];

                string[] splitVisualElementReference2 = visualElementReference2.Split(':');

                string visualElementName2 = splitVisualElementReference2[1];

                IaaVisualElementReference ref1 = m_galaxyGraphics.CreateVisualElementReference();
                ref1.Name = visualElementName1;
                ref1.ContextObject = visualElementContextObject1;

                IaaVisualElementReference ref2 = m_galaxyGraphics.CreateVisualElementReference();
                ref2.Name = visualElementName2;
                ref2.ContextObject = visualElementContextObject2;

                bool returnValue = m_galaxyGraphics.WillEmbedCauseCircularReference(ref1, ref2, out message, out error, out errorMessage);

                return returnValue;
            }
            catch (Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError("WillEmbedCauseCircularReference" + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// To trigger show popup window in display holder
        /// </summary>
        /// <param name="sPopupName"></param>
        /// <returns></returns>
        public bool RequestShowPopup(aaShowPopupInfo sPopupName)
        {
            // get the main form of IDE
            if (g_processHwnd == IntPtr.Zero)
            {
                // Cached before the popup is shown because this host is passed as the
                // IWin32Window, and its Handle falls back to this value.
                Process currentProcess = Process.GetCurrentProcess();
                g_processHwnd = currentProcess.MainWindowHandle;
            }

            sPopupName.Client.ShowPopup(this, sPopupName);

            return false;
        }

        /// <summary>
        /// Get the handle, when necessary.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                // A handle set explicitly wins over the process main window.
                if (m_windowHandle != IntPtr.Zero)
                    return m_windowHandle;

                if (g_processHwnd == IntPtr.Zero)
                {
                    // get the main form of IDE
                    Process currentProcess = Process.GetCurrentProcess();
                    g_processHwnd = currentProcess.MainWindowHandle;
                }

                return g_processHwnd;
            }

            set { m_windowHandle = value; }
        }

        /// <summary>
        /// to purge symbols
        /// </summary>
        public void PurgeSymbols()
        {
        }

        /// <summary>
        /// To get the template name for a object
        /// </summary>
        /// <param name="visualElementReference"></param>
        /// <returns></returns>
        public string GetTemplateGraphicName(aaVisualElementReference visualElementReference)
        {
            // An empty string means there is no template symbol: a service is missing, the object
            // or template was not found, or the symbol is absent on the template.
            string computedTemplateName = string.Empty;
            if ((m_galaxyConfiguration != null) && (m_galaxyGraphics != null) && (visualElementReference != null))
            {
                IGObjectInfo targetObjectInfo = m_galaxyConfiguration.GetGObjectInfoFromName(visualElementReference.ContextGObject, Namespace.Config);
                if (targetObjectInfo != null)
                {
                    int derivedFromId = targetObjectInfo.DerivedFromObjectID;

                    IGObjectInfo templateObjectInfo = m_galaxyConfiguration.GetGObjectInfoFromID(ref derivedFromId);

                    if (templateObjectInfo != null)
                    {
                        string visualElementName = aaPackageSupport.GetGraphicReference(visualElementReference.VisualElementReference);
                        // Example: if GetGraphicReference yields "Sym1" and the template's tagname
                        // is "$Pump", the candidate name is "$Pump.Sym1".
                        visualElementName = templateObjectInfo.TagName + "." + visualElementName;
                        IaaVisualElementReference visualElementRef = m_galaxyGraphics.CreateVisualElementReference();
                        if (visualElementRef != null)
                        {
                            visualElementRef.Name = visualElementName;
                            visualElementRef.Type = "SYMBOL";
                            visualElementRef.ContextObject = templateObjectInfo.TagName;
                            ERRORCODE error;
                            string errorMessage;
                            Stopwatch stopWatch = Stopwatch.StartNew();
                            bool includeDependencies = !aaRegistry.FetchSymbolBlobRecursively();
                            //we are only getting the symbol reference to check to see if it exists. 
                            //As such, no reason to check the quality status symbols or to get visual element dependencies.
                            bool includeQualityStatusVisualElements = false;
                            bool getLatest = false;
                            var getElementResult = this.m_galaxyGraphics.GetVisualElementData(new IaaVisualElementReference[] { visualElementRef }, includeDependencies, includeQualityStatusVisualElements, getLatest, out error, out errorMessage);
                            // Only existence is checked; the returned data is not cached.
                            if (getElementResult != null && getElementResult.Length != 0)
                            {
                                computedTemplateName = visualElementName;
                                Logger.LogCustom(GetVisualElementLog, String.Format("GetTemplateGraphicName - GetVisualElementData for symbol {0}. Visual elements returned: {1}. Included nested: {2}.  Number of visual elements requested: 1. Time taken: {3}ms", this.SymbolName, getElementResult.Length, includeDependencies, stopWatch.ElapsedMilliseconds));
                            }
                        }
                    }
                }
            }
            return computedTemplateName;
        }

        /// <summary>
        /// To find overriden symbol(s) in an object (in the context of this symbol)
        /// </summary>
        /// <param name="objectInfos">Types of objects for which the overriden symbols are retrieved</param>
        /// <returns>List of overriden symbols for each of the objects.</returns>
        public IEnumerable<ObjectSymbolOverride> GetObjectWizardOverrides(ObjectWizardInfo[] objectInfos)
        {
            // On a null result the current cache is returned unchanged.
            IEnumerable<byte[]> results = m_galaxyGraphics.GetVisualElementObjectOverrides(objectInfos);
            if (results == null)
            {
                return m_ObjectSymbolOverride;
            }

           

            // Settings are grouped by defining object name, case-insensitively, so differently
            // cased names of one object merge into one entry.
            Dictionary<string, SymbolOverrideState> currentOverrideState = new Dictionary<string, SymbolOverrideState>(StringComparer.OrdinalIgnoreCase);
            foreach (byte[] result in results)
            {
                SymbolSetting symbolSetting = new SymbolSetting();
                symbolSetting.Load(result);

                // Each setting is logged only when the custom log flag was registered.
                if (aaGraphicContainer.LogObjectOverrides != 0)
                {
                    Logger.LogCustom(aaGraphicContainer.LogObjectOverrides, symbolSetting.ToString());
                }

                SymbolOverrideState symbolOverrideState;
                if (!currentOverrideState.TryGetValue(symbolSetting.Defining_Object_Name, out symbolOverrideState))
                {
                    symbolOverrideState = new SymbolOverrideState();
                    currentOverrideState[symbolSetting.Defining_Object_Name] = symbolOverrideState;
                }

                symbolOverrideState.AddSymbolOverride(symbolSetting);
            }
            // Each object in the result replaces its whole previous entry instead of merging with
            // it. Objects absent from the result keep their cached entry. The live collection is
            // returned, not a copy.
            foreach (var keyval in currentOverrideState)
            {
                var overrideObject = new ObjectSymbolOverride { ContextObject = keyval.Key, SymbolOverrides = keyval.Value.SymbolOverrides };
                var currentOriginalValues = this.m_ObjectSymbolOverride[overrideObject.ContextObject];
                if (currentOriginalValues != null)
                {
                    this.m_ObjectSymbolOverride.Remove(currentOriginalValues);
                }
                this.m_ObjectSymbolOverride.Add(overrideObject);
            }
            return this.m_ObjectSymbolOverride;
        }

        /// <summary>
        /// To get the symbol set by Object pallete app for this symbol.
        /// </summary>
        /// <param name="owningObjectTagName">Name of the object this symbol references.</param>
        /// <param name="visualElementReference">Name of the symbol to check overrides for.</param>
        /// <param name="symbolHashCode">hash code of the current symbol Graphic blob. It is used to see if override symbols still exist or not   </param>
        /// <returns>Name of the overridden symbol. Null if nothing was set.</returns>
        public SymbolOverride GetSymbolOverride(string owningObjectTagName, string visualElementReference, long symbolHashCode)
        {
            if (string.IsNullOrWhiteSpace(visualElementReference) || string.IsNullOrWhiteSpace(owningObjectTagName))
            {
                return null;
            }

            var ovepath = aaPackageSupport.GetGraphicReference(visualElementReference);
            var overrideSymbol = this.IsSymbolExistInCache(owningObjectTagName, ovepath);
            // A hash of -1 means the cached override is used without a hash check. Example: a
            // cached hash of 42 with symbolHashCode 42 or -1 uses the cache, while 43 asks the
            // repository again.
            if (overrideSymbol == null || (symbolHashCode != -1 && overrideSymbol.HashCode != symbolHashCode))
            {
                var objectWizardOverrides = this.GetObjectWizardOverrides(
                    new[]
                {
                    new ObjectWizardInfo
                        {
                            // The repository is asked for "tagname.path" of this one symbol, which
                            // also refreshes the shared override cache.
                            SymbolReference = owningObjectTagName + "." + ovepath,
                            SymbolHashCode = symbolHashCode
                        }
                }.ToArray());

                if (objectWizardOverrides == null)
                {
                    return null;
                }
                // Object and symbol names match case-insensitively under the invariant culture, as
                // in IsSymbolExistInCache.
                var currentObject = objectWizardOverrides.FirstOrDefault(s => string.Equals(owningObjectTagName, s.ContextObject, StringComparison.InvariantCultureIgnoreCase));
                if (currentObject != null)
                {
                    overrideSymbol = currentObject.SymbolOverrides.FirstOrDefault(s => string.Equals(s.Name, ovepath, StringComparison.InvariantCultureIgnoreCase));
                }
            }
            return overrideSymbol;
        }

        /// <summary>
        /// Returns the first matching override, or null when the cache is empty or holds nothing
        /// for the object.
        /// </summary>
        private SymbolOverride IsSymbolExistInCache(string contextObject, string targetSymbol)
        {
            if (this.m_ObjectSymbolOverride.Any() == false)
            {
                return null;
            }

            var objectSymbolOverride = this.m_ObjectSymbolOverride.FirstOrDefault(c => string.Equals(contextObject, c.ContextObject, StringComparison.InvariantCultureIgnoreCase));

            if (objectSymbolOverride == null)
            {
                return null;
            }

            return objectSymbolOverride.SymbolOverrides.FirstOrDefault(s => string.Equals(s.Name, targetSymbol, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Removes a visual element from the cache, with the specified ID if it exists in the cache.
        /// </summary>
        /// <param name="visualElementId">Id of the Visual Element</param> 
        public void RemoveCachedVisualElement(int visualElementId)
        {
            if (!m_visualElements.Contains(visualElementId))
            {
                return;
            }

            IDictionaryEnumerator re = m_visualElementsNameLookupTable.GetEnumerator();
            // RemoveVisualElementFromCache changes the name table while this loop is enumerating
            // it, so the loop has to return right after the call. Another MoveNext on the changed
            // Hashtable would throw InvalidOperationException. Only the first name key that points
            // at the id is removed, and other alias keys for the same element stay in the name
            // table. When no name entry carries the id, nothing is removed.
            while (re.MoveNext())
            {
                aaVisualElement current = re.Value as aaVisualElement;
                if (current != null)
                {
                    if (current.VisualElementId > 0 && current.VisualElementId == visualElementId)
                    {
                        this.RemoveVisualElementFromCache(visualElementId, (String)re.Key);
                        return;
                    }

                }
            }
        }
        /// <summary>
        /// To get a custom widget referenced
        /// </summary>
        /// <param name="visualElementReference"></param>
        /// <param name="widgetName"></param>
        /// <returns></returns>
        public bool GetCustomWidget(aaVisualElementReference visualElementReference, out string widgetName)
        {
            aaCustomWidgetData customWidgetElement = GetVisualElement(visualElementReference) as aaCustomWidgetData;
            if (customWidgetElement != null)
            {
                widgetName = customWidgetElement.WidgetName;
                return true;
            }

            widgetName = string.Empty;
            return false;
        }

    #endregion
	
	#region Visual Element Structure

        /// <summary>
        /// Graphic visual element Container defintion.
        /// </summary>
        internal class aaVisualElement
        {
            /// <summary>
            /// Cached data for one element. The id and name fields are filled in by
            /// GetVisualElementData after construction.
            /// </summary>
            protected IaaVisualElementData m_visualElementData;

            protected byte[] m_thumbnail;
            public string OwningAutomationObjectName;

            protected int m_VisualElementId;

            protected int m_definingVisualElementId;

            protected internal string TagName = string.Empty;

            protected internal string HierachicalName = string.Empty;
            protected internal string ContainedName = string.Empty;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="veData"></param>
            /// <param name="owningAOName"></param>
            internal aaVisualElement(IaaVisualElementData veData, string owningAOName)
            {
                m_visualElementData = veData;
                OwningAutomationObjectName = owningAOName;
            }            

            internal int DefingingVisualElementId
            {
                get { return m_definingVisualElementId; }
                set { m_definingVisualElementId = value; }
            }

            internal byte[] Thumbnail
            {
                // A null thumbnail is not remembered, so it is requested again on the next access.
                get {
                    //cached thumbnail byte stream
                    if (m_thumbnail == null)
                    {
                        m_thumbnail = m_visualElementData.GetThumbnail();
                    }
                    return m_thumbnail; 
                }
            }
            /// <summary>
            /// Property to cache GalaxyRepository VisualElementId
            /// </summary>
            internal int VisualElementId
            {
                get { return m_VisualElementId; }
                set { m_VisualElementId = value; }
            }


            /// <summary>
            /// Property to cache GalaxyRepository LinkedVisualElementId
            /// </summary>
            internal int LinkedVisualElementId { get; set; }

            public string Type { get; set; }

            public string VisualElementReference { get; set; }
        }

        /// <summary>
        /// Container class to hold the stream of the graphics stored in the galaxy
        /// </summary>
        internal class aaGraphicData : aaVisualElement
        {
            /// <summary>
            /// Memory or disk stream of the graphic.
            /// </summary>
            public Stream GraphicStream;

            /// <summary>
            /// Embedded graphics in this symbol
            /// </summary>
            protected aaVisualElementReference[] m_visualElementReferences;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="veData"></param>
            /// <param name="owningAOName"></param>
            /// <param name="stream"></param>
            /// <param name="visualElementReferences"></param>
            public aaGraphicData(IaaVisualElementData veData, string owningAOName, 
                Stream stream, aaVisualElementReference[] visualElementReferences)
                : base(veData, owningAOName)
            {
                // The host closes this stream on eviction or in Dispose.
                GraphicStream = stream;
                m_visualElementReferences = visualElementReferences;
            }

            internal aaVisualElementReference[] VisualElementReferences
            {
                get { return m_visualElementReferences; }
            }
        }

        /// <summary>
        /// Container class that holds .net client control information
        /// </summary>
        class aaClientControlData : aaVisualElement
        {
            /// <summary>
            /// Client Control Assembly
            /// </summary>
            public string AssemplyName;

            /// <summary>
            /// Client Control Type Name
            /// </summary>
            public string ControlType;

            /// <summary>
            /// Client Control Vendor Name
            /// </summary>
            public string VendorName;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="veData"></param>
            /// <param name="owningAOName"></param>
            /// <param name="assemplyName"></param>
            /// <param name="typeName"></param>
            /// <param name="vendorName"></param>
            public aaClientControlData(IaaVisualElementData veData, string owningAOName,
                string assemplyName, string typeName, string vendorName)
                : base(veData, owningAOName)
            {
                AssemplyName = assemplyName;
                ControlType = typeName;
                VendorName = vendorName;
            }
        }

        class aaCustomWidgetData : aaVisualElement
        {
            /// <summary>
            /// Name of Widget
            /// </summary>
            public string WidgetName;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="veData"></param>
            /// <param name="owningAOName"></param>
            /// <param name="widgetName"></param>
            public aaCustomWidgetData(IaaVisualElementData veData, string owningAOName,
                string widgetName)
                : base(veData, owningAOName)
            {
                WidgetName = widgetName;
            }
        }
        #endregion
    }
}
