/*
 * Carries the KeyDescriptor whose visual state changed to RefreshKeyRequired listeners.
 */
namespace Renvaren.Controls.Keyboard {
    using System;
    
    public class KeyDescriptorEventArgs : EventArgs {
        KeyDescriptor m_Key;
        public KeyDescriptorEventArgs(KeyDescriptor aKey) {
            m_Key = aKey;
        }
        public KeyDescriptor Key {
            get {
                return m_Key;
            }
        }
    }
}
