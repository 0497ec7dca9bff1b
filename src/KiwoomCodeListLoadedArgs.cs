using System;
using System.Collections.Generic;

namespace LannoNix
{
    /// <summary>
    /// Carries one market's stock list once it has loaded.
    /// </summary>
    public class KiwoomCodeListLoadedArgs : EventArgs
    {
        public string Market { get; set; }
        public List<CodeListItem> Items { get; set; }
    }
}
