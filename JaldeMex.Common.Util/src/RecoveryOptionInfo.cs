namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Provides information about a recovery option.
    /// </summary>
    /// <remarks>
    /// This is the main document for a given recovery option.
    /// </remarks>
    public class RecoveryOptionInfo
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RecoveryOptionInfo" /> class.
        /// </summary>
        public RecoveryOptionInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecoveryOptionInfo" /> class.
        /// </summary>
        /// <param name="caption">The recovery option caption.</param>
        /// <param name="context">The recovery option application specific context.</param>
        public RecoveryOptionInfo(LocalizedMessage caption, object context)
            : this(caption, null, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecoveryOptionInfo" /> class.
        /// </summary>
        /// <param name="caption">The recovery option caption.</param>
        /// <param name="description">The recovery option description.</param>
        /// <param name="context">The recovery option application specific context.</param>
        public RecoveryOptionInfo(LocalizedMessage caption, LocalizedMessage description, object context)
        {
            // Caption is checked only by this constructor; the parameterless constructor and the
            // setter accept null, so consumers cannot assume a caption.
            ThrowHelper.ThrowIfArgumentNull(caption, "caption");
            Caption = caption;
            // Description and Context may be null; the two-argument constructor passes a null
            // description.
            Description = description;
            Context = context;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the recovery option caption.
        /// </summary>
        public LocalizedMessage Caption { get; set; }

        /// <summary>
        /// Gets or sets the recovery option description.
        /// </summary>
        public LocalizedMessage Description { get; set; }

        /// <summary>
        /// Gets or sets the recovery option application specified context.
        /// </summary>
        public object Context { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="RecoveryOptionInfo" /> is checked.
        /// </summary>
        /// <remarks>
        /// If <see langword="true" />, the recovery option is being used to handle an error;
        /// otherwise, it just another available recovery option. This is useful for situations
        /// where an error is lead to the same option being selected by the user.
        /// </remarks>
        public bool IsSelection { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use this <see cref="RecoveryOptionInfo"/> as the
        /// default recovery option.
        /// </summary>
        public bool IsDefault { get; set; }
        #endregion
    }
}
