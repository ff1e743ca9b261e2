/*
 * Decodes incoming port data on a separate background thread. FillDecodingBuffer puts each item in
 * a concurrent queue and signals an auto-reset event. The loop then passes every queued item to
 * the subclass's DecodeRecord before it waits again. Dispose cancels the shared token and keeps
 * signalling for about 100 ms, then aborts the thread if it has not stopped. A transmit protocol
 * can be stored and read back independently of decoding.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Jaltelio.Common.CommonCore.ThreadWatcher;
using Jaltelio.Common.Hardware.Interfaces.Ports.PortCore;
using Jaltelio.Common.Hardware.Interfaces.Ports.PortCore.EventArguments;
using Jaltelio.Common.Hardware.Interfaces.Protocols.TransmitProtocol;

namespace Jaltelio.Common.Hardware.Interfaces.Protocols.ProtocolCore
{
    public abstract class BaseProtocol : IProtocol
    {
        /// <summary>
        /// Cancelled only in Dispose. Both the decoding loop and FillDecodingBuffer check it, so
        /// nothing new is queued once disposal starts.
        /// </summary>
        private readonly CancellationTokenSource _decodingToken = new CancellationTokenSource();
        private readonly ConcurrentQueue<IPortDataEventArgs> _decodingFifo = new ConcurrentQueue<IPortDataEventArgs>();
        /// <summary>
        /// Each Set releases one WaitOne. A Set made while the loop is busy decoding stays
        /// signalled, so data queued during decoding is not left waiting.
        /// </summary>
        private readonly AutoResetEvent _onSyncDecodingThread = new AutoResetEvent(false);
        private readonly Thread _decodingThread;

        protected readonly string Ident;

        private ITransmitProtocol _transmitProtocol;

        protected BaseProtocol(string ident)
        {
            Ident = ident;
            _decodingThread = new Thread(DecodingThreadLoop) { Name = Ident + " Decoding thread" };
            ThreadWatcher.Instance.Start(_decodingThread);
        }

        public virtual void Dispose()
        {
            try
            {
                _decodingToken.Cancel();
                _onSyncDecodingThread.Set();
                // Allows up to 100 one-millisecond sleeps, longer in practice because of timer
                // resolution, before falling back to Abort.
                var count = 100;
                while (_decodingThread.ThreadState != ThreadState.Stopped && count > 0)
                {
                    Thread.Sleep(1);
                    count--;
                    // Signals again on each pass so that a WaitOne reached at any moment still
                    // returns and the loop sees the cancellation.
                    _onSyncDecodingThread.Set();
                }

                if (_decodingThread.ThreadState != ThreadState.Stopped)
                {
                    _decodingThread.Abort();
                }
            }
            catch (Exception e)
            {
                // Any failure is rethrown with only its message kept; the original exception type
                // and stack trace are lost.
                throw new ApplicationException(e.Message);
            }
        }

        public void FillDecodingBuffer(IPortDataEventArgs data)
        {
            // After Dispose, incoming data is dropped instead of queued.
            if (_decodingToken.IsCancellationRequested)
            {
                return;
            }

            _decodingFifo.Enqueue(data);
            _onSyncDecodingThread.Set();

        }

        private void DecodingThreadLoop()
        {
            try
            {
                while (!_decodingToken.IsCancellationRequested)
                {
                    // Drains the whole queue, because a single wake-up can stand for several
                    // Enqueue calls.
                    while (true)
                    {
                        if (!_decodingFifo.TryDequeue(out var data))
                        {
                            break;
                        }
                        DecodeRecord(data);
                    }

                    // Blocks until FillDecodingBuffer or Dispose signals the event.
                    _onSyncDecodingThread.WaitOne();
                }
            }
            catch (ThreadAbortException)
            {
                //do nothing
            }
        }

        /// <summary>
        /// decode raw data from port and raise data event out
        /// </summary>
        protected abstract void DecodeRecord(IPortDataEventArgs data);

        /// <summary>
        /// event raise by processor, 
        /// when data frame is decoded
        /// </summary>
        public abstract event EventHandler<EventArguments.BaseDataEventArgs> OnRecordIsDecoded;

        /// <summary>
        /// event raise by processor,
        /// when data have to be enclosed around after processes
        /// to be sent to port
        /// </summary>
        public virtual event EventHandler<BasePortDataEventArgs> OnRecordReadyToSend;

        public ITransmitProtocol GetTransmitProtocol()
        {
            // Null until SetTransmitProtocol is called.
            return _transmitProtocol;
        }

        public void SetTransmitProtocol(ITransmitProtocol transmitProtocol)
        {
            _transmitProtocol = transmitProtocol;
        }
    }
}
