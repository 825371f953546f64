/*
 * Tests how an xAP sensor receives, filters and stores messages. The first test registers a
 * recording sensor with its listener, sends four messages to a loopback endpoint and checks that
 * only two arrive. The second passes a message straight to a sensor and reads the value back from
 * the generated data object. The third checks how a class specifier names and types the properties
 * built from message blocks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Cysaren.ServerSentinel.MiscLibrary.Sensors;
using KCS.xAP.Framework.Message;
using KCS.xAP.Framework.Transport;
using Xunit;

namespace Cysaren.Tests.Xap
{
    public class XapTests
    {
        // the port the library's resources name (XapSensor.resx: XapPort)
        private static readonly IPEndPoint cListenerPort = new IPEndPoint(IPAddress.Loopback, 3639);

        /// <summary>An xAP sensor that keeps the messages the listener hands it.</summary>
        private sealed class RecordingXapSensor : XapSensor
        {
            /// <summary>
            /// Filled by AsynchronousEvent and read by the test after sending.
            /// </summary>
            public readonly List<xAPMessage> Received = new List<xAPMessage>();

            public override void AsynchronousEvent(xAPMessageEventArgs pArgs)
            {
                // The list is its own lock, so calls from the listener add one message at a time.
                lock (Received)
                    Received.Add(pArgs.Message);
            }
        }

        private static xAPMessage Temperatures(string pSource, string pTarget)
        {
            var vCpu = new xAPMessageBlock("temp.1");
            vCpu["id"] = "CPU";
            vCpu["curr"] = "45";
            // A null target sends the message with no target.
            return new xAPMessage("xAPBSC.info", pSource, "FF123400", pTarget, vCpu);
        }

        [Fact]
        public void ListenerHandsMessagesOfTheFilteredSourceToTheSensorAndIgnoresOtherTargets()
        {
            var vSensor = new RecordingXapSensor { MessageFilter = "acme.temp.one" };
            vSensor.XapListener.Register(vSensor);
            try
            {
                Assert.NotNull(vSensor.XapListener.ListenerInstance);
                using (var vSender = new xAPSender())
                {
                    // Expected outcome: the messages sent with a wildcard target and with no
                    // target arrive. The other source is filtered out, and the message for another
                    // device is ignored.
                    vSender.Send(Temperatures("acme.temp.two", null), cListenerPort);
                    vSender.Send(Temperatures("acme.temp.one", "other.device.x"), cListenerPort);
                    vSender.Send(Temperatures("acme.temp.one", "cysaren.serversentinel.*"), cListenerPort);
                    vSender.Send(Temperatures("acme.temp.one", null), cListenerPort);
                    // Polls every 100 ms, for up to 5 seconds, until the two expected messages
                    // arrive.
                    for (int i = 0; i < 50 && vSensor.Received.Count < 2; i++)
                        Thread.Sleep(100);
                    // The extra wait gives a wrongly passed third message time to arrive before
                    // the count is checked.
                    Thread.Sleep(200);
                }
            }
            finally
            {
                vSensor.XapListener.Deregister(vSensor);
            }

            // Deregistering the only sensor leaves the listener with no instance.
            Assert.Null(vSensor.XapListener.ListenerInstance);
            Assert.Equal(2, vSensor.Received.Count);
            Assert.All(vSensor.Received, m => Assert.Equal("acme.temp.one", m.Header.Source.Value));
            Assert.DoesNotContain(vSensor.Received, m => m.Header.Target != null && m.Header.Target.Value == "other.device.x");
            // The rejected source is remembered in the listener's filter cache.
            Assert.Contains("acme.temp.two", vSensor.XapListener.FilterCache);
        }

        [Fact]
        public void SensorStoresAMessageInAGeneratedDataClass()
        {
            var vSensor = new XapSensor { MessageFilter = "acme.temp.one" };
            vSensor.AfterCheck += (pSender, pArgs) => pArgs.PersistResult = false; // a runtime left by another test has no xAP mapping
            vSensor.AsynchronousEvent(new xAPMessageEventArgs(Temperatures("acme.temp.one", null), cListenerPort));
            Assert.True(vSensor.SensorData.GetType().IsSubclassOf(typeof(XapSensorData)));
            // The block name "temp.1" loses its dot and is joined with id "CPU" and key "curr",
            // which gives temp1CPU_curr with the integer 45.
            Assert.Equal(45, vSensor.SensorData.GetType().GetProperty("temp1CPU_curr").GetValue(vSensor.SensorData));
        }

        [Fact]
        public void ClassSpecifierTypesBlockValuesSkipsAddressesAndNumbersRepeatedBlocks()
        {
            var vFirst = new xAPMessageBlock("temp");
            vFirst["id"] = "CPU";
            vFirst["curr"] = "45";
            vFirst["warn"] = "70.5";
            vFirst["label"] = "hot";
            vFirst["source"] = "other.device.x";
            var vSecond = new xAPMessageBlock("temp");
            vSecond["id"] = "CPU";
            vSecond["curr"] = "50";
            var vSpecifier = XapSensor.CreateClassSpecifier(new xAPMessage("xAPBSC.info", "acme.temp.one", "FF123400", null, vFirst, vSecond));

            var vProperties = vSpecifier.PropertyDefinitionData.ToDictionary(p => p.Name);
            // No property is made for id or for source, whose value is an address. The second
            // block, with the same name and id, gets "1" after the id.
            Assert.Equal(new[] { "tempCPU1_curr", "tempCPU_curr", "tempCPU_label", "tempCPU_warn" }, vProperties.Keys.OrderBy(k => k, System.StringComparer.Ordinal));
            // The value "45" becomes int, "70.5" becomes double and "hot" stays a string.
            Assert.Equal(typeof(int), vProperties["tempCPU_curr"].Datatype);
            Assert.Equal(typeof(double), vProperties["tempCPU_warn"].Datatype);
            Assert.Equal(typeof(string), vProperties["tempCPU_label"].Datatype);
            Assert.Equal("50", vProperties["tempCPU1_curr"].Value);
            // The display name is built from the id, the block name, the repeat number and the
            // key.
            Assert.Equal("CPU temperature 1: current", vSpecifier.DisplayNameOf(vProperties["tempCPU1_curr"]));
        }
    }
}
