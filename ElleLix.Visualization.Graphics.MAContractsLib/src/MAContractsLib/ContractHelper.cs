/*
 * Resolves contract interfaces to implementation types named by assembly and type name, and builds
 * instances of them by reflection. The static constructor copies the default mapping from
 * NameConstants.TypeMapping into defaultImplementationInfo. CreateInstance and GetStaticInstance
 * look a contract up there and pass the names on to the ByType methods. CreateInstanceByType
 * builds a new object on every call through the cached GetType. GetStaticInstanceByType keeps one
 * object per assembly-and-type key and returns it on later calls. Both caches share
 * typeMappingLock, and a ProcessExit handler disposes the kept objects and drops both caches.
 */
using System;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.Graphics.MAContractsLib
{
    #region Public Methods
    public static class ContractHelper
    {
        #region Member Variables
        /// <summary>
        /// Keyed by GetKey's "assembly||type" string and compared ignoring case. Only types that
        /// were found are stored, so a failed lookup goes back to reflection on the next call.
        /// </summary>
        private static Dictionary<string, Type> typeMapping = new Dictionary<string, System.Type>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Holds one shared object per assembly-and-type key; GetStaticInstanceByType fills it and
        /// the exit handler disposes it.
        /// </summary>
        private static Dictionary<string, IContract> staticContractMapping = new Dictionary<string, IContract>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps a contract's full type name to a two-element array of trimmed assembly name and
        /// type name; only the static constructor writes to it.
        /// </summary>
        private static Dictionary<string, string[]> defaultImplementationInfo = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Guards typeMapping and staticContractMapping, including the reflection and construction
        /// done while filling them.
        /// </summary>
        private static object typeMappingLock = new object();
        #endregion

        #region Construction/Destruction
        static ContractHelper()
        {
            // Each row of the two-dimensional table is read as contract type, assembly name and
            // type name; GetUpperBound(0) is the last row index, so every row is visited.
            for (int i = 0; i <= NameConstants.TypeMapping.GetUpperBound(0); i++)
            {
                var contractType = NameConstants.TypeMapping[i, 0] as Type;
                var assemblyName = NameConstants.TypeMapping[i, 1] as string;
                var typeName = NameConstants.TypeMapping[i, 2] as string;

                // A row is skipped when its first cell is not a Type or when either name is null
                // or empty.
                if (contractType != null && !string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
                {
                    var key = contractType.FullName;
                    // When two rows name the same contract, the first row is kept and later ones
                    // are ignored.
                    if (!defaultImplementationInfo.ContainsKey(key))
                    {
                        defaultImplementationInfo.Add(key, new string[2]
                        {
                            assemblyName.Trim(),
                            typeName.Trim()
                        });
                    }
                }
            }

            // On process exit each kept instance that implements IDisposable is disposed, then
            // both caches are cleared and set to null; defaultImplementationInfo is left as it is.
            AppDomain.CurrentDomain.ProcessExit += (_, __) =>
            {
                lock (typeMappingLock)
                {
                    
                    foreach (var key in staticContractMapping.Keys)
                    {
                        // A failing Dispose is swallowed so that the remaining instances still get
                        // disposed.
                        try
                        {
                            var disposable = staticContractMapping[key] as IDisposable;
                            if (disposable != null)
                            {
                                disposable.Dispose();
                            }
                        }
                        catch
                        {
                            //Just ignore exception when dispose.
                        }
                    }

                    typeMapping.Clear();
                    typeMapping = null;

                    staticContractMapping.Clear();
                    staticContractMapping = null;
                }
            };
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns true with the trimmed names registered for T's full name, or false with both
        /// outs set to null when T has no row in the table.
        /// </summary>
        public static bool GetDefaultImplementationInfo<T>(out string assemblyName, out string typeName) where T : IContract
        {
            string key = typeof(T).FullName;

            if(defaultImplementationInfo.ContainsKey(key))
            {
                string[] info = defaultImplementationInfo[key];
                if(info.Length >= 2)
                {
                    assemblyName = info[0].Trim();
                    typeName = info[1].Trim();
                    return true;
                }
            }

            assemblyName = null;
            typeName = null;

            return false;
        }

        /// <summary>
        /// Returns null for a null or empty name. Otherwise the first successful lookup for a key
        /// is cached, so loading happens once per pair; GetType("Asm", "Ns.Foo") and GetType("asm",
        /// "Ns.Foo") share one entry because keys ignore case.
        /// </summary>
        public static Type GetType(string assemblyName, string typeName)
        {
            if(string.IsNullOrEmpty(assemblyName) || string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            var key = GetKey(assemblyName, typeName);

            lock (typeMappingLock)
            {
                if (typeMapping.ContainsKey(key))
                {
                    return typeMapping[key];
                }

                Type type = GetTypeFromReflection(assemblyName, typeName);

                if (type == null)
                {
                    return type;
                }

                if (!typeMapping.ContainsKey(key))
                {
                    typeMapping.Add(key, type);
                }
                return type;
            }
        }

        /// <summary>
        /// Builds a fresh default implementation of T on each call; throws ArgumentException when T
        /// has no registered default.
        /// </summary>
        public static T CreateInstance<T>(params object[] args) where T : IContract
        {
            if (!GetDefaultImplementationInfo<T>(out var assemblyName, out var typeName))
            {
                throw new ArgumentException("Cannot get default implementation assembly and type name. Contract Name: " + typeof(T).FullName);
            }

            return CreateInstanceByType<T>(assemblyName, typeName, args);
        }

        /// <summary>
        /// Returns the one shared default implementation of T, creating it on first use; throws
        /// ArgumentException when T has no registered default.
        /// </summary>
        public static T GetStaticInstance<T>(params object[] args) where T : IContract
        {
            if (!GetDefaultImplementationInfo<T>(out var assemblyName, out var typeName))
            {
                throw new ArgumentException("Cannot get default implementation assembly and type name. Contract Name: " + typeof(T).FullName);
            }

            return GetStaticInstanceByType<T>(assemblyName, typeName, args);
        }

        /// <summary>
        /// Resolves the type through the cached GetType. Throws ArgumentException when the type
        /// cannot be found, writing "NULL" in the message for a null name.
        /// </summary>
        public static T CreateInstanceByType<T>(string assemblyName, string typeName, params object[] args) where T : IContract
        {
            Type type = ContractHelper.GetType(assemblyName, typeName);
            if (type == null)
            {
                throw new ArgumentException("Cannot get type from assembly name: " + (assemblyName ?? "NULL") + " with type name: " + (typeName ?? "NULL"));
            }

            return CreateInstanceFromReflection<T>(type, args);
        }

        /// <summary>
        /// Loads the type through GetTypeFromReflection without consulting typeMapping. The args
        /// are used only when the object is first created; later calls with the same key return the
        /// kept object whatever args they pass.
        /// </summary>
        public static T GetStaticInstanceByType<T>(string assemblyName, string typeName, params object[] args) where T : IContract
        {
            if (string.IsNullOrEmpty(assemblyName) || string.IsNullOrEmpty(typeName))
            {
                throw new ArgumentException("Cannot get type from assembly name: " + (assemblyName ?? "NULL") + " with type name: " + (typeName ?? "NULL"));
            }

            var key = GetKey(assemblyName, typeName);

            // Lookup, reflection and the constructor call all run under typeMappingLock, so other
            // threads calling GetType or this method wait until the object is built.
            lock (typeMappingLock)
            {
                if (staticContractMapping.ContainsKey(key))
                {
                    // The kept object is cast to T, so asking for the same key with an unrelated T
                    // throws InvalidCastException.
                    return (T)staticContractMapping[key];
                }

                Type type = GetTypeFromReflection(assemblyName, typeName);
                if (type == null)
                {
                    throw new ArgumentException("Cannot get type from assembly name: " + (assemblyName ?? "NULL") + " with type name: " + (typeName ?? "NULL"));
                }

                T result = CreateInstanceFromReflection<T>(type, args);

                if (!staticContractMapping.ContainsKey(key))
                {
                    staticContractMapping.Add(key, result);
                }
                else
                {
                    staticContractMapping[key] = result;
                }

                return result;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Chooses a public constructor by the runtime types of args. With null args,
        /// Activator.CreateInstance uses the parameterless constructor. Otherwise an exact
        /// signature match is tried first. Failing that, it calls the first constructor from
        /// GetConstructors whose leading parameters accept the args and whose remaining parameters
        /// all have defaults, appending those defaults. If none fits, Activator.CreateInstance does
        /// its own binding. Every element of args must be non-null, since its GetType is called.
        /// </summary>
        private static T CreateInstanceFromReflection<T>(Type type, params object[] args)
        {
            if(args == null)
            {
                return (T)Activator.CreateInstance(type, args);
            }

            var paramTypes =
                args.Select(arg => { return arg.GetType(); }).ToArray();
            var constructorInfo = type.GetConstructor(paramTypes);
            
            if(constructorInfo != null)
            {
                return (T)constructorInfo.Invoke(args);
            }
            else
            {
                // Example: for a constructor (string name, int size = 4) and args { "a" }, no
                // exact (string) constructor exists. The first parameter accepts string and
                // missingParamIndex ends at 1. The default 4 for size is then appended, so the
                // call is ("a", 4).
                foreach(var candidateConstructor in type.GetConstructors())
                {
                    var parameters = candidateConstructor.GetParameters();

                    if(parameters.Length < paramTypes.Length)
                    {
                        continue;
                    }

                    bool isMatch = true;
                    int missingParamIndex = 0;
                    // After this loop missingParamIndex equals args.Length, which is the index of
                    // the first parameter that args does not supply.
                    for (; missingParamIndex < paramTypes.Length; missingParamIndex++)
                    {
                        // IsAssignableFrom also accepts an argument that fits a parameter only
                        // through an interface.
                        if(paramTypes[missingParamIndex] != parameters[missingParamIndex].ParameterType &&
                            !parameters[missingParamIndex].ParameterType.IsAssignableFrom(paramTypes[missingParamIndex]))
                        {
                            isMatch = false;
                            break;
                        }
                    }

                    if(!isMatch)
                    {
                        continue;
                    }

                    var list = new List<object>(args);
                    if (parameters.Length > missingParamIndex)
                    {
                        for (int i = missingParamIndex; i < parameters.Length; i++)
                        {
                            // Any trailing parameter without a default rules this constructor out.
                            // DefaultValue is used, falling back to RawDefaultValue when
                            // DefaultValue is null.
                            if (!parameters[i].HasDefaultValue)
                            {
                                isMatch = false;
                                break;
                            }

                            //Add constructor missing parameter
                            list.Add(parameters[i].DefaultValue != null ? parameters[i].DefaultValue : parameters[i].RawDefaultValue);
                        }
                    }

                    if (isMatch)
                    {
                        return (T)candidateConstructor.Invoke(list.ToArray());
                    }                    
                }
            }

            return (T)Activator.CreateInstance(type, args);
        }

        /// <summary>
        /// Joins the names with "||" into the key that both caches use.
        /// </summary>
        private static string GetKey(string assemblyName, string typeName)
        {
            return assemblyName + "||" + typeName;
        }

     
        /// <summary>
        /// Loads the assembly by name and looks the type up by its full name. Any exception, such
        /// as an assembly that cannot be found, gives null, and so does a missing type.
        /// </summary>
        private static Type GetTypeFromReflection(string assemblyName, string typeName)
        {
            try
            {
                Assembly assembly = Assembly.Load(assemblyName);
                if (assembly == null)
                {
                    return null;
                }

                Type type = assembly.GetType(typeName);
                if (type == null)
                {
                    return null;
                }
                return type;
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
    #endregion
}
