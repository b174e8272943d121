using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Server;
using Xunit;

// Manager and GlobalVariables are static and shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Server.Tests
{
    /// <summary>
    /// Collects what Manager.Publish sends while it is alive.
    /// </summary>
    public sealed class Published_events : IDisposable
    {
        public readonly List<object> Events = new List<object>();

        public Published_events()
        {
            Manager.Event_published += Collect;
        }

        private void Collect(object published_event)
        {
            lock (Events) Events.Add(published_event);
        }

        public List<T> Of<T>()
        {
            lock (Events) return Events.OfType<T>().ToList();
        }

        public void Dispose()
        {
            Manager.Event_published -= Collect;
        }
    }

    public static class Tables
    {
        public static DataTable Table(string name, params (string name, Type type)[] columns)
        {
            DataTable table = new DataTable(name);
            foreach ((string column_name, Type type) in columns)
                table.Columns.Add(column_name, type);
            return table;
        }
    }

    public static class Packets
    {
        /// <summary>
        /// A reply as a device sends it: preamble, size, type, id, two indications, the data and
        /// the low byte of the sum of all the bytes before the checksum.
        /// </summary>
        public static byte[] Reply(byte message_id, byte[] data)
        {
            List<byte> packet = new List<byte> { GlobalVariables.API_MSG_PREAMBLE, (byte)(data.Length + 7), GlobalVariables.API_MSG_TYPE_UART, message_id, 0, 0 };
            packet.AddRange(data);
            packet.Add((byte)packet.Sum(value => value));
            return packet.ToArray();
        }

        public static byte[] Words(params int[] words)
        {
            return words.SelectMany(word => new[] { (byte)(word >> 8), (byte)word }).ToArray();
        }
    }
}
