using System;
using Jaltelio.Common.Hardware.Interfaces.Ports.PortCore;
using Jaltelio.Common.Hardware.Interfaces.Ports.PortCore.EventArguments;
using Jaltelio.Common.Hardware.Interfaces.Protocols.TransmitProtocol;

namespace Jaltelio.Common.Hardware.Interfaces.Protocols.ProtocolCore
{
    /// <summary>
    /// Protocol Port Interface
    /// </summary>
    public interface IProtocol : IDisposable
    {
        /// <summary>
        /// Queues data for decoding; events are raised later from the decoding thread, not the
        /// caller's.
        /// </summary>
        void FillDecodingBuffer(IPortDataEventArgs rawData);

        /// <summary>
        /// event raise by processor, 
        /// when data have to be enclosed around after processes
        /// to be sent to port
        /// </summary>
        event EventHandler<BasePortDataEventArgs> OnRecordReadyToSend;

        /// <summary>
        /// event raise by processor, 
        /// when data frame is decoded
        /// </summary>
        event EventHandler<Protocols.ProtocolCore.EventArguments.BaseDataEventArgs> OnRecordIsDecoded;

        /// <summary>
        /// Returns the TransmitProtocol assigned to the protocol
        /// </summary>
        ITransmitProtocol GetTransmitProtocol();

        /// <summary>
        /// Set the TransmitProtocol to be used by the protocol
        /// </summary>
        void SetTransmitProtocol(ITransmitProtocol transmitProtocol);
    }
}
