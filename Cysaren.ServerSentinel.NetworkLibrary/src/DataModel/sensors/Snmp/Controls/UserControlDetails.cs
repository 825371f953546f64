/*
 * Shows details for one OID: name, access and description come from MIB lookups, and the current
 * value is read from the device through the sensor of the owning OidView. Main falls back to the
 * Parent control when unset, so SnmpSensor works only after LoadMainView has run or while the
 * control sits inside an OidView. The MIB lookup and the value read are guarded separately, so
 * either can fail without blanking the other.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Cysaren.DataModel.Snmp;
using Cysaren.ServerSentinel.NetworkLibrary.Sensors;

namespace Cysaren.DataModel.Sensors.Snmp.Controls
{
    public partial class UserControlDetails : UserControlOidView
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override OidView Main
        {
            get
            {
                // Caches the parent when it is an OidView; otherwise Main stays null and the cast
                // is retried on the next read.
                if (m_Main == null)
                    m_Main = Parent as OidView;
                return m_Main;
            }
            set { m_Main = value; }
        }

        private OidView m_Main;
        private IContainer components;
        private TextBox textBox_Name;
        private Label label_Name;
        private Label label_Value;
        private TextBox textBox_Value;
        private TextBox textBox_Oid;
        private Label label_Oid;
        private TextBox textBox_Description;
        private TextBox textBox_Tag;
        private Label label_Tag;
        private Label label_Description;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SnmpRequestSensor SnmpSensor
        {
            // With no Main this throws NullReferenceException, which the second try block in
            // FillInfo catches by blanking the OID.
            get { return  this.Main.SnmpSensor; }
        }

        public UserControlDetails()
        {
            InitializeComponent();
        }

        public void LoadMainView(OidView pMain)
        {
            Main = pMain;
        }

        /// <summary>
        /// Uses the node text as the OID and never touches Name or Value, so those keep whatever
        /// the last selection left.
        /// </summary>
        public void FillInfo(TreeNode pTemp)
        {
            textBox_Oid.Text = pTemp.Text;
            textBox_Tag.Text = MIBAccess.GetAccessByOid(pTemp.Text);
            textBox_Description.Text = MIBAccess.GetDescriptionByOid(pTemp.Text);
        }

        public void FillInfo(string pOid, TreeNodeType pNode)
        {
            // Clearing first keeps a failed lookup from leaving values of the previously selected
            // OID on screen.
            textBox_Value.Text = string.Empty;
            textBox_Oid.Text = string.Empty;
            textBox_Description.Text = string.Empty;            
            textBox_Tag.Text = string.Empty;
            textBox_Name.Text = string.Empty;
            try
            {
                SnmpSensor_MibObject lMibObject = MIBAccess.GetMibObjectByOid(pOid, pNode);
                textBox_Description.Text = lMibObject.MibDescription;
                textBox_Tag.Text = lMibObject.MibAccess;
                textBox_Name.Text = lMibObject.MibName;
            }
            catch(SnmpException)
            {
                // Re-blanking covers a throw after some fields were already set, such as a
                // description filled before the name failed.
                textBox_Description.Text = string.Empty;
                textBox_Tag.Text = string.Empty;
                textBox_Name.Text = string.Empty;
            }
            try
            {
                SnmpSensor_SnmpData lSnmpData = SnmpMethods.GetValueByOid(SnmpSensor, pOid);
                // The OID is shown only once the device read succeeded; both catch blocks blank it
                // again.
                textBox_Oid.Text        = pOid;
                // A reply containing the error pattern is hidden rather than shown as a value.
                if (lSnmpData.Value.Contains(SnmpSensorConst.Oid_Snmp_ErrorPatern))
                    textBox_Value.Text = string.Empty;
                else
                    textBox_Value.Text = lSnmpData.Value;
            }
            catch (SnmpException)
            {
                textBox_Oid.Text = string.Empty;
            }
            catch (NullReferenceException)
            {
                textBox_Oid.Text = string.Empty;
            }            
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
