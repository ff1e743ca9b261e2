/*
 * Base for decoded-record event arguments: GetData returns whatever the subclass supplies through
 * GetEventData, and RawData is a public string field.
 */
using System;

namespace Jaltelio.Common.Hardware.Interfaces.Protocols.ProtocolCore.EventArguments
{
    public abstract class BaseDataEventArgs : EventArgs
    {
        public string RawData;

        protected BaseDataEventArgs()
        {
        }

        public abstract object GetEventData();

        public object GetData()
        {
            return GetEventData();
        }
    }
}
