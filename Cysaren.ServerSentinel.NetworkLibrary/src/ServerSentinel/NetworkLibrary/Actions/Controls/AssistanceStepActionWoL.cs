/*
 * The step of the Wake-on-LAN assistant, written from its caller AssistanceFormWoLAction: the MAC
 * address of the computer to wake (00-11-22-33-44-55, as WolAction.Execute reads it) and the UDP
 * port of the magic packet.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Cysaren.ServerSentinel.NetworkLibrary.Properties;
using Cysaren.Utils.Forms;

namespace Cysaren.ServerSentinel.NetworkLibrary.Actions.Controls
{
    public class AssistanceStepActionWoL : AssistanceStep
    {
        /// <summary>
        /// Accepts exactly six two-digit hex groups joined by hyphens in either case, e.g.
        /// "00-1a-2B-33-44-55"; colons or a missing group fail the match.
        /// </summary>
        private static readonly Regex cMacAddress = new Regex("^([0-9A-Fa-f]{2}-){5}[0-9A-Fa-f]{2}$");
        private Label labelMacAddress;
        private TextBox textBoxMacAddress;
        private Label labelPort;
        private NumericUpDown numericUpDownPort;

        public AssistanceStepActionWoL()
        {
            InitializeComponent();
        }

        public override string Title
        {
            get { return Resources.AssistanceStepActionWoL_Title; }
        }

        public override string SubTitle
        {
            get { return Resources.AssistanceStepActionWoL_SubTitle; }
        }

        public override object EditObject
        {
            get { return base.EditObject; }
            set
            {
                base.EditObject = value;
                WolAction lAction = value as WolAction;
                if (lAction != null)
                {
                    // A null address shows as an empty box, which ValidToGoOn rejects.
                    textBoxMacAddress.Text = lAction.MacAddress ?? string.Empty;
                    // Clamps the stored port into the control's 0–65535 range first, because
                    // NumericUpDown throws when Value falls outside Minimum/Maximum; e.g. 70000
                    // becomes 65535.
                    numericUpDownPort.Value = Math.Max(numericUpDownPort.Minimum, Math.Min(numericUpDownPort.Maximum, lAction.Port));
                }
            }
        }

        public override bool ValidToGoOn
        {
            // Trims before matching, so surrounding spaces don't block the step; ApplySettings
            // trims the same way.
            get { return cMacAddress.IsMatch(textBoxMacAddress.Text.Trim()); }
        }

        public override void ApplySettings(object pEditObject)
        {
            base.ApplySettings(pEditObject);
            WolAction lAction = pEditObject as WolAction;
            if (lAction != null)
            {
                // Stores the trimmed text upper-cased, so "00-1a-..." is saved as "00-1A-...".
                lAction.MacAddress = textBoxMacAddress.Text.Trim().ToUpperInvariant();
                lAction.Port = (int)numericUpDownPort.Value;
            }
        }

        /// <summary>
        /// The port starts at 7 and keeps that value until EditObject loads a WolAction.
        /// </summary>
        private void InitializeComponent()
        {
            labelMacAddress = new Label { Location = new System.Drawing.Point(3, 6), Size = new System.Drawing.Size(100, 20), Text = Resources.MacAddress, Name = "labelMacAddress" };
            textBoxMacAddress = new TextBox { Location = new System.Drawing.Point(106, 3), Size = new System.Drawing.Size(160, 20), Name = "textBoxMacAddress" };
            textBoxMacAddress.TextChanged += (pSender, pArgs) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("MacAddress"));
            labelPort = new Label { Location = new System.Drawing.Point(3, 32), Size = new System.Drawing.Size(100, 20), Text = Resources.MacPort, Name = "labelPort" };
            numericUpDownPort = new NumericUpDown { Location = new System.Drawing.Point(106, 29), Size = new System.Drawing.Size(80, 20), Minimum = 0, Maximum = 65535, Value = 7, Name = "numericUpDownPort" };
            Controls.AddRange(new Control[] { labelMacAddress, textBoxMacAddress, labelPort, numericUpDownPort });
            Name = "AssistanceStepActionWoL";
            Size = new System.Drawing.Size(400, 120);
        }
    }
}
