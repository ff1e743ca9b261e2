using System;

namespace Jaltelio.Common.Hardware.Interfaces.Ports.PortCore.EventArguments
{
    /// <summary>
    /// Port data carried by an event: received bytes, or a record ready to send.
    /// </summary>
    public class BasePortDataEventArgs : EventArgs, IPortDataEventArgs
    {
        public BasePortDataEventArgs(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; }
    }
}
