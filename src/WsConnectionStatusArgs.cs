/*
 * Event data reporting connection state, an error flag and a message.
 */
using System;

namespace LannoNix
{
    public class WsConnectionStatusArgs : EventArgs
    {
        public bool IsConnected { get; set; }
        public bool IsError { get; set; }
        public string Message { get; set; }
    }
}
