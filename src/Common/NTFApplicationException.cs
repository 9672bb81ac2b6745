/*
 * Carries an error reply from the device as an exception. The four-argument constructor keeps the
 * request and response frames, and FunctionCode and ExceptionCode each read a single byte from
 * them.
 */
using System;

namespace NTFMaster.Common
{
    public class NTFApplicationException : Exception
    {
        //プロトコルで定義されているコード
        public const ushort IllegalFunction = 0x01;
        public const ushort IllegalDdataAddress = 0x02;
        public const ushort IlledalDataValue = 0x03;
        public const ushort ServerDeviceFailure = 0x04;
        public const ushort Acknowledge = 0x05;
        public const ushort ServerDeviceBusy = 0x06;
        public const ushort MemoryParityError = 0x08;
        public const ushort GatewayPathUnavailable = 0x0A;
        public const ushort GatewayTargetDeviceFailedRespond = 0x0B;

        #region メンバ情報
        // Modbus Communication Value
        private readonly byte[] req;
        private readonly byte[] res;

        /// <summary>
        /// Reads byte 1 of the request. It throws NullReferenceException when the exception came
        /// from a constructor that stores no frames.
        /// </summary>
        public ushort FunctionCode
        {
            get { return req[1]; }
        }

        /// <summary>
        /// Byte 2 of the response, which can be compared with the code constants above.
        /// </summary>
        public ushort ExceptionCode
        {
            get { return res[2]; }
        }
        #endregion

        #region コンストラクタ
        public NTFApplicationException() { }
        public NTFApplicationException(string message) : base(message) { }
        public NTFApplicationException(string message, Exception inner) : base(message, inner) { }
        public NTFApplicationException(string message, byte[] req, byte[] res) : base(message)
        {
            this.req = req;
            this.res = res;
        }
        #endregion
    }
}
