namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using ElleLix.Visualization.GraphicLibrary;
    using ElleLix.Visualization.GraphicLibraryInternal;

    /// <summary>
    /// Represents a combo box for selecting named styles.
    /// </summary>
    public class aaNamedStyleComboBox : ComboBox
    {
        private const byte kBorder = 6; 
        
        /// <summary>
        /// C'Tor
        /// </summary>
        public aaNamedStyleComboBox()
        {
            // Owner drawing makes OnDrawItem responsible for painting every item.
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DropDownWidth = 100;
        }
            
        /// <summary>
        /// Initializes the combo box to show the named styles provided. 
        /// If named styles are not provided, shows the global named styles. 
        /// </summary>
        public void Initialize(
           aaGlobalNamedStyleCollectionInfo NamedStyleCollection, 
           bool defaultNamedStyle = true)
        {
           //dont reload the combo box if we already have items
            if (this.Items.Count > 0)
            {
                return;
            }

            
            if (NamedStyleCollection != null)
            {
                this.Items.AddRange(NamedStyleCollection.NamedStyles());
            }
            else
            {
                this.Items.AddRange(aaGlobalGraphicData.NamedStyleCollectionInfo.NamedStyles());
            }

            //remove (Default) Named Style, if defaultNamedStyle is set to false. 
            if (!defaultNamedStyle)
            {
                // The (Default) style is assumed to be item 0.
                this.Items.RemoveAt(0);
            }

            // The list must not be empty, or setting the index throws.
            SelectedIndex = 0;
        }

        /// <summary>
        /// Clears the named styles, if disposing == true
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Items.Clear();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets or sets the currently selected named style
        /// </summary>
        public string SelectedNamedStyle
        {
            get
            {
                // Returns an empty string when nothing is selected.
                return (this.Items != null && this.SelectedIndex >= 0) ?
                        this.Items[this.SelectedIndex].ToString() : string.Empty;
            }
            set
            {
                if (this.Items != null)
                {
                    // search for the text in collection
                    for (int i = 0; i < Items.Count; i++)
                    {
                        // Every match is selected in turn, so the last duplicate wins. With no
                        // match, the selection is left as it was.
                        if (Items[i].ToString() == value)
                        {
                            //found, select the item
                            this.SelectedIndex = i;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overrides the drawing of the items.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Color selFontColor = Color.Black;
            // Index -1 is passed when there is no item to paint, so nothing is drawn.
            if (e.Index == -1)
            {
                return;
            }

            Rectangle rect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);

            if ((e.State & DrawItemState.Selected) != 0)
            {

                using (SolidBrush selectionBrush = new SolidBrush(SystemColors.Highlight))
                {
                    e.Graphics.FillRectangle(selectionBrush, e.Bounds);
                }
            }

            Font drawFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
            SolidBrush drawBrush = new SolidBrush(selFontColor);

            e.Graphics.DrawString(Items[e.Index].ToString(), drawFont, drawBrush, rect);

            // Items without focus are repainted on white. This clears any highlight, so only the
            // focused item keeps it.
            if ((e.State & DrawItemState.Focus) == 0)
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                e.Graphics.DrawString(Items[e.Index].ToString(), drawFont, drawBrush, rect);
            }

            drawBrush.Dispose();
            drawFont.Dispose();
        }
    }
}
