namespace Jaltelio.Common.Hardware.Interfaces.Protocols.TransmitProtocol
{
    /// <summary>
    /// Transmit protocol that a protocol keeps for sending its records.
    /// </summary>
    public interface ITransmitProtocol
    {
    }
}
