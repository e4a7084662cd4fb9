using System;
using System.Windows.Forms;
using System.Drawing;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.ClientControls
{
    /// <summary>
    /// Custom DataGridViewImageCell for showing direction the binding items
    /// </summary>
    public class aaCustomDataGridDirectionImageCell : System.Windows.Forms.DataGridViewImageCell
    {
        /// <summary>
        /// One image per binding direction, looked up by the direction's numeric value.
        /// </summary>
        private static Image[] g_BindingDirectionImages;

        #region Component Designer generated code

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Default construtor
        /// </summary>
        public aaCustomDataGridDirectionImageCell()
        {
            // Required for Designer support
            InitializeComponent();
        }
        #endregion

        static aaCustomDataGridDirectionImageCell()
        {
            try
            {
                // Enum.GetNames returns names in value order, and lookups use the numeric value as
                // the index. This only lines up when the enum values run 0, 1, 2 and so on. Each
                // image resource must be named DataBindingDirection followed by the member name
                // and .png.
                string[] bindingDirectionNames = Enum.GetNames(typeof(aaBindingDirection));
                if (bindingDirectionNames != null && bindingDirectionNames.Length > 0)
                {
                    int cNames = bindingDirectionNames.Length;
                    g_BindingDirectionImages = new Image[cNames];
                    for (int i = 0; i < cNames; i++)
                    {
                        string strResourceImageName = "DataBindingDirection" + bindingDirectionNames[i] + ".png";
                        g_BindingDirectionImages[i] = aaGraphicEditorResource.GetLocaleIndependentImage(strResourceImageName);
                    }
                }
            }
            catch (Exception e)
            {
                ElleLix.Diagnostics.Logger.LogError("Exception caught in the static constructor aaCustomDataGridDirectionImageCell. Message: " + e.Message);
                ElleLix.Diagnostics.Logger.LogTrace("StackTrace: " + e.StackTrace);
                // If loading fails, every slot gets the None image so drawing can still index the
                // array.
                LoadNoneImages();
            }
        }

        #region Method Override

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // A value that is neither the enum nor an int, including null, is drawn as the default
            // direction 0.
            aaBindingDirection dir = default(aaBindingDirection);
            if (value is aaBindingDirection || value is int)
                dir = (aaBindingDirection)value;

            cellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            return BindingDirectionImages[(int) dir];
        }

        protected override void OnClick(DataGridViewCellEventArgs eargs)
        {
            // Read-only cells ignore clicks. The cell is invalidated only when the direction
            // actually changes, and the base OnClick always runs.
            if (this.ReadOnly == false)
            {
                aaBindingDirection eNextDirection = GetNextBindingDirection(eargs);   // Traverses among BiDirectional, ReadFromField and WriteToField
                if (eNextDirection != (aaBindingDirection)this.Value)
                {
                    this.Value = eNextDirection;
                    DataGridView.InvalidateCell(this);
                }
            }

            // Call base implementation
            base.OnClick(eargs);
        }

        private aaBindingDirection GetNextBindingDirection(DataGridViewCellEventArgs eargs)
        {
            // Initialize to current value of the cell
            aaBindingDirection direction = (aaBindingDirection)this.Value;
            try
            {
                // get a reference to the owning DataGridView control
                DataGridView dataGridView = this.DataGridView;

                // Get a reference to the owning binding list that contains set of items
                System.ComponentModel.IBindingList bindingList = dataGridView.Tag as System.ComponentModel.IBindingList;
                if (bindingList != null)
                {
                    // Extract the "row"/binding item object being hosted by the cell and represented by the row 
                    aaBindingItem bindingItemType = (aaBindingItem)bindingList[eargs.RowIndex];
                    if (bindingItemType != null)
                    {
                        // Traverse through allowed directions in order aaBindingDirection.BiDirectional, aaBindingDirection.ReadFromField, aaBindingDirection.WriteToField
                        // This list needs to match the order listed in DataBindingDirectionEditor.UITypeEditor for both "collection editing scenario" 
                        // and "in-place editing scenario".

                        do
                        {
                            int i = (int)direction;
                            ++i;
                            // Wraps the index back to 0. Value 0 passes the mask test for any
                            // SupportedDirections, so the loop always ends.
                            if (i >= 4)
                            {
                                i = 0;
                            }
                            direction = (aaBindingDirection)i;
                        } while ((bindingItemType.SupportedDirections & direction) != direction);
                    }
                }
            }
            catch (Exception e)
            {
                // On an exception, the direction reached so far is returned.
                ElleLix.Diagnostics.Logger.LogError("Exception caught in the method SetNextBindingDirection. Message: " + e.Message);
                ElleLix.Diagnostics.Logger.LogTrace("StackTrace: " + e.StackTrace);
                // Exit
            }

            return direction;
        }
        
        #endregion 

        private static void LoadNoneImages()
        {
            // Fills four slots, matching the wrap-around in GetNextBindingDirection.
            g_BindingDirectionImages = new Image[4];
            for (int n = 0; n < 4; ++n)
            {
                g_BindingDirectionImages[n] = aaGraphicEditorResource.GetLocaleIndependentImage("DataBindingDirectionNone.png");
            }
        }

        #region Private static properties

        private static Image[] BindingDirectionImages
        {
           get { return g_BindingDirectionImages; }
        }
        #endregion // Private static properties

        #region Dispose implementation
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
