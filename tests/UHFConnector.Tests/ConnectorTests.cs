using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using DeviceConnections;
using UHFReader;
using Xunit;
using Connector = UHFConnector.UHFConnector;

namespace UHFConnector.Tests
{
    // Each test drives the connector as the host does, against the reader stand-in
    // on this machine.
    public class ConnectorTests : IDisposable
    {
        const string EpcA = "E2801160600002045A6B7C8D";
        const string EpcB = "E28011606000020411223344";
        readonly Reader _reader = new Reader(0);
        readonly Connector _connector;

        public ConnectorTests()
        {
            _connector = NewConnector();
        }

        public void Dispose()
        {
            _connector.Disconnect();
            _reader.Stop();
        }

        Connector NewConnector()
        {
            return new Connector("7", "Gate", "Entrance", 0, "127.0.0.1", _reader.Port, true, 1, false, true, false, false, false, false, 0);
        }

        static bool WaitFor(Func<bool> condition, double seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        List<TagUHFReceived> CollectTags()
        {
            List<TagUHFReceived> tags = new List<TagUHFReceived>();
            _connector.TagUHF += (sender, e) => { lock (tags) tags.Add(e); };
            return tags;
        }

        [Fact]
        public void ConnectLogsTheReaderThenRaisesEachTagOnceIn30Seconds()
        {
            List<TagUHFReceived> tags = CollectTags();
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(log));
            try
            {
                Assert.True(_connector.ConnectEthernet());
                _reader.PutTag(EpcA);
                _reader.PutTag(EpcA);
                _reader.PutTag(EpcB);
                Assert.True(WaitFor(() => tags.Count == 2, 3));
                Assert.True(_connector.Disconnect());
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal(new[] { "5A6B7C8D", "11223344" }, tags.Select(tag => tag.Tag));
            Assert.All(tags, tag => Assert.Equal(("7", "Gate"), (tag.IdDevice, tag.Name)));
            string text = log.ToString();
            Assert.Contains("Reader firmware version: V02.15", text);
            Assert.Contains("202612100001", text);
            Assert.Equal(2, text.Split("EPC: 5A6B7C8D").Length - 1);
        }

        [Fact]
        public void ConnectWithNothingListeningReturnsFalse()
        {
            _reader.Stop();
            Assert.False(_connector.ConnectEthernet());
            Assert.False(_connector.Connected);
        }

        [Fact]
        public void ScheduleIsRaisedFiveSecondsAfterConnecting()
        {
            UHFReaderSchedule schedule = null;
            _connector.UHFSchedule += (sender, e) => schedule = e;
            Stopwatch watch = Stopwatch.StartNew();
            Assert.True(_connector.ConnectEthernet());
            Assert.True(WaitFor(() => schedule != null, 6));
            Assert.InRange(watch.Elapsed.TotalSeconds, 4.5, 6);
            Assert.Equal(("7", "Gate"), (schedule.IdDevice, schedule.Name));
        }

        [Fact]
        public void ReadingAgainAfterTheReaderDropsTheConnection()
        {
            List<TagUHFReceived> tags = CollectTags();
            Assert.True(_connector.ConnectEthernet());
            _reader.DropClient();
            Assert.True(WaitFor(() => !_connector.Connected, 3));
            Assert.True(WaitFor(() => _connector.Connected, 35));
            _reader.PutTag(EpcA);
            Assert.True(WaitFor(() => tags.Count == 1, 3));
        }

        [Fact]
        public void UnlockDoorSetsOutPort2()
        {
            Assert.False(_connector.UnlockDoor("7", 0, 1, true));
            Assert.True(_connector.ConnectEthernet());
            Assert.True(_connector.UnlockDoor("7", 0, 1, true));
            Assert.True(_connector.UnlockDoor("7", 0, 1, false));
            Assert.True(_connector.UnlockDoor(0, 1));
            Assert.Equal(new[] { 1, 0, 0, 1, 0 }, _reader.OutPortLevels(2));
        }

        [Fact]
        public void DisconnectStopsReading()
        {
            List<TagUHFReceived> tags = CollectTags();
            Assert.False(_connector.Disconnect());
            Assert.True(_connector.ConnectEthernet());
            Assert.True(_connector.Disconnect());
            Assert.False(_connector.Connected);
            _reader.PutTag(EpcA);
            Thread.Sleep(1000);
            Assert.Empty(tags);
        }

        [Fact]
        public void OperationsTheReaderLacksReportTheirErrorAndReturnTheirFallback()
        {
            Assert.False(_connector.SwitchRelay("7", 1, true));
            List<DeviceConnErrorEventArgs> errors = new List<DeviceConnErrorEventArgs>();
            _connector.ErrorConnectingDevice += (sender, e) => errors.Add(e);

            Assert.Equal("", _connector.ReadFingerPrint());
            Assert.Equal(_connector.GetStringFromLastError(), Assert.Single(errors).Error);
            DataTable users = _connector.GetAllUserInfo(true, true, true);
            Assert.Equal(0, users.Rows.Count);
            Assert.NotEmpty(users.Columns);
            Assert.Equal(2, errors.Count);
            Assert.Equal(_connector.GetStringFromLastError(), errors[1].Error);
            Assert.NotEqual(errors[0].Error, errors[1].Error);
            Assert.Equal(("7", "Gate", "127.0.0.1"), (errors[1].IdDevice, errors[1].Name, errors[1].Ip));

            Assert.True(_connector.PlaySound(1));
            Assert.Equal(2, errors.Count);
        }
    }
}
