using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using ElleLix.Visualization.Graphics.Common;
using ElleLix.Visualization.Graphics.CoreTypes;
using ElleLix.Visualization.Graphics.MACommon;
using ElleLix.Visualization.Graphics.MAExporter;
using ElleLix.Visualization.Graphics.MAModel;
using ElleLix.Visualization.Graphics.Model;

namespace ElleLix.Visualization.Graphics.MAModel
{
    using System.Globalization;

    /// <summary>
    /// Provide common basic wrapper for slim viewer.
    /// </summary>
    public abstract class VirtualElementRender : IElementRender, IDisposable
    {
        #region Fields

        private MADisplayContainer container;
        private GraphicElement graphicElement;
        /// <summary>
        /// The indicator of having disposed.
        /// </summary>
        private bool disposedUnmanaged;
        /// <summary>
        /// Each dispose part has its own flag, so managed and unmanaged cleanup each run at most
        /// once across Dispose() and the finalizer.
        /// </summary>
        private bool disposedManaged;
        private bool subscribeMatrixChange;
        private bool subscribeRectChange;
        private bool subscribeStyleStatusChange;

        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets the saved graphic element.
        /// </summary>
        /// <value>The graphic element.</value>
        public GraphicElement GraphicElement
        {
            get { return graphicElement; }
        }

        /// <summary>
        /// Gets the last rectangle.
        /// </summary>
        /// <value>The last rect.</value>
        public Rect LastRect
        {
            get { return lastRect; }
        }

        /// <summary>
        /// Gets the last matrix.
        /// </summary>
        /// <value>The last matrix.</value>
        public Matrix LastMatrix
        {
            get { return lastMatrix; }
        }

        /// <summary>
        /// Gets the last style identifier.
        /// </summary>
        /// <value>The last style identifier.</value>
        public int? LastStyle
        {
            get { return lastStyle; }
        }

        /// <summary>
        /// Gets the last status identifier.
        /// </summary>
        /// <value>The last status identifier.</value>
        public int? LastStatus
        {
            get { return lastStatus; }
        }
        private Rect lastRect;
        private Matrix lastMatrix;
        private int? lastStyle;
        private int? lastStatus;
        protected MADisplayContainer DisplayContainer
        {
            get { return container; }
        }
        #endregion Properties

        #region Constructors and Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualElementRender"/> class.
        /// </summary>
        /// <param name="ge">The ge.</param>
        protected VirtualElementRender(GraphicElement ge, MADisplayContainer displayContainer)
        {
            // if ge is null, which doesn't make sense.
            if (ge == null)
            {
                throw new ArgumentNullException("ge");
            }
            // These subscription flags are read once here. If the element later requires a
            // different set of notifications, this render does not pick that up.
            bool subscribeMatrixChange, subscribeRectChange;
            ge.IsRequireMatrixOrRectChanged(out subscribeMatrixChange, out subscribeRectChange);
            this.subscribeMatrixChange = subscribeMatrixChange;
            this.subscribeRectChange = subscribeRectChange;
            subscribeStyleStatusChange = ge.IsRequireStyleOrStatusChanged();
            ge.AddElementRender(this);
            graphicElement = ge;
            container = displayContainer;

            // Baselines are captured at construction, so the first check reports only what changed
            // since then, unless forceNotify is set.
            lastRect = ge.GetRenderRect();
            lastMatrix = ge.GetRendererMatrix(false);

            lastStyle = GetCurrentElementStyle();
            // The status baseline starts as null, not as the current status. The first check
            // therefore reports a status change whenever the element already has a valid status.
            lastStatus = null;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> to release both managed and unmanaged resources; 
        /// <b>false</b> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Each flag is set before its cleanup runs. A repeated or re-entrant call then skips
            // the part already started. The finalizer path passes false, so it reaches only the
            // unmanaged part.
            if (disposing && !disposedManaged)
            {
                disposedManaged = true;
                // The element no longer reaches this render once it is disposed.
                if (graphicElement.GetRenderElement == this)
                {
                    graphicElement.AddElementRender(null);
                }
                DisposeManaged();
            }
            if (!disposedUnmanaged)
            {
                disposedUnmanaged = true;
                DisposeUnmanaged();
            }
        }
        /// <summary>
        /// Disposes the managed.
        /// </summary>
        protected virtual void DisposeManaged()
        {
        }

