/*
 * Reports failures below the application layer. Reason holds one of the four codes, either given
 * directly or derived from the wrapped exception.
 */
using System;

namespace NTFMaster.Common
{
    /// <summary>
    /// データリンクレイヤ通信以前/以後の通信障害。
    /// </summary>
    public class NTFDataLinkException : Exception
    {
        public const int IllegalPort = 0;	//不正なポート名
        public const int Timeout = 1;		//通信タイムアウト。電文中の平行文字・不正長検知含む。
        public const int ParityError = 2;	//受電時。UART受電障害。
        public const int CRCError = 3;		//受電時。CRC不一致。

        private int reason;
        public int Reason { get { return reason; } }

        public NTFDataLinkException() { }
        public NTFDataLinkException(string message) : base(message) { }
        /// <summary>
        /// Only the exact types InvalidOperationException and TimeoutException map to a reason.
        /// Subclasses and other types leave reason at 0, which reads as IllegalPort, and a null
        /// inner throws here.
        /// </summary>
        public NTFDataLinkException(string message, Exception inner) : base(message, inner)
        {
            if (inner.GetType() == typeof(System.InvalidOperationException))
            {
                reason = NTFDataLinkException.IllegalPort;
            }
            else if (inner.GetType() == typeof(System.TimeoutException))
            {
                reason = NTFDataLinkException.Timeout;
            }
        }

        /// <summary>
        /// Only this form can set ParityError or CRCError.
        /// </summary>
        public NTFDataLinkException(string message, int reason) : base(message)
        {
            this.reason = reason;
        }

    }
}
