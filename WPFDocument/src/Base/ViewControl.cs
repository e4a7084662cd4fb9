/*
 * Hosts a control created by reflection from a named assembly in the same folder as the calling
 * assembly, and exposes that control as an IDocumentControl.
 */
namespace WPFDocument.Base
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows;

    public partial class ViewControl : System.Windows.Controls.UserControl
    {
        private IDocumentControl _control;

        public ViewControl(string assemblyName, string controlName, object[] args)
        {
            InitializeComponent();

            string callerLocation = Assembly.GetCallingAssembly().Location;
            string path = Path.GetDirectoryName(callerLocation);
            Assembly loadedAssembly = System.Reflection.Assembly.LoadFrom(Path.Combine(path, assemblyName));
            
            Type controlType = loadedAssembly.GetType(controlName);

            // The control type needs a public constructor whose single parameter matches args'
            // runtime type, normally object[]. The whole of args is passed as that one argument.
            ConstructorInfo ctor = controlType.GetConstructor(new Type[] { args.GetType() });
            UIElement control = ctor.Invoke(new object[] { args }) as UIElement;
            GridControl.Children.Add(control);
            // Document is null when the created control does not implement IDocumentControl.
            this._control = control as IDocumentControl;
        }

        public IDocumentControl Document
        {
            get { return this._control; }
        }
    }
}