        /// <summary>
        /// Disposes the unmanaged.
        /// </summary>
        protected virtual void DisposeUnmanaged()
        {
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="VirtualElementRender"/> is reclaimed by garbage collection.
        /// </summary>
        ~VirtualElementRender()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }
        #endregion Constructors and Destructor

        #region IElementRender Members
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The rendered element instance.
        /// </summary>
        /// <value></value>
        public object GetRenderElement
        {
            // This render has no separate visual object, so both accessors return the wrapper
            // itself.
            get { return this; }
        }

        /// <summary>
        /// The visual object instance type, corresponding to GetRenderElement. 
        /// This property can be queried without subclassing to get the visual object type name.
        /// For MS Windows based rendering engines an instance of System.Windows.Controls.UIElement is required, which would be reported by GetRenderVisual.GetType().Name as UIElement; which is a subclass of System.Windows.Media.Visual. 
        /// In WPF based rendering, GetRenderElement may return an instance of System.Windows.DependencyObject.
        /// </summary>
        /// <value>The visual object.</value>
        public object GetVisualObject
        {
            get { return this; }
        }

        /// <summary>
        /// Cleans up unused resource in render element.
        /// </summary>
        public virtual void ClearResourceCache()
        {
        }

        /// <summary>
        /// Called when [element changed].
        /// </summary>
        /// <param name="renderFrequency">The render frequency.</param>
        /// <param name="elementPropertyChangeType">Type of property change : 
        /// None -- 0 
        /// Size = 2 --Width Height 
        /// Position = 4 -- X Y
        /// Rotate = 8 --Angle
        /// CenterPoint=16-- used by Rotate
        /// Text = 32,
        /// Style = 64,
        /// WriteOnly = 128,
        /// TimeStamp = 256,
        /// HighLight = 1024,
        /// FormattedString = 2048,
        /// OverwriteMatrix = 4096
        /// Matrix = 8192,
        /// StatusOverride = 65536,
        /// StatusQuality = 131072,
        /// ElementAttribute = 262144
        /// </param>
        public virtual void ElementChanged(RenderFrequency renderFrequency, 
            ElementPropertyIdentity elementPropertyChangeType = ElementPropertyIdentity.Position | ElementPropertyIdentity.Size | ElementPropertyIdentity.Text )
        {
            OnRender(renderFrequency, elementPropertyChangeType);
        }

        /// <summary>
        /// Called when [render].
        /// </summary>
        /// <param name="renderFrequency">The render frequency.</param>
        /// <param name="elementPropertyChangeType">Type of the element property change.</param>
        public virtual void OnRender(RenderFrequency renderFrequency,
            ElementPropertyIdentity elementPropertyChangeType = ElementPropertyIdentity.Position | ElementPropertyIdentity.Size | ElementPropertyIdentity.Text )
        {
            CheckAndNotifyChange(false, renderFrequency, elementPropertyChangeType);
        }

        public virtual void CheckAndNotifyChange(bool forceNotify = false, RenderFrequency renderFrequency = RenderFrequency.OnInit, ElementPropertyIdentity elementPropertyChangeType = (ElementPropertyIdentity.Position | ElementPropertyIdentity.Size | ElementPropertyIdentity.Text))
        {
            // Geometry is checked first because its result is passed to the matrix check. Style
            // and status are checked independently of both.
            var geometryChanged = CheckGeometryChange(renderFrequency, elementPropertyChangeType, forceNotify);
            CheckMatrixChange(geometryChanged, renderFrequency, elementPropertyChangeType, forceNotify);
            CheckStyleAndStatusChange(forceNotify);
        }

        /// <summary>
        /// Method to notify the geometry (rect or matrix) is changed.
        /// Usually the subciber is wrapper instance and wrapper could call this when the using view's geometry is changed.
        /// </summary>
        public virtual void GeometryChanged()
        {
        }

        /// <summary>
        /// Called when [got focus].
        /// </summary>
        public void GotTheFocus()
        {
        }

        /// <summary>
        /// Called when [lost focus].
        /// </summary>
        public void LostTheFocus()
        {
        }

