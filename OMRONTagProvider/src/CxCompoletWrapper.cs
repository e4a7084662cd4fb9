/*
 * Loads a CIP compolet assembly at run time and drives one controller-specific compolet object
 * through reflection. LoadAssembly records the family string ("NJ", "CJ2" or "NE1S"), creates an
 * instance of the matching compolet type and caches PropertyInfo and MethodInfo handles for its
 * members. Every public property and GetVariableInfo then compares the stored family string and
 * forwards the get, set or call to that family's cached handle only. LoadAssembly must have
 * returned true before these members are used, because the family string and the cached handles
 * are the only state they share.
 */
using System;
using System.Reflection;

namespace OMRONTagProvider
{
    /// <summary>
    /// Each instance serves one family at a time; the handles of the other two families stay null
    /// unless LoadAssembly was also called for them.
    /// </summary>
    class CxCompoletWrapper
    {
        /// <summary>
        /// Forwards to the compolet's ConnectionType property and unboxes the result to int; with
        /// no recognized family the getter returns 0 and the setter does nothing.
        /// </summary>
        public int ConnectionType
        {
            get
            {
                // Stays 0 when _familyType matches none of the three strings, for example before
                // LoadAssembly has run and the field is still null.
                int type = 0;

                if(_familyType == "NJ")
                {
                    type = (int)_njCompoletConnectionType.GetValue(_njCompoletInstance, null);
                }

                if (_familyType == "CJ2")
                {
                    type = (int)_cj2CompoletConnectionType.GetValue(_cj2CompoletInstance, null);
                }

                if (_familyType == "NE1S")
                {
                    type = (int)_ne1sCompoletConnectionType.GetValue(_ne1sCompoletInstance, null);
                }

                return type;
            }
            // The value is boxed and passed to PropertyInfo.SetValue; an exception thrown inside
            // the compolet's own setter reaches the caller wrapped in a TargetInvocationException.
            set
            {
                if (_familyType == "NJ")
                {
                    _njCompoletConnectionType.SetValue(_njCompoletInstance, value, null);
                }

                if (_familyType == "CJ2")
                {
                    _cj2CompoletConnectionType.SetValue(_cj2CompoletInstance, value, null);
                }

                if (_familyType == "NE1S")
                {
                    _ne1sCompoletConnectionType.SetValue(_ne1sCompoletInstance, value, null);
                }

            }
        }

        /// <summary>
        /// Reads or writes the compolet's Active flag; the getter returns false and the setter does
        /// nothing when no family matches.
        /// </summary>
        public bool Active
        {
            get
            {
                bool active = false;

                if (_familyType == "NJ")
                {
                    active = (bool)_njCompoletActive.GetValue(_njCompoletInstance, null);
                }

                if (_familyType == "CJ2")
                {
                    active = (bool)_cj2CompoletActive.GetValue(_cj2CompoletInstance, null);
                }

                if (_familyType == "NE1S")
                {
                    active = (bool)_ne1sCompoletActive.GetValue(_ne1sCompoletInstance, null);
                }

                return active;
            }
            set
            {
                if (_familyType == "NJ")
                {
                    _njCompoletActive.SetValue(_njCompoletInstance, value, null);
                }

                if (_familyType == "CJ2")
                {
                    _cj2CompoletActive.SetValue(_cj2CompoletInstance, value, null);
                }

                if (_familyType == "NE1S")
                {
                    _ne1sCompoletActive.SetValue(_ne1sCompoletInstance, value, null);
                }
            }
        }

        /// <summary>
        /// Invokes the compolet's GetVariableInfo with the name as its only argument and returns
        /// the result as an untyped object, so callers must cast it or reflect on it. An
        /// unrecognized family returns null, which looks the same to callers as a null result from
        /// the call itself.
        /// </summary>
        public object GetVariableInfo(string varname)
        {
            if (_familyType == "NJ")
            {
                // The argument array holds just the variable name, and Invoke matches it against
                // the method's single parameter.
                return _njCompoletGetVariableInfo.Invoke(_njCompoletInstance, new object[] { varname });    
            }

