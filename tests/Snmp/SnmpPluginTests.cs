/*
 * The SNMP plug-in (Cysaren.ServerSentinel.NetworkLibrary) against Debian's snmpd on 127.0.0.1:16161 (tests/Snmp/snmpd.sh start):
 * request sensor, walk, set action, trap sensor, MIB parser and Wake-on-LAN, each with its failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Actions.Snmp;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.NetworkLibrary.Actions;
using Cysaren.ServerSentinel.NetworkLibrary.Sensors;
using SnmpSource;
using Xunit;

namespace Cysaren.Tests.Snmp
{
    /// <summary>The agent of snmpd.sh, started for these tests unless one already answers.</summary>
    public sealed class SnmpAgent : IDisposable
    {
        /// <summary>
        /// The same directory is passed to both the start and the stop call, so both calls of
        /// snmpd.sh work on one agent directory under the temp path.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "sentinel-snmp-tests");

        /// <summary>
        /// xUnit creates this fixture once, before the first test of SnmpPluginTests, and disposes
        /// it after the last one, so one agent serves the whole class.
        /// </summary>
        public SnmpAgent()
        {
            ServerScript.Run("snmpd.sh", "start", m_Dir);
        }

        public void Dispose()
        {
            ServerScript.Run("snmpd.sh", "stop", m_Dir);
        }
    }

    /// <summary>
    /// Each test picks a community to get a certain view or right from the agent: "public" for
    /// reads, "private" for sets, "system" and "memory" for short walks, and "wrong" to be refused.
    /// </summary>
    public class SnmpPluginTests : IClassFixture<SnmpAgent>
    {
        private const string cAgent = "127.0.0.1";
        private const int cPort = 16161;
        /// <summary>
        /// cSysName can be written through "private" (see SetActionWritesItsValues), while
        /// cSysLocation reads "sentinel lab" and rejects a set.
        /// </summary>
        private const string cSysName = "1.3.6.1.2.1.1.5.0";
        private const string cSysLocation = "1.3.6.1.2.1.1.6.0";

        /// <summary>
        /// Builds a v2 request sensor aimed at the test agent, with one SnmpSensor_SnmpData for
        /// each OID given. With no OIDs, the tests use it only as the sensor argument for walks and
        /// action executions.
        /// </summary>
        private static SnmpRequestSensor RequestSensor(string pCommunity, params string[] pOids)
        {
            SnmpRequestSensor lSensor = new SnmpRequestSensor { IP = cAgent, Port = cPort, Community = pCommunity, SnmpVersion = SnmpVersion.v2 };
            foreach (string lOid in pOids)
                lSensor.OidList.Add(new SnmpSensor_SnmpData(lOid));
            return lSensor;
        }

        /// <summary>
        /// The compiler fills pPath with the path of this source file, so the directory returned is
        /// the test folder of the source tree, not the build output. The test MIB is copied from
        /// there.
        /// </summary>
        private static string Here([CallerFilePath] string pPath = null)
        {
            return Path.GetDirectoryName(pPath);
        }

        [Fact]
        public void RequestSensorReadsTheValuesOfItsOids()
        {
            // Single() also fails if the request returns more entries than the one OID asked for.
            IList<SnmpSensor_SnmpData> lValues = SnmpMethods.GetValueByOidList(RequestSensor("public", cSysLocation));
            Assert.Equal("sentinel lab", lValues.Single().Value);
        }

        [Fact]
        public void RequestSensorCheckStoresItsValuesInAGeneratedDataClass()
        {
            SnmpRequestSensor lSensor = RequestSensor("public", cSysLocation);
            // SensorData only exists after a successful Check(). Its type is generated at run time
            // as a subclass of SnmpSensorData.
            Assert.Equal(Cysaren.DataModel.Sensors.SensorStatus.OK, lSensor.Check().Status);
            Type lGenerated = lSensor.SensorData.GetType();
            Assert.True(lGenerated.IsSubclassOf(typeof(SnmpSensorData)));
            // Only properties declared on the generated type itself are searched, so the value
            // must sit in a generated property, not an inherited one.
            Assert.Contains(lGenerated.GetProperties(), p => p.DeclaringType == lGenerated && "sentinel lab".Equals(p.GetValue(lSensor.SensorData)));
        }

        [Fact]
        public void DataListColumnsOfTheGeneratedDataClassShowTheirOwnValues()
        {
            SnmpRequestSensor lSensor = RequestSensor("public", cSysName, cSysLocation);
            Assert.Equal(Cysaren.DataModel.Sensors.SensorStatus.OK, lSensor.Check().Status);
            // keyed by aspect name, as the data list saves its column layout
            Dictionary<string, object> lCells = SensorDataItemFactory.GetSensorDataItemFactory(lSensor.SensorData.GetType()).ColumnData
                .Select(SensorDataItemFactory.CreateColumnHeader).ToDictionary(c => c.AspectName, c => c.AspectGetter(lSensor.SensorData));
            Assert.Contains("sentinel lab", lCells.Values);
        }

        [Fact]
        public void RequestSensorFailsOnAnUnknownOid()
        {
            // One unknown OID among valid ones makes the whole request throw, instead of returning
            // the values it could read.
            Assert.Throws<SnmpException>(() => SnmpMethods.GetValueByOidList(RequestSensor("public", cSysLocation, "1.3.6.1.2.1.1.99.0")));
        }

        [Fact]
        public void RequestSensorFailsWithAWrongCommunity()
        {
            // A community the agent does not accept must end in SnmpException, not in an empty
            // result.
            Assert.Throws<SnmpException>(() => SnmpMethods.GetValueByOidList(RequestSensor("wrong", cSysLocation)));
        }

        [Fact]
        public void WalkReadsTheSubtreeAndStopsAtItsEnd()
        {
            // A sensor without OIDs is enough here, because the walk takes its start OID as an
            // argument.
            IList<SnmpSensor_SnmpData> lValues = SnmpMethods.Walk(RequestSensor("public"), "1.3.6.1.2.1.1");
            Assert.Contains(lValues, v => v.ObjectIdentifier == cSysLocation && v.Value == "sentinel lab");
            // The prefix includes the trailing dot, so an OID such as 1.3.6.1.2.1.10.x, which
            // shares the text "1.3.6.1.2.1.1" but lies outside the subtree, would fail the test.
            Assert.All(lValues, v => Assert.StartsWith("1.3.6.1.2.1.1.", v.ObjectIdentifier));
        }

        [Fact]
        public void SetActionWritesItsValues()
        {
            // The first 8 hex digits of a new GUID give a value of this run only, so a name left
            // on the agent by an earlier run cannot make the read-back pass.
            string lName = "sentinel-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ActionSnmp lAction = new ActionSnmp { IP = cAgent, Port = cPort, Community = "private", SnmpVersion = SnmpVersion.v2 };
            lAction.ActionOIDList.Add(new SnmpSensor_ActionOidSet { Oid = cSysName, NewValue = lName, DataType = "String" });
            SnmpRequestSensor lSensor = RequestSensor("public", cSysName);
            // The values written come from ActionOIDList. The same sensor is then reused to read
            // cSysName back through "public".
            Assert.Equal(ActionResultTypes.Successful, lAction.Execute(lSensor, new ConditionRelation()).Type);
            Assert.Equal(lName, SnmpMethods.GetValueByOid(lSensor, cSysName).Value);
        }

        [Fact]
        public void SetActionFailsOnAReadOnlyObject()
        {
            ActionSnmp lAction = new ActionSnmp { IP = cAgent, Port = cPort, Community = "private", SnmpVersion = SnmpVersion.v2 };
            lAction.ActionOIDList.Add(new SnmpSensor_ActionOidSet { Oid = cSysLocation, NewValue = "elsewhere", DataType = "String" });
            // A refused set must come back as a Failed result, not as an exception.
            Assert.Equal(ActionResultTypes.Failed, lAction.Execute(RequestSensor("public", cSysName), new ConditionRelation()).Type);
        }

        /// <summary>A trap sensor that keeps what the listener hands it (its own handling generates the data class).</summary>
        private class RecordingTrapSensor : SnmpTrapSensor
        {
            /// <summary>
            /// Written by the listener's thread. The test polls this field, so null means no trap
            /// has arrived yet.
            /// </summary>
            public SnmpEventInfo Received;

            public override void AsynchronousEvent(SnmpEventInfo pEventInfo)
            {
                Received = pEventInfo;
            }
        }

        [Fact]
        public void TrapListenerHandsATrapToTheSensorsOfItsSourceOnly()
        {
            // The static port must be set before StartTrap, so the listener binds where snmptrap
            // sends below.
            SnmpTrapListener.TrapPort = 16162;
            RecordingTrapSensor lSensor = new RecordingTrapSensor { TrapSource = "127.0.0.1" };
            RecordingTrapSensor lOther = new RecordingTrapSensor { TrapSource = "10.0.0.0/8" };
            lSensor.StartTrap();
            lOther.StartTrap();
            try
            {
                // The snmptrap arguments give an uptime of 0, then the trap OID, then one varbind
                // of type s (string). The trap OID is what V2Specific is expected to carry.
                using (Process lTrap = Process.Start(new ProcessStartInfo("snmptrap", "-v 2c -c public 127.0.0.1:16162 0 1.3.6.1.4.1.99999.2 1.3.6.1.4.1.99999.1.1.0 s alarm") { UseShellExecute = false }))
                    lTrap.WaitForExit();
                // Delivery is asynchronous, so the test waits up to 50 × 100 ms = 5 s for the
                // first sensor's field to be set.
                for (int i = 0; i < 50 && lSensor.Received == null; i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Equal(TrapType.TrapV2, lSensor.Received.TrapType);
                Assert.Equal("1.3.6.1.4.1.99999.2", lSensor.Received.V2Specific);
                // This is checked only after the first sensor got the trap, so the listener has
                // already dispatched it.
                Assert.Null(lOther.Received);
            }
            finally
            {
                // Both listeners are stopped even when an assertion fails.
                lSensor.StopTrap();
                lOther.StopTrap();
            }
        }

        [Fact]
        public void MibParserNamesTheObjectsOfTheMib()
        {
            // MIBPath is static. A new directory for each run means the parser sees only the test
            // MIB copied below.
            SNMPHelper.MIBPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sentinel-mibs-" + Guid.NewGuid().ToString("N"))).FullName;
            string lMib = Path.Combine(SNMPHelper.MIBPath, "SENTINEL-TEST-MIB.txt");
            File.Copy(Path.Combine(Here(), "SENTINEL-TEST-MIB.txt"), lMib);
            // The MIBUtils lookups below answer from what ParseInit produced from this file.
            new MibParser().ParseInit(new[] { lMib });
            Assert.Equal("sentinelLabel", MIBUtils.GetNameByOidFromXml("1.3.6.1.4.1.99999.1.1"));
            Assert.Equal("The label of the test box.", MIBUtils.GetDescriptionByOidFromXml("1.3.6.1.4.1.99999.1.1"));
            // The access text from the MIB is passed through SnmpSensor_SnmpData.AccessState, so
            // this assertion also covers that mapping.
            Assert.Equal(AccessState.ReadOnly, new SnmpSensor_SnmpData { Access = MIBUtils.GetAccessByOidFromXml("1.3.6.1.4.1.99999.1.2") }.AccessState);
            // An OID missing from the MIB yields an empty string, not null and not an exception.
            Assert.Equal(string.Empty, MIBUtils.GetNameByOidFromXml("1.3.6.1.4.1.99999.9"));
        }

        [Fact]
        public void WakeOnLanSendsTheMagicPacketToTheSetAddress()
        {
            // Port 0 lets the OS choose a free port. The action is then aimed at whatever port was
            // chosen.
            using (UdpClient lListener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // TargetAddress is static: setting it sends the packet to loopback, where the
                // listener waits, and it stays set for later tests.
                WolAction.TargetAddress = IPAddress.Loopback;
                WolAction lAction = new WolAction { MacAddress = "00-11-22-AA-BB-CC", Port = ((IPEndPoint)lListener.Client.LocalEndPoint).Port };
                // With a 5 s receive timeout, a packet that never arrives fails the test with an
                // exception instead of hanging it.
                lListener.Client.ReceiveTimeout = 5000;
                Assert.Equal(ActionResultTypes.Successful, lAction.Execute(RequestSensor("public"), new ConditionRelation()).Type);
                IPEndPoint lFrom = null;
                byte[] lPacket = lListener.Receive(ref lFrom);
                // A Wake-on-LAN magic packet is 6 bytes of 0xFF followed by the MAC address 16
                // times: 6 + 16 × 6 = 102 bytes.
                Assert.Equal(102, lPacket.Length);
                Assert.All(lPacket.Take(6), b => Assert.Equal(0xFF, b));
                // Skipping 6 + 15 × 6 = 96 bytes leaves the 16th and last copy of the MAC, parsed
                // from the dash-separated text.
                Assert.Equal(new byte[] { 0x00, 0x11, 0x22, 0xAA, 0xBB, 0xCC }, lPacket.Skip(6 + 15 * 6).ToArray());
            }
        }

        [Fact]
        public void AssistantOidOverviewShowsTheWholeWalkAndAddsTheCheckedOid()
        {
            // community "system" of snmpd.sh sees the system group only: a short walk
            ActionSnmp lAction = new ActionSnmp { IP = cAgent, Port = cPort, Community = "system", SnmpVersion = SnmpVersion.v2 };
            // The form's config step and OID overview step are driven by hand, in the order the
            // assistant shows them.
            using (var lForm = lAction.AssistanceForm)
            {
                lForm.SnmpConfig.EditObject = lAction;
                Assert.True(lForm.SnmpConfig.OnNextStep()); // Next on the first step, as the assistant goes on
                var lStep = lForm.OidOverview;
                lStep.CreateControl(); // loaded as the assistant shows it: walks the agent, then builds the tree
                var lTree = (System.Windows.Forms.TreeView)lStep.Controls["treeViewOid"];
                // Waits up to 400 × 50 ms = 20 s. DoEvents pumps the message queue so callbacks
                // from the walk reach the tree. The loop ends once nodes exist and
                // lAction.SuppressClickEvent reads false.
                for (int i = 0; i < 400 && (lTree.Nodes.Count == 0 || lAction.SuppressClickEvent); i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                var lNodes = new List<System.Windows.Forms.TreeNode>();
                Action<System.Windows.Forms.TreeNodeCollection> lCollect = null;
                // lCollect is declared as null first so the lambda can call itself and flatten
                // every level of the tree into lNodes.
                lCollect = pNodes => { foreach (System.Windows.Forms.TreeNode lNode in pNodes) { lNodes.Add(lNode); lCollect(lNode.Nodes); } };
                lCollect(lTree.Nodes);
                // SingleOrDefault throws if two nodes carry the same OID, so duplicate nodes also
                // fail the test.
                Func<string, System.Windows.Forms.TreeNode> lFind = pOid => lNodes.SingleOrDefault(n => ((Cysaren.DataModel.TreeCreation.SnmpActionTreeData)n.Tag).Oid == pOid);
                Assert.NotNull(lFind("1.3.6.1.2.1.1.1.0"));
                // This OID lies several levels below the group, so finding it shows that nodes
                // deeper than the scalars are built too.
                Assert.NotNull(lFind("1.3.6.1.2.1.1.9.1.3.1"));
                // cSysLocation hangs two levels below the group: "1.3.6.1.2.1.1" →
                // "1.3.6.1.2.1.1.6" → "1.3.6.1.2.1.1.6.0".
                Assert.Same(lFind("1.3.6.1.2.1.1"), lFind(cSysLocation).Parent.Parent);
                // Checking a node is what adds its OID to the action. Single() requires that
                // exactly one entry was added.
                lFind(cSysName).Checked = true;
                Assert.Equal(cSysName, lAction.ActionOIDList.Single().Oid);
            }
        }

        [Fact]
        public void WakeOnLanAssistantWritesTheMacAddressAndPortBack()
        {
            using (var lForm = new Cysaren.ServerSentinel.NetworkLibrary.Actions.Controls.AssistanceFormWoLAction())
            {
                var lStep = lForm.AssistanceSteps[0];
                WolAction lAction = new WolAction { MacAddress = "00-11-22-33-44-55", Port = 9 };
                lStep.EditObject = lAction;
                Assert.True(lStep.ValidToGoOn);
                // Five groups make an incomplete MAC address, which must block going on.
                lStep.Controls["textBoxMacAddress"].Text = "0a-1b-2c-3d-4e";
                Assert.False(lStep.ValidToGoOn);
                lStep.Controls["textBoxMacAddress"].Text = "0a-1b-2c-3d-4e-5f";
                ((System.Windows.Forms.NumericUpDown)lStep.Controls["numericUpDownPort"]).Value = 40000;
                lStep.ApplySettings(lAction);
                // ApplySettings stores the address upper-cased, with its dashes kept.
                Assert.Equal("0A-1B-2C-3D-4E-5F", lAction.MacAddress);
                Assert.Equal(40000, lAction.Port);
            }
        }

        [Fact]
        public void AssistantConfigStepTakesTheHostOfTheAction()
        {
            using (var lStep = new Cysaren.DataModel.Actions.Snmp.Controls.AssistanceStepActionSnmpConfig())
            {
                // Setting EditObject alone must fill the step enough for ValidToGoOn to be true.
                lStep.EditObject = new ActionSnmp { IP = cAgent, Port = cPort, Community = "private", SnmpVersion = SnmpVersion.v2 };
                Assert.True(lStep.ValidToGoOn);
            }
        }

        [Fact]
        public void CounterAboveTwoBillionKeepsItsValueInTheGeneratedDataClass()
        {
            // ifInOctets of a busy interface, as a request sensor's check hands it on
            Cysaren.DataModel.CodeGeneration.GeneratedValueList lValues = new Cysaren.DataModel.CodeGeneration.GeneratedValueList();
            // The value name uses underscores in place of dots. 3000000000 exceeds int.MaxValue
            // (2147483647), so the value only survives in a wider property type. The type is
            // passed as the numeric code of SnmpCounter.
            lValues.Add(new Cysaren.DataModel.CodeGeneration.GeneratedValue("1_3_6_1_2_1_2_2_1_10_1", "3000000000", ((int)GeneralAsn1.SnmpCounter).ToString()));
            // StartClassSpecifikation builds the data class from the serialized value list and
            // returns an instance of it.
            SnmpSensorData lData = new SnmpRequestSensor().StartClassSpecifikation(lValues.ToString());
            Assert.Contains(lData.GetType().GetProperties(), p => p.DeclaringType == lData.GetType() && Convert.ToString(p.GetValue(lData)) == "3000000000");
        }

        [Fact]
        public void BackgroundWalkHandsItsResponseAndItsTreeToTheTreeView()
        {
            using (var lTreeView = new Cysaren.DataModel.Sensors.Snmp.Controls.UserControlTreeView())
            {
                // Reading Handle forces the control's window to be created now, on the test
                // thread.
                Assert.NotEqual(IntPtr.Zero, lTreeView.Handle); // the walk's thread calls back through the control
                Cysaren.DataModel.TreeCreation.SensorTreeViewCreator.TreeView = lTreeView;
                // The creator's state is static, so Response and Node are cleared; a result left
                // by another test could otherwise end the wait early.
                Cysaren.DataModel.TreeCreation.SensorTreeViewCreator.Response = null;
                Cysaren.DataModel.TreeCreation.SensorTreeViewCreator.Node = null;
                // A no-op progress callback is used, since no progress display exists here.
                Cysaren.DataModel.TreeCreation.SensorTreeViewCreator.UpdateProgress = (pPercent, pText) => { };
                new BackgroundThreading().DoWalk(RequestSensor("memory")); // community "memory" of snmpd.sh: a short walk of the private subtree
                // Waits up to 200 × 50 ms = 10 s, pumping messages so the walk's callbacks can set
                // Node.
                for (int i = 0; i < 200 && Cysaren.DataModel.TreeCreation.SensorTreeViewCreator.Node == null; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.NotEmpty(Cysaren.DataModel.TreeCreation.SensorTreeViewCreator.Response);
                Assert.NotNull(Cysaren.DataModel.TreeCreation.SensorTreeViewCreator.Node);
            }
        }

        [Fact]
        public void SubnodeAppendedBelowItsGrandparentKeepsItsOwnOid()
        {
            using (var lTreeView = new Cysaren.DataModel.Sensors.Snmp.Controls.UserControlTreeView())
            {
                var lSysName = new System.Windows.Forms.TreeNode(cSysName) { Name = cSysName, Tag = new Cysaren.DataModel.TreeCreation.SnmpTreeData(cSysName) };
                var lRoot = new System.Windows.Forms.TreeNode { Name = "1.3.6.1.2.1.1" };
                // lSysName ends two levels below lRoot, so AppendTreeNode inserts an intermediate
                // node "1.3.6.1.2.1.1.5" and hangs lSysName under it.
                lTreeView.AppendTreeNode(lSysName, lRoot);
                Assert.Equal("1.3.6.1.2.1.1.5", ((Cysaren.DataModel.TreeCreation.SnmpTreeData)lRoot.Nodes[0].Tag).Oid);
                // Inserting the intermediate node must not overwrite the OID in the appended
                // node's own tag.
                Assert.Equal(cSysName, ((Cysaren.DataModel.TreeCreation.SnmpTreeData)lSysName.Tag).Oid);
                Assert.Same(lRoot.Nodes[0], lSysName.Parent);
            }
        }

        [Fact]
        public void NetworkFilterWithoutPrefixIsTheSingleAddress()
        {
            // An address without a prefix counts as the single host.
            Assert.True(SnmpSensor.ValidateNetworkFilter("192.168.1.5"));
            Assert.True(SnmpSensor.ValidateNetworkFilter("192.168.1.0/24"));
            Assert.False(SnmpSensor.ValidateNetworkFilter("192.168.1.5/24"));
        }

        [Fact]
        public void WakeOnLanWithAColonSeparatedMacAddressFails()
        {
            WolAction.TargetAddress = IPAddress.Loopback;
            // Only the dash-separated form is accepted. A colon-separated MAC must give a Failed
            // result, not an exception.
            WolAction lAction = new WolAction { MacAddress = "00:11:22:AA:BB:CC", Port = 9 };
            Assert.Equal(ActionResultTypes.Failed, lAction.Execute(RequestSensor("public"), new ConditionRelation()).Type);
        }
    }

    /// <summary>Traps as the trap sensor stores them, on the MariaDB of tests/MySql (it keeps the mapping's column lengths).</summary>
    public class SnmpTrapStoreTests : IClassFixture<Cysaren.Tests.MySql.MariaDbFixture>
    {
        private readonly Cysaren.Tests.MySql.MariaDbFixture m_Runtime;

        public SnmpTrapStoreTests(Cysaren.Tests.MySql.MariaDbFixture pRuntime)
        {
            m_Runtime = pRuntime;
        }

        [Fact]
        public void TrapOfEachGenericTypeLoadsBack()
        {
            foreach (GenericTrap lGeneric in Enum.GetValues(typeof(GenericTrap)))
            {
                SnmpSensor_Trap lTrap = m_Runtime.Save(new SnmpSensor_Trap(TrapType.TrapV1, "127.0.0.1", lGeneric, "1.3.6.1.4.1.99999", string.Empty));
                using (NHibernate.ISession lSession = m_Runtime.Instance.SessionFactory.OpenSession())
                    Assert.Equal(lGeneric, lSession.Get<SnmpSensor_Trap>(lTrap.Id).GenericTrap);
            }
        }
    }
}
