/*
 * Drives BaseProtocol through a subclass that records each decoded text with the thread that
 * decoded it, sets Entered when decoding starts and can stall for BusyMs. The tests check arrival
 * order, that decoding runs off the test thread, and that Dispose ends the decoding thread,
 * whether it is idle or stuck mid-decode. Decoding is asynchronous, so results are polled through
 * WaitFor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Jaltelio.Common.Hardware.Interfaces.Ports.PortCore;
using Jaltelio.Common.Hardware.Interfaces.Ports.PortCore.EventArguments;
using Jaltelio.Common.Hardware.Interfaces.Protocols.ProtocolCore;
using Jaltelio.Common.Hardware.Interfaces.Protocols.ProtocolCore.EventArguments;
using Xunit;

namespace Jaltelio.Common.Tests
{
    public class BaseProtocolTests
    {
        private class TextEventArgs : BaseDataEventArgs
        {
            public override object GetEventData() => RawData;
        }

        /// <summary>
        /// A protocol as a library caller writes one: each port buffer is one text record.
        /// </summary>
        private class TextProtocol : BaseProtocol
        {
            public readonly List<Tuple<string, Thread>> Decoded = new List<Tuple<string, Thread>>();
            public readonly ManualResetEventSlim Entered = new ManualResetEventSlim();
            /// <summary>
            /// This is volatile so that a value set by the test thread is seen by the decoding
            /// thread. Zero means no delay.
            /// </summary>
            public volatile int BusyMs;

            public TextProtocol() : base("Text")
            {
            }

            public override event EventHandler<BaseDataEventArgs> OnRecordIsDecoded;

            protected override void DecodeRecord(IPortDataEventArgs data)
            {
                lock (Decoded)
                {
                    Decoded.Add(Tuple.Create(Encoding.ASCII.GetString(data.Data), Thread.CurrentThread));
                }
                // Entered is set only after the record has been added, so a test that waits on
                // Entered can read Decoded[0] without racing that add.
                Entered.Set();
                Thread.Sleep(BusyMs);
                OnRecordIsDecoded?.Invoke(this, new TextEventArgs { RawData = Encoding.ASCII.GetString(data.Data) });
            }

            public void Fill(string text) => FillDecodingBuffer(new BasePortDataEventArgs(Encoding.ASCII.GetBytes(text)));
        }

        private static bool WaitFor(Func<bool> condition)
        {
            var until = DateTime.UtcNow.AddSeconds(5);
            while (!condition() && DateTime.UtcNow < until)
            {
                Thread.Sleep(5);
            }
            // The condition is checked once more, so one met right at the five-second deadline
            // still counts.
            return condition();
        }

        [Fact]
        public void Records_AreDecodedInArrivalOrder_OnTheDecodingThread()
        {
            var payloads = new List<object>();
            using (var protocol = new TextProtocol())
            {
                protocol.OnRecordIsDecoded += (s, e) => { lock (payloads) payloads.Add(e.GetData()); };
                protocol.Fill("one");
                protocol.Fill("two");
                protocol.Fill("three");

                Assert.True(WaitFor(() => { lock (payloads) return payloads.Count == 3; }));
                Assert.Equal(new object[] { "one", "two", "three" }, payloads);
                // Item2 is the thread that ran DecodeRecord, and it must never be the test thread.
                Assert.All(protocol.Decoded, d => Assert.NotSame(Thread.CurrentThread, d.Item2));
            }
        }

        [Fact]
        public void Dispose_StopsTheThread_AndLaterDataIsDropped()
        {
            var protocol = new TextProtocol();
            protocol.Fill("first");
            Assert.True(protocol.Entered.Wait(5000));
            var decodingThread = protocol.Decoded[0].Item2;

            protocol.Dispose();
            // The assertion comes straight after Dispose, so Dispose must have stopped the
            // decoding thread before it returned.
            Assert.Equal(ThreadState.Stopped, decodingThread.ThreadState);

            var raised = false;
            protocol.OnRecordIsDecoded += (s, e) => raised = true;
            protocol.Fill("late");
            // This fixed pause gives any decoder still running time to act, so the two assertions
            // below would catch late decoding.
            Thread.Sleep(200);
            Assert.False(raised);
            Assert.Single(protocol.Decoded);
        }

        [Fact]
        public void Dispose_WhileDecodeIsBusy_AbortsTheThread()
        {
            var protocol = new TextProtocol { BusyMs = 10000 };
            protocol.Fill("slow");
            Assert.True(protocol.Entered.Wait(5000));
            var decodingThread = protocol.Decoded[0].Item2;

            protocol.Dispose();

            // A BusyMs of ten seconds keeps decode asleep, so a Join that succeeds within five
            // seconds shows Dispose ended the thread mid-decode.
            Assert.True(decodingThread.Join(5000));
        }
    }
}
