using System;

namespace LannoNix
{
    /// <summary>
    /// Carries a server message tied to a request; sScrNo and sRQName identify which screen and
    /// request it answers.
    /// </summary>
    public class KiwoomReceiveMsgArgs : EventArgs
    {
        /// <summary>
		/// 화면번호
        /// </summary>
        public string sScrNo { get; set; }
        /// <summary>
		/// 사용자 구분명
        /// </summary>
        public string sRQName { get; set; }
        /// <summary>
		/// Tran 명
        /// </summary>
        public string sTrCode { get; set; }
        /// <summary>
		/// 서버에서 전달해준 메시지
        /// </summary>
        public string sMsg { get; set; }
    }
}
