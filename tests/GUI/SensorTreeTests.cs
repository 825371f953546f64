/*
 * Checks that BaseTreeView shows the sensors passed to AddNode, keeps them in the order they were
 * added, and shows no rows once its NodeList is cleared. The tree sits on a form that is never
 * shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cysaren.DataModel.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.components;
using Cysaren.Tests.Core;
using Xunit;

namespace Cysaren.Tests.GUI
{
    [Collection("WinForms")]
    public class SensorTreeTests : IClassFixture<CoreDatabaseFixture>
    {
        [Fact]
        public void SensorsAddedAsARangeAllAppearInTheTree()
        {
            var vSensors = new List<Sensor> { new ExecSensor { Name = "a" }, new ExecSensor { Name = "b" }, new ExecSensor { Name = "c" } };
            using (var vForm = new Form())
            using (var vTree = new BaseTreeView<Sensor, SensorGroup>())
            {
                vForm.Controls.Add(vTree);
                // Two AddNode calls, first with one sensor and then with two, must give three rows
                // in the original order. So a range add appends to the tree and doesn't replace
                // what it holds.
                vTree.AddNode(vSensors.Take(1).ToList());
                vTree.AddNode(vSensors.Skip(1).ToList());
                Assert.Equal(3, vTree.GetItemCount());
                Assert.Equal(vSensors, vTree.Objects.Cast<Sensor>());
            }
        }

        [Fact]
        public void ClearedNodeListLeavesNoRowInTheTree()
        {
            var vSensors = new List<Sensor> { new ExecSensor { Name = "a" }, new ExecSensor { Name = "b" } };
            using (var vForm = new Form())
            using (var vTree = new BaseTreeView<Sensor, SensorGroup>())
            {
                vForm.Controls.Add(vTree);
                vTree.AddNode(vSensors);
                // Clearing NodeList directly, without going through a tree method, must also empty
                // the rows and Objects.
                vTree.NodeList.Clear();
                Assert.Equal(0, vTree.GetItemCount());
                Assert.Empty(vTree.Objects.Cast<Sensor>());
            }
        }
    }
}
