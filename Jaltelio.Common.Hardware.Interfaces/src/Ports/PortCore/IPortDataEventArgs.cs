namespace Jaltelio.Common.Hardware.Interfaces.Ports.PortCore
{
    /// <summary>
    /// Data received by a port.
    /// </summary>
    public interface IPortDataEventArgs
    {
        /// <summary>
        /// The bytes as they arrived.
        /// </summary>
        byte[] Data { get; }
    }
}
