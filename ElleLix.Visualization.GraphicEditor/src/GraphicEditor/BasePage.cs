using System;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace ElleLix.Visualization.GraphicEditor
{ 
    /// <summary>
    /// The base user control for all other user control used in associate wizard
    /// </summary>
    public class BasePage : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Declared without a CharSet, so these bind to the ANSI entry points and strings cross as
        /// single-byte text. CommonPage2 relies on this when it reads the section buffer one byte
        /// at a time.
        /// </summary>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key,
            string def, System.Text.StringBuilder retVal, int size,
            string filePath);

        [DllImport("kernel32.dll")]
        public static extern bool WritePrivateProfileString(string lpAppName, 
            string lpKeyName, string lpString, string lpFileName);

        [DllImport("kernel32.dll")]
        public static extern UInt32 GetPrivateProfileSection (string lpAppName,
            IntPtr lpReturnedString, UInt32 nSize, string lpFileName);


        /// <summary>
        /// constructor
        /// </summary>
        internal BasePage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Dispose() inherited 
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required by InitializeComponent()
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources =
                new System.Resources.ResourceManager(typeof(BasePage));
            this.AccessibleDescription =
                resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin =
                ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize =
                ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage =
                ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "BasePage";
            this.RightToLeft =
                ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
        }
        
        #region internal variables
        /// <summary>
        /// Set by each derived constructor; the dialog's navigation switches on it.
        /// </summary>
        internal PageType ThisPageType { get { return m_myPageType; } }

        internal IAssociateItAppContainer Container { get { return m_container; } set { m_container = value; } }

        /// <summary>
        /// True once the base OnPageLoading has run for this page.
        /// </summary>
        internal bool PageInitialized { get { return m_bPageInitialized; } }

        /// <summary>
        /// property to check whether the page has valid data.
        /// </summary>
        internal virtual bool IsValidCurrentData
        {
            // Decides whether Next is enabled. ValidateData is checked again when Next is clicked.
            get
            {
                return true;
            }
        }

        #endregion

        #region internal methods
        /// <summary>
        /// This method will be called to validate the data input on the page. Derived classes can
        /// overide this to validate view application data.
        /// </summary>
        /// <returns></returns>
        internal virtual bool ValidateData()
        {
            return true;
        }


        /// <summary>
        /// This method is to call each time a new page is entered. It will be override by certain pages.
        /// </summary>
        internal virtual void OnPageLoading()
        {
            m_bPageInitialized = true;
        }          
        #endregion

        protected bool m_bPageInitialized;
        protected PageType m_myPageType;
        protected IAssociateItAppContainer m_container;

        private System.ComponentModel.Container components = null;
    }
}
