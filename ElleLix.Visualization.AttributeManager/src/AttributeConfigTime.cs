namespace ElleLix.Visualization.AttributeManager
{
   using System;
   using System.ComponentModel;
   using System.Diagnostics.CodeAnalysis;
   using System.Globalization;
   using System.IO;
   using System.Resources;
   using System.Runtime.CompilerServices;
   using ElleLix.Client.RuntimeData;
   using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

   /// <summary>
   /// Type used to store the attribute values (and other attribute information) that are
   /// user configurable at dev-time (for example via the Attribute Manager UI).  These
   /// values are used to initialize a symbol and define Retentive (or static) attributes at
   /// dev time by placing the attribute information into the Attribute Binary Files.
   /// </summary>
   public class AttributeConfigTime : AttributeRuntime, INotifyPropertyChanged, ICloneable, IDataErrorInfo
   {
      /// <summary>
      /// Occurs when a property value changes.
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// Initializes a new instance of the <see cref="AttributeConfigTime"/> class.
      /// </summary>
      public AttributeConfigTime() : base()
      {
      }

      /// <summary>
      /// Gets the input value that got typed in.
      /// </summary>
      public string InputValue => this.inputValue;

      /// <summary>
      /// Initializes a new instance of the <see cref="AttributeConfigTime"/> class with a name.
      /// </summary>
      /// <param name="name">The name of the attribute.</param>
      public AttributeConfigTime(string name) : base(name)
      {
         // Seeding lastValidName means the next AttributeName assignment is validated rather than
         // taken as the initial name.
         this.lastValidName = name;
      }

      /// <summary>
      /// Gets the validation name error message to display
      /// </summary>
      public string NameErrorMessage
      {
         get => this.nameErrorMessage;
         private set
         {
            this.nameErrorMessage = value;
            this.OnPropertyChanged(nameof(this.NameErrorMessage));
         }
      }

      /// <summary>
      /// Gets the value error to display
      /// </summary>
      public string ValueErrorMessage
      {
         get => this.valueErrorMessage;
         private set
         {
            // Unlike NameErrorMessage, the change event is raised only when the text really
            // differs. Repeating the same validation result stays quiet.
            if (!string.Equals(this.valueErrorMessage, value, StringComparison.Ordinal))
            {
               this.valueErrorMessage = value;
               this.OnPropertyChanged(nameof(this.ValueErrorMessage));
            }
         }
      }

      /// <summary>
      /// Get/Set underlying datatype of the attribute
      /// </summary>
      [DisplayName("Type")]
      public SimpleAttributeType SimpleAttributeType
      {
         get
         {
            return AttributeHelper.GetSimpleAttributeType(this.AttributeType);
         }

         set
         {
            // The old type must be read before AttributeType is replaced, because this getter
            // derives it from AttributeType.
            SimpleAttributeType existingType = this.SimpleAttributeType;
            this.AttributeType = AttributeHelper.GetRuntimeDataType(value);
            // This runs after AttributeType is updated, so each InitialValue it assigns is
            // validated against the new type.
            this.ChangePropertyType(value, existingType);
            this.IsDirty = true;
            this.OnPropertyChanged(nameof(this.SimpleAttributeType));
         }
      }

      /// <summary>
      /// Gets/Sets the containing group
      /// </summary>
      [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
      [Browsable(false)]
      public AttributeGroupCollection ParentGroup
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets IsDirty  Used by atttribute UI.
      /// </summary>
      public bool IsDirty
      {
         get
         {
            return this.isDirty;
         }

         set
         {
            this.isDirty = value;
            this.OnPropertyChanged(nameof(this.IsDirty));
         }
      }

      /// <summary>
      /// Gets whether the attribute is data valid.
      /// This indicates that the attribute possesses a valid name and
      /// contains a valid value.
      /// </summary>
      [Browsable(false)]
      public DataValidation IsDataValid
      {
         get;
         set;
      }

      /// <summary>
      /// Gets a value indicating whether we are readonly
      /// </summary>
      [Browsable(false)]
      public bool IsReadOnlyMode
      {
         get
         {
            // An attribute without a parent group is never in read-only mode.
            return this.ParentGroup != null && this.ParentGroup.IsReadOnly;
         }
      }

      /// <summary>
      /// Gets the last valid name of the attribute, if known.
      /// </summary>
      public string LastValidName => this.lastValidName;

      /// <summary>
      /// Gets or sets the initial value of the attribute
      /// </summary>
      [DisplayName("Initial Value")]
      public string InitialValue
      {
         get
         {
            return this.AttributeValue.ValueInternal.ValueAsString;
         }

         set
         {
            // Don't proceed if there's nothing to change.
            if (string.Equals(this.AttributeValue.ValueInternal.ValueAsString, value, StringComparison.Ordinal))
            {
               return;
            }

            var previousValue = this.AttributeValue.ValueInternal.ValueAsString;
            var error = this.ValidateInitialValue(value);
            this.ValueErrorMessage = error;
            var succeeded = string.IsNullOrEmpty(error);
            this.HasInvalidInitialValue = !succeeded;

            // The value is stored even when validation failed, so the UI shows what was typed.
            // lastValidValue keeps the fallback.
            if (!string.IsNullOrEmpty(value))
            {
               this.SetDataValueConfigTime(value, false);
            }
            else
            {
               // Null and empty input are both stored as an empty string value.
               this.AttributeValue.ValueInternal = new DataValue(string.Empty);
            }

            // The raw typed text is kept apart from the converted stored value and exposed as
            // InputValue.
            this.inputValue = value;
            // On the first change, lastValidValue is seeded from the value stored before this
            // change. After that it is never null.
            if (this.lastValidValue == null)
            {
               this.lastValidValue = previousValue;
            }

            if (succeeded)
            {
               this.lastValidValue = value;
            }

            this.IsDirty = true;
            this.OnPropertyChanged(nameof(this.InitialValue));
         }
      }

      /// <summary>
      /// Revert the InitialValue to the earlier typed in Value because it is invalid
      /// </summary>
      /// <returns>An emptry string</returns>
      public string RevertToEarlierValue()
      {
         this.InitialValue = this.lastValidValue.ToString();

         return string.Empty;
      }

      /// <summary>
      /// Gets or sets a value indicating whether the attribute should be
      /// persisted and loaded for each instance within the current symbol/template file.
      /// </summary>
      public override bool Retentive
      {
         get
         {
            return base.Retentive;
         }

         set
         {
            // If we are making the attribute retentive, then we must make
            // sure its not also read-only
            base.Retentive = value;
            // Retentive and AttributeReadOnly are mutually exclusive. Setting Retentive to true
            // clears read-only. That call passes false, which does not touch Retentive back, so
            // the setters never recurse.
            if (value)
            {
               this.AttributeReadOnly = false;
            }

            this.IsDirty = true;
            this.OnPropertyChanged(nameof(this.Retentive));
         }
      }

      /// <summary>
      /// Gets or sets the description of this attribute.
      /// </summary>
      public override string Description
      {
         get
         {
            return base.Description;
         }

         set
         {
            base.Description = value;
            this.IsDirty = true;
            this.OnPropertyChanged(nameof(this.Description));
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether the attribute is read-only
      /// or should be loaded from files.
      /// </summary>
      public override bool AttributeReadOnly
      {
         get
         {
            return base.AttributeReadOnly;
         }

         set
         {
            base.AttributeReadOnly = value;

            // If we are making the attribute readonly, then we must make
            // sure its not retentive
            if (value)
            {
               // Setting Retentive to false does not reach back into AttributeReadOnly, so this
               // does not loop. Both properties still end dirty and raise their events.
               this.Retentive = false;
            }

            this.IsDirty = true;
            this.OnPropertyChanged(nameof(this.AttributeReadOnly));
         }
      }

      /// <summary>
      /// Gets the name of the attribute.
      /// </summary>
      public override string AttributeName
      {
         get
         {
            return base.AttributeName;
         }

         set
         {
            // Set the name initially
            if (this.lastValidName == null)
            {
               // The first assignment, for example from an object initializer, is taken without
               // validation. It does not rename in the parent and does not set the dirty flag.
               this.lastValidName = value;
               base.AttributeName = value;
               return;
            }

            // No change
            if (base.AttributeName == value)
            {
               return;
            }

            var validator = new NameValidator { };

            // Do not do the uniqueness test if it was actually an
            // 'IfParent is null' situation
            if (this.ParentGroup != null && value != this.lastValidName)
            {
               // The uniqueness check is skipped when returning to the last accepted name, since
               // that name is already this attribute's own key.
               validator.AddRule(new UniquenessValidationRule(this.ParentGroup, this));
            }

            validator.AddRule(new NullOrWhiteSpaceValidationRule { });
            // Names are limited to 32 characters.
            validator.AddRule(new MaxNameLengthValidationRule(32));
            validator.AddRule(new InvalidCharactersValidationRule { });
            validator.AddRule(new ReservedWordValidationRule());

            var error = validator.Validate(value);
            this.NameErrorMessage = error;
            var succeeded = string.IsNullOrEmpty(error);
            this.HasInvalidName = !succeeded;

            // Change it anyway (need to trigger UI orange X)
            base.AttributeName = value;
            if (succeeded)
            {
               // The rename in the parent must happen before lastValidName is updated, because the
               // old key is needed to find the entry.
               this.ParentGroup?.RenameAttribute(this.lastValidName, value);
               this.lastValidName = value;
            }

            this.IsDirty = true;
            this.OnPropertyChanged(nameof(this.AttributeName));
         }
      }

      /// <summary>
      /// Revert the AttributeName to the earlier typed in Name because it is invalid
      /// </summary>
      public void RevertToEarlierName()
      {
         // Reverting goes through the setter. Because the value equals lastValidName, the
         // uniqueness rule is skipped and the other rules run again.
         this.AttributeName = this.lastValidName;
      }

      /// <summary>
      /// The setter logic for ChangeType -- attribute data type
      /// </summary>
      /// <param name="type">The new type of the attribute.</param>
      /// <param name="previousType">The previous type of the attribute.</param>
      private void ChangePropertyType(SimpleAttributeType type, SimpleAttributeType previousType)
      {
         switch (type)
         {
            case SimpleAttributeType.Boolean:
               {
                  // Switching to Boolean always resets the value to "false", whatever was there
                  // before.
                  this.InitialValue = "false";
               }

               break;

            case SimpleAttributeType.String:
               {
                  // A Boolean value becomes an empty string. Any other previous type keeps its
                  // text unchanged.
                  this.InitialValue = (previousType == SimpleAttributeType.Boolean) ? string.Empty : this.InitialValue;
               }

               break;

            case SimpleAttributeType.Integer:
               {
                  int value;

                  try
                  {
                     // A null string converts to 0. Text like "12.5" throws FormatException and
                     // becomes "0". An out-of-range value such as "3000000000" also becomes "0".
                     value = Convert.ToInt32(this.InitialValue, CultureInfo.CurrentCulture);
                     this.InitialValue = value.ToString();
                  }
                  catch (Exception e) when (e is FormatException || e is OverflowException)
                  {
                     this.InitialValue = "0";
                  }
               }

               break;

            case SimpleAttributeType.Float:
               {
                  float value;

                  try
                  {
                     value = Convert.ToSingle(this.InitialValue, CultureInfo.CurrentCulture);
                     // The value round-trips through float, so long values lose digits. For
                     // example, "0.1234567891" becomes "0.1234568".
                     this.InitialValue = value.ToString(CultureInfo.CurrentCulture);
                  }
                  catch (FormatException)
                  {
                     int zero = 0;

                     this.InitialValue = zero.ToString(CultureInfo.CurrentCulture);
                  }
               }

               break;

            case SimpleAttributeType.Double:
               {
                  double value;

                  try
                  {
                     value = Convert.ToDouble(this.InitialValue, CultureInfo.CurrentCulture);
                     this.InitialValue = value.ToString(CultureInfo.CurrentCulture);
                  }
                  catch (FormatException)
                  {
                     int zero = 0;
                     this.InitialValue = zero.ToString(CultureInfo.CurrentCulture);
                  }
               }

               break;

            case SimpleAttributeType.Time:
               {
                  // The previous value is always replaced by the current time. DateTime.Now is
                  // already local, so ToLocalTime leaves it unchanged.
                  DateTime time = DateTime.Now;
                  time = time.ToLocalTime();
                  this.InitialValue = time.ToString(CultureInfo.CurrentCulture);
               }

               break;

            case SimpleAttributeType.ElapsedTime:
               {
                  try
                  {
                     // Spaces become dots, so "1 02:03:04" is read as the TimeSpan "1.02:03:04",
                     // meaning one day.
                     var convert = this.InitialValue.Trim().Replace(' ', '.');
                     TimeSpan elapsedtime;

                     // 119000 returns true
                     double time;
                     if (double.TryParse(convert, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out time))
                     {
                        // A plain number counts as seconds at 10,000,000 ticks per second. For
                        // example, 1.5 becomes "00:00:01.5000000" and 119000 becomes "1.09:03:20".
                        elapsedtime = new TimeSpan(Round(TimeSpan.TicksPerSecond * time));
                        convert = elapsedtime.ToString();
                     }
                     else
                    { // "00:00:00.9333" returns false
                        elapsedtime = TimeSpan.Parse(convert, CultureInfo.CurrentCulture);
                        convert = elapsedtime.ToString();
                    }

                    // TimeSpan.ToString omits a zero fraction, so "00:01:00" gets ".0000000"
                    // appended. A value longer than a day already contains the day dot, so nothing
                    // is appended.
                    if (!convert.Contains("."))
                     {
                        convert += ".0000000";
                     }

                     this.InitialValue = convert;
                  }
                  catch (FormatException)
                  {
                     // TimeSpan.Zero cause a blank value being set on model.
                     this.InitialValue = "00:00:00.0000000";
                  }
               }

               break;

            default:
               return;
         }
      }

      /// <summary>
      /// Rounds to the nearest tick with exact halves going toward zero. For example, 2.5 gives 2,
      /// 3.5 gives 3, 2.6 gives 3 and -2.6 gives -3.
      /// </summary>
      private static long Round(double value)
      {
         long intPart = (long)value;
         if (value < 0.0)
         {
            if (((double)intPart - value) > .500)
            {
               return intPart - 1;
            }
         }
         else
         {
            if ((value - intPart) > .500)
            {
               return intPart + 1;
            }
         }

         return intPart;
      }

      /// <summary>
      /// Raises the property change event.
      /// </summary>
      /// <param name="property">The property that was changed.</param>
      protected void OnPropertyChanged([CallerMemberName] string property = "")
      {
         this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
         // Changes bubble up to the parent group, so listeners on the group see every attribute's
         // property changes.
         this.ParentGroup?.OnPropertyChanged(property);
      }

      /// <summary>
      /// Clone this instance.
      /// </summary>
      /// <returns>A copy of the object.</returns>
      public object Clone()
      {
         // Initializer order matters. AttributeName comes first, so it takes the unvalidated
         // initial-name path. SimpleAttributeType rewrites the value, and AttributeValue then
         // replaces it with a copy of the source's value. ParentGroup is not copied, and the clone
         // ends up dirty.
         return new AttributeConfigTime
         {
            AttributeName = this.AttributeName,
            SimpleAttributeType = this.SimpleAttributeType,
            AttributeValue = new VTS(this.AttributeValue.ValueInternal),
            AttributeReadOnly = this.AttributeReadOnly,
            Retentive = this.Retentive,
            Description = this.Description
         };
      }

      #region Private Members

      private string lastValidName;
      private bool hasInvalidName;
      private bool hasInvalidInitialValue;
      private object lastValidValue;
      private bool isDirty;
      private string nameErrorMessage;
      private string valueErrorMessage;
      private string inputValue;

      /// <summary>
      /// Gets or sets a value indicating whether the attribute has an invalid name
      /// as last determined by the IDataErrorInfo implementation.
      /// </summary>
      [Browsable(false)]
      public bool HasInvalidName
      {
         get
         {
            return this.hasInvalidName;
         }

         private set
         {
            this.hasInvalidName = value;
            this.OnPropertyChanged(nameof(this.HasInvalidName));
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether the attribute has an invalid initial value
      /// as last determined by the IDataErrorInfo implementation.
      /// </summary>
      [Browsable(false)]
      public bool HasInvalidInitialValue
      {
         get
         {
            return this.hasInvalidInitialValue;
         }

         private set
         {
            this.hasInvalidInitialValue = value;
            this.OnPropertyChanged(nameof(this.HasInvalidInitialValue));
         }
      }

      #endregion

      #region Serialization Version needed

      /// <inheritdocs />
      public override void Save(BinaryWriter binaryWriter, int version)
      {
         base.Save(binaryWriter, version);
         // The dirty flag is cleared only after the base write returns. If that write throws, the
         // flag stays set.
         this.IsDirty = false;
      }

      /// <inheritdocs />
      public override void Load(BinaryReader binaryReader, int version)
      {
         base.Load(binaryReader, version);
         this.IsDirty = false;
      }

      #endregion

      #region IDataErrorInfo

      /// <summary>
      /// Accessor for the Validation property, used
      /// to display error messages in the UI.
      /// </summary>
      /// <param name="columnName">Name of the column to look for validation on</param>
      /// <returns>A correspond error message</returns>
      public string this[string columnName]
      {
         get
         {
            // This returns the messages cached when the properties were set. Nothing is validated
            // again here, and other columns report no error.
            switch (columnName)
            {
               case nameof(this.AttributeName):
                  return this.NameErrorMessage;

               case nameof(this.InitialValue):
                  return this.ValueErrorMessage;

               default:
                  break;
            }

            return string.Empty;
         }
      }

      /// <summary>
      /// Compare the value to determine whether it's valid.
      /// </summary>
      /// <param name="newValue">The value in quesiton.</param>
      /// <returns>An error message, or an empty string.</returns>
      [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "boolResult")]
      [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "time")]
      private string ValidateInitialValue(object newValue)
      {
         string errorMessage = string.Empty;

         switch (this.SimpleAttributeType)
         {
            case SimpleAttributeType.Float:
               {
                  try
                  {
                     // Only whether the conversion throws matters; the converted value is
                     // discarded. Parsing uses the current culture.
                     Convert.ChangeType(newValue, TypeCode.Single, CultureInfo.CurrentCulture);
                  }
                  catch (Exception e)
                  {
                     if (e is OverflowException)
                     {
                        // The float and double range messages are formatted with the invariant
                        // culture, while the integer message uses the current culture.
                        errorMessage = string.Format(
                           CultureInfo.InvariantCulture,
                           AttributeResource.ID_MINMAXMESSAGE,
                           float.MaxValue,
                           float.MinValue);
                     }
                     else
                     {
                        errorMessage = AttributeValidation.ValidateForFormatException(this, e);
                     }
                  }
               }

               break;

            case SimpleAttributeType.Double:
               {
                  try
                  {
                     Convert.ChangeType(newValue, TypeCode.Double, CultureInfo.CurrentCulture);
                  }
                  catch (Exception e)
                  {
                     if (e is OverflowException)
                     {
                        errorMessage = string.Format(
                           CultureInfo.InvariantCulture,
                           AttributeResource.ID_MINMAXMESSAGE,
                           double.MaxValue,
                           double.MinValue);
                     }
                     else
                     {
                        errorMessage = AttributeValidation.ValidateForFormatException(this, e);
                     }
                  }
               }

               break;

            case SimpleAttributeType.Integer:
               {
                  try
                  {
                     Convert.ChangeType(newValue, TypeCode.Int32, CultureInfo.CurrentCulture);
                  }
                  catch (Exception e)
                  {
                     if (e is OverflowException)
                     {
                        errorMessage = string.Format(
                           CultureInfo.CurrentCulture,
                           AttributeResource.ID_MINMAXMESSAGE,
                           int.MaxValue,
                           int.MinValue);
                     }
                     else
                     {
                        errorMessage = AttributeValidation.ValidateForFormatException(this, e);
                     }
                  }
               }

               break;

            case SimpleAttributeType.String:
               {
                  // Strings are limited to 1024 characters.
                  if (newValue.ToString().Length > 1024)
                  {
                     errorMessage = AttributeResource.ID_STRINGMESSAGE;
                  }
               }

               break;

            case SimpleAttributeType.Boolean:
               {
                  try
                  {
                     Convert.ChangeType(newValue, TypeCode.Boolean, CultureInfo.CurrentCulture);
                  }
                  catch (Exception e)
                  {
                    errorMessage = AttributeValidation.ValidateForFormatException(this, e);
                  }
               }

               break;

            case SimpleAttributeType.Time:
               {
                  try
                  {
                     DateTime time = (DateTime)Convert.ChangeType(newValue, TypeCode.DateTime, CultureInfo.CurrentCulture);
                     // Dates before the year 1601 are rejected even though they parse.
                     if (time.Year < 1601)
                     {
                        errorMessage = AttributeResource.ID_YEAR_ERROR;
                     }
                  }
                  catch (Exception e)
                  {
                     errorMessage = AttributeValidation.ValidateForFormatException(this, e);
                  }
               }

               break;

            case SimpleAttributeType.ElapsedTime:
               {
                  try
                  {
                     var convert = newValue.ToString().Trim().Replace(' ', '.');
                     // Validation requires the text to parse as a TimeSpan first. The numeric
                     // branch below only runs afterwards. ChangePropertyType instead tries a plain
                     // number first.
                     TimeSpan elapsedtime = TimeSpan.Parse(convert, CultureInfo.CurrentCulture);
                     double time;
                     var canConvert = double.TryParse(convert, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out time);
                     if (!canConvert)
                     {
                        elapsedtime = TimeSpan.Parse(convert, CultureInfo.CurrentCulture);
                        convert = elapsedtime.ToString();
                     }
                    else
                    {
                        elapsedtime = new TimeSpan(Round(TimeSpan.TicksPerSecond * time));
                        convert = elapsedtime.ToString();
                     }
                 }
                  catch (Exception e)
                  {
                     errorMessage = AttributeValidation.ValidateForFormatException(this, e);
                  }
               }

               break;
         }

         return errorMessage;
      }

      /// <summary>
      /// There is no object-level error; errors are reported per property through the indexer.
      /// </summary>
      public string Error => null;

      #endregion
   }
}