            if (_familyType == "CJ2")
            {
                return _cj2CompoletGetVariableInfo.Invoke(_cj2CompoletInstance, new object[] { varname });
            }

            if (_familyType == "NE1S")
            {
                return _ne1sCompoletGetVariableInfo.Invoke(_ne1sCompoletInstance, new object[] { varname });
            }

            return null;
        }

        /// <summary>
        /// Forwards the compolet's UseRoutePath flag; the getter yields false when no family
        /// matches.
        /// </summary>
        public bool UseRoutePath
        {
            get
            {
                bool routePath = false;

                if (_familyType == "NJ")
                {
                    routePath = (bool)_njCompoletUseRoutePath.GetValue(_njCompoletInstance, null);
                }

                if (_familyType == "CJ2")
                {
                    routePath = (bool)_cj2CompoletUseRoutePath.GetValue(_cj2CompoletInstance, null);
                }

                if (_familyType == "NE1S")
                {
                    routePath = (bool)_ne1sCompoletUseRoutePath.GetValue(_ne1sCompoletInstance, null);
                }

                return routePath;
            }
            set
            {
                if (_familyType == "NJ")
                {
                    _njCompoletUseRoutePath.SetValue(_njCompoletInstance, value, null);
                }

                if (_familyType == "CJ2")
                {
                    _cj2CompoletUseRoutePath.SetValue(_cj2CompoletInstance, value, null);
                }

                if (_familyType == "NE1S")
                {
                    _ne1sCompoletUseRoutePath.SetValue(_ne1sCompoletInstance, value, null);
                }
                
            }
        }

        /// <summary>
        /// Gets or sets the compolet's PeerAddress string; with no matching family the getter
        /// returns an empty string rather than null.
        /// </summary>
        public string PeerAddress
        {
            get
            {
                string peerAddress = "";

                if (_familyType == "NJ")
                {
                    peerAddress = (string)_njCompoletPeerAddress.GetValue(_njCompoletInstance, null);
                }

                if (_familyType == "CJ2")
                {
                    peerAddress = (string)_cj2CompoletPeerAddress.GetValue(_cj2CompoletInstance, null);
                }

                if (_familyType == "NE1S")
                {
                    peerAddress = (string)_ne1sCompoletPeerAddress.GetValue(_ne1sCompoletInstance, null);
                }

                return peerAddress;
            }
            set
            {
                if (_familyType == "NJ")
                {
                     _njCompoletPeerAddress.SetValue(_njCompoletInstance, value, null);
                }

                if (_familyType == "CJ2")
                {
                    _cj2CompoletPeerAddress.SetValue(_cj2CompoletInstance, value, null);
                }

                if (_familyType == "NE1S")
                {
                    _ne1sCompoletPeerAddress.SetValue(_ne1sCompoletInstance, value, null);
                }
            }
        }

        /// <summary>
        /// Mirrors the compolet's IsConnected property; the getter returns false when no family
        /// matches.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                bool isConnected = false;

                if (_familyType == "NJ")
                {
                    isConnected = (bool)_njCompoletIsConnected.GetValue(_njCompoletInstance, null);
                }

                if (_familyType == "CJ2")
                {
                    isConnected = (bool)_cj2CompoletIsConnected.GetValue(_cj2CompoletInstance, null);
                }

                if (_familyType == "NE1S")
                {
                    isConnected = (bool)_ne1sCompoletIsConnected.GetValue(_ne1sCompoletInstance, null);
                }

