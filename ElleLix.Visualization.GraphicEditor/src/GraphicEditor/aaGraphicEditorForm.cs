using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using ElleLix.Configuration;
using ElleLix.IDE.Extensibility;
using ElleLix.IDE.GalaxyBrowser.Common;

using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;
using ElleLix.Visualization.TextFormatter;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The graphic editor window: it shows the graphic being edited on its designer panel, the
    /// animations of the element selected in its side bar, and holds what the editor's dialogs and
    /// pages share (session settings, format styles, read-only state, the expression compiler).
    /// </summary>
    public class aaGraphicEditorForm : Form
    {
        /// <summary>
        /// True when the graphic may only be viewed.
        /// </summary>
        internal bool m_isReadOnly;

        /// <summary>
        /// The format styles of the application, offered by the text format editor.
        /// </summary>
        internal FormatStyleCollection formatStyleCollection = aaGlobalGraphicData.FormatStyleCollection;

        private aaGraphicContainer m_rootContainer;
        private aaDesignerParentPanel m_designerParentPanel;

        /// <summary>
        /// The pan and zoom window, or null while it was never opened.
        /// </summary>
        internal aaZoomDialog m_zoomDlg;
        private aaColorSettings m_colorSettings = new aaColorSettings();
        private EditorServiceProvider m_serviceProvider = new EditorServiceProvider();
        private SelectionService m_selectionService = new SelectionService();
        private ComponentChangeService m_changeService = new ComponentChangeService();
        private aaExpressionClientScriptCompiler m_compiler = new aaExpressionClientScriptCompiler();
        private aaGalaxyBrowserInitialization m_galaxyBrowserInitialization = new aaGalaxyBrowserInitialization();
        private aaToolboxControl m_toolboxControl;
        private aaPropertiesPanel m_propertiesPanel = new aaPropertiesPanel();
        private aaFlatStatusBar m_statusBar = new aaFlatStatusBar();
        private aaCanvasSetting m_gridSettings = new aaCanvasSetting();
        private aaAnimationList m_currentlyConfiguringAnimationList;
        private MenuStrip m_menu = new MenuStrip();
        private aaValidationInfoView m_validationInfoView = new aaValidationInfoView();
        private aaLayersOptionsView m_layersOptionsView = new aaLayersOptionsView();
        private aaCommandManager m_commandManager;

        public aaGraphicEditorForm(aaGraphicContainer rootContainer)
        {
            m_serviceProvider.AddService(typeof(ISelectionService), m_selectionService);
            m_serviceProvider.AddService(typeof(IComponentChangeService), m_changeService);
            m_rootContainer = rootContainer;
            m_isReadOnly = rootContainer.ReadOnly;
            m_galaxyBrowserInitialization.TagName = rootContainer.OwningObjectTagname;
            Text = rootContainer.Name;
            Size = new System.Drawing.Size(1000, 700);
            m_designerParentPanel = new aaDesignerParentPanel();
            m_designerParentPanel.Dock = DockStyle.Fill;
            m_toolboxControl = new aaToolboxControl();
            m_toolboxControl.Dock = DockStyle.Left;
            m_changeService.UndoManager = rootContainer.UndoManager;
            m_propertiesPanel.Name = "m_propertiesPanel";
            m_propertiesPanel.Dock = DockStyle.Right;
            m_propertiesPanel.Width = 260;
            m_propertiesPanel.Host = this;
            m_propertiesPanel.ServiceProvider = m_serviceProvider;
            m_propertiesPanel.ReadOnly = m_isReadOnly;
            m_propertiesPanel.UpdateThemeColors();
            m_statusBar.Name = "m_statusBar";
            m_statusBar.ShowPanels = true;
            m_statusBar.Panels.Add(new StatusBarPanel { Name = "Selection", AutoSize = StatusBarPanelAutoSize.Spring });
            m_statusBar.Panels.Add(new StatusBarPanel { Name = "Locale", AutoSize = StatusBarPanelAutoSize.Contents });
            m_menu.Name = "m_menu";
            m_commandManager = new aaCommandManager(m_menu);
            m_commandManager.Add(aaGraphicEditorResource.GetString("Menu.File"), aaCommandType.ImportSymbol, aaGraphicEditorResource.GetString("Menu.ImportSymbol"), OnImportSymbol);
            m_commandManager.Add(aaGraphicEditorResource.GetString("Menu.Edit"), aaCommandType.Undo, aaGraphicEditorResource.GetString("Menu.Undo"), (sender, e) => { m_rootContainer.UndoManager.Undo(); OnGraphicChanged(); });
            m_commandManager.Add(aaGraphicEditorResource.GetString("Menu.Edit"), aaCommandType.Redo, aaGraphicEditorResource.GetString("Menu.Redo"), (sender, e) => { m_rootContainer.UndoManager.Redo(); OnGraphicChanged(); });
            m_commandManager.Add(aaGraphicEditorResource.GetString("Menu.Edit"), aaCommandType.ScriptEditor, aaGraphicEditorResource.GetString("Menu.Scripts"), OnScripts);
            m_commandManager.Add(aaGraphicEditorResource.GetString("Menu.Edit"), aaCommandType.CustomPropertiesEditor, aaGraphicEditorResource.GetString("Menu.CustomProperties"), OnCustomProperties);
            m_commandManager.Add(aaGraphicEditorResource.GetString("Menu.Format"), aaCommandType.LineOptions, aaGraphicEditorResource.GetString("Menu.LineOptions"), OnLineOptions);
            m_commandManager.Add(aaGraphicEditorResource.GetString("Menu.Format"), aaCommandType.FontMapping, aaGraphicEditorResource.GetString("Menu.FontMapping"), OnFontMapping);
            m_commandManager.Add(aaGraphicEditorResource.GetString("Menu.View"), aaCommandType.SymbolWizard, aaGraphicEditorResource.GetString("Menu.SymbolWizard"), OnSymbolWizard);
            m_commandManager.Add(aaGraphicEditorResource.GetString("Menu.View"), aaCommandType.PanAndZoom, aaGraphicEditorResource.GetString("Menu.PanAndZoom"), OnPanAndZoom);
            m_validationInfoView.Name = "m_validationInfoView";
            m_validationInfoView.Dock = DockStyle.Bottom;
            m_validationInfoView.Height = 140;
            m_validationInfoView.GraphicEditorForm = this;
            m_layersOptionsView.Name = "m_layersOptionsView";
            m_layersOptionsView.Dock = DockStyle.Left;
            m_layersOptionsView.Width = 220;
            m_layersOptionsView.Visible = false;
            m_layersOptionsView.RootContainer = rootContainer;
            m_layersOptionsView.ReadOnly = m_isReadOnly;
            m_layersOptionsView.SetSelectionService(m_selectionService);
            m_layersOptionsView.SetGraphicEditorForm(this);
            Controls.Add(m_designerParentPanel);
            Controls.Add(m_layersOptionsView);
            Controls.Add(m_validationInfoView);
            Controls.Add(m_toolboxControl);
            Controls.Add(m_propertiesPanel);
            Controls.Add(m_statusBar);
            Controls.Add(m_menu);
            MainMenuStrip = m_menu;
            Designer.Host = this;
            Designer.PropertiesBag = new aaPrimitivePropertiesBag(m_selectionService);
            Designer.GraphicContainer = m_rootContainer;
            m_designerParentPanel.m_DisplayScrollControl.UpdateScrollPositions();
            m_selectionService.SelectionChanged += OnSelectionChanged;
            UpdateToolbarState();
        }

        /// <summary>
        /// The graphic being edited.
        /// </summary>
        internal aaGraphicContainer RootContainer
        {
            get { return m_rootContainer; }
        }

        /// <summary>
        /// The panel the graphic is edited in.
        /// </summary>
        internal aaDesignerParentPanel ActiveDesignerParentPanel
        {
            get { return m_designerParentPanel; }
        }

        /// <summary>
        /// The design surface of the graphic.
        /// </summary>
        internal aaDesignerPanel Designer
        {
            get { return m_designerParentPanel.m_DisplayScrollControl.m_DisplayControl; }
        }

        /// <summary>
        /// What the design surface applies to the selected elements and gives the elements it makes.
        /// </summary>
        internal aaPrimitivePropertiesBag PrimitivePropertiesBag
        {
            get { return Designer.PropertiesBag; }
        }

        /// <summary>
        /// The canvas grid of the design surface.
        /// </summary>
        internal aaCanvasSetting GridSettings
        {
            get { return m_gridSettings; }
        }

        /// <summary>
        /// Where the side bar's splitter between the animation list and its description starts, and
        /// the height the side bar starts with (0 for their defaults).
        /// </summary>
        internal int PAnimationHSplitterPos { get; set; }

        internal int PHSplitterPosForAninPro { get; set; }

        /// <summary>
        /// Paints the graphic with smoothed (anti-aliased) edges or not.
        /// </summary>
        internal void setSmoothingProperty(bool smoothing)
        {
            Designer.Smoothing = smoothing;
            Designer.Invalidate();
        }

        /// <summary>
        /// The named styles of the galaxy, from the host of the graphic; null where it has none.
        /// </summary>
        internal aaGlobalNamedStyleCollectionInfo NamedStyleCollectionTable
        {
            get { return m_rootContainer.GraphicContainerHost4 != null ? m_rootContainer.GraphicContainerHost4.GetNamedStyleCollectionTable() : null; }
        }

        /// <summary>
        /// Shows the selected elements' properties anew, after they were changed outside the grid.
        /// </summary>
        internal void RefreshPropertyGrid()
        {
            m_propertiesPanel.RefreshPropertyGrid();
        }

        internal void SetStatusText(string text)
        {
            m_statusBar.Panels[0].Text = text;
        }

        internal void SetStatusLocaleText(string text)
        {
            m_statusBar.Panels[1].Text = text;
        }

        /// <summary>
        /// The editor's settings for the session (dialog sizes and places, page layouts).
        /// </summary>
        internal aaSharedAmbientData SharedAmbientData
        {
            get { return m_rootContainer.SharedAmbientData; }
        }

        /// <summary>
        /// The editor's services: the selection and the component change service.
        /// </summary>
        public EditorServiceProvider ServiceProvider
        {
            get { return m_serviceProvider; }
        }

        /// <summary>
        /// The elements selected on the design surface.
        /// </summary>
        internal SelectionService SelectionService
        {
            get { return m_selectionService; }
        }

        /// <summary>
        /// The custom colors the color dialog keeps for the session.
        /// </summary>
        internal aaColorSettings ColorSettings
        {
            get { return m_colorSettings; }
        }

        /// <summary>
        /// The fill style dialog open on this editor, or null.
        /// </summary>
        internal ColorPicker.aaFillStyleSelectionDialog StyleSelectionDialog { get; set; }

        /// <summary>
        /// True when the style dialog is to run without being shown, as AccessibleStyleProperties
        /// say (a client that drives the editor through its accessibility interface).
        /// </summary>
        internal bool LaunchStyleDialogSilentMode { get; set; }

        internal aaAccessibleStyleProperties AccessibleStyleProperties { get; set; }

        /// <summary>
        /// True when the animation lists show their animations under visualization and
        /// interaction, false for alphabetical order.
        /// </summary>
        internal bool PAnimationcategory { get; set; } = true;

        /// <summary>
        /// The compiler the animations of the graphic are checked with.
        /// </summary>
        internal aaExpressionClientScriptCompiler ExpressionClientScriptCompiler
        {
            get { return m_compiler; }
        }

        /// <summary>
        /// The IDE's services the animation pages use, or null where no IDE hosts the editor.
        /// </summary>
        public ElleLix.Visualization.GraphicLibraryInternal.IaaServices Services { get; set; }

        /// <summary>
        /// The site the IDE gives the editor, from its services; null where no IDE hosts it.
        /// </summary>
        internal IGraphicEditorSite EditorSite
        {
            get { return Services != null ? Services[typeof(IGraphicEditorSite)] as IGraphicEditorSite : null; }
        }

        /// <summary>
        /// What the galaxy browser starts with: the IDE's browser and the galaxy's configuration,
        /// the graphic and the object it belongs to.
        /// </summary>
        internal aaGalaxyBrowserInitialization GalaxyBrowserInitialization
        {
            get
            {
                m_galaxyBrowserInitialization.GalaxyBrowser = Services != null ? Services[typeof(IGalaxyBrowser)] as IGalaxyBrowser : null;
                m_galaxyBrowserInitialization.GalaxyConfiguration = EditorSite != null ? EditorSite.GetService(typeof(IGalaxyConfiguration)) as IGalaxyConfiguration : null;
                m_galaxyBrowserInitialization.GraphicName = m_rootContainer.Name;
                return m_galaxyBrowserInitialization;
            }
        }

        /// <summary>
        /// The editor's commands, as its menu offers them.
        /// </summary>
        internal aaCommandManager CommandManager
        {
            get { return m_commandManager; }
        }

        internal aaToolboxControl ToolboxControl
        {
            get { return m_toolboxControl; }
        }

        /// <summary>
        /// The animations being configured in the animation editor while it is open, else null.
        /// </summary>
        internal aaAnimationList CurrentlyConfiguringAnimationList
        {
            get { return m_currentlyConfiguringAnimationList; }
        }

        /// <summary>
        /// True when the animation editor was last closed without taking its changes.
        /// </summary>
        internal bool AnimationEditorDialogCancelled { get; private set; }

        /// <summary>
        /// Opens the animation editor on the selected element with the animation of the given type
        /// shown (added when the element has none). OK gives the element the animations as
        /// configured there, as one step to undo.
        /// </summary>
        internal void ShowAnimationManager(aaGraphicElement element, aaAnimationType type)
        {
            m_selectionService.SetSelectedComponents(new object[] { element });
            ShowAnimationManager(type);
        }

        internal void ShowAnimationManager(aaAnimationType type)
        {
            aaGraphicElement element = m_selectionService.PrimarySelection as aaGraphicElement;
            if (element == null)
            {
                return;
            }
            using (aaAnimationEditorDialog dialog = new aaAnimationEditorDialog(this, element, type))
            {
                m_currentlyConfiguringAnimationList = dialog.Animations;
                AnimationEditorDialogCancelled = dialog.ShowDialog(this) != DialogResult.OK;
                m_currentlyConfiguringAnimationList = null;
                if (!AnimationEditorDialogCancelled)
                {
                    ApplyAnimations(element, dialog.Animations);
                }
            }
            m_rootContainer.OnGraphicElementAnimationStateChanged(element, element.Animations.State);
            OnGraphicChanged();
        }

        /// <summary>
        /// Gives the element copies of the animations configured. Undoing puts back the animations
        /// taken off and takes off the ones added.
        /// </summary>
        private void ApplyAnimations(aaGraphicElement element, aaAnimationList animations)
        {
            aaAnimationType before = element.Animations.GetConfiguredTypes();
            aaAnimationType after = animations.GetConfiguredTypes();
            aaParentUndoUnit undoUnit = new aaParentUndoUnit(string.Format(aaGraphicEditorResource.GetString("Undo.EditAnimations"), element.Name));
            m_rootContainer.UndoManager.Open(undoUnit);
            if ((before & ~after) != aaAnimationType.None)
            {
                AddUndo(new aaRemoveAnimationsCommand(element, m_selectionService, before & ~after, string.Empty));
            }
            List<aaAnimationType> removed = new List<aaAnimationType>();
            foreach (aaAnimation animation in element.Animations.Values)
            {
                if ((after & animation.Type) == 0)
                {
                    removed.Add(animation.Type);
                }
            }
            foreach (aaAnimationType type in removed)
            {
                element.Animations.Remove(type);
            }
            foreach (aaAnimation animation in animations.Values)
            {
                element.Animations.Add(animation.Clone());
            }
            if ((after & ~before) != aaAnimationType.None)
            {
                AddUndo(new aaAddAnimationsCommand(element, m_selectionService, after & ~before, string.Empty));
            }
            m_rootContainer.UndoManager.Close(undoUnit, true);
        }

        private void AddUndo(aaBaseUndoUnit command)
        {
            if (!m_rootContainer.UndoManager.Add(command))
            {
                command.Dispose();
            }
        }

        /// <summary>
        /// Enables the undo and redo commands as the graphic's undo manager allows.
        /// </summary>
        internal void UpdateToolbarState()
        {
            m_commandManager[aaCommandType.Undo].Enabled = m_rootContainer.UndoManager.CanUndo;
            m_commandManager[aaCommandType.Redo].Enabled = m_rootContainer.UndoManager.CanRedo;
        }

        /// <summary>
        /// The graphic was changed outside the surface (a dialog, an undo): it is painted anew and
        /// the commands follow.
        /// </summary>
        private void OnGraphicChanged()
        {
            Designer.Invalidate();
            UpdateToolbarState();
            ValidateGraphic();
        }

        /// <summary>
        /// Lists in the validation view what is wrong in the graphic: errors of its animations and
        /// references the galaxy does not have. It takes the galaxy's configuration from the IDE,
        /// so it runs only where an IDE hosts the editor on a symbol.
        /// </summary>
        internal void ValidateGraphic()
        {
            // Not while the scripts are edited: their references are checked once they are taken.
            if (!aaGraphicContainer.IsTagValidationRequired)
                return;
            aaSymbolDisplayContainerBase symbol = m_rootContainer as aaSymbolDisplayContainerBase;
            IaaGalaxyConfiguration configuration = Services != null ? Services[typeof(IaaGalaxyConfiguration)] as IaaGalaxyConfiguration : null;
            if (symbol != null && configuration != null)
                m_validationInfoView.ValidateReferences(configuration, m_rootContainer.OwningObjectTagname, m_compiler, symbol, aaPackageSupport.SymbolTypeName);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ValidateGraphic();
        }

        /// <summary>
        /// Edits the graphic's scripts in the script editor: its predefined scripts (on copies,
        /// which the graphic takes on OK) and, for a symbol, its named scripts.
        /// </summary>
        private void OnScripts(object sender, EventArgs e)
        {
            SortedList predefined = new SortedList();
            foreach (aaScriptType trigger in new[] { aaScriptType.Startup, aaScriptType.Shutdown, aaScriptType.Execute })
            {
                aaScript own = m_rootContainer.Scripts[trigger] as aaScript;
                predefined.Add(trigger, own != null ? (aaScript)own.Clone() : new aaScript(trigger));
            }
            using (aaContainerScriptEditor editor = new aaContainerScriptEditor(Services, m_compiler, predefined, m_rootContainer, m_rootContainer,
                                                                               GalaxyBrowserInitialization, m_isReadOnly))
            {
                editor.ShowDialog(this);
                if (editor.IsOK)
                {
                    foreach (DictionaryEntry entry in predefined)
                        m_rootContainer.Scripts[entry.Key] = entry.Value;
                    m_rootContainer.IsModified = true;
                }
            }
            OnGraphicChanged();
        }

        /// <summary>
        /// Edits the custom properties of the element the command names (the validation view's
        /// row), or of the graphic.
        /// </summary>
        private void OnCustomProperties(object sender, EventArgs e)
        {
            CustomPropertyEditorEventArgs args = e as CustomPropertyEditorEventArgs;
            aaGraphicElement element = args != null && args.GraphicElement != null ? args.GraphicElement : m_rootContainer;
            using (aaCustomPropertiesDialog dialog = new aaCustomPropertiesDialog(this, element))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    OnGraphicChanged();
            }
        }

        /// <summary>
        /// Opens the line options of the selected elements.
        /// </summary>
        private void OnLineOptions(object sender, EventArgs e)
        {
            using (aaLineOptionsDialog dialog = new aaLineOptionsDialog(this, m_selectionService))
                dialog.ShowDialog(this);
            OnGraphicChanged();
        }

        /// <summary>
        /// Picks a symbol of an import folder (its Symbols folder) and adds its elements to the
        /// graphic as a group, which is selected.
        /// </summary>
        private void OnImportSymbol(object sender, EventArgs e)
        {
            string folder = null;
            if (aaAccessibilityTestData.Instance.TestsRunning && aaAccessibilityTestData.Instance.TestData is string)
            {
                // A folder queued by the accessibility tests stands in for the user's choice.
                folder = (string)aaAccessibilityTestData.Instance.TestData;
                aaAccessibilityTestData.Instance.TestData = null;
            }
            else
            {
                using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
                {
                    if (folderDialog.ShowDialog(this) == DialogResult.OK)
                        folder = folderDialog.SelectedPath;
                }
            }
            if (folder == null)
                return;
            using (InTouchGraphicImportDialog dialog = new InTouchGraphicImportDialog(folder, this))
            {
                string xmlFile = dialog.ShowDialog(this) == DialogResult.OK ? dialog.SymartSymbolXmlFile : string.Empty;
                if (xmlFile.Length == 0)
                    return;
                string symbolFolder = xmlFile.Substring(0, xmlFile.Length - 11);
                aaGroup group = new aaGroup();
                group.Name = symbolFolder.Substring(symbolFolder.LastIndexOfAny(new[] { '/', '\\' }) + 1);
                using (FileStream stream = File.OpenRead(xmlFile))
                    aaEmbeddedSymbol.LoadDefinition(group, stream, m_rootContainer.GraphicContainerHost);
                m_rootContainer.AddGraphicElement(group, m_rootContainer.Count, true);
                m_selectionService.SetSelectedComponents(new object[] { group });
            }
            OnGraphicChanged();
        }

        /// <summary>
        /// Opens the galaxy's font mapping, with the fonts the graphic's texts use that this
        /// computer does not have; OK keeps it in the galaxy when the user asks for that.
        /// </summary>
        private void OnFontMapping(object sender, EventArgs e)
        {
            IGalaxyConfiguration configuration = EditorSite != null ? EditorSite.GetService(typeof(IGalaxyConfiguration)) as IGalaxyConfiguration : null;
            byte[] stored = configuration != null ? configuration.GetGalaxyData("FontMapping") : null;
            string xml = string.Empty;
            if (stored != null)
            {
                using (BinaryReader reader = new BinaryReader(new MemoryStream(stored)))
                    xml = reader.ReadString();
            }
            using (aaFontMappingDialog dialog = new aaFontMappingDialog(AddUnsupportedFonts(xml, m_rootContainer), true, this))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.IsSaveFontMapping)
                    dialog.SaveToGalaxy(configuration, dialog.SaveXml());
            }
        }

        /// <summary>
        /// The font mapping given, with each font the container's texts use that is neither
        /// installed nor mapped yet added, mapped to the default font.
        /// </summary>
        private static string AddUnsupportedFonts(string xml, aaGraphicContainer container)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (xml.Length > 0)
                doc.LoadXml(xml);
            else
                doc.AppendChild(doc.CreateElement("UnsupportedFonts"));
            HashSet<string> known = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (FontFamily family in FontFamily.Families)
                known.Add(family.Name);
            foreach (XmlElement mapped in doc.SelectNodes("//UnsupportedFont"))
                known.Add(mapped.GetAttribute("Name"));
            AddUnsupportedFonts(doc, container, known);
            return doc.DocumentElement.HasChildNodes ? doc.OuterXml : string.Empty;
        }

        private static void AddUnsupportedFonts(XmlDocument doc, aaGraphicContainer container, HashSet<string> known)
        {
            foreach (aaGraphicElement element in container)
            {
                if (element is aaGraphicContainer)
                    AddUnsupportedFonts(doc, (aaGraphicContainer)element, known);
                else if (element.TextStyleData != null && known.Add(element.TextStyleData.Font.Name))
                {
                    XmlElement font = doc.CreateElement("UnsupportedFont");
                    font.SetAttribute("Name", element.TextStyleData.Font.Name);
                    font.AppendChild(doc.CreateElement("MappedFont")).InnerText = SystemFonts.DefaultFont.Name;
                    doc.DocumentElement.AppendChild(font);
                }
            }
        }

        /// <summary>
        /// Shows the pan and zoom window over the graphic.
        /// </summary>
        private void OnPanAndZoom(object sender, EventArgs e)
        {
            if (m_zoomDlg == null || m_zoomDlg.IsDisposed)
                m_zoomDlg = new aaZoomDialog(this);
            m_zoomDlg.Show(this);
            m_zoomDlg.CalculateBounds(true);
        }

        /// <summary>
        /// Shows or hides the symbol wizard view: the wizard options and layers of the graphic.
        /// </summary>
        private void OnSymbolWizard(object sender, EventArgs e)
        {
            m_layersOptionsView.Visible = !m_layersOptionsView.Visible;
            if (m_layersOptionsView.Visible)
            {
                m_layersOptionsView.InitializeSymbolWizardView();
                m_layersOptionsView.WizardBrowser.SwitchToOptionsView();
            }
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (m_layersOptionsView.Visible)
                m_layersOptionsView.RefreshSelectedElements(m_selectionService.GetSelectedComponents());
            Designer.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_colorSettings.Dispose();
                m_gridSettings.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
