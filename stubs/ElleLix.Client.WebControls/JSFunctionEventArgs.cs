// Stand-in for the product's embedded browser control: the arguments of a call the page makes to a registered function.
using System;
using System.Collections.Generic;

namespace ElleLix.Client.WebControls
{
    public class JSFunctionEventArgs : EventArgs
    {
        public JSFunctionEventArgs(IList<object> arguments)
        {
            this.Arguments = arguments;
        }

        public IList<object> Arguments { get; }
    }
}
