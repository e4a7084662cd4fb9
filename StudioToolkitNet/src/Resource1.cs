using System;

namespace StudioToolkitNet
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resource1
    {
        // Fields
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        // Properties
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (Object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp0 = new System.Resources.ResourceManager("StudioToolkitNet.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp0;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static String screen
        {
            get
            {
                return ResourceManager.GetString("screen", resourceCulture);
            }
        }
    }
}
