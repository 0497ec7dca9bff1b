using System;

namespace LannoNix
{
    /// <summary>
    /// Carries the login result; ReturnCode 0 is success, anything else comes with ReturnMsg.
    /// </summary>
    public class KiwoomEventConnectArgs : EventArgs
    {
        public int ReturnCode { get; set; }
        public string ReturnMsg { get; set; }
    }
}
