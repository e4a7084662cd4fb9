/*
 * Holds one property definition and renders it as a single XML Property element string through
 * ToString.
 */
using System;

namespace CalroRel.Util
{
    class TrendPointProperty
    {
        private string _name;
        private string _expression;
        private bool _writable;
        private int _security;
        private bool _isStringExpression;

        /// <summary>
        /// Optional arguments default to a writable, non-string property with security level 0.
        /// </summary>
        public TrendPointProperty(string name, string expression, bool writable = true, bool isStringExpression = false, int security = 0)
        {
            _name = name;
            _expression = expression;
            _writable = writable;
            _security = security;
            _isStringExpression = isStringExpression;
        }

        private string _template = "<Property><Name>{0}</Name><Expression>{1}</Expression><Writable>{2}</Writable><Security>{3}</Security><IsStringExpression>{4}</IsStringExpression></Property>";
        public override string ToString()
        {
            // Booleans are lowercased because bool.ToString yields True or False, so the defaults
            // give <Writable>true</Writable> and <IsStringExpression>false</IsStringExpression>.
            return string.Format(_template, _name, _expression, _writable.ToString().ToLower(), _security, _isStringExpression.ToString().ToLower());
        }
    }
}