                return isConnected;
            }
            set
            {
                if (_familyType == "NJ")
                {
                    _njCompoletIsConnected.SetValue(_njCompoletInstance, value, null);
                }

                if (_familyType == "CJ2")
                {
                    _cj2CompoletIsConnected.SetValue(_cj2CompoletInstance, value, null);
                }

                if (_familyType == "NE1S")
                {
                    _ne1sCompoletIsConnected.SetValue(_ne1sCompoletInstance, value, null);
                }

            }
        }

        /// <summary>
        /// Returns the compolet's VariableNames array for any of the three families, or null when
        /// none matches.
        /// </summary>
        public string[] VariableNames
        {
            get
            {
                string[] varNames = null;

                if (_familyType == "NJ")
                {
                    varNames = (string[])_njCompoletVariableNames.GetValue(_njCompoletInstance, null);
                }

                if (_familyType == "CJ2")
                {
                    varNames = (string[])_cj2CompoletVariableNames.GetValue(_cj2CompoletInstance, null);
                }

                if (_familyType == "NE1S")
                {
                    varNames = (string[])_ne1sCompoletVariableNames.GetValue(_ne1sCompoletInstance, null);
                }

                return varNames;
            }
            set
            {
                // The setter exists only to reject writes, so any assignment throws.
                throw new InvalidOperationException("Variable name is read only");
            }
        }

        /// <summary>
        /// Only the NJ family has SystemVariableNames: CJ2 and NE1S throw
        /// InvalidOperationException, and an unrecognized family returns null. Callers should check
        /// the family first, in line with the configuration form, which disables system tags for
        /// every model except NJ/NX.
        /// </summary>
        public string[] SystemVariableNames
        {
            get
            {
                string[] varNames = null;

                if (_familyType == "NJ")
                {
                    varNames = (string[])_njCompoletSystemVariableNames.GetValue(_njCompoletInstance, null);
                }

                if (_familyType == "CJ2")
                {
                    throw new InvalidOperationException("There is no SystemVariableNames for CJ2");
                }

                if (_familyType == "NE1S")
                {
                    throw new InvalidOperationException("There is no SystemVariableNames for NJ1S");
                }

                return varNames;
            }
            set
            {
                throw new InvalidOperationException("Variable name is read only");
            }
        }

        /// <summary>
        /// Loads the compolet assembly by its full strong name, then, for the given family, looks
        /// up the compolet type, creates it with its parameterless constructor and caches each
        /// member handle in turn. Returns false at the first lookup that yields null and on any
        /// exception, such as the assembly not being found; handles after that point stay unset.
        /// Any other family string loads the assembly, binds nothing and still returns true.
        /// </summary>
        public bool LoadAssembly(string plcFamilyType)
        {
            // Stored before the try block, so a failed load still leaves the properties
            // dispatching on this family.
            _familyType = plcFamilyType;
            try
            {
                // Assembly.Load throws rather than returning null when the assembly cannot be
                // resolved; the catch below turns that into false.
                _assembly = Assembly.Load("CIPCompolet, Version=1.0.0.0 , Culture=neutral, PublicKeyToken=f3505d5782c23c5d");

                if (_assembly == null)
                {
                    return false;
                }

                if (plcFamilyType == "NJ")
                {
                        // The type is looked up by its namespace-qualified name; GetType returns
                        // null if the assembly has no such type.
                        _njCompoletClass = _assembly.GetType("OMRON.Compolet.CIP.NJCompolet");
                        if (_njCompoletClass == null)
                        {
                            return false;
                        }
                        // Activator.CreateInstance needs a public parameterless constructor;
                        // without one it throws, and the catch turns that into false.
                        _njCompoletInstance = Activator.CreateInstance(_njCompoletClass);
                        if (_njCompoletInstance == null)
                        {
                            return false;
                        }
                        // GetProperty finds a public property by exact name; a missing one returns
                        // null and ends the load with false.
                        _njCompoletPeerAddress = _njCompoletClass.GetProperty("PeerAddress");
                        if (_njCompoletPeerAddress == null)
                        {
                            return false;
                        }
                        _njCompoletUseRoutePath = _njCompoletClass.GetProperty("UseRoutePath");
                        if (_njCompoletUseRoutePath == null)
                        {
                            return false;
                        }
                        _njCompoletConnectionType = _njCompoletClass.GetProperty("ConnectionType");
                        if (_njCompoletConnectionType == null)
                        {
                            return false;
                        }
                        _njCompoletActive = _njCompoletClass.GetProperty("Active");
                        if (_njCompoletActive == null)
                        {
                            return false;
                        }
                        _njCompoletVariableNames = _njCompoletClass.GetProperty("VariableNames");
                        if (_njCompoletActive == null)
                        {
                            return false;
                        }
                        _njCompoletSystemVariableNames = _njCompoletClass.GetProperty("SystemVariableNames");
                        if (_njCompoletSystemVariableNames == null)
                        {
                            return false;
                        }
                        _njCompoletIsConnected = _njCompoletClass.GetProperty("IsConnected");
                        if (_njCompoletIsConnected == null)
                        {
                            return false;
                        }

                        // GetMethod by name alone throws AmbiguousMatchException if the type has
                        // several overloads of GetVariableInfo; the catch then returns false.
                        _njCompoletGetVariableInfo = _njCompoletClass.GetMethod("GetVariableInfo");
                        if (_njCompoletGetVariableInfo == null)
                        {
                            return false;
                        }
                }

                // The CJ2 branch binds the same members as NJ except SystemVariableNames, which is
                // never looked up for this family.
                if (plcFamilyType == "CJ2")
                {
                    _cj2CompoletClass = _assembly.GetType("OMRON.Compolet.CIP.CJ2Compolet");
                    if (_cj2CompoletClass == null)
                    {
                        return false;
                    }
                    _cj2CompoletInstance = Activator.CreateInstance(_cj2CompoletClass);
                    if (_cj2CompoletInstance == null)
                    {
                        return false;
                    }
                    _cj2CompoletPeerAddress = _cj2CompoletClass.GetProperty("PeerAddress");
                    if (_cj2CompoletPeerAddress == null)
                    {
                        return false;
                    }
                    _cj2CompoletUseRoutePath = _cj2CompoletClass.GetProperty("UseRoutePath");
                    if (_cj2CompoletUseRoutePath == null)
                    {
                        return false;
                    }
                    _cj2CompoletConnectionType = _cj2CompoletClass.GetProperty("ConnectionType");
                    if (_cj2CompoletConnectionType == null)
                    {
                        return false;
                    }
                    _cj2CompoletActive = _cj2CompoletClass.GetProperty("Active");
                    if (_cj2CompoletActive == null)
                    {
                        return false;
                    }
                    _cj2CompoletVariableNames = _cj2CompoletClass.GetProperty("VariableNames");
                    if (_cj2CompoletActive == null)
                    {
                        return false;
                    }

                    _cj2CompoletIsConnected = _cj2CompoletClass.GetProperty("IsConnected");
                    if (_cj2CompoletIsConnected == null)
                    {
                        return false;
                    }

                    _cj2CompoletGetVariableInfo = _cj2CompoletClass.GetMethod("GetVariableInfo");
                    if (_cj2CompoletGetVariableInfo == null)
                    {
                        return false;
                    }
                }

                // NE1S binds the same member set as CJ2, again without SystemVariableNames.
                if (plcFamilyType == "NE1S")
                {
                    _ne1sCompoletClass = _assembly.GetType("OMRON.Compolet.CIP.NE1SCompolet");
                    if (_ne1sCompoletClass == null)
                    {
                        return false;
                    }
                    _ne1sCompoletInstance = Activator.CreateInstance(_ne1sCompoletClass);
                    if (_ne1sCompoletInstance == null)
                    {
                        return false;
                    }
                    _ne1sCompoletPeerAddress = _ne1sCompoletClass.GetProperty("PeerAddress");
                    if (_ne1sCompoletPeerAddress == null)
                    {
                        return false;
                    }
                    _ne1sCompoletUseRoutePath = _ne1sCompoletClass.GetProperty("UseRoutePath");
                    if (_ne1sCompoletUseRoutePath == null)
                    {
                        return false;
                    }
                    _ne1sCompoletConnectionType = _ne1sCompoletClass.GetProperty("ConnectionType");
                    if (_ne1sCompoletConnectionType == null)
                    {
                        return false;
                    }
                    _ne1sCompoletActive = _ne1sCompoletClass.GetProperty("Active");
                    if (_ne1sCompoletActive == null)
                    {
                        return false;
                    }
                    _ne1sCompoletVariableNames = _ne1sCompoletClass.GetProperty("VariableNames");
                    if (_ne1sCompoletActive == null)
                    {
                        return false;
                    }

                    _ne1sCompoletIsConnected = _ne1sCompoletClass.GetProperty("IsConnected");
                    if (_ne1sCompoletIsConnected == null)
                    {
                        return false;
                    }

                    _ne1sCompoletGetVariableInfo = _ne1sCompoletClass.GetMethod("GetVariableInfo");
                    if (_ne1sCompoletGetVariableInfo == null)
                    {
                        return false;
                    }
                }


            }
            catch(Exception e)
            {
                // Any exception from loading, instance creation or member lookup becomes false,
                // and the exception itself is discarded.
                return false;
            }

            // Reached when every lookup for the chosen family succeeded, or when the family
            // matched none of the three branches.
            return true;
        }

        //COMPOLET TYPE == NJ
        private Assembly _assembly;
        /// <summary>
        /// Family string set in LoadAssembly; every member compares it against "NJ", "CJ2" and
        /// "NE1S" using exact, case-sensitive string equality.
        /// </summary>
        private string _familyType;
        /// <summary>
        /// NJ compolet type resolved from the assembly, used during LoadAssembly to create the
        /// instance and find its members.
        /// </summary>
        private Type _njCompoletClass;
        /// <summary>
        /// Live NJ compolet object created by LoadAssembly and the target object for every NJ
        /// handle below.
        /// </summary>
        public object _njCompoletInstance;
        private PropertyInfo _njCompoletPeerAddress;
        private PropertyInfo _njCompoletUseRoutePath;
        private PropertyInfo _njCompoletConnectionType;
        private PropertyInfo _njCompoletActive;
        private PropertyInfo _njCompoletVariableNames;
        private PropertyInfo _njCompoletSystemVariableNames;
        /// <summary>
        /// A MethodInfo rather than a PropertyInfo because GetVariableInfo is called with an
        /// argument through Invoke.
        /// </summary>
        private MethodInfo _njCompoletGetVariableInfo;
        private PropertyInfo _njCompoletIsConnected;

        //COMPOLET TYPE==CJ2
        private Type _cj2CompoletClass;
        /// <summary>
        /// Live CJ2 compolet object and the target object for all CJ2 handles.
        /// </summary>
        public object _cj2CompoletInstance;
        private PropertyInfo _cj2CompoletPeerAddress;
        private PropertyInfo _cj2CompoletUseRoutePath;
        private PropertyInfo _cj2CompoletConnectionType;
        private PropertyInfo _cj2CompoletActive;
        private PropertyInfo _cj2CompoletVariableNames;
        private MethodInfo _cj2CompoletGetVariableInfo;
        private PropertyInfo _cj2CompoletIsConnected;

        //COMPOLET TYPE == NE1S
        private Type _ne1sCompoletClass;
        /// <summary>
        /// Live NE1S compolet object and the target object for all NE1S handles.
        /// </summary>
        public object _ne1sCompoletInstance;
        private PropertyInfo _ne1sCompoletPeerAddress;
        private PropertyInfo _ne1sCompoletUseRoutePath;
        private PropertyInfo _ne1sCompoletConnectionType;
        private PropertyInfo _ne1sCompoletActive;
        private PropertyInfo _ne1sCompoletVariableNames;
        private MethodInfo _ne1sCompoletGetVariableInfo;
        private PropertyInfo _ne1sCompoletIsConnected;
    }
}
