/*
 * Each command-line argument is sent as UTF-8 bytes into a protocol whose decode step turns them
 * back into text and raises OnRecordIsDecoded. The handler prints the record and signals a
 * countdown sized to the argument count. Main waits for that countdown, disposes the protocol when
 * the using block ends, and only then runs the access check, printing either its answer or the
 * exception message.
 */
using System;
using System.Text;
using System.Threading;
using Jaltelio.Common.Hardware.Interfaces.Ports.PortCore;
using Jaltelio.Common.Hardware.Interfaces.Ports.PortCore.EventArguments;
using Jaltelio.Common.Hardware.Interfaces.Protocols.ProtocolCore;
using Jaltelio.Common.Hardware.Interfaces.Protocols.ProtocolCore.EventArguments;
using Jaltelio.Common.Logic.SoftwareAccessHelper;

namespace Jaltelio.Common.Example
{
    /// <summary>
    /// Decodes each command-line argument as a text record, then asks the access service whether
    /// this program may run.
    /// </summary>
    internal static class Program
    {
        private class TextRecord : BaseDataEventArgs
        {
            public override object GetEventData() => RawData;
        }

        private class TextProtocol : BaseProtocol
        {
            public TextProtocol() : base("Example")
            {
            }

            public override event EventHandler<BaseDataEventArgs> OnRecordIsDecoded;

            protected override void DecodeRecord(IPortDataEventArgs data)
            {
                OnRecordIsDecoded?.Invoke(this, new TextRecord { RawData = Encoding.UTF8.GetString(data.Data) });
            }
        }

        private static void Main(string[] args)
        {
            // One signal is expected per argument, and each decoded record gives one. With no
            // arguments the count starts at zero, so the later Wait returns at once.
            var decoded = new CountdownEvent(args.Length);
            using (var protocol = new TextProtocol())
            {
                protocol.OnRecordIsDecoded += (sender, record) =>
                {
                    Console.WriteLine("Decoded: " + record.GetData());
                    decoded.Signal();
                };
                foreach (var arg in args)
                {
                    protocol.FillDecodingBuffer(new BasePortDataEventArgs(Encoding.UTF8.GetBytes(arg)));
                }
                // The wait is bounded to five seconds, so Main still moves on if a record is never
                // decoded. The protocol is disposed whether or not every signal arrived.
                decoded.Wait(5000);
            }

            // HasAccess can throw, as the tests show for an error status or an answer it cannot
            // parse. Catching the exception lets the program print the failure instead of ending
            // with it.
            try
            {
                Console.WriteLine("Access: " + Access.HasAccess(typeof(Program).Assembly.GetName()));
            }
            catch (Exception e)
            {
                Console.WriteLine("Access check failed: " + e.Message);
            }
        }
    }
}
