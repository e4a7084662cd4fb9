/*
 * A dialog that asks for the name of a new object, labelled with the object kind passed to the
 * constructor. It closes with DialogResult true only when the shared MobileNewValidationRule
 * delegate accepts the typed name.
 */
namespace WPFDocument.MobileAccess
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class DlgNew : Window
    {
        private string _objName;
        private string _newObjName = "";

        public DlgNew(string objName)
        {
            _objName = objName;
            InitializeComponent();
            TxtObjectName.SelectAll();
        }

        public string WindowTitle
        {
            get { return "New "+_objName; }
        }

        public string TextBoxLabel
        {
            get { return _objName + " name:"; }
        }

        public string NewObjectName
        {
            get { return _newObjName; }
            set
            {
                _newObjName = value;
                // A non-empty preset name hides the LblTypeName label.
                if (value != null && value.Length > 0)
                    LblTypeName.Visibility = Visibility.Hidden;
            }
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            string errorMessage;
            // ValidateMethod is a static delegate that must be assigned before Add is clicked. A
            // failure leaves the dialog open with focus back on the name box.
            bool valResult = MobileNewValidationRule.ValidateMethod(TxtObjectName.Text, out errorMessage);
            if (!valResult)
            {
                MessageBox.Show(errorMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                TxtObjectName.Focus();
                return;
            }
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
