/*
 * Keeps an element's animations in a dictionary keyed by animation type, so the element can hold
 * at most one animation per type. Add(type) returns the existing entry, or builds a new one
 * through Create's switch, while Add(animation) replaces whatever held that animation's type. Each
 * Add or Remove that changes the dictionary marks the owner's container as modified. CanAdd checks
 * three things in order before an animation may be added: an existing entry, the control's
 * supported-animation mask, and the element's style data. Remove and Dispose dispose the
 * animations they drop, so the list owns its animations.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The animations of one element, at most one of each animation type. Add creates the
    /// animation class that belongs to a type.
    /// </summary>
    public class aaAnimationList : IDisposable
    {
        private readonly aaGraphicElement m_owner;
        /// <summary>
        /// One entry per key enforces the one-animation-per-type rule, and Dictionary.Add throws on
        /// a duplicate key, which is why both Add overloads look up or remove the type first.
        /// </summary>
        private readonly Dictionary<aaAnimationType, aaAnimation> m_animations = new Dictionary<aaAnimationType, aaAnimation>();

        internal aaAnimationList(aaGraphicElement owner)
        {
            m_owner = owner;
        }

        public int Count
        {
            get { return m_animations.Count; }
        }

        /// <summary>
        /// The animation of the given type, or null.
        /// </summary>
        public aaAnimation this[aaAnimationType type]
        {
            get
            {
                aaAnimation animation;
                // A missing type yields null rather than a KeyNotFoundException, and Add and
                // CanAdd rely on that null.
                return m_animations.TryGetValue(type, out animation) ? animation : null;
            }
        }

        public IEnumerable<aaAnimation> Values
        {
            get { return m_animations.Values; }
        }

        /// <summary>
        /// Whether the element has animations and whether one of them has errors.
        /// </summary>
        public aaAnimationsState State
        {
            get
            {
                // An empty list is reported before the loop; otherwise the first animation with
                // errors decides, so iteration order does not change the result.
                if (m_animations.Count == 0)
                    return aaAnimationsState.NoAnimations;
                foreach (aaAnimation animation in m_animations.Values)
                {
                    if (animation.HasErrors)
                        return aaAnimationsState.AnimationsWithErrors;
                }
                return aaAnimationsState.Animations;
            }
        }

        /// <summary>
        /// Adds a new animation of the given type, or returns the one the element already has.
        /// </summary>
        public aaAnimation Add(aaAnimationType type)
        {
            aaAnimation animation = this[type];
            if (animation != null)
                return animation;
            // Create can throw NotSupportedException before the dictionary is touched, so an
            // unsupported type leaves the list unchanged and the container unmarked.
            animation = Create(type);
            m_animations.Add(type, animation);
            MarkModified();
            return animation;
        }

        /// <summary>
        /// Adds the given animation in place of any animation of its type.
        /// </summary>
        public void Add(aaAnimation animation)
        {
            // Removing first keeps Dictionary.Add from throwing on a duplicate key, and it
            // disposes the animation being replaced.
            Remove(animation.Type);
            m_animations.Add(animation.Type, animation);
            MarkModified();
        }

        /// <summary>
        /// The types of the animations the element has, as one flags value.
        /// </summary>
        public aaAnimationType GetConfiguredTypes()
        {
            aaAnimationType types = aaAnimationType.None;
            // ORs the keys together, e.g. Visibility (1) and Blink (4) give 5; keys X and Y
            // together give the same value as Position.
            foreach (aaAnimationType type in m_animations.Keys)
                types |= type;
            return types;
        }

        /// <summary>
        /// Whether an animation of the type can be added to the element: the element has the style
        /// it changes (fill, line, text) and, for a control, supports it; one the element has
        /// already counts only when it is to be replaced. reason tells why not.
        /// </summary>
        public bool CanAdd(aaAnimationType type, out string reason, bool willReplace)
        {
            // Stays empty when the method returns true.
            reason = string.Empty;
            // With willReplace true an existing animation of the type does not block the add.
            if (!willReplace && this[type] != null)
            {
                reason = aaGraphicLibraryResource.GetString("Animation.CannotAdd.Configured");
                return false;
            }
            CommonControls.aaControlBase control = m_owner as CommonControls.aaControlBase;
            // All bits of type must be in the mask, e.g. type Position (X|Y) fails against a mask
            // holding only X; elements that are not controls skip this test.
            if (control != null && (control.SupportedAnimations & type) != type)
            {
                reason = aaGraphicLibraryResource.GetString("Animation.CannotAdd.NotSupported");
                return false;
            }
            // Only the three fill animations and the line and text colour animations need a style;
            // every other type passes this test.
            bool fill = type == aaAnimationType.FillChangeColor || type == aaAnimationType.PercentFillHoriz || type == aaAnimationType.PercentFillVert;
            if ((fill && m_owner.FillStyleData == null)
                || (type == aaAnimationType.LineChangeColor && m_owner.LineStyleData == null)
                || (type == aaAnimationType.TextChangeColor && m_owner.TextStyleData == null))
            {
                reason = aaGraphicLibraryResource.GetString("Animation.CannotAdd.NoStyle");
                return false;
            }
            return true;
        }

        public void Remove(aaAnimationType type)
        {
            aaAnimation animation;
            // A type that is not present does nothing and does not mark the container modified.
            if (m_animations.TryGetValue(type, out animation))
            {
                // The entry leaves the dictionary before it is disposed, so no lookup returns a
                // disposed animation.
                m_animations.Remove(type);
                animation.Dispose();
                MarkModified();
            }
        }

        /// <summary>
        /// Gives each animation its translated texts from the translation item.
        /// </summary>
        internal void SetLocalizedText(aaLocalizedElementLocale localizedLocale)
        {
            foreach (aaAnimation animation in m_animations.Values)
                animation.SetLocalizedText(localizedLocale);
        }

        public void Dispose()
        {
            // Disposes every animation and then empties the list without marking the container
            // modified.
            foreach (aaAnimation animation in m_animations.Values)
                animation.Dispose();
            m_animations.Clear();
        }

        private aaAnimation Create(aaAnimationType type)
        {
            switch (type)
            {
                case aaAnimationType.Visibility: return new aaVisibilityAnimation(m_owner);
                case aaAnimationType.Disable: return new aaDisableAnimation(m_owner);
                case aaAnimationType.Blink: return new aaBlinkAnimation(m_owner);
                case aaAnimationType.FillChangeColor: return new aaColorChangeFillAnimation(m_owner);
                case aaAnimationType.LineChangeColor: return new aaColorChangeLineAnimation(m_owner);
                case aaAnimationType.TextChangeColor: return new aaColorChangeTextAnimation(m_owner);
                case aaAnimationType.ValueDisplay: return new aaValueDisplayAnimation(m_owner);
                case aaAnimationType.PushButton: return new aaPushButtonAnimation(m_owner);
                case aaAnimationType.Tooltip: return new aaTooltipAnimation(m_owner);
                case aaAnimationType.PointAnimation: return new aaPointAnimation(m_owner);
                case aaAnimationType.UserInput: return new aaUserInputAnimation(m_owner);
                case aaAnimationType.ActionScript: return new aaActionScript(m_owner);
                case aaAnimationType.Events: return new aaEventAnimation(m_owner);
                case aaAnimationType.DataBinding: return new aaDataBindingAnimation(m_owner);
                case aaAnimationType.CheckBox: return new aaCheckBoxAnimation(m_owner);
                case aaAnimationType.EditBox: return new aaEditBoxAnimation(m_owner);
                case aaAnimationType.Calendar: return new aaCalendarAnimation(m_owner);
                case aaAnimationType.DateTimePicker: return new aaDateTimePickerAnimation(m_owner);
                case aaAnimationType.ListBox: return new aaListBoxAnimation(m_owner);
                case aaAnimationType.ComboBox: return new aaComboBoxAnimation(m_owner);
                case aaAnimationType.RadioButtonGroup: return new aaRadioButtonGroupAnimation(m_owner);
                case aaAnimationType.X: return new aaLocationHorizontalAnimation(m_owner);
                case aaAnimationType.Y: return new aaLocationVerticalAnimation(m_owner);
                case aaAnimationType.Width: return new aaSizeWidthAnimation(m_owner);
                case aaAnimationType.Height: return new aaSizeHeightAnimation(m_owner);
                case aaAnimationType.Rotation: return new aaOrientationAnimation(m_owner);
                case aaAnimationType.PercentFillHoriz: return new aaPercentFillHorizontalAnimation(m_owner);
                case aaAnimationType.PercentFillVert: return new aaPercentFillVerticalAnimation(m_owner);
                case aaAnimationType.HorizontalSlider: return new aaSliderHorizontalAnimation(m_owner);
                case aaAnimationType.VerticalSlider: return new aaSliderVerticalAnimation(m_owner);
                case aaAnimationType.Hyperlink: return new aaHyperlinkAnimation(m_owner);
                case aaAnimationType.ShowSymbol: return new aaShowSymbolAnimation(m_owner);
                case aaAnimationType.HideSymbol: return new aaHideSymbolAnimation(m_owner);
                case aaAnimationType.DataStatus: return new aaDataStatusAnimation(m_owner);
                case aaAnimationType.TrendPen: return new aaTrendPenAnimation(m_owner);
                case aaAnimationType.NamedStyle: return new aaNamedStyleAnimation(m_owner);
                case aaAnimationType.AlarmBorder: return new aaAlarmAnimation(m_owner);
                // Types without a case, such as Resizing or a combination of several flags, get a
                // custom animation only if IsCustomType accepts them; otherwise the exception
                // carries the type's name.
                default:
                    if (aaCustomAnimation.IsCustomType(type))
                        return new aaCustomAnimation(m_owner, type);
                    throw new NotSupportedException(type.ToString());
            }
        }

        private void MarkModified()
        {
            // An element without an owner or a container records no change.
            if (m_owner != null && m_owner.m_container != null)
                m_owner.m_container.IsModified = true;
        }
    }
}