        /// <summary>
        /// Shows the tool tip.
        /// </summary>
        /// <param name="toolTipText">The tool tip text.</param>
        public void ShowSliderToolTip(string toolTipText)
        {
        }


        /// <summary>
        /// Updates the state of the hit visible.
        /// </summary>
        /// <param name="focusValue">if set to <c>true</c> [focus value].</param>
        public void UpdateHitVisibleState(bool focusValue)
        {
        }

        protected virtual bool IsGeometryChanged(Rect lastSavedRect, out Rect newRect, RenderFrequency renderFrequency = RenderFrequency.OnInit,
            ElementPropertyIdentity elementPropertyChangeType = ElementPropertyIdentity.Position | ElementPropertyIdentity.Size | ElementPropertyIdentity.Text)
        {
            // A rect counts as changed only when some component moves by a whole unit or more. The
            // saved rect is replaced only after a notification, so small moves add up. If X goes
            // 10.0, 10.6, then 11.0, the first step reports nothing and the second reports a
            // change of 1.0.
            const double FIT_TO_AN_INTEGER = 1;
            var rectChanged = true;
            newRect = this.graphicElement.GetRenderRect();
            var changed = false;
            if (Math.Abs(newRect.X - lastSavedRect.X) >= FIT_TO_AN_INTEGER)
            {
                changed = true;
            }
            if (Math.Abs(newRect.Y - lastSavedRect.Y) >= FIT_TO_AN_INTEGER)
            {
                changed = true;
            }
            if (Math.Abs(newRect.Width - lastSavedRect.Width) >= FIT_TO_AN_INTEGER)
            {
                changed = true;
            }
            if (Math.Abs(newRect.Height - lastSavedRect.Height) >= FIT_TO_AN_INTEGER)
            {
                changed = rectChanged;
            }
            return changed;
        }

        protected virtual bool IsMatrixChanged(bool? isGeometryChanged, Matrix lastSavedMatrix, out Matrix newMatrix, RenderFrequency renderFrequency = RenderFrequency.OnInit,
            ElementPropertyIdentity elementPropertyChangeType = ElementPropertyIdentity.Position | ElementPropertyIdentity.Size | ElementPropertyIdentity.Text)
        {
            var matrixChanged = false;

            newMatrix = graphicElement.GetRendererMatrix(false);
            if (newMatrix == null)
            {
                return matrixChanged;
            }
            // Components are compared exactly, with no tolerance. A null saved matrix always
            // counts as a change.
            if (lastSavedMatrix == null || (newMatrix.M11 != lastSavedMatrix.M11 || newMatrix.M12 != lastSavedMatrix.M12 || newMatrix.M21 != lastSavedMatrix.M21 || newMatrix.M22 != lastSavedMatrix.M22
                || newMatrix.OffsetX != lastSavedMatrix.OffsetX || newMatrix.OffsetY != lastSavedMatrix.OffsetY ))
            {
                // Unlike the rect path, the saved matrix is replaced here as soon as a difference
                // is found, whether or not a subscriber is attached to receive it.
                this.lastMatrix = newMatrix;
                matrixChanged = true;
            }

            return matrixChanged;
        }

        /// <summary>
        /// The saved style is overwritten on every call, so each change is reported only once, by
        /// the first check that sees it.
        /// </summary>
        protected virtual bool IsElementStyleChanged(int? newStyle)
        {
            bool changed = newStyle != lastStyle;
            this.lastStyle = newStyle;
            return changed;
        }

        protected virtual bool IsQualityStatusChanged(int? newStatus)
        {
            bool changed = newStatus != lastStatus;
            this.lastStatus = newStatus;
            return changed;
        }

