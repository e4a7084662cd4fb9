using System;

namespace FTConverter
{
    /// <summary>
    /// Data carried for one trigger of an animation or object; most fields are filled only for
    /// specific settings, as noted.
    /// </summary>
    public class Trigger
    {
        public string id;
        public string type;
        //corresponds to ackAll (for button animations)
        public string ackAllValue;
        /// <summary>
        /// Paired with ackAllValue for button animations.
        /// </summary>
        public string useAckAll;
        //corresponds to "Ack" (only present if "Ack" set to remote)
        public string ackTag;
        //corresponds to "Condition" value (only present if val set to "Expression")
        public string exp;
        //corresponds to "Tag" (only present if message set to "Remote")
        public string messageTag;
        //corresponds to "Handshake" (only present if message notification set to "Tag")
        public string messageHandshakeExp;
        //corresponds to "Tag" (only present if message notification set to "Tag")
        public string messageNotificationTag;
        //corresponds to "remoteAck/Tag" (only present for remote ACK)
        public string remoteAckExp;
        //corresponds to "remoteAck/Handshake" (only present for remote ACK)
        public string remoteAckHandshakeTag;
        //corresponds to "Label" (only present for combobox)
        public string label;
        //corresponds to "Handshake Tag" or "ItemId Tag" (depending on Type)
        public string handshakeTag;
    }
}
