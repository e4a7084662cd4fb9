/*
 * Holds one add-on instruction's name and the parameter or local tag entries parsed for it.
 */
using System.Collections.Generic;

namespace Logix5000TagProvider.DataStructures
{
    class AddOnInstructionsStructure
    {
        public string Name { get; set; }
        public IList<Parameter> ParameterList;
    }
}