        protected virtual string GetMatrixValueString(Matrix newMatrix)
        {
            // For text elements the value is two matrices joined by "&": the text-box scale first,
            // then the rotation. A null matrix leaves its side empty, so only a rotation gives
            // "&1,0,0,1,0,0".
            if (newMatrix != null && (graphicElement.GraphicType == ElementType.TextElement))
            {
                var textElement = graphicElement as TextElement;
                Matrix textBoxMatrix = textElement.GetTextBoxScaleMatrix();
                Matrix rotationMatrix = graphicElement.RotationMatrix;
                string result = string.Empty;
                if (textBoxMatrix != null)
                {
                    result = $"{textBoxMatrix.M11.ToHtmlDecimal().ToString(MAApp.EnglishCulture)},{textBoxMatrix.M12.ToHtmlDecimal().ToString(MAApp.EnglishCulture)},{textBoxMatrix.M21.ToHtmlDecimal().ToString(MAApp.EnglishCulture)},{textBoxMatrix.M22.ToHtmlDecimal().ToString(MAApp.EnglishCulture)},{textBoxMatrix.OffsetX.ToHtmlDecimal().ToString(MAApp.EnglishCulture)},{textBoxMatrix.OffsetY.ToHtmlDecimal().ToString(MAApp.EnglishCulture)}";
                }
                result += "&";
                if (rotationMatrix != null)
                {
                    result += $"{rotationMatrix.M11.ToHtmlDecimal().ToString(MAApp.EnglishCulture)},{rotationMatrix.M12.ToHtmlDecimal().ToString(MAApp.EnglishCulture)},{rotationMatrix.M21.ToHtmlDecimal().ToString(MAApp.EnglishCulture)},{rotationMatrix.M22.ToHtmlDecimal().ToString(MAApp.EnglishCulture)},{rotationMatrix.OffsetX.ToHtmlDecimal().ToString(MAApp.EnglishCulture)},{rotationMatrix.OffsetY.ToHtmlDecimal().ToString(MAApp.EnglishCulture)}";
                }
                return result;
            }
            // Other elements are written with offsets taken relative to the negated position of
            // the element's base rect.
            return newMatrix.GetMatrixParametersString(-1.0 * graphicElement.BaseRect.X, -1.0 * graphicElement.BaseRect.Y);
        }

        protected virtual string GetRectValueString(Rect newRect)
        {
            // The English culture keeps "." as the decimal point and "," as the separator under
            // any locale. An example is "10,20,100,50".
            string rectString =
                $"{newRect.X.ToString(MAApp.EnglishCulture)},{newRect.Y.ToString(MAApp.EnglishCulture)},{newRect.Width.ToString(MAApp.EnglishCulture)},{newRect.Height.ToString(MAApp.EnglishCulture)}";
            if (graphicElement.GraphicType == ElementType.GroupElement)
            {
                var groupElement = graphicElement as GroupElement;
                if (groupElement != null)
                {
                    // Group elements append their local initial base rect after "|". An example is
                    // "10,20,100,50|0,0,100,50".
                    rectString += "|" + groupElement.LocalInitialBaseRect.X.ToString(MAApp.EnglishCulture) + ","
                                  + groupElement.LocalInitialBaseRect.Y.ToString(MAApp.EnglishCulture) + "," + groupElement.LocalInitialBaseRect.Width.ToString(MAApp.EnglishCulture) + ","
                                  + groupElement.LocalInitialBaseRect.Height.ToString(MAApp.EnglishCulture);
                }
            }
            return rectString;
        }

        protected virtual string GetStyleStatusString(int? newElementStyle, int? newQualityStatus, bool styleChanged, bool statusChanged)
        {
            // Only changed parts are written, for example {"style":5,"status":192}. When the call
            // comes only from forceNotify, neither part is written and the result is "{}".
            bool bothChanged = styleChanged && statusChanged;
            StringBuilder builder = new StringBuilder();
            builder.Append("{");
            if (styleChanged)
            {
                builder.Append("\"");
                builder.Append("style");
                builder.Append("\":");
                builder.Append(newElementStyle == null ? "null" : newElementStyle.Value.ToString(CultureInfo.CurrentCulture));
            }
            if (bothChanged)
            {
                builder.Append(",");
            }
            if (statusChanged)
            {
                builder.Append("\"");
                builder.Append("status");
                builder.Append("\":");
                builder.Append(newQualityStatus == null ? "null" : newQualityStatus.Value.ToString(CultureInfo.CurrentCulture));
            }
            builder.Append("}");
            return builder.ToString();
        }
        #endregion IElementRender Implementation

