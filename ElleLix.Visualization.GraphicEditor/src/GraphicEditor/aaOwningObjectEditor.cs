using System;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using ElleLix.IDE.GalaxyBrowser.Public;
using ElleLix.IDE.GalaxyBrowser.Common;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor.UIComponents;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Editor for choosing owning object for a symbol
    /// </summary>
    [ComVisible(false)]
    public class aaOwningObjectEditor : UITypeEditor
    {
        /// <summary>
        /// Provides the style of editor that will be shown in property grid.
        /// </summary>
        /// <param name="context">Container for property descriptor.</param>
        /// <returns>Modal dialog.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            //Disable the editor if the container is in read only mode
            if (context != null)
            {
                // Unlike the other editors, this one resolves the selection from its first element
                // and not its last.
                aaGraphicElement element = null;
                //If its an array get the first element to resolve the style
                if (context.Instance is Array)
                {
                    Array elements = (Array)context.Instance;
                    if (elements.GetValue(0) is aaGraphicElement)
                    {
                        element = (aaGraphicElement)elements.GetValue(0);
                    }
                }
                else
                {
                    element = context.Instance as aaGraphicElement;
                }
                // Only graphic containers carry ReadOnly, so other elements always get the modal
                // editor.
                aaGraphicContainer container = element as aaGraphicContainer;
                if(container != null && container.ReadOnly)
                {
                    // None hides the ellipsis button, so a read-only container cannot open the
                    // browser.
                    return UITypeEditorEditStyle.None;
                }
            }
            // Modal is also the result when no context is given.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Function for bringing up a dialog box that uses the built in Galaxy Repository Browser
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object objValue)
        {
            // The first selected element decides the container, panel and read-only check for the
            // whole selection.
            aaGraphicElement element = null;
            //If its an array get the first element to resolve the style
            if (context != null)
            {
                if (context.Instance is Array)
                {
                    Array elements = (Array)context.Instance;
                    if (elements.GetValue(0) is aaGraphicElement)
                    {
                        element = (aaGraphicElement)elements.GetValue(0);
                    }
                }
                else
                {
                    element = context.Instance as aaGraphicElement;
                }
            }
            //Get the design panel from this graphic element - needed later
            aaDesignerPanel designerPanel = null;
            // A container is its own host, so its panel is taken directly.
            aaGraphicContainer container = element as aaGraphicContainer;
            if (container != null)
            {
                designerPanel = (aaDesignerPanel)container.Host;
                // Repeats the GetEditStyle check so the original value is kept even if this is
                // reached for a read-only container.
                if (container.ReadOnly)
                {
                    //Shouldnt be able to get here, but just incase return original value
                    return objValue;
                }
            }
            //Try to get the designer panel from the element - if it wasnt found above
            if (designerPanel == null && element.ParentContainer != null)
            {
                // For a non-container element, the panel comes from the element's parent
                // container.
                designerPanel = (aaDesignerPanel)element.ParentContainer.Host;
            }

            //Get the main form which will give us browser initialization.
            if (designerPanel != null)
            {
                aaGraphicEditorForm mainForm = designerPanel.Host;
                if (mainForm != null)
                {
                    IaaReturnValues returnValues = null;

                    IBrowserExtensionInfo extensionInfo = new BrowserExtensionInfo();
                    aaGalaxyBrowserInitialization browserInitalization = mainForm.GalaxyBrowserInitialization;
                    IAttributeInitializeParams parameters = new AttributeInitializeParams();
                    // The browser opens with no preselection and allows only one object to be
                    // picked.
                    parameters.InitialSelection = string.Empty;
                    parameters.WantMultiSelection = false;
                    //Galaxy Browser would cause ur selection to be set by file path
                    //but we do not need to show the attributes folder
                    parameters.IsDetailView = false;

                    IObjectFilter filter = new ObjectFilter();
                    // The object filter covers the selected object and its hierarchy.
                    filter.BrowseScope = EBrowseScope.SELF_AND_HIERARCHY;
                    IAttributeCustomFilter attrFilter = new AttributeCustomFilter();
                    attrFilter.FilterName = string.Empty;
                    attrFilter.ObjectFilter = filter;
                    IBrowserExtensionInfo browserExtension =
                            new BrowserExtensionInfo(browserInitalization.GalaxyBrowser.DefaultAttributeBrowserControlGuid,
                                parameters, attrFilter);

                    IBrowserInitialState initialState = new BrowserInitialState();
                    initialState.ExcludedExtensions = null;
                    // Only the attribute browser extension is offered. The mask below makes the
                    // browser use this included list.
                    initialState.IncludedExtensions = new IBrowserExtensionInfo[] { browserExtension };
                    initialState.DefaultExtension = browserInitalization.GalaxyBrowser.DefaultAttributeBrowserControlGuid;
                    // BROWSER_EXTENSION_INCLUDED tells the browser to honour IncludedExtensions
                    // and not ExcludedExtensions.
                    initialState.BrowserExtensionMask = EBrowserExtensionMask.BROWSER_EXTENSION_INCLUDED;

                    //Launch the dialog box.
                    browserInitalization.GalaxyBrowser.BrowseGalaxy(initialState, out returnValues);

                    //Retrieve the owning object by GObject
                    string retValue = string.Empty;
                    // A cancelled browse or an empty result leaves objValue unchanged.
                    if (returnValues != null && returnValues.ReturnValues != null &&
                                    returnValues.ReturnValues.Length > 0)
                    {
                        object[] dlgRetVals = returnValues.ReturnValues;
                        // Results may come back as object references or as plain strings. The as
                        // casts select whichever applies.
                        IGObjectReference[] gobjectRefs = dlgRetVals as IGObjectReference[];
                        string[] refStrings = dlgRetVals as string[];
                        if (gobjectRefs != null)
                        {
                            // Multi-selection is off, so only the first reference is used.
                            retValue = gobjectRefs[0].Reference;
                        }
                        else if (refStrings != null)
                        {
                            retValue = refStrings[0];
                        }
                    }

                    // An empty reference never overwrites the existing owning object.
                    if (!string.IsNullOrEmpty(retValue))
                    {
                        objValue = retValue;
                    }
                }
            }
            return objValue;
        }
    }

    /// <summary>
    /// Encapsulates the logic of modifying the owning object as text box.
    /// </summary>
    public class aaOwningObjectConverter : TypeConverter
    {
        /// <summary>
        /// Converts the text entered in the property grid into a valid value for the owning object editor.
        /// </summary>
        /// <param name="context">Container for property descriptor.</param>
        /// <param name="culture">CultureInfo of text.</param>
        /// <param name="value">Owning object value.</param>
        /// <returns>The changed object.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // CanConvertFrom admits only strings, so value is expected to be text here.
            string owningObject = (string)value;
            // Validation reports a bad name by throwing ArgumentException. On success the text is
            // returned unchanged.
            IsValidReference(context, owningObject);
            return value;
        }

        /// <summary>
        /// Determines whether a type can be converted to anything from another type using 
        /// the context. These serve as described below. 
        /// </summary>
        /// <param name="context">Context for the descriptor.</param>
        /// <param name="t">Type being converted.</param>
        /// <returns>Indicates whether the conversion succeeded.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
        {
            // Strings are accepted so the owning object can be typed directly into the grid as
            // well as browsed.
            if (t == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, t);
        }

        /// <summary>
        /// Determines whether the object can be converted to a certain type using 
        /// the context. These serve as described below. 
        /// </summary>
        /// <param name="context">Context for the descriptor.</param>
        /// <param name="destinationType">Type being converted to.</param>
        /// <returns>Indicates whether the conversion succeeded.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // String output lets the grid show the owning object as editable text.
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        #region Private Helper Methods
        /// <summary>
        /// Validates the owning object name with the standard reference name checking rules. 
        /// </summary>
        /// <param name="context">Container for property descriptor.</param>
        /// <param name="owningObject">Owning Object value.</param>
        private static void IsValidReference(ITypeDescriptorContext context, string owningObject)
        {
            aaGraphicElement element = null;
            //If its an array get the first element to resolve the style
            if (context != null)
            {
                if (context.Instance is Array)
                {
                    Array elements = (Array)context.Instance;
                    if (elements.GetValue(0) is aaGraphicElement)
                    {
                        element = (aaGraphicElement)elements.GetValue(0);
                    }
                }
                else
                {
                    element = context.Instance as aaGraphicElement;
                }
            }
            // Only embedded symbols are validated. Any other element takes the text as typed.
            aaEmbeddedSymbol embeddedSymbol = element as aaEmbeddedSymbol;
            // Only validate embedded symbols whose owning object differs from the original one.
            if (embeddedSymbol == null || 0 == string.Compare(embeddedSymbol.OwningObjectOriginal, owningObject, true, CultureInfo.CurrentCulture))
            {
                // The comparison ignores case, so going back to the original owning object is
                // accepted without checks.
                return;
            }
            
            // The bool result is ignored, because an invalid name is reported only by the
            // exception thrown.
            IsValidOwningObjectName(owningObject);
        }

        /// <summary>
        /// Validates a given Owning Object 
        /// </summary>
        /// <param name="name">Owning Object name</param>
        /// <returns>Returns true in case of a valid owning object else throws an exception</returns>
        private static bool IsValidOwningObjectName(string name)
        {
            //Edit box must not be empty
            if (string.IsNullOrEmpty(name))
            {
                // A null or empty owning object is rejected before any token is checked.
                throw new System.ArgumentException(aaGraphicEditorResource.GetString("OwningObject.ReferenceNameAutomationObjects"));
            }

            //Tokenize the name using dot
            string[] nameTokens = name.Split('.');
            // Split keeps empty parts, so a leading, trailing or doubled dot makes an empty token
            // that fails validation. For example, "Tank1.Level" gives "Tank1" and "Level", while
            // "Tank1..Level" gives an empty middle token.
            for (int iIndex = 0, iNameTokensLength = nameTokens.Length; iIndex < iNameTokensLength; iIndex++)
            {
                //Validate each token
                ValidateReferenceName(nameTokens[iIndex], name);
            }

            //All tokens are valid. So we return true.
            return true;
        }

        /// <summary>
        /// Validates a given owning object token, throws an exception if it is invalid
        /// </summary>
        /// <param name="name">Name to validate</param>
        /// <param name="owningObjectName">Full owning object name</param>
        private static void ValidateReferenceName(string name, string owningObjectName)
        {
            //Name must not be empty or begin with $.
            if (string.IsNullOrEmpty(name) || name.StartsWith("$", StringComparison.CurrentCulture))
            {
                // The format supplies four arguments: newline, the property name, newline and the
                // full name. The resource text must use the same placeholders. A token starting
                // with '$' fails here even though '$' is allowed later in the name, so "$Tank"
                // fails but "Tank$1" passes.
                throw new System.ArgumentException(
                        string.Format(
                        CultureInfo.CurrentCulture, 
                        aaGraphicEditorResource.GetString("OwningObject.InvalidOwningObject"), 
                        Environment.NewLine, 
                        "OwningObject", 
                        Environment.NewLine, 
                        owningObjectName));            
            }

            // Each token needs at least one letter. For example, "123" fails and "1a" passes.
            bool containsAtleastOneLetter = false;
            for (int iNameIndex = 0; iNameIndex < name.Length; iNameIndex++)
            {
                // Char.IsLetter follows Unicode categories, so letters from any script count.
                if (!containsAtleastOneLetter && Char.IsLetter(name, iNameIndex))
                {
                    containsAtleastOneLetter = true;
                }

                //Ensure that the character is either a letter, a digit or an allowed special character.
                if (!Char.IsLetterOrDigit(name, iNameIndex)
                    && name[iNameIndex] != ':'
                    && name[iNameIndex] != '_'
                    && name[iNameIndex] != '$'
                    && name[iNameIndex] != '#'
                    )
                {
                    // The allowed characters are letters, digits, ':', '_', '$' and '#'. A space
                    // or '-' in any token rejects the whole name.
                    throw new System.ArgumentException(
                         string.Format(
                         CultureInfo.CurrentCulture, 
                         aaGraphicEditorResource.GetString("OwningObject.InvalidOwningObject"),
                         Environment.NewLine, 
                         "OwningObject", 
                         Environment.NewLine, 
                         owningObjectName));
                }
            }

            //Atleast one character must be a letter
            if (!containsAtleastOneLetter)
            {
                // A token made only of digits and allowed symbols, such as "_#1", is rejected
                // here.
                throw new System.ArgumentException(
                         string.Format(
                         CultureInfo.CurrentCulture, 
                         aaGraphicEditorResource.GetString("OwningObject.InvalidOwningObject"),
                         Environment.NewLine, 
                         "OwningObject", 
                         Environment.NewLine, 
                         owningObjectName));
            }
            return;
        }
        #endregion   
    }
}
