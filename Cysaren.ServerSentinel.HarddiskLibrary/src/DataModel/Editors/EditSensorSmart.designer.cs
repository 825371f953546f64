namespace Cysaren.DataModel.Editors
{
    partial class EditSensorSmart
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private static readonly char[] s_EncodedStrings;
        private static readonly char[] s_StringKey;
        private static readonly string[] s_StringCache;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorSmart));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = new System.Drawing.Drawing2D.GraphicsPath();
            this.remoteResourceDiskSensor = new Cysaren.Utils.RemoteResource();
            this.labelDiskname = new System.Windows.Forms.Label();
            this.extendedPanelWmiDiskOptions = new Cysaren.Forms.ExtendedPanel();
            this.domainTextBox = new System.Windows.Forms.TextBox();
            this.hardDiskComboBox = new Cysaren.ServerSentinel.HarddiskLibrary.Components.HardDiskComboBox();
            this.domainLabel = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelHost = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.m_ComboBoxUncHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.components = new System.ComponentModel.Container();
            this.toolTipWmiDisk = new System.Windows.Forms.ToolTip(this.components);
            this.extendedPanelWmiDiskOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ComboBoxUncHost)).BeginInit();
            this.SuspendLayout();
            // 
            // remoteResourceDiskSensor
            // 
            this.remoteResourceDiskSensor.StringResourceBasename = Cysaren.ServerSentinel.HarddiskLibrary.Components.HardDiskList.Ⴐ(typeof(Cysaren.DataModel.VDS.COM.Structures.PartitionNotification), 1408866672, 5);
            // 
            // labelDiskname
            // 
            resources.ApplyResources(this.labelDiskname, DecodeString(8, 8L, 1682682640));
            this.labelDiskname.Name = DecodeString(5, 9L, 1682682653);
            // 
            // extendedPanelWmiDiskOptions
            // 
            this.extendedPanelWmiDiskOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelWmiDiskOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.FlatBorder;
            this.extendedPanelWmiDiskOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelWmiDiskOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelWmiDiskOptions.CaptionFont = new System.Drawing.Font(DecodeString(7, 2L, 1682682872), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelWmiDiskOptions.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelWmiDiskOptions, Cysaren.DataModel.VDS.SubSystemNode.Ⴍ(637654162, 'h', 3, null));
            this.extendedPanelWmiDiskOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelWmiDiskOptions.Controls.Add(this.domainTextBox);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.hardDiskComboBox);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.domainLabel);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.labelPassword);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.labelDiskname);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.labelHost);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.textBoxPassword);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.m_ComboBoxUncHost);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.textBoxUsername);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.labelUsername);
            this.extendedPanelWmiDiskOptions.cornerSquare = 13;
            this.extendedPanelWmiDiskOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelWmiDiskOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath4.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelWmiDiskOptions.graphicPath = graphicsPath4;
            this.extendedPanelWmiDiskOptions.Name = Cysaren.DataModel.VDS.SubSystemNode.Ⴍ(637654160, '\u009C', 1, null);
            this.extendedPanelWmiDiskOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath3.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelWmiDiskOptions.regionPath = graphicsPath3;
            // 
            // domainTextBox
            // 
            resources.ApplyResources(this.domainTextBox, Cysaren.DataModel.VDS.DiskNode.Ⴄ(8, '¢', null, 214494633));
            this.domainTextBox.Name = Cysaren.DataModel.VDS.DiskNode.Ⴄ(0, '|', null, 214494625);
            this.domainTextBox.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // hardDiskComboBox
            // 
            resources.ApplyResources(this.hardDiskComboBox, Cysaren.ServerSentinel.HarddiskLibrary.Components.HardDiskList.Ⴐ(typeof(Cysaren.DataModel.VDS.COM.Structures.PartitionInfoGpt), 1408866694, 8));
            this.hardDiskComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hardDiskComboBox.FormattingEnabled = true;
            this.hardDiskComboBox.Name = Cysaren.ServerSentinel.HarddiskLibrary.Components.HardDiskList.Ⴐ(typeof(Cysaren.DataModel.VDS.COM.Structures.ChangeAttributesParametersAttribute), 1408866702, 0);
            this.toolTipWmiDisk.SetToolTip(this.hardDiskComboBox, resources.GetString(Cysaren.DataModel.VDS.SubSystemNode.Ⴍ(637654262, '*', 5, null)));
            this.hardDiskComboBox.WMIObject = null;
            this.hardDiskComboBox.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            this.hardDiskComboBox.DragLeave += new System.EventHandler(this.OnUserChangeThroughUIControl);
            this.hardDiskComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnComboBoxDiskNameKeyUp);
            this.hardDiskComboBox.Leave += new System.EventHandler(this.OnComboBoxDiskNameLeave);
            // 
            // domainLabel
            // 
            resources.ApplyResources(this.domainLabel, Cysaren.DataModel.VDS.SubSystemNode.Ⴍ(637654235, '}', 5, null));
            this.domainLabel.Name = Cysaren.DataModel.VDS.SubSystemNode.Ⴍ(637654238, 'Ø', 0, null);
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, Cysaren.ServerSentinel.HarddiskLibrary.Components.HardDiskList.Ⴐ(typeof(Cysaren.DataModel.VDS.VDSSensor_Observable), 1408866741, 8));
            this.labelPassword.Name = Cysaren.ServerSentinel.HarddiskLibrary.Components.HardDiskList.Ⴐ(typeof(Cysaren.DataModel.VDS.COM.Structures.VolumeNotification), 1408866748, 1);
            // 
            // labelHost
            // 
            resources.ApplyResources(this.labelHost, DecodeString(4, 12L, 1682682636));
            this.labelHost.Name = DecodeString(1, 14L, 1682682633);
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, Cysaren.ServerSentinel.HarddiskLibrary.VDS.VDSHelper.Ⴃ(null, 6, 15, 2136186852));
            this.textBoxPassword.Name = Cysaren.ServerSentinel.HarddiskLibrary.VDS.VDSHelper.Ⴃ(null, 4, 14, 2136186854);
            this.toolTipWmiDisk.SetToolTip(this.textBoxPassword, resources.GetString(DecodeString(1, 5L, 1682682629)));
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // m_ComboBoxUncHost
            // 
            resources.ApplyResources(this.m_ComboBoxUncHost, Cysaren.ServerSentinel.HarddiskLibrary.Resources.SmartSensor.Ⴅ(typeof(Cysaren.DataModel.VDS.COM.Structures.bvp), 1, 1037943305, 5));
            this.m_ComboBoxUncHost.DropDownWidthAutoAdjust = false;
            this.m_ComboBoxUncHost.FormattingEnabled = true;
            this.m_ComboBoxUncHost.LowerCase = true;
            this.m_ComboBoxUncHost.Name = Cysaren.ServerSentinel.HarddiskLibrary.Resources.SmartSensor.Ⴅ(typeof(Cysaren.DataModel.VDS.COM.Enumerations.SubSystemStatus), 7, 1037943311, 10);
            this.m_ComboBoxUncHost.Sorted = true;
            this.toolTipWmiDisk.SetToolTip(this.m_ComboBoxUncHost, resources.GetString(Cysaren.ServerSentinel.HarddiskLibrary.VDS.VDSHelper.Ⴃ(null, 4, 6, 2136186864)));
            this.m_ComboBoxUncHost.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            this.m_ComboBoxUncHost.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxUncHostSelectedIndexChanged);
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(this.textBoxUsername, Cysaren.DataModel.VDS.SubSystemNode.Ⴍ(637654063, '\0', 7, null));
            this.textBoxUsername.Name = Cysaren.DataModel.VDS.SubSystemNode.Ⴍ(637654060, '÷', 4, null);
            this.toolTipWmiDisk.SetToolTip(this.textBoxUsername, resources.GetString(Cysaren.DataModel.VDS.DiskNode.Ⴄ(5, '-', null, 214494472)));
            this.textBoxUsername.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴍ(6, 6L, null, 1069817291));
            this.labelUsername.Name = Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴍ(1, 6L, null, 1069817292);
            // 
            // EditSensorSmart
            // 
            resources.ApplyResources(this, Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴐ(null, 4, 938923037, 23));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelWmiDiskOptions);
            this.Name = Cysaren.ServerSentinel.HarddiskLibrary.Resources.SmartSensor.Ⴅ(typeof(global::Ⴓ), 6, 1037943330, 15);
            this.Controls.SetChildIndex(this.extendedPanelWmiDiskOptions, 0);
            this.extendedPanelWmiDiskOptions.ResumeLayout(false);
            this.extendedPanelWmiDiskOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ComboBoxUncHost)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelDiskname;
        private Cysaren.Forms.ExtendedPanel extendedPanelWmiDiskOptions;
        private Cysaren.Utils.RemoteResource remoteResourceDiskSensor;
        private System.Windows.Forms.ToolTip toolTipWmiDisk;
        private Cysaren.ServerSentinel.HarddiskLibrary.Components.HardDiskComboBox hardDiskComboBox;
        private System.Windows.Forms.TextBox textBoxUsername;
        private System.Windows.Forms.TextBox textBoxPassword;
        private Cysaren.DataModel.UserControls.ServerComputerComboBox m_ComboBoxUncHost;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelHost;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.TextBox domainTextBox;
        private System.Windows.Forms.Label domainLabel;

        internal static string DecodeString(int pSeed, long pUnused, int pOffset)
        {
            int lStart = pOffset ^ 1682682872 ^ pSeed;
            int lIndex = s_EncodedStrings[lStart + 2] ^ s_EncodedStrings[lStart];
            string lCached = s_StringCache[lIndex];
            if (null != lCached)
                return lCached;

            System.Text.StringBuilder lBuilder = new System.Text.StringBuilder();
            char lMask = s_EncodedStrings[lStart];
            int lHeader = s_EncodedStrings[lStart + 1] ^ lMask;
            int lPosition = lStart + 3;
            int lLength = lHeader & 31 | (lHeader & 65472) >> 1;
            if ((lHeader & 32) != 0)
            {
                lLength = lLength << 15 | s_EncodedStrings[lPosition++] ^ lMask;
            }

            int lKeyLength = s_StringKey.Length;
            for (int lCount = 1; lCount <= lLength; lCount++)
            {
                lBuilder.Append((char)(lMask ^ s_EncodedStrings[lPosition + lLength - lCount] ^ s_StringKey[(lCount + lPosition + 17) % lKeyLength]));
            }

            string lResult = lBuilder.ToString();
            s_StringCache[lIndex] = lResult;
            return lResult;
        }

        static EditSensorSmart()
        {
            s_EncodedStrings = new char[]{'\uF7B3', '\uF7B7', '\uF7B3', '\uF6E4', '\uF6A7', '\uFFF6', '\uF175', '\u20F4', '⃠', '\u20F5', '⇵', '⢷', '☈', 'ⵐ', '❎', '⾽', '⫫', '↹', '⇲', '⢍', '♚', 'ⵁ', '❻', '⿲', '⫫', '↸', '⇡', '⢽', '☓', '\u2D78', '퉆', '퉎', '퉄', '\uDD58', '\uD84F', '파', '퍷', '\uDA18', '풻', '\uDFEE', '헣', '軰', '軿', '軳', '草', '襶', '臛', '蓨', '辫', '迲', '蚎', '蠚', '荃', '襶', '臮', '蓯', '辠', '迶', '蚪', '۠', 'ڢ', 'ۤ', 'ಬ', '߹', 'ߴ', 'ຸ', '\u000B', '\u0B45', 'Š', '\u09FF', 'ೣ', 'ޱ', 'ߗ', '\u0EEA', '\u000B', '\u0B53', 'Ũ', '৾', '೨', 'ޱ', 'ߦ', 'ຂ', 'N', '୕', 'Ŭ', '৮', 'ಬ', '\u07B7', 'ߨ', '\u0EA4', 'N', '\u0B45', 'ť', 'ৼ', 'ೣ', 'ހ', '蛱', '蛾', '蛴', '腽', '觻', '賴', '螤', '蟤', '躾', '而', '謐', '腿', '觶', '賴', '螶', '蟷', '躴', '耳', '䰠', '䰴', '䰦', '䌻', '䘩', '䵧', '䴦', '䑥', '䫂', '䇁', '䮽', '䌬', '䘫', '䴣', '䴳', '䑥', '䫀', '䇁', '䮭', '䌥', '䘹', '䵬', '䴄', 'ໂ', 'ໃ', '\u0EC5', 'ۈ', '㻽', '㻻', '㻵', '㾺', '㛭', '㠗', '㍕', '㥡', '㇓', 'ᰡ', 'ᰤ', 'ᰨ', 'ᴻ', 'ᑳ', '᪕', 'ᇐ', '᮳', '\uDAE4', '\uDAE3', '\uDAEE', '탼', '\uDBB4', '\uDBEC', '튆', '\uDC09', '흋', '\uDD58', '擓', '擙', '擘', '沞', '戼', '楾', '捼', '毉', '滊', '斄', '旕', '沍', '戎', '桧', '栯', '桫', '戥', '楣', '楽', '恼', '溒', '斁', '澮', '杺', '扸', '椫', '楨', '恭', '溇', '旉', '澮', '朩', '扶', '楴', '楻', '恪', '滉', '旍', '濽', '杧', '扯', '楤', '楤', '怣', '満', '旀', '澮', '条', '承', '楤', '楥', '怡', '溋', '旇', '濠', '杛', '\u0D51', '൜', '൜', 'ݘ', 'ట', '\u0C57', 'ԕ', 'ழ', 'ã', '\u0AD1', 'ɼ', 'ݑ', 'గ', '\u0C54', 'Ԛ', 'ள', '︓', '\uFE1A', '\uFE1D', '\uF8E9', '\uF3A1', '秊', '\uF132', '\uF413', 'ｕ', '６', '\uF658', '\uF8F1', '鹜', '鹋', '鹓', '齋', '队', '领', '鏱', '駚', '酚', '鑤', '齑', '齟', '阄', '颽', '鏪', '駆', '酆', '鑑', '鼯', '齃', '阙', '颐', '鏩', '駍', '酐', '鑄', '둼', '둬', '둬', '뭻', '빿', '딶', '땯', '밿', '늖', '맓', '돺', '뭖', '빤', '딳', '땮', '밷', '는', '맘', '돑', '췓', '췎', '췂', '식', '쟑', '척', '쳘', '얐', '쬼', '쁔', '쩃', '싙', '쟑', '첑', '쳐', '얗', '쬨', '쁶', '쩟', '싨', '쟛', '첕', '쳘', '얐', '쬼', '쁔', '쩒', '싎', '쟓', '첑', '쳑', '얱', 'ꎒ', 'ꎂ', 'ꎀ', 'ꕕ', '긆', 'ꐼ', '겟', 'ꦛ', 'ꋋ', 'ꊜ', 'ꯊ', 'ꕳ', '긻', 'ꐏ', '겎', 'ꦿ', 'ꋅ', 'ꊚ', '꯶', 'ᓾ', 'ᓮ', 'ᓭ', 'ᖸ', 'ᗴ', 'Ჵ', 'ሾ', '᥆', '፶', '\u1BFB', 'Ợ', 'ᖮ', 'ᗰ', 'Ა', 'ሯ', 'ᥚ', '፧', 'ᯮ', 'Ệ', '\uEBF5', '\uEBFC', '\uEBE1', '\uE640', '\uEC7A', '\uE4F5', '\uE1F1', '\uEA85', '\uEAF9', '\uE3AC', '\uED12', '\uE670', '⬭', '⬢', '⬸', '⍢', '\u2DD7', '⚍', 'Ⲗ', '\u2436', '℮', '⩼', '⨸', '⍂', 'ⷆ', '⚟', 'Ⲫ', '␡', 'ℒ', '⩉', '헱', '헥', '헧', '퍎', '\uD855', '퉴', '\uDAFA', '\uDFFC', '풺', '퓵', '\uDDBA', '팚', '\uD862', '퉬', '\uDAF7', '\uDFD3', '풡', '퓟', '\uDDEB', '팋', '\uD843', '퉷', '\uDAD0', '㼔', '㼂', '㼃', '㝐', '㧵', '㊼', '㢉', '」', '㔑', '㹅', '㸐', '㝍', '㧿', '㊑', '㢢', '〘', '㔕', '㹞', '㸧', '㝐', '㧳', '㊱', '㢜', '〒', '㔴', '䆯', '䆹', '䆷', '䂭', '䧦', '䝏', '䰏', '䘫', '亴', '䮬', '䃪', '䂺', '䧠', '䝱', '䰅', '䘣', '亣', '䮐', '䃩', '䂦', '䧬', '䝍', '䰈', '䘠', '争', '㝩', '㝸', '㝰', 'ヴ', '㡮', '㵰', '㘥', '㙍', '㼰', '㆕', '㫝', 'ワ', '㡈', '㵫', '㘅', '㙼', '㼦', '㆐', '㫇', 'バ', '瑩', '瑿', '瑳', '秜', '珮', '筵', '繪', '甉', '畼', '簬', '犓', '秋', '珥', '筓', '繡', '甯', '畺', '簢', '犄', '秇', '珬', '筬', '繤', '甯', '畜', '\uF056', '\uF045', '\uF04D', 'ｚ', '繁', '\uF11B', '\uF150', '\uF811', '\uF6AA', 'ﷸ', '\uF7D9', 'ｍ', '著', '\uF125', '\uF154', '\uF811', '\uF6B1', 'ﷃ', '\uF7D4', 'ｚ', '著', '\uF126', '鹹', '鹤', '鹥', '酾', '鑺', '鼳', '齪', '阣', '颞', '鏊', '駳', '酣', '鑰', '鼞', '齁', '阶', '颃', '鏙', '駂', '酢', '鑺', '鼨', '齬', '阖', '颓', '鏙', '駵', '酂', '鑡', '鼼', '齱', '阀', 'ꯌ', 'ꯐ', 'ꯑ', 'ꇎ', 'ꪀ', 'ꫂ', 'ꎒ', '괲', 'Ꙥ', '걗', '꓆', 'ꇓ', 'ꪊ', 'ꫯ', 'ꎹ', '괶', 'ꙣ', '걐', '\uA4CA', 'ꇣ', 'ꪖ', '\uAAD9', 'ꎒ', '괧', 'ꙟ', '걕', 'ꓐ', 'ꇎ', 'ꪆ', 'ꫛ', 'ꎵ', '輣', '輻', '輽', '芌', '袥', '耣', '蔻', '蹰', '踭', '蝻', '觎', '芑', '袯', '耎', '蔐', '踲', '踡', '蝻', '觘', '芖', '被', '耸', '蔪', '蹰', '踩', '蝬', '觹', '漣', '漤', '漼', '杧', '槚', '抍', '梤', '怡', '攡', '湕', 'ㅖ', 'ㅎ', 'ㅶ', '㬔', '」', 'ぞ', '㤞', '㟸', '㳸', '㛝', '㹒', '㭕', '〖', '】', '㤛', '㞶', '㳾', '㛓', '㹓', '㭓', '〓', '】', '㤎', '㞷', '㳥', '㛍', '㹺'};
            byte[] lToken = System.Reflection.Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
            char[] lKey = new char[lToken.Length];
            for (int lPos = 0; lPos < lToken.Length; lPos++)
            {
                int lValue = lToken[lPos] & 255;
                lKey[lPos] = (char)(lValue ^ lValue << 4);
            }
            s_StringKey = lKey;
            s_StringCache = new string[33];
        }
    }
}