        private bool? CheckGeometryChange(RenderFrequency renderFrequency = RenderFrequency.OnInit,
            ElementPropertyIdentity elementPropertyChangeType =
                ElementPropertyIdentity.Position | ElementPropertyIdentity.Size | ElementPropertyIdentity.Text,
            bool forceNotify = false)
        {
            // A null result means geometry is not tracked for this element. This is distinct from
            // false, which means it is tracked but has not changed.
            if (graphicElement == null || !subscribeRectChange)
            {
                return null;
            }
            Rect newRect;
            bool changed = IsGeometryChanged(this.lastRect, out newRect, renderFrequency, elementPropertyChangeType) || forceNotify;
            // The saved rect is replaced only after a notification. A change made while no
            // subscriber is attached stays pending and is reported once one attaches.
            if (changed && subscribeRectChange && container != null && container.Subscriber != null)
            {
                lastRect = newRect;
                NotifyPropertyChanged(graphicElement.GetHierarchyNameForScript() + ".RECT", IwsDataType.String, GetRectValueString(newRect));
            }
            return changed;
        }

        private bool? CheckMatrixChange(bool? isGeometryChanged = null, RenderFrequency renderFrequency = RenderFrequency.OnInit,
            ElementPropertyIdentity elementPropertyChangeType =
                ElementPropertyIdentity.Position | ElementPropertyIdentity.Size | ElementPropertyIdentity.Text,
            bool forceNotify = false)
        {
            if (graphicElement == null || !subscribeMatrixChange)
            {
                return null;
            }

            Matrix newMatrix;
            bool changed = IsMatrixChanged(isGeometryChanged, this.lastMatrix, out newMatrix, renderFrequency, elementPropertyChangeType) || forceNotify;
            if (changed && subscribeMatrixChange && container != null && container.Subscriber != null)
            {
                // A null matrix from the element is stored but not sent, so the next non-null
                // matrix counts as a change.
                lastMatrix = newMatrix;
                if (newMatrix != null)
                {
                    NotifyPropertyChanged(graphicElement.GetHierarchyNameForScript() + ".MATRIX", IwsDataType.String, GetMatrixValueString(newMatrix));
                }

            }
            return changed;
        }

        private bool CheckStyleAndStatusChange(bool forceNotify = false)
        {
            if (graphicElement == null || !subscribeStyleStatusChange)
            {
                return false;
            }

            var newElementStyle = GetCurrentElementStyle();
            var newQualityStatus = GetCurrentQualityStatus();

            bool styleChanged = IsElementStyleChanged(newElementStyle);
            bool statusChanged = IsQualityStatusChanged(newQualityStatus);

            // Style and status baselines are updated before this test. A change seen while no
            // subscriber is attached is therefore not reported later.
            if ((styleChanged || statusChanged || forceNotify) && container != null && container.Subscriber != null)
            {
                NotifyPropertyChanged(graphicElement.GetHierarchyNameForScript() + ".STYLESTATUS", IwsDataType.String, GetStyleStatusString(newElementStyle, newQualityStatus, styleChanged, statusChanged));
            }
            return styleChanged || statusChanged;
        }

        /// <summary>
        /// Gets the current element style.
        /// </summary>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        protected int? GetCurrentElementStyle()
        {
            if (this.graphicElement == null)
            {
                return null;
            }
            // A style ID of zero is reported as null, meaning no style.
            if (this.graphicElement.ElementStyleID != 0)
            {
                return (int)this.graphicElement.ElementStyleID;
            }
            return null;
        }

        /// <summary>
        /// Gets the current quality status.
        /// </summary>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        protected int? GetCurrentQualityStatus()
        {
            if (this.graphicElement == null)
            {
                return null;
            }
            int status = this.graphicElement.ElementStatus;
            // A status of int.MaxValue or a negative value is reported as null, meaning no valid
            // status.
            if (status != int.MaxValue && status >= 0)
            {
                return status;
            }
            return null;
        }

        #region Notify property change to container
        protected void NotifyPropertyChanged(string propertyName, IwsDataType type, object value)
        {
            if (container != null && container.Subscriber != null)
            {
                MAApp.ConsoleWriteLine(() => "[Notify] Render get fixed property [" + propertyName + "] value [" + (value ?? string.Empty) + "]");
                // The value is logged with null shown as empty, then converted to its string form
                // before it is passed to the container.
                container.WrapperOnPropertyDataChange(new PropertyData(propertyName, type, MADisplayContainer.GetValueString(value)));
            }
        }
        #endregion Notify property change to container
    }
}
