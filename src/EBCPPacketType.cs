using System;

namespace AlraLio.BCP {
    /// <summary>
    /// Packet Type enum
    /// </summary>
    public enum EBCPPacketType {
        /// <summary>
        /// SEND is 0 and RECEIVE is 1, from declaration order.
        /// </summary>
        SEND,
        RECEIVE
    }
}
