/*
 * Pairs a property key with its PropVariant; only code in the same assembly can build one, and
 * Value unwraps the variant's content each time it is read.
 */
using System;

namespace CoreAudioApi
{
    public class PropertyStoreProperty
    {
        private PropertyKey _key;
        private PropVariant _value;

        internal PropertyStoreProperty(PropertyKey key, PropVariant value)
        {
            _key = key;
            _value = value;
        }

        public PropertyKey Key
        {
            get
            {
                return _key;
            }
        }

        public Object Value
        {
            get
            {
                return _value.Value;
            }
        }
    }
}
