using System;
using System.Collections;
using System.Collections.Specialized;

namespace TagSourceLibrary.Data
{
    /// <summary>
    /// Represents an ordered dictionary, case insensitive, and to add members in 
    /// a friendly way.
    /// </summary>
    public class MembersDictionary
    {
        /// <summary>
        /// Keys keep insertion order, and lookups ignore case using the invariant culture. For
        /// example, "Speed" and "SPEED" are the same key.
        /// </summary>
        private OrderedDictionary _Members;

        /// <summary>
        /// Initializes a new instance of the <see cref="Data.MembersDictionary"/> class.
        /// </summary>
        public MembersDictionary() {
            _Members = new OrderedDictionary(StringComparer.InvariantCultureIgnoreCase);
         }

        /// <summary>
        /// Adds the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void Add(string key, Member value)
        {
            // Adding a key that already exists, compared without regard to case, throws instead of
            // replacing the value.
            _Members.Add(key, value);
        }

        /// <summary>
        /// Determines whether the specified key contains key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        /// 	<c>true</c> if the specified key contains key; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsKey(string key)
        {
            return _Members.Contains(key);
        }

        /// <summary>
        /// Gets the keys.
        /// </summary>
        /// <value>The keys.</value>
        public ICollection Keys
        {
            get {
                return _Members.Keys;
            }
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <value>The values.</value>
        public ICollection Values
        {
            get {
                return _Members.Values;
            }
        }
        
        /// <summary>
        /// Gets or sets the <see cref="Member"/> with the specified key.
        /// </summary>
        /// <value></value>
        public Member this[string key] {
            get {
                // A missing key returns null, not an exception.
                return (Member)_Members[key];                 
            }
            set {
                // The setter adds the key if it is missing and otherwise replaces the value while
                // keeping its original position.
                _Members[key] = value;
            }
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public int Count {
            get {return _Members.Count;}
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            _Members.Clear();
        }
    }
}
