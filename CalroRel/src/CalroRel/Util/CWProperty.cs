/*
 * Holds one named property (an expression plus writable, security and string-expression settings)
 * and renders it as a single <Property> XML element, ready to be concatenated with others.
 */
using System;

namespace CalroRel.Util
{
    class CWProperty
    {
        string _name;
        string _expression;
        bool _writable;
        int _security;
        bool _isStringExpression;
        string _template = "<Property><Name>{0}</Name><Expression>{1}</Expression><Writable>{2}</Writable><Security>{3}</Security><IsStringExpression>{4}</IsStringExpression></Property>";

        public CWProperty(string name, string expression, bool writable = true, bool isStringExpression = false, int security = 0)
        {
            _name = name;
            _expression = expression;
            _writable = writable;
            _security = security;
            _isStringExpression = isStringExpression;
        }

        public override string ToString()
        {
            // Name and expression are XML-escaped, so a<b is written as a&lt;b. Booleans are
            // written as lowercase true or false, and security as a plain integer.
            return string.Format(_template, System.Security.SecurityElement.Escape(_name), System.Security.SecurityElement.Escape(_expression), _writable.ToString().ToLower(), _security, _isStringExpression.ToString().ToLower());
        }
    }
}
