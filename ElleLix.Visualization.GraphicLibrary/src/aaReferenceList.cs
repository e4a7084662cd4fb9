/*
 * Keeps a table of named references, each mapped to an aaReferenceStruct holding the name, its old
 * and new string, its required type, its DatasourceType flags and every object added with it. The
 * Add overloads merge a repeated name into one entry: the object is appended to the entry's list,
 * the type is replaced unless UNKNOWN and DatasourceType flags are OR-ed together. Because entries
 * are structs, a changed entry must be written back into the table, which the merging paths and
 * AddWKCIndex do. Clone gives a separate table whose calling lists are new lists holding the same
 * objects; Dispose empties and drops the table.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using ElleLix.Diagnostics;

    using System;
    using System.Collections;

    public class aaReferenceList : IDisposable, ICloneable
    {
        // member variables

        private Hashtable m_ReferenceList;

        /// <summary>
        /// Kind of text substitution this list serves; starts as Tag and is carried over by Clone.
        /// </summary>
        TextSubstitutionRequestType m_requesttype;

        //constructor
        internal aaReferenceList()
        {

            m_ReferenceList = new System.Collections.Hashtable();
            this.m_requesttype = TextSubstitutionRequestType.Tag;
        }
        /// <summary>
        /// Dispose suppresses finalization, so this runs only when Dispose was skipped; it just
        /// logs the type.
        /// </summary>
        ~aaReferenceList()
        {
            aaVisLogger.LogDisposeError(this.GetType());
        }
        public void Dispose()
        {
            if (m_ReferenceList != null)
            {
                // Clearing before dropping also empties the table for any caller still holding it
                // through Referencelist or GetReferenceList.
                m_ReferenceList.Clear();
                m_ReferenceList = null;
            }
            GC.SuppressFinalize(this);
        }

        // properties

        internal int Count
        {
            // Reads the table directly, so it needs the table that Dispose sets to null.
            get
            {
                return m_ReferenceList.Count;
            }
        }

        internal TextSubstitutionRequestType RequestType
        {
            get
            {
                return m_requesttype;
            }
            set
            {
                this.m_requesttype = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole table; Clone uses it to install its copy.
        /// </summary>
        internal System.Collections.Hashtable Referencelist
        {
            get { return this.m_ReferenceList; }
            set { this.m_ReferenceList = value; }
        }

        /// <summary>
        /// Unlike the other string overloads, the key is the name exactly as given, not
        /// upper-cased, and no type or DatasourceType is recorded; returns false when the table is
        /// gone or an exception was logged.
        /// </summary>
        internal bool AddTextString(string ReferenceName, object ObjectToCall)
        {
            try
            {
                String key = ReferenceName;

                aaReferenceStruct substituteStruct;

                if (m_ReferenceList != null)
                {
                    //Check the list..does it already contain it
                    if (this.m_ReferenceList.Contains(key))
                    {
                        //Add the object, and update the dictionary
                        substituteStruct = (aaReferenceStruct)this.m_ReferenceList[key];
                        // The list is a reference, so appending reaches the stored entry, but the
                        // struct read from the table is a copy, so it is removed and added back.
                        substituteStruct.ObjectCallingList.Add(ObjectToCall);
                        this.m_ReferenceList.Remove(key);
                        this.m_ReferenceList.Add(key, substituteStruct);
                    }
                    else
                    {
                        //Not contained, add and create the arraylist, and create the entry.
                        substituteStruct = new aaReferenceStruct();
                        substituteStruct.ObjectCallingList = new ArrayList();
                        // A new entry starts with old, new and reference name all equal to the
                        // given name, and not dirty.
                        substituteStruct.NewString = ReferenceName;
                        substituteStruct.OldString = ReferenceName;
                        substituteStruct.ReferenceName = ReferenceName;
                        substituteStruct.ObjectCallingList.Add(ObjectToCall);
                        substituteStruct.dirty = false;

                        substituteStruct.IsNamespaceAdded = false;

                        m_ReferenceList.Add(key, substituteStruct);
                    }
                    return true;
                }
            }
            catch (Exception exc)
            {
                // ignoring for this version
                Logger.LogError(String.Format("Error: '{0}' failed for the following reason: '{1}'",
                                this.GetType().FullName, exc.ToString()));
                return false;
            }
            return false;
        }

        /// <summary>
        /// Shorthand for the four-argument overload with DotNetDataConnection as the
        /// DatasourceType.
        /// </summary>
        internal bool Add(string ReferenceName, object ObjectToCall, RequiredType type)
        {
            return this.Add(ReferenceName, ObjectToCall, type, TextSubstitutionDataType.DotNetDataConnection);
        }

        /// <summary>
        /// Stores a ready-made entry under its ReferenceName unchanged; an existing key is left as
        /// it is and still reports true. A null name or a disposed table throws, which is caught
        /// and returned as false.
        /// </summary>
        internal bool Add(aaReferenceStruct reference)
        {
            try
            {
                if (!this.m_ReferenceList.Contains(reference.ReferenceName))
                    this.m_ReferenceList.Add(reference.ReferenceName, reference);

                return true;
            }
            catch
            {
                return false;
            }
        }

        internal bool Add(string ReferenceName, object ObjectToCall, RequiredType type, TextSubstitutionDataType dstype)
        {
            try
            {
                // Keys are upper-cased under current culture rules, so "Tag1" and "TAG1" share one
                // entry while ReferenceName keeps the first spelling.
                String key = ReferenceName.ToUpper();

                aaReferenceStruct substituteStruct;

                if (m_ReferenceList != null)
                {
                    //Check the list..does it already contain it
                    if (this.m_ReferenceList.Contains(key))
                    {
                        //Add the object, and update the dictionary
                        substituteStruct = (aaReferenceStruct)this.m_ReferenceList[key];
                        // UNKNOWN never overwrites a stored type; any other type replaces it, so
                        // the last known type added wins.
                        if (type != RequiredType.UNKNOWN)
                        {
                            substituteStruct.type = type;
                        }
                        // Flags accumulate: an entry added with kind A and again with kind B then
                        // holds A | B.
                        substituteStruct.DatasourceType = substituteStruct.DatasourceType | dstype;
                        substituteStruct.ObjectCallingList.Add(ObjectToCall);
                        // Without this write-back the changed type and DatasourceType on the
                        // struct copy would be lost.
                        this.m_ReferenceList.Remove(key);
                        this.m_ReferenceList.Add(key, substituteStruct);
                    }
                    else
                    {
                        //Not contained, add and create the arraylist, and create the entry.
                        substituteStruct = new aaReferenceStruct();
                        substituteStruct.ObjectCallingList = new ArrayList();
                        substituteStruct.NewString = ReferenceName;
                        substituteStruct.OldString = ReferenceName;
                        substituteStruct.ReferenceName = ReferenceName;
                        substituteStruct.type = type;
                        substituteStruct.DatasourceType = dstype;
                        substituteStruct.ObjectCallingList.Add(ObjectToCall);
                        substituteStruct.dirty = false;
                        substituteStruct.IsNamespaceAdded = false;

                        m_ReferenceList.Add(key, substituteStruct);
                    }
                    return true;
                }
            }
            catch (Exception exc)
            {
                // ignoring for this version
                Logger.LogError(String.Format("Error: '{0}' failed for the following reason: '{1}'",
                                this.GetType().FullName, exc.ToString()));
                return false;
            }
            // Reached only when the table is null, that is after Dispose.
            return false;
        }

        internal bool Add(string ReferenceName, object ObjectToCall, RequiredType type, TextSubstitutionDataType dstype, bool isNamespaceAdded)
        {
            try
            {
                String key = ReferenceName.ToUpper();

                var refName = ReferenceName;

                // Example: with AppNamespaceString "App." and name "App.Tag1", every "App." is
                // removed, the key becomes "TAG1", and a new entry gets OldString "Tag1" while
                // NewString and ReferenceName stay "App.Tag1".
                if (isNamespaceAdded && !String.IsNullOrEmpty(aaGraphicContainer.AppNamespaceString))
                {
                    refName = refName.Replace(aaGraphicContainer.AppNamespaceString, String.Empty);
                    key = refName.ToUpper();
                }

                aaReferenceStruct substituteStruct;

                if (m_ReferenceList != null)
                {
                    //Check the list..does it already contain it
                    if (this.m_ReferenceList.ContainsKey(key))
                    {
                        //Add the object, and update the dictionary
                        substituteStruct = (aaReferenceStruct)this.m_ReferenceList[key];
                        if (type != RequiredType.UNKNOWN)
                        {
                            substituteStruct.type = type;
                        }
                        substituteStruct.DatasourceType = substituteStruct.DatasourceType | dstype;
                        substituteStruct.ObjectCallingList.Add(ObjectToCall);
                        this.m_ReferenceList.Remove(key);
                        this.m_ReferenceList.Add(key, substituteStruct);
                    }
                    else
                    {
                        //Not contained, add and create the arraylist, and create the entry.
                        substituteStruct = new aaReferenceStruct();
                        substituteStruct.ObjectCallingList = new ArrayList();
                        substituteStruct.NewString = ReferenceName;
                        substituteStruct.OldString = refName;
                        substituteStruct.ReferenceName = ReferenceName;
                        substituteStruct.type = type;
                        substituteStruct.DatasourceType = dstype;
                        substituteStruct.ObjectCallingList.Add(ObjectToCall);
                        substituteStruct.dirty = false;

                        // The flag is set only when the entry is created; a later add with a
                        // different flag keeps the first value.
                        substituteStruct.IsNamespaceAdded = isNamespaceAdded;

                        m_ReferenceList.Add(key, substituteStruct);
                    }
                    return true;
                }
            }
            catch (Exception exc)
            {
                // ignoring for this version
                Logger.LogError(String.Format("Error: '{0}' failed for the following reason: '{1}'",
                                this.GetType().FullName, exc.ToString()));
                return false;
            }
            return false;
        }

        /// <summary>
        /// Notes on a listed reference that the given element's well-known client control holds
        /// it in the expression at the given place.
        /// </summary>
        internal void AddWKCIndex(string ReferenceName, aaGraphicElement element, int index)
        {
            // Uses the same upper-cased key as the string Add overloads; names not already listed
            // are ignored.
            String key = ReferenceName.ToUpper();
            if (m_ReferenceList == null || !m_ReferenceList.Contains(key))
                return;
            aaReferenceStruct substituteStruct = (aaReferenceStruct)m_ReferenceList[key];
            // Per-element index lists are created on first use; the same index for the same
            // element is stored once.
            if (substituteStruct.WKCList == null)
                substituteStruct.WKCList = new System.Collections.Generic.Dictionary<aaGraphicElement, System.Collections.Generic.List<int>>();
            System.Collections.Generic.List<int> indexes;
            if (!substituteStruct.WKCList.TryGetValue(element, out indexes))
            {
                indexes = new System.Collections.Generic.List<int>();
                substituteStruct.WKCList.Add(element, indexes);
            }
            if (!indexes.Contains(index))
                indexes.Add(index);
            // Writes the struct copy back so a newly created WKCList is kept in the table.
            m_ReferenceList[key] = substituteStruct;
        }

        internal void Clear()
        {
            m_ReferenceList.Clear();
        }

        internal System.Collections.Hashtable GetReferenceList()
        {
            return m_ReferenceList;
        }

        #region ICloneable Members

        /// <summary>
        /// Keys are copied unchanged; each entry gets a fresh calling list with the same object
        /// references, so adding to one list leaves the other alone.
        /// </summary>
        public virtual object Clone()
        {
            aaReferenceList list = new aaReferenceList();

            list.RequestType = this.m_requesttype;
            System.Collections.Hashtable newReferenceList = new System.Collections.Hashtable();

            if (newReferenceList != null && m_ReferenceList != null)
            {
                IDictionaryEnumerator enumerator = m_ReferenceList.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    aaReferenceStruct source = (aaReferenceStruct)enumerator.Value;
                    aaReferenceStruct dest = new aaReferenceStruct();

                    dest.dirty = source.dirty;
                    dest.IsNamespaceAdded = source.IsNamespaceAdded;

                    dest.DatasourceType = source.DatasourceType;
                    dest.NewString = source.NewString;
                    dest.OldString = source.OldString;
                    dest.ReferenceName = source.ReferenceName;
                    dest.type = source.type;
                    dest.ObjectCallingList = new System.Collections.ArrayList();

                    for (int i = 0;

                         i < source.ObjectCallingList.Count;
                         i++)
                    {
                        dest.ObjectCallingList.Add(source.ObjectCallingList[i]);
                    }

                    newReferenceList.Add(enumerator.Key, dest);
                }
            }
            list.Referencelist = newReferenceList;
            return list;
        }

        #endregion  ICloneable Members
    }
}
