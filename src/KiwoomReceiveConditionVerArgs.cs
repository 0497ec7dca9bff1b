using System;

namespace LannoNix
{
    /// <summary>
    /// Carries the condition-list load result; lRet 1 means GetConditionNameList holds the list.
    /// </summary>
    public class KiwoomReceiveConditionVerArgs : EventArgs
    {
        public int lRet { get; set; }
        public int nGetConditionCnt { get; set; }
    }
}
