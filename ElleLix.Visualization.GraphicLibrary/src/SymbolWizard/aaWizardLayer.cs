/*
 * Holds one wizard layer: a name, an option id, a rule stored as an index into the manager's
 * expression list, and lists of associated graphic element ids, named script names and custom
 * property names. The constructor takes an aaWizardManager and caches its layer list and
 * expression list, which the layer uses for name-uniqueness checks, change notification and rule
 * storage. Name and rule changes are validated first, then reported both to PropertyChanged
 * subscribers and to the layer list through OnPropertyChanged, unless notifications are suspended.
 * The layer is saved and loaded either as versioned binary, with element ids written directly, or
 * as XML, where element ids are translated to names and resolved back through the scope container.
 * ICustomTypeDescriptor shapes how the layer appears in a property grid by wrapping each property
 * in a WizardPropertyDescriptor that carries the read-only flag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ElleLix.Visualization.WizardOptions;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.IO;
using ElleLix.Diagnostics;
using System.Globalization;

namespace ElleLix.Visualization.GraphicLibrary.SymbolWizard
{
   /// <summary>
   /// aaWizardLayer is a class containing the definition of a wizard layer
   /// A wizard layer contains the following informations:
   /// 1. List of IDs of the graphic elements associated with the layer
   /// 2. List of IDs of the named scripts associated with the layer
   /// 3. A wizard expression
   /// 
   /// </summary>
   /// 
   public class aaWizardLayer : INotifyPropertyChanged, ICustomTypeDescriptor, ITokenValidator
   {
      #region Member Variables

      /// <summary>
      /// Upper bound used by ValidateLayerName: a name of exactly this many characters passes the
      /// length check, and one more character returns InvalidLength.
      /// </summary>
      private const int MaxChars = 658;
      private string layerName = string.Empty;
      private bool isActiveLayer = false;
      /// <summary>
      /// Ids are written to and read from the binary format directly; in XML they are translated to
      /// and from element names through graphicElementsIdNameTable.
      /// </summary>
      private List<uint> graphicElementsIDs;
      private aaWizardExpressionList wizardExpressionManager;
      /// <summary>
      /// -1 means the layer has no rule; any other value is looked up in wizardExpressionManager by
      /// the WizardExpressionString getter and setter.
      /// </summary>
      private int wizardExpressionId = -1;
      private aaWizardLayerList wizardLayerManager;
      private aaWizardManager wizardManager;
      /// <summary>
      /// Filled by GetProperties(Attribute[]) on its first call and only read after that, so the
      /// wrappers keep the readOnly value in force at that first call.
      /// </summary>
      private PropertyDescriptorCollection layerPropertyDescriptors;
      private bool readOnly = false;
      private List<string> namedScriptList;
      /// <summary>
      /// When true, the Name and WizardExpressionString setters change state without calling
      /// OnPropertyChanged; the XML loader sets it around the rule assignment.
      /// </summary>
      private bool suspendPropertyChangeEvents = false;
      private List<string> customPropertiesList;
      /// <summary>
      /// Rebuilt by GenerateGraphicElementsIdNameTable, keyed by element id when saving and by
      /// element name when loading, so the key type depends on the last call made.
      /// </summary>
      private Hashtable graphicElementsIdNameTable;
      /// <summary>
      /// -1 marks a layer that is not tied to a wizard option; IsDefaultLayer, Save and the binary
      /// loaders all test against this value.
      /// </summary>
      private int optionId = -1;

      #region Const

      #region XML
      private const string XMLAttributeName = "Name";
      private const string XMLAttributeWizardEXpressionRule = "Rule";
      private const string XMLElementGraphicElements = "GraphicElements";
      private const string XMLElementGraphicElement = "ElementAssociation";
      private const string XMLElementNamedScripts = "NamedScripts";
      private const string XMLElementScript = "ScriptAssociation";
      private const string XMLElementCustomProperties = "CustomProperties";
      private const string XMLElementCustomProperty = "CustomPropertyAssociation";
      #endregion XML

      #endregion Const

      #endregion Member Variables


      #region Constructor

      /// <summary>
      /// Allocates empty association lists and, when a manager is passed, caches its layer and
      /// expression lists; with a null manager both stay null, which turns off the duplicate-name
      /// check and makes the Name setter ignore every assignment.
      /// </summary>
      public aaWizardLayer(aaWizardManager wizardManager)
      {
         this.graphicElementsIDs = new List<uint>();
         this.namedScriptList = new List<string>();
         // Goes through the CustomProperties setter; because the value is not null, the setter
         // simply stores the new list in the field.
         this.CustomProperties = new List<string>();

         this.wizardManager = wizardManager;

         if (this.wizardManager != null)
         {
            this.wizardLayerManager = this.wizardManager.WizardLayerList;
            this.wizardExpressionManager = this.wizardManager.WizardExpressionList;
         }
      }

      /// <summary>
      /// Same setup as the other constructor, but the name and expression id are stored straight
      /// into the fields, so no name validation, layer-list map update or change event takes place;
      /// Clone relies on this constructor.
      /// </summary>
      public aaWizardLayer(string wizLayerName, int expressionID, aaWizardManager wizManager)
      {
         this.graphicElementsIDs = new List<uint>();
         this.namedScriptList = new List<string>();
         CustomProperties = new List<string>();
         this.layerName = wizLayerName;
         this.wizardExpressionId = expressionID;
         this.wizardManager = wizManager;
         if (this.wizardManager != null)
         {
            this.wizardLayerManager = this.wizardManager.WizardLayerList;
            this.wizardExpressionManager = this.wizardManager.WizardExpressionList;
         }
      }

      #endregion Constructor


      #region Events
      /// <summary>
      /// Raised from OnPropertyChanged carrying only the property name; the old and new values go
      /// to the layer list instead.
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged;
      #endregion Events

      #region Properties

      /// <summary>
      /// Is used internal only. 
      /// Determines whether the layer's properties are shown as read-only.
      /// </summary>
      [Browsable(false)]
      [ExcludeFromCodeCoverage]
      public bool ReadOnly
      {
         get
         {
            return readOnly;
         }

         set
         {
            readOnly = value;
         }
      }

      /// <summary>
      /// Is used internal only. 
      /// Mark this layer as the active layer or not.
      /// </summary>
      [Browsable(false)]
      [ExcludeFromCodeCoverage]
      public bool IsActive
      {
         get
         {
            return isActiveLayer;
         }

         set
         {
            isActiveLayer = value;
         }
      }

      /// <summary>
      /// Is used internal only. 
      /// Suspends or resumes the property changed notifications of this layer.
      /// </summary>
      [Browsable(false)]
      [ExcludeFromCodeCoverage]
      public bool SuspendPropertyChangeEvents
      {
         // Write-only switch read by the Name and WizardExpressionString setters before they
         // notify.
         set
         {
            suspendPropertyChangeEvents = value;
         }
      }

      /// <summary>
      /// Is used internal only. 
      /// This value corresponds to this layer's wizard expression index in the wizard expressions list.
      /// </summary>
      [Browsable(false)]
      [ExcludeFromCodeCoverage]
      public int WizardExpressionId
      {
         get
         {
            return wizardExpressionId;
         }

         set
         {
            wizardExpressionId = value;
         }
      }

      /// <summary>
      /// Is used internal only. 
      /// </summary>
      [Browsable(false)]
      public List<uint> GraphicElementIndexes
      {
         get
         {
            return graphicElementsIDs;
         }

         // A null value empties the current list in place instead of storing null, so the field
         // stays usable; a non-null list is stored by reference, so later changes the caller makes
         // to it are seen by this layer.
         set
         {
            if (value == null)
            {
               graphicElementsIDs.Clear();
            }
            else
            {
               graphicElementsIDs = value;
            }
         }
      }

      /// <summary>
      /// Is used internal only.
      /// Returns the wizard expressions manager
      /// </summary>
      [Browsable(false)]
      public aaWizardExpressionList WizardExpressionManager
      {
         get
         {
            return wizardExpressionManager;
         }
      }

      /// <summary>
      /// Is used internal only.
      /// Returns the wizard layers manager
      /// </summary>
      [Browsable(false)]
      [ExcludeFromCodeCoverage]
      public aaWizardLayerList WizardLayerManager
      {
         get
         {
            return wizardLayerManager;
         }
      }


      #region Not visible from aaGraphicEditor.exe
      [Browsable(false)]
      [ExcludeFromCodeCoverage]
      public int OptionId
      {
         get
         {
            return optionId;
         }

         set
         {
            optionId = value;
         }
      }


      [Browsable(false)]
      [ExcludeFromCodeCoverage]
      public bool IsDefaultLayer
      {
         get
         {
            // Any optionId other than -1 makes the layer count as a default layer.
            return optionId != -1;//Default layer is created based on wizard option
         }
      }

      [Browsable(false)]
      public List<string> NamedScripts
      {
         get
         {
            return namedScriptList;
         }

         // A null value clears the current list in place; any other list is stored by reference
         // and replaces the old one.
         set
         {
            if (value == null)
            {
               namedScriptList.Clear();
            }
            else
            {
               if (namedScriptList == null)
               {
                  namedScriptList = new List<string>();
               }
               namedScriptList = value;
            }
         }
      }


      [Browsable(false)]
      public List<string> CustomProperties
      {
         get
         {
            return customPropertiesList;
         }

         // Same rules as NamedScripts: null clears the current list in place, and a non-null list
         // is stored by reference.
         set
         {
            if (value == null)
            {
               customPropertiesList.Clear();
            }
            else
            {
               if (customPropertiesList == null)
               {
                  customPropertiesList = new List<string>();
               }
               customPropertiesList = value;
            }
         }
      }


      #endregion Not visible from aaGraphicEditor.exe

      [Browsable(true)]
      [aaLocalizedCategory("WizardLayer.Category.Appearance")]
      [aaLocalizedDescription("WizardLayer.NameDescription")]
      public string Name
      {
         get
         {
            return layerName;
         }
         set
         {
            // A null name is not stopped here; when a layer list is present it reaches
            // IsValidLayerName, which throws with the Empty message.
            if (value == string.Empty)
            {//ignore this, as the cell editor raises a propertychanged event with the same value
               return;
            }
            // IsValidLayerName throws instead of returning false, so a bad name leaves the old
            // name in place and surfaces as an exception to the caller. Removal runs while
            // layerName still holds the old value and re-adding runs after the change, so the
            // layer list sees the old name on removal and the new name on adding.
            if ((wizardLayerManager != null) && (IsValidLayerName(value)))//throws an exception if there's a problem
            {
               wizardLayerManager.RemoveFromLayerAssociationMap(this);
               string tempOldName = layerName;
               layerName = value;
               wizardLayerManager.AddToLayerElementMap(this);
               if (!suspendPropertyChangeEvents)
               {
                  // Reported under the XML attribute constant, so the property name carried by the
                  // event is "Name", together with the old and new names.
                  OnPropertyChanged(XMLAttributeName, tempOldName, value);
               }
            }
         }
      }

      [Browsable(true)]
      [DisplayName("Rule")] //Wanted Rule instead of Wizard Expression
      [aaLocalizedCategory("WizardLayer.Category.Appearance")]
      [aaLocalizedDescription("WizardLayer.RuleDescription")]
      [TypeConverter(typeof(WizardExpressionConverter))]
      public string WizardExpressionString
      {
         // Returns the text of the expression found at wizardExpressionId; an id of -1 or an id
         // with no matching entry yields an empty string.
         get
         {
            string result = string.Empty;

            if (wizardExpressionId != -1)
            {
               aaWizardExpression tempExpr = wizardExpressionManager.GetWizardExpression(wizardExpressionId);
               if (tempExpr != null)
               {
                  result = tempExpr.ExpressionString;
               }
            }
            return result;
         }

         // Trims the value, then asks aaWizardOption.IsValidExpression to check it against the
         // option list; when that returns false nothing changes and no event fires.
         set
         {
            bool dirty = false;

            string oldVal = WizardExpressionString;
            if (!String.IsNullOrEmpty(value))
            {
               value = value.Trim();
            }
            // The layer itself is passed as the final argument, where its ITokenValidator
            // implementation is available to the validator.
            if (aaWizardOption.IsValidExpression(value, wizardExpressionId, this.WizardExpressionManager,
                                                 wizardManager.WizardOptionsList, this))
            {
               // Replace existing wizard expression just like before database schema change
               if (wizardExpressionId != -1 && wizardExpressionManager != null)
               {
                  // An existing rule is edited in place, so every holder of this expression id
                  // sees the new text; assigning an empty string here keeps the id and stores an
                  // empty expression rather than dropping the rule.
                  aaWizardExpression tempExpr = wizardExpressionManager.GetWizardExpression(wizardExpressionId);
                  if (tempExpr != null)
                  {
                     // Runs with the old expression text still stored, before it is overwritten on
                     // the next line, so it acts on the rule being replaced.
                     aaWizardOption.ClearNotificationList(tempExpr.ExpressionString, wizardExpressionId,
                                                          this.WizardExpressionManager, wizardManager.WizardOptionsList,
                                                          this);
                     tempExpr.ExpressionString = value;
                     dirty = true;
                  }
               }
               else if (!String.IsNullOrEmpty(value)) // Create a new wizard expression entry
               {
                  // The new id is the list's count before adding: with three expressions present,
                  // the new one gets id 3 and is appended.
                  wizardExpressionId = wizardExpressionManager.Count;
                  aaWizardExpression tempExpr = new aaWizardExpression(value, wizardExpressionId);
                  wizardExpressionManager.Add(tempExpr);
                  dirty = true;
               }

               // Fire property changed if the rule expression has changed
               if (dirty && (!suspendPropertyChangeEvents))
               {
                  // The new value is read back through the getter, so the event reports the text
                  // actually stored rather than the raw input.
                  OnPropertyChanged(XMLAttributeWizardEXpressionRule, oldVal, WizardExpressionString);
               }
            }
         }
      }

      #endregion Properties


      /// <summary>
      /// Maps a ValidationState to a localized message, formatting the rejected name into every
      /// message except Empty; Success or any state not listed gives an empty string.
      /// </summary>
      static public string ValidationErrorMessage(ValidationState errorState, string newLayerName)
      {
         string errorMsg = string.Empty;

         switch (errorState)
         {
            case ValidationState.Empty:
               errorMsg = aaGraphicLibraryResource.GetString("WizardLayer.Empty");
               break;
            case ValidationState.InvalidLength:
               errorMsg = string.Format(CultureInfo.CurrentCulture, aaGraphicLibraryResource.GetString("WizardLayer.InvalidLength"), newLayerName);
               break;
            case ValidationState.Duplicate:
               errorMsg = string.Format(CultureInfo.CurrentCulture, aaGraphicLibraryResource.GetString("WizardLayer.Duplicate"), newLayerName);
               break;
            case ValidationState.InvalidCharacter:
               errorMsg = string.Format(CultureInfo.CurrentCulture, aaGraphicLibraryResource.GetString("WizardLayer.InvalidCharacter"), newLayerName);
               break;
            case ValidationState.NoAlpha:
               errorMsg = string.Format(CultureInfo.CurrentCulture, aaGraphicLibraryResource.GetString("WizardLayer.NoAlpha"), newLayerName);
               break;
         }

         return errorMsg;
      }

      #region Public Methods
      /// <summary>
      /// Validates the key agaist availability in the option list. 
      /// </summary>
      public bool ValidateToken(string key)
      {
         // Returns true only when the key is a known option whose type is not ChoiceGroup. Each
         // failure appends a message to the static aaWizardOption.InvalidExpressionMessage, so
         // messages from several bad tokens build up until something else clears it.
         if (wizardManager.WizardOptionsList != null && wizardManager.WizardOptionsList.WizardOptionMap != null)
         {
            string msg = string.Empty;
            if (wizardManager.WizardOptionsList.WizardOptionMap.ContainsKey(key))
            {
               //Validate against choice groups. Reason for not allowing choice group tokens is based on the fact that
               //default layers are generated based on choice groups of TOPLEVEL base only.
               //Thus, if the user configures rules based off of nested choice groups, this would show up as "Unknown",
               //because the layer does not exist.
               aaWizardOption wizOption = wizardManager.WizardOptionsList.WizardOptionMap[key];
               if (wizOption.Type == NodeType.ChoiceGroup)
               {
                  msg = string.Format(CultureInfo.CurrentCulture, aaGraphicLibraryResource.GetString("WizardLayer.RuleValidation.ChoiceGroup"), wizOption.Name);
                  if (String.IsNullOrEmpty(aaWizardOption.InvalidExpressionMessage))
                  {
                     aaWizardOption.InvalidExpressionMessage = msg;
                  }
                  else
                  {
                     // Messages are joined with CRLF: a first failure "A" followed by a second
                     // failure "B" leaves "A\r\nB".
                     aaWizardOption.InvalidExpressionMessage = aaWizardOption.InvalidExpressionMessage + "\r\n" + msg;
                  }
                  return false;
               }
               else
               {
                  return true;//Valid
               }
            }
            else
            {
               msg = string.Format(CultureInfo.CurrentCulture, aaGraphicLibraryResource.GetString("WizardLayer.RuleValidation"), key);
               if (String.IsNullOrEmpty(aaWizardOption.InvalidExpressionMessage))
               {
                  aaWizardOption.InvalidExpressionMessage = msg;
               }
               else
               {
                  aaWizardOption.InvalidExpressionMessage = aaWizardOption.InvalidExpressionMessage + "\r\n" + msg;
               }
               return false;//Unknown
            }
         }

         // Reached only when the option list or its map is null; the token is rejected without
         // adding any message.
         return false;
      }

      [ExcludeFromCodeCoverage]
      public string ConvertToken(string key, InternalNameConverter nameConverter)
      {
         // Returns an empty string for every key, whatever converter is passed.
         return string.Empty;
      }

      #endregion Public Methods

      #region ICustomTypeDescriptor Members
      [ExcludeFromCodeCoverage]
      public string GetClassName()
      {
         // Each ICustomTypeDescriptor member below passes true for noCustomTypeDesc, so
         // TypeDescriptor reads the type's metadata directly instead of calling back into these
         // methods, which would otherwise recurse.
         return TypeDescriptor.GetClassName(this, true);
      }

      [ExcludeFromCodeCoverage]
      public AttributeCollection GetAttributes()
      {
         return TypeDescriptor.GetAttributes(this, true);
      }

      [ExcludeFromCodeCoverage]
      public string GetComponentName()
      {
         return TypeDescriptor.GetComponentName(this, true);
      }
      [ExcludeFromCodeCoverage]
      public TypeConverter GetConverter()
      {
         return TypeDescriptor.GetConverter(this, true);
      }
      [ExcludeFromCodeCoverage]
      public EventDescriptor GetDefaultEvent()
      {
         return TypeDescriptor.GetDefaultEvent(this, true);
      }
      [ExcludeFromCodeCoverage]
      public PropertyDescriptor GetDefaultProperty()
      {
         return TypeDescriptor.GetDefaultProperty(this, true);
      }
      [ExcludeFromCodeCoverage]
      public object GetEditor(Type editorBaseType)
      {
         return TypeDescriptor.GetEditor(this, editorBaseType, true);
      }
      [ExcludeFromCodeCoverage]
      public EventDescriptorCollection GetEvents(Attribute[] attributes)
      {
         return TypeDescriptor.GetEvents(this, attributes, true);
      }
      [ExcludeFromCodeCoverage]
      public EventDescriptorCollection GetEvents()
      {
         return TypeDescriptor.GetEvents(this, true);
      }

      // Customizes properties associated with this instance.
      [ExcludeFromCodeCoverage]
      public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
      {
         // The attributes argument plays no part: the collection is built once, cached, and the
         // same one is returned on every later call.
         if (layerPropertyDescriptors == null)
         {
            layerPropertyDescriptors = GetCurrentProperties();
         }

         return (layerPropertyDescriptors);
      }


      [ExcludeFromCodeCoverage]
      public virtual PropertyDescriptorCollection GetCurrentProperties()
      {
         // Builds the grid's property set: every descriptor from GetSupportedProperties is wrapped
         // in a WizardPropertyDescriptor with the current readOnly flag, keeping the original
         // order.
         ArrayList finalProperties = new ArrayList();

         //
         // Look for all Property that are memembers of this class
         //
         PropertyDescriptorCollection supportedPropertyDescriptors = GetSupportedProperties();

         //
         // Iterate through all supported properties and add it into
         // our array.
         //
         foreach (PropertyDescriptor supportedPropertyDescriptor in supportedPropertyDescriptors)
         {
            finalProperties.Add(supportedPropertyDescriptor);
         }

         ArrayList properties = new ArrayList();

         int propertyIndex;

         propertyIndex = 0;
         foreach (PropertyDescriptor property in finalProperties)
         {
            WizardPropertyDescriptor p = new WizardPropertyDescriptor(property, readOnly);
            // The index always equals the list's current count, so each insert appends and the
            // wrapped descriptors keep the source order.
            properties.Insert(propertyIndex, p);
            propertyIndex++;
         }

         PropertyDescriptor[] returnPropertyDescriptors =
               (PropertyDescriptor[])properties.ToArray(typeof(PropertyDescriptor));

         PropertyDescriptorCollection returnCollection =
               new PropertyDescriptorCollection(returnPropertyDescriptors);

         // The temporary list has already been copied into the array, so clearing it does not
         // affect the returned collection.
         properties.Clear();
         properties = null;

         return returnCollection;
      }


      [ExcludeFromCodeCoverage]
      public virtual PropertyDescriptorCollection GetSupportedProperties()
      {
         // With noCustomTypeDesc set to true, this reads the properties declared on the class,
         // including Browsable(false) ones, without going through GetProperties.
         PropertyDescriptorCollection ownProperties =
                     TypeDescriptor.GetProperties(this, true);

         return ownProperties;
      }


      [ExcludeFromCodeCoverage]
      public PropertyDescriptorCollection GetProperties()
      {
         // Unlike the overload that takes attributes, this one is not cached and returns plain
         // descriptors without the read-only wrapper.
         return TypeDescriptor.GetProperties(this, true);
      }
      [ExcludeFromCodeCoverage]
      public virtual object GetPropertyOwner(PropertyDescriptor pd)
      {
         //Since we don't have a GraphicObject here, we can't return an array element
         //since its the graphic object that owns the array. Instead return this,
         //its a good approximation.
         return this;
      }

      #endregion ICustomTypeDescriptor Members

      [ExcludeFromCodeCoverage]
      public override string ToString()
      {
         // Lets lists and editors that show objects through ToString display the layer name.
         return Name;
      }


      #region Public Methods

      public aaWizardLayer Clone()
      {
         // Only the name, expression id and manager are carried over; associations, option id and
         // the active and read-only flags start fresh, and both layers refer to the same
         // expression entry.
         return new aaWizardLayer(Name, wizardExpressionId, wizardManager);
      }

      public ValidationState ValidateLayerName( string newLayerName )
      {
         // Checks run in a fixed order (empty, length, duplicate, characters, letter present) and
         // the first failure is returned; for example "a-b" fails at '-' with InvalidCharacter,
         // while "12_3" passes the character loop and returns NoAlpha.
         if (String.IsNullOrEmpty(newLayerName))
         {
            return ValidationState.Empty;
         }
         if (newLayerName.Length > MaxChars)
         {
            return ValidationState.InvalidLength;
         }
         // The duplicate lookup is skipped when the new name matches the current one ignoring
         // case, so renaming "Layer1" to "LAYER1" is not reported as clashing with itself.
         if (string.Compare(layerName, newLayerName, true, CultureInfo.CurrentCulture) != 0)
         {
             if (wizardLayerManager != null)
             {
                 if(wizardLayerManager.FindLayer(newLayerName))
                 {
                    return ValidationState.Duplicate;
                 }
             }
         }

         bool hasAlpha = false;
         //
         // Make sure that the name doesn't contain invalid characters.
         //
         for (int i = 0; i < newLayerName.Length; i++)
         {
            if (!hasAlpha)
            {
               // Char.IsLetter accepts any Unicode letter, so a single letter anywhere in the name
               // is enough to avoid NoAlpha.
               if (Char.IsLetter(newLayerName, i))
               {
                  hasAlpha = true;
               }
            }

            // Verify these are valid characters
            if (!Char.IsLetterOrDigit(newLayerName, i))
            {
               // Apart from letters and digits only '_', '$' and '#' are allowed; a space or '-'
               // returns InvalidCharacter at once, before the NoAlpha test is reached.
               if ((newLayerName[i] != '_') && (newLayerName[i] != '$') && (newLayerName[i] != '#'))
               {
                  return ValidationState.InvalidCharacter;
               }
            }
         }
         if (!hasAlpha)
         {
            return ValidationState.NoAlpha;
         }

         return ValidationState.Success;
      }

      // Need to call after set the graphph element 
      public virtual void Load(BinaryReader reader, int version)
      {
         // Chooses the reader that matches the stream layout for the given version; a version
         // below 208 reads nothing and leaves the reader where it was.
         if (version >= 214)
         {
            LoadLatestVersion(reader);
         }
         else
         if (version >= 212)
         // 212-213 we still need to remove the bool isDefaultLayer
         {
            // The 212–213 layout starts with an extra Boolean and has no custom property list;
            // versions 208–211 also lack named scripts.
            LoadVersion212(reader);
         }
         else
         if (version >= 208)
         {
            LoadVersion208(reader);
         }
      }



      public virtual void Save(BinaryWriter writer)
      {
         // A null writer writes nothing. Otherwise the layout written is the one LoadLatestVersion
         // reads: name, option id, expression id, then count-prefixed lists of element ids, script
         // names and custom property names.
         if (writer != null)
         {

            // isEnabled is not saved into file since isEnabled flag is shipped to client
            // no need to save it into file
            writer.Write(layerName);
            // When the layer list reports this option id as a default orphan, -1 is written in its
            // place, so on reload the layer is treated as not tied to an option and is not added
            // to the default-layer map.
            if (!wizardLayerManager.IsDefaultOrpahnLayer(optionId))
            {
               writer.Write(optionId);
            }
            else
            {
               writer.Write(-1);
            }
            writer.Write(wizardExpressionId);

            int graphicElementIndexCount = GraphicElementIndexes.Count;

            writer.Write(graphicElementIndexCount);
            for (int i = 0; i < graphicElementIndexCount; i++)
            {

               writer.Write(GraphicElementIndexes[i]);
            }

            int namedScriptCount = NamedScripts.Count;
            writer.Write(namedScriptCount);
            for (int i = 0; i < namedScriptCount; i++)
            {
               writer.Write(NamedScripts[i]);
            }
            int customPropertyCount = CustomProperties.Count;
            writer.Write(customPropertyCount);
            for (int i = 0; i < customPropertyCount; i++)
            {
               writer.Write(CustomProperties[i]);
            }
         }
      }


      /// <summary>
      /// Loads the wizard layer from the specified XMLNode.
      /// </summary>
      public void Load(XmlNode node, uint graphicVersion )
      {

         // Any version from 1 up uses the same XML reader; version 0 leaves the layer unchanged.
         if (graphicVersion >= 1)
         {
            LoadLatestVersion(node, graphicVersion);
         }
         else
         {
            //No version satisfies this load call.
         }

      }

      private void LoadLatestVersion(XmlNode node, uint graphicVersion)
      {
         // Loads in a fixed order: name first, then rule, then the three association lists, so
         // warnings logged later carry the loaded layer name.
         XmlNode wizLayNode = node;
         if (wizLayNode != null && wizLayNode.Attributes != null)
         {
            // Get the layer name
            XmlNode attrib = wizLayNode.Attributes.GetNamedItem(XMLAttributeName);
            if (attrib != null)
            {
               try
               {
                  string newName = attrib.Value;
                  {
                     // Validation includes the duplicate check against the layer list; a failure
                     // is logged with the symbol name and rethrown, which stops the load before
                     // the rule and associations are read.
                     if (IsValidLayerName(newName))//throws an exception if there's a problem
                     {
                        // Written straight to the field, so unlike the Name setter this neither
                        // updates the layer list's association map nor raises a change event.
                        layerName = attrib.Value;
                     }
                  }
               }
               catch (Exception ex)
               {
                  Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, "[{0}]: {1}",wizardManager.WizardOptionsList.SymbolName, ex.Message));
                  throw ex;
               }
            }

            // Get wizard expression
            attrib = wizLayNode.Attributes.GetNamedItem(XMLAttributeWizardEXpressionRule);
            if (attrib != null)
            {
               try
               {
                  suspendPropertyChangeEvents = true; //Supress property change events when multiple things are loaded
                  // Assigned through the property so the rule is trimmed and validated and then
                  // either edits the existing expression or appends a new one; an exception here
                  // is only logged and loading goes on.
                  WizardExpressionString = attrib.Value;
                  suspendPropertyChangeEvents = false;
               }
               catch (Exception ex)
               {
                  Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, "[{0}] [Layer: {1}]: {2}",wizardManager.WizardOptionsList.SymbolName, layerName,ex.Message));
               }
            }

            LoadGraphicElementsAssociations(wizLayNode);
            LoadNameScriptsAssociations(wizLayNode);
            LoadCustomPropertiesAssociations(wizLayNode);


         }
      }

      /// <summary>
      /// Replaces the element ids only when a GraphicElements node exists; each ElementAssociation
      /// name is matched case-insensitively against the scope container and turned into an id,
      /// while unknown names and duplicates are logged and skipped. For example, "rect1" in the XML
      /// with a container element "Rect1" of id 7 adds 7.
      /// </summary>
      private void LoadGraphicElementsAssociations(XmlNode node)
      {
         if (node != null)
         {
            XmlNode graphElemsNode = node.SelectSingleNode(XMLElementGraphicElements);
            if (graphElemsNode != null && graphElemsNode.ChildNodes != null)
            {
               GraphicElementIndexes.Clear();
               // false keys the table by element name with ids as values, which is the direction
               // needed to turn names from the XML into ids.
               GenerateGraphicElementsIdNameTable(false);
               foreach (XmlNode graphElemNode in graphElemsNode.ChildNodes)
               {
                  if (graphElemNode != null && graphElemNode.Attributes != null)
                  {
                     XmlNode graphElemAttr = graphElemNode.Attributes.GetNamedItem(XMLAttributeName);
                     string name = graphElemAttr != null ? graphElemAttr.Value : null;
                     if (!string.IsNullOrEmpty(name))
                     {
                        if (graphicElementsIdNameTable != null)
                        {
                           // Returns the key as spelled in the table; the Hashtable lookup below
                           // compares keys exactly, so the original spelling is needed.
                           string matchingName = ValidateGraphicElementName(name);
                           if (!string.IsNullOrEmpty(matchingName))
                           {
                              string value = graphicElementsIdNameTable[matchingName].ToString();
                              if (value != null)
                              {
                                 // The stored value is the element's id object, converted through
                                 // its text form back to uint.
                                 uint id = Convert.ToUInt32(value);
                                 if (!GraphicElementIndexes.Contains(id))
                                    GraphicElementIndexes.Add(id);
                                 else
                                 {
                                    string msg = string.Format(aaGraphicLibraryResource.GetString("GraphicElement.Duplicate"), name);
                                    Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, "[{0}] [Layer: {1}]: {2}", wizardManager.WizardOptionsList.SymbolName, layerName, msg));//Duplicate graphic elements
                                 }
                              }
                           }
                           else
                           {
                              string msg = string.Format(aaGraphicLibraryResource.GetString("InvalidGraphicElement"), name);
                              Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, "[{0}] [Layer: {1}]: {2}", wizardManager.WizardOptionsList.SymbolName, layerName,msg));//Invalid graphic elements
                           }
                        }
                     }
                  }
               }
            }
         }
      }


      /// <summary>
      /// Adds script names to the existing list without clearing it first, so names already present
      /// stay and a matching entry from the XML is logged as a duplicate; each name is stored in
      /// the spelling returned by ValidateScriptName.
      /// </summary>
      private void LoadNameScriptsAssociations(XmlNode node)
      {
         if (node != null)
         {
            XmlNode scriptsNode = node.SelectSingleNode(XMLElementNamedScripts);
            if (scriptsNode != null)
            {
               foreach (XmlNode scriptNode in scriptsNode.ChildNodes)
               {
                  if (scriptNode != null && scriptNode.Attributes != null)
                  {
                     XmlNode scriptAttr = scriptNode.Attributes.GetNamedItem(XMLAttributeName);
                     if (scriptAttr != null)
                     {
                        string name = scriptAttr.Value;
                        string matchingName = ValidateScriptName(name);
                        if (!string.IsNullOrEmpty(matchingName))
                        {
                           if (!namedScriptList.Contains(matchingName))
                              namedScriptList.Add(matchingName);
                           else
                           {
                              string msg = string.Format(aaGraphicLibraryResource.GetString("NamedScript.Duplicate"), name);
                              Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, "[{0}] [Layer: {1}]: {2}", wizardManager.WizardOptionsList.SymbolName, layerName,msg));//Duplicate script name
                           }
                        }
                        else
                        {
                           string msg = string.Format(aaGraphicLibraryResource.GetString("InvalidScriptName"), name);
                           Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, "[{0}] [Layer: {1}]: {2}", wizardManager.WizardOptionsList.SymbolName, layerName,msg));//Invalid script name
                        }
                     }
                  }
               }
            }
         }
      }


      /// <summary>
      /// Works like the script loader: names are matched case-insensitively against the container's
      /// custom properties, stored in the container's spelling, and appended without clearing the
      /// list first.
      /// </summary>
      private void LoadCustomPropertiesAssociations(XmlNode node)
      {
         if (node != null)
         {
            XmlNode customPropertiesNode = node.SelectSingleNode(XMLElementCustomProperties);
            if (customPropertiesNode != null)
            {
               foreach (XmlNode customPropertyNode in customPropertiesNode.ChildNodes)
               {
                  if (customPropertyNode != null && customPropertyNode.Attributes != null)
                  {
                     XmlNode customPropertyAttr = customPropertyNode.Attributes.GetNamedItem(XMLAttributeName);
                     if (customPropertyAttr != null)
                     {
                        string customPropertyName = customPropertyAttr.Value;
                        string matchingName = ValidateCustomProperty(customPropertyName);

                        if (!string.IsNullOrEmpty(matchingName))
                        {
                           if (!customPropertiesList.Contains(matchingName))
                              customPropertiesList.Add(matchingName);
                           else
                           {
                              string msg = string.Format(aaGraphicLibraryResource.GetString("CustomProperty.Duplicate"), customPropertyName);
                              Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, "[{0}] [Layer: {1}]: {2}", wizardManager.WizardOptionsList.SymbolName, layerName,msg));//Duplicate custom properties name
                           }
                        }
                        else
                        {
                           string msg = string.Format(aaGraphicLibraryResource.GetString("InvalidCustomPropertyName"), customPropertyName);
                           Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, "[{0}] [Layer: {1}]: {2}", wizardManager.WizardOptionsList.SymbolName, layerName,msg));//Invalid custom properties name
                        }
                     }
                  }
               }
            }
         }
      }

      // Save the wizard layer to the specified XmlElement.
      public void Save(XmlDocument doc, XmlNode nodeIn)
      {
         // Only an XmlElement receives output; any other node type leaves the document untouched.
         // The Rule attribute is written even when there is no rule, in which case its value is
         // empty.
         XmlElement wizElem = nodeIn as XmlElement;
         if (wizElem != null)
         {
            // Add in attributes first
            XmlAttribute attr = doc.CreateAttribute(XMLAttributeName);
            attr.Value = layerName;
            wizElem.Attributes.SetNamedItem(attr);

            attr = doc.CreateAttribute(XMLAttributeWizardEXpressionRule);
            attr.Value = WizardExpressionString;
            wizElem.Attributes.SetNamedItem(attr);

            SaveGraphicElementsAssociations(doc, wizElem);
            SaveNamedScriptsAssociations(doc, wizElem);
            SaveCustomPropertiesAssociations(doc, wizElem);


         }
      }


      /// <summary>
      /// Elements are saved by name, not by id; an id with no matching element in the scope
      /// container has no name in the table and is left out of the XML.
      /// </summary>
      private void SaveGraphicElementsAssociations(XmlDocument doc, XmlNode node)
      {
         if (node != null && doc != null)
         {
            if (GraphicElementIndexes.Count > 0)
            {
               XmlNode graphElemsNode = node.AppendChild(doc.CreateElement(XMLElementGraphicElements));
               if (graphElemsNode != null)
               {
                  // true keys the table by element id, the direction needed to turn stored ids
                  // into names.
                  GenerateGraphicElementsIdNameTable(true);
                  foreach (uint id in GraphicElementIndexes)
                  {
                     object idName = graphicElementsIdNameTable[id];
                     // A missing id gives a null lookup, and as string turns any non-string value
                     // into null as well, so both cases are skipped.
                     if (!string.IsNullOrEmpty(idName as string))
                     {
                        XmlNode graphElemNode = graphElemsNode.AppendChild(doc.CreateElement(XMLElementGraphicElement));
                        if (graphElemNode != null)
                        {
                           XmlAttribute attr = doc.CreateAttribute(XMLAttributeName);
                           attr.Value = idName as string;
                           graphElemNode.Attributes.SetNamedItem(attr);
                        }
                     }

                  }
               }
            }
         }
      }

      /// <summary>
      /// Script names are written exactly as stored; no check against the container is made on
      /// save, and an empty list writes no NamedScripts element.
      /// </summary>
      private void SaveNamedScriptsAssociations(XmlDocument doc, XmlNode node)
      {
         if (node != null && doc != null)
         {
            if (namedScriptList.Count > 0)
            {
               XmlNode scriptsNode = node.AppendChild(doc.CreateElement(XMLElementNamedScripts));
               foreach (string namedScript in namedScriptList)
               {
                  XmlNode scriptNode = scriptsNode.AppendChild(doc.CreateElement(XMLElementScript));
                  XmlAttribute attr = doc.CreateAttribute(XMLAttributeName);
                  attr.Value = namedScript;
                  scriptNode.Attributes.SetNamedItem(attr);
               }
            }
         }
      }


      /// <summary>
      /// Same as the script writer: names are written as stored, and the CustomProperties element
      /// is created only when the list has entries.
      /// </summary>
      private void SaveCustomPropertiesAssociations(XmlDocument doc, XmlNode node)
      {
         if (node != null && doc != null)
         {
            if (customPropertiesList.Count > 0)
            {
               XmlNode customPropertiesNode = node.AppendChild(doc.CreateElement(XMLElementCustomProperties));
               foreach (string customProperty in customPropertiesList)
               {
                  XmlNode customPropertyNode = customPropertiesNode.AppendChild(doc.CreateElement(XMLElementCustomProperty));
                  XmlAttribute attr = doc.CreateAttribute(XMLAttributeName);
                  attr.Value = customProperty;
                  customPropertyNode.Attributes.SetNamedItem(attr);
               }
            }
         }
      }

      #endregion Public Methods



      #region Private Methods


      /// <summary>
      /// Looks the name up in the container's NamedScripts by its upper-case form and returns the
      /// Name of the aaNamedScript found, so the caller keeps the container's spelling; an empty
      /// name, a scope container of another type or no match gives an empty string.
      /// </summary>
      private string ValidateScriptName(string script)
      {
         if (!string.IsNullOrEmpty(script))
         {
            aaSymbolDisplayContainerBase symbContainer = wizardManager.ScopeContainer as aaSymbolDisplayContainerBase;
            if (symbContainer != null)
            {
               if (symbContainer.NamedScripts != null && symbContainer.NamedScripts.Contains(script.ToUpper()))
               {
                  return (symbContainer.NamedScripts[script.ToUpper()] as aaNamedScript).Name;
               }
            }
         }

         return string.Empty;
      }


      /// <summary>
      /// Returns the container's spelling of the first custom property whose name matches ignoring
      /// case under the current culture; no match, an empty input or a container of another type
      /// gives an empty string.
      /// </summary>
      private string ValidateCustomProperty(string customPropertyName)
      {
         if (!string.IsNullOrEmpty(customPropertyName))
         {
            aaSymbolDisplayContainerBase symbContainer = wizardManager.ScopeContainer as aaSymbolDisplayContainerBase;
            if (symbContainer != null)
            {
               if (symbContainer.CustomProperties != null)
               {
                  foreach (aaGraphicAttribute customProperty in symbContainer.CustomProperties)
                  {
                     if (customProperty != null && string.Compare(customProperty.Name, customPropertyName, StringComparison.CurrentCultureIgnoreCase) == 0)
                     {
                        return customProperty.Name;
                     }
                  }
               }
            }
         }

         return string.Empty;
      }




      /// <summary>
      /// Linear scan of the table's keys, comparing ignoring case; it only finds names when the
      /// table was last built with names as keys, and returns the key as stored.
      /// </summary>
      private string ValidateGraphicElementName(string value)
      {
         if (graphicElementsIdNameTable != null)
         {
            foreach (object element in graphicElementsIdNameTable.Keys)
            {
               if (0 == string.Compare(value, element as string, StringComparison.CurrentCultureIgnoreCase))
               {
                  return element as string;
               }
            }
         }

         return string.Empty;
      }

      /// <summary>
      /// Discards any previous table and rebuilds it from every element of the scope container; if
      /// the manager or container is null the existing table is left as it was. Hashtable.Add
      /// throws on a repeated key, so two elements sharing a name or an id make the build throw.
      /// </summary>
      private void GenerateGraphicElementsIdNameTable(bool isIdasKey)
      {
         if (wizardManager != null)
         {
            aaGraphicContainer tempContainer = wizardManager.ScopeContainer;
            if (tempContainer != null)
            {
               if (graphicElementsIdNameTable != null)
               {
                  graphicElementsIdNameTable.Clear();
                  graphicElementsIdNameTable = null;
               }
               graphicElementsIdNameTable = new Hashtable();

               // Walks the container from last to first; the content of the finished table does
               // not depend on this order.
               for (int i = tempContainer.Count - 1; i >= 0; i--)
               {
                  aaGraphicElement element = tempContainer[i];
                  if (element != null)
                  {
                     if (isIdasKey)
                        graphicElementsIdNameTable.Add(element.ElementID, element.Name);
                     else
                        graphicElementsIdNameTable.Add(element.Name, element.ElementID);
                  }
               }
            }
         }
      }


      /// <summary>
      /// Standard subscribers receive only the property name; the layer list, when present, is told
      /// after them and also receives the old and new values.
      /// </summary>
      protected virtual void OnPropertyChanged(string propertyName, Object oldValue, Object newValue)
      {
         if (PropertyChanged != null)
         {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
         }
         if (wizardLayerManager != null)
         {
            wizardLayerManager.OnLayerPropChanged(this, propertyName, oldValue, newValue);
         }
      }

      /// <summary>
      /// Never returns false: any state other than Success is turned into a localized message and
      /// thrown as a plain Exception, which is why callers use it directly in their conditions.
      /// </summary>
      private bool IsValidLayerName(string newLayerName)
      {
         ValidationState errorVal = this.ValidateLayerName(newLayerName);
         if (errorVal != ValidationState.Success)
         {
            string errMsg = ValidationErrorMessage(errorVal, newLayerName);
            throw new Exception(errMsg);
         }

         return true;
      }

      #endregion Private Methods

      #region Load Versions

      /// <summary>
      /// Mirrors the binary Save layout. Element ids are cleared before reading, but script and
      /// custom property names are appended to whatever the lists already hold, and the name goes
      /// straight into the field without validation.
      /// </summary>
      private void LoadLatestVersion(BinaryReader reader)
      {
         layerName = reader.ReadString();
         optionId = reader.ReadInt32();
         // Registration happens as soon as the option id is read, before the expression id and
         // associations are loaded.
         if (optionId != -1 && wizardLayerManager != null)//OptionID = -1 indicates orphan layer. Only add default layers to the map.
         {
            wizardLayerManager.AddDefaultLayerToMap(this);
         }
         wizardExpressionId = reader.ReadInt32();

         graphicElementsIDs.Clear();
         int elementCount = reader.ReadInt32();
         for (int i = 0; i < elementCount; i++)
         {
            GraphicElementIndexes.Add(reader.ReadUInt32());
         }


         int scriptCount = reader.ReadInt32();
         for (int i = 0; i < scriptCount; i++)
         {
            NamedScripts.Add(reader.ReadString());
         }

         int customPropertyCount = reader.ReadInt32();
         for (int i = 0; i < customPropertyCount; i++)
         {
            CustomProperties.Add(reader.ReadString());
         }


      }


      private void LoadVersion212(BinaryReader reader)
      {
         // This layout starts with a Boolean ahead of the name, and it must be consumed to keep
         // the reader aligned with the fields that follow.
         bool forwardCompatabilityReserved = reader.ReadBoolean();
         layerName = reader.ReadString();
         optionId = reader.ReadInt32();
         if (optionId != -1 && wizardLayerManager != null)//OptionID = -1 indicates orphan layer. Only add default layers to the map.
         {
            wizardLayerManager.AddDefaultLayerToMap(this);
         }
         wizardExpressionId = reader.ReadInt32();

         graphicElementsIDs.Clear();

         int elementCount = reader.ReadInt32();
         for (int i = 0; i < elementCount; i++)
         {
            GraphicElementIndexes.Add(reader.ReadUInt32());
         }


         int scriptCount = reader.ReadInt32();
         for (int i = 0; i < scriptCount; i++)
         {
            NamedScripts.Add(reader.ReadString());
         }


      }

      private void LoadVersion208(BinaryReader reader)
      {
         // As in the 212 layout, the leading Boolean is consumed so that the name and the fields
         // after it are read from the right position.
         bool isEnabled = reader.ReadBoolean();
         layerName = reader.ReadString();
         optionId = reader.ReadInt32();
         if (optionId != -1 && wizardLayerManager != null)//OptionID = -1 indicates orphan layer. Only add default layers to the map.
         {
            wizardLayerManager.AddDefaultLayerToMap(this);
         }
         wizardExpressionId = reader.ReadInt32();

         graphicElementsIDs.Clear();

         // This layout ends after the element ids; no script or custom property counts follow, so
         // those lists are left as they were.
         int elementCount = reader.ReadInt32(); ;
         for (int i = 0; i < elementCount; i++)
         {
            GraphicElementIndexes.Add(reader.ReadUInt32());
         }

      }

      #endregion Load Versions
   }
}
