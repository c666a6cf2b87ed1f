/*
 * Wraps a COM property store so callers can read its properties by position or by format id. Each
 * lookup goes through Get, which fetches a key at a position. The value for that key is then read
 * with GetValue on the store. A failed result code from the store is turned into an exception by
 * Marshal.ThrowExceptionForHR.
 */
using System;
using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    public class PropertyStore
    {
        internal PropertyStore(IPropertyStore store)
        {
            _store = store;
        }

        public int Count
        {
            get { int count;
            Marshal.ThrowExceptionForHR(_store.GetCount(out count));
            return count; }
        }

        public PropertyStoreProperty this[int index]
        {
            get { PropVariant value;
                PropertyKey key = Get(index);
                Marshal.ThrowExceptionForHR(_store.GetValue(ref key, out value));
                return new PropertyStoreProperty(key, value); }
            
        }

        /// <summary>
        /// Matches on the fmtid of each key only, so the first key whose format id equals the guid
        /// counts, whatever its property id.
        /// </summary>
        public bool Contains(Guid guid)
        {
            // Count is read again on every pass, so each step of the loop makes another GetCount
            // call on the store.
            for (int i = 0; i < Count; i++)
            {
                PropertyKey key = Get(i);
                if (key.fmtid == guid)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the value of the first key whose fmtid matches, or null if none does.
        /// </summary>
        public PropertyStoreProperty this[Guid guid]
        {
            get
            {
                PropVariant value;
                for (int i = 0; i < Count; i++)
                {
                    PropertyKey key = Get(i);
                    if (key.fmtid == guid)
                    {
                        Marshal.ThrowExceptionForHR(_store.GetValue(ref key, out value));
                        return new PropertyStoreProperty(key, value);
                    }
                }
                return null;
            }
        }


        public PropertyKey Get(int index)
        {
            PropertyKey key;
            Marshal.ThrowExceptionForHR(_store.GetAt(index, out key));
            return key;
        }

        /// <summary>
        /// Returns only the raw value, without the key that PropertyStoreProperty would carry.
        /// </summary>
        public PropVariant GetValue(int index)
        {
            PropertyKey key = Get(index);
            var value = default(PropVariant);
            Marshal.ThrowExceptionForHR(_store.GetValue(ref key, out value));
            return value;
        }

        IPropertyStore _store;
    }
}
