using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor.UIComponents;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Image Editor allows us to show a dialog box to select
    /// an image from external sources.
    /// This also wraps around the Resource image handling for image
    /// properties.
    /// </summary>
    public class aaImageEditor: UITypeEditor
    {
        /// <summary>
        /// Zero parameter constructor
        /// </summary>
        public aaImageEditor()
        {
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~aaImageEditor()
        {
        }

        /// <summary>
        /// Overrides the edit value and opens a popup ui for getting the value of
        /// the image.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object objValue)
        {
            //Open File dialog to select the image
            OpenFileDialog opdlgImage = new OpenFileDialog();
            // The filter text comes from the editor's resources, so the offered file types are set
            // there and not in code.
            opdlgImage.Filter = aaGraphicEditorResource.GetString("openFileDialog.Filter");
            opdlgImage.RestoreDirectory = true;
            string loadFile = string.Empty;
            string selectedResource = string.Empty;
            //See if the test provided a valid name for the file to load and then use that instead
            DialogResult result = DialogResult.None;
            //If we are running tests, and we have non null test data, and it is a string
            if (aaAccessibilityTestData.Instance.TestsRunning && aaAccessibilityTestData.Instance.TestData != null
                && aaAccessibilityTestData.Instance.TestData.GetType() == typeof(string))
            {
                // A string queued by the accessibility tests stands in for the user's file choice,
                // and the dialog is skipped.
                loadFile = aaAccessibilityTestData.Instance.TestData as string;
                result = DialogResult.OK;
                // The queued test data is cleared so it drives only this one edit. The next edit
                // shows the dialog again.
                aaAccessibilityTestData.Instance.TestData = null;
            }
            //If we are not running tests we ask the user
            if (loadFile == string.Empty)
            {
                // The dialog is shown only when no test path was taken above.
                result = opdlgImage.ShowDialog();
                if (result == DialogResult.OK)
                {
                    loadFile = opdlgImage.FileName;
                }
            }
            
            // A cancelled dialog falls through and returns objValue, so the property keeps its
            // value.
            if(result == DialogResult.OK)
            {
                Image image = null;
                try
                {
                    //Now image filename is selected load the image
                    FileStream fStream = new FileStream(loadFile,
                        System.IO.FileMode.Open, FileAccess.Read,
                        FileShare.None,4096,false);
                    // The whole file is read into memory so the image is decoded from a
                    // MemoryStream and not from the file. GDI+ needs the source stream to stay
                    // open for the image's lifetime, which is why memStream is passed on below and
                    // not closed.
                    byte[] imageData = new byte[fStream.Length];
                    fStream.Read(imageData,0,(int)fStream.Length);
                    fStream.Close();
                    MemoryStream memStream = null;
                    if (imageData != null)
                    {
                        memStream = new MemoryStream(imageData);
                    }
                    if (memStream != null)
                    {
                        // Image.FromStream throws ArgumentException when the bytes are not a valid
                        // image. The catch below turns that into the error message.
                        image = Image.FromStream(memStream);
                    }

                    if (image != null)
                    {
                        //Get the File name...
                        selectedResource = Path.GetFileName(loadFile);
                        //We want to apply changes directly to the attribute and set
                        //dirty!
                        //we have to do this since context.Instance && objValue is the same.
                        if (context.Instance is Array)
                        {
                            // With several elements selected, each image or button loads the file
                            // again from its path. The decoded image here only proves that the
                            // file is a readable image.
                            Array elements = (Array)context.Instance;
                            int numElements = elements.Length;
                            if (numElements > 0)
                            {
                                ComponentChangeService changeNotifier = null;
                                aaDesignerPanel designerPanel = null;
                                //send the last element as the attribute owner , since this 
                                //image control is from the last element
                                aaGraphicElement sampleElement = (aaGraphicElement)elements.GetValue(numElements - 1);
                                // The last selected element is the one the grid shows, so it
                                // supplies the designer panel and the change service for the whole
                                // selection.
                                if (sampleElement != null)
                                {
                                    if (sampleElement.ParentContainer != null)
                                    {
                                        designerPanel = (aaDesignerPanel)sampleElement.ParentContainer.Host;
                                    }
                                    if (designerPanel != null)
                                    {
                                        aaGraphicEditorForm editorForm = designerPanel.Host;
                                        if (editorForm != null)
                                        {
                                            EditorServiceProvider serviceProvider = editorForm.ServiceProvider;
                                            if (serviceProvider != null)
                                            {
                                                // The change service is used only to close the undo
                                                // transaction once every element is updated, so the
                                                // edit becomes a single undo step.
                                                changeNotifier = (ComponentChangeService)serviceProvider.GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
                                            }
                                        }
                                    }
                                }
                                for (int iCount = 0; iCount < numElements; iCount++)
                                {
                                    if (memStream != null)
                                    {
                                        // Selected elements that are neither aaImage nor aaButton
                                        // are left unchanged.
                                        if (elements.GetValue(iCount) is aaImage)
                                        {
                                            aaImage imageObject = elements.GetValue(iCount) as aaImage;
                                            if (imageObject != null)
                                            {
                                                imageObject.SetImageData(loadFile);

                                                if (designerPanel != null)
                                                {
                                                    designerPanel.Invalidate(imageObject.VisualBounds);
                                                }
                                            }
                                        }
                                        else if (elements.GetValue(iCount) is aaButton)
                                        {
                                            aaButton buttonObject = elements.GetValue(iCount) as aaButton;
                                            if (buttonObject != null)
                                            {
                                                // Only a property named "UpImage" sets the up image.
                                                // Any other property name sets the down image.
                                                if (context.PropertyDescriptor.Name == "UpImage")
                                                {
                                                    buttonObject.SetImageData(loadFile, true);
                                                }
                                                else
                                                {
                                                    buttonObject.SetImageData(loadFile, false);
                                                }
                                            }
                                        }
                                    }
                                }

                                if (changeNotifier != null)
                                {
                                    // Closing the transaction after the loop groups all the
                                    // element changes into one undo step.
                                    changeNotifier.CloseUndoTransaction();
                                }                                 
                            }
                            // On the multi-select path the image and stream were only used for
                            // checking, so they are released here.
                            if( image != null )
                            {
                                image.Dispose();
                                image = null;
                            }
                            if (memStream != null)
                            {
                                memStream.Close();
                                memStream = null;
                            }
                            // Null is returned because every element was already updated directly.
                            return null;
                        }
                        // Single selection: the decoded image and its open stream are handed to
                        // the element, which then keeps them.
                        if (context.Instance is aaButton)
                        {
                            aaButton buttonObject = context.Instance as aaButton;
                            if (buttonObject != null)
                            {
                                if (context.PropertyDescriptor.Name == "UpImage")
                                {
                                    // Same rule as above: only "UpImage" sets the up image, and
                                    // anything else sets the down image.
                                    buttonObject.SetUpImageData(selectedResource, image, memStream);
                                }
                                else
                                {
                                    buttonObject.SetDownImageData(selectedResource, image, memStream);
                                }
                            }
                        }
                        else if (context.Instance is aaDisplayGraphicContainer)
                        {
                            aaDisplayGraphicContainer displayObject = context.Instance as aaDisplayGraphicContainer;
                            if (displayObject != null)
                            {
                                displayObject.SetImageData(selectedResource, image, memStream);
                            }
                        }
                        else if (context.Instance is aaSymbolGraphicContainer)
                        {
                            aaSymbolGraphicContainer symbolContainer = context.Instance as aaSymbolGraphicContainer;
                            if (symbolContainer != null)
                            {
                                symbolContainer.SetImageData(selectedResource, image, memStream);
                            }
                        }
                        else
                        {
                            // This is the fallback for every other type. If the instance is not an
                            // aaImage, nothing is set, but the image is still returned.
                            aaImage imageElement = context.Instance as aaImage;
                            if (imageElement != null)
                            {
                                imageElement.SetImageData(selectedResource, image, memStream);
                            }
                        }
                        //In this case dont clean up the memory stream and image
                        //as we pass it to the SetImageData method
                        return image; 
                    }
                }
                catch(Exception )
                {
                    // Any failure, such as a missing or locked file or bytes that are not an
                    // image, shows one message and keeps the original value.
                    MessageBox.Show(aaGraphicEditorResource.GetString("Error.CantLoadImageFile"),
                        aaGraphicEditorResource.GetString("GraphicEditor.Caption"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return objValue;
                }
            }
            return objValue;
        }

        /// <summary>
        /// Overrides the Get Edit Style to return a modal dialog
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Overrides the paint value switch to indicate that we want to do the painting ourselves
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // True makes the grid reserve a small swatch beside the value and call PaintValue.
            return true;
        }

        /// <summary>
        /// Overrides the Paint value and draws the image corresponding to the image stored.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            // A null value leaves the swatch empty.
            if (e.Value != null)
            {
                // The image is scaled to fit the swatch bounds. Its aspect ratio is not kept.
                e.Graphics.DrawImage((Image)e.Value, e.Bounds);
            }
            base.PaintValue(e);
        }
    }
}
