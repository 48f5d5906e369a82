/*
 * Settings pane that shows two toggles and a destination text box, and converts between them and
 * the JSON string that SmartBusyAddin.Configuration reads and writes. The host calls LoadConfig
 * with a stored string to fill the controls, and SaveConfig to turn the current control state back
 * into a string. The class attributes apply branding fonts and checkbox colours to named fields,
 * so ApplyBranding must run after InitializeComponent has created those controls.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UC.Common.Branding;
using UC.Common.Windows.Controls;
using UC.Common.Windows.Extensions;

namespace Addin.SmartBusy
{
    [BrandableProperty(nameof(Font), nameof(ConfigPaneFont), Ordinal = 0)]
    [BrandableField(nameof(Font), nameof(ConfigPaneSubHeaderFont), new[] { nameof(headingLabel) }, Ordinal = 1)]
    [BrandableField(nameof(BackColorChecked), nameof(GeneralCheckboxSliderBackgroundColor), new[] { nameof(onConfCheckBox), nameof(atAllTimesCheckBox) })]
    public class ConfigControl : UC.Common.Windows.Addin.WindowsAddinConfigControl
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel2;
        private Label headingLabel;
        private GrowLabel atAllTimesGrowLabel;
        private GrowLabel onConfGrowLabel;
        private NewCheckBox onConfCheckBox;
        private NewCheckBox atAllTimesCheckBox;
        private GrowLabel dstGrowLabel;
        private TextBox dstTextBox;

        public ConfigControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the branding attributes refer to fields such
            // as headingLabel that exist only once it has run.
            this.ApplyBranding();
        }

        public ConfigControl(SmartBusyAddin addin):base(addin)
        {
            InitializeComponent();
            this.ApplyBranding();

            // The destination row is hidden under the SmartBusyAsDnd branding flag, but SaveConfig
            // still writes whatever the text box holds.
            dstGrowLabel.Visible = dstTextBox.Visible = !UC.Common.Branding.Branding.Other.SmartBusyAsDnd;
        }

        public override string SaveConfig()
        {
            var config = new SmartBusyAddin.Configuration
            {
                OnCallOrConference = this.onConfCheckBox.Checked,
                WhenBusyOrDnd = this.atAllTimesCheckBox.Checked,
                Destination = this.dstTextBox.Text
            };

            return config.Save();
        }

        public override void LoadConfig(string config)
        {
            // Reads back the same three properties that SaveConfig writes, so a save followed by a
            // load restores both checkboxes and the destination text.
            var cfg = SmartBusyAddin.Configuration.Load(config);
            this.onConfCheckBox.Checked = cfg.OnCallOrConference;
            this.atAllTimesCheckBox.Checked = cfg.WhenBusyOrDnd;
            this.dstTextBox.Text = cfg.Destination;
        }

        private void tableLayoutPanel3_Paint(object sender, PaintEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.dstGrowLabel = new GrowLabel();
            this.atAllTimesGrowLabel = new GrowLabel();
            this.onConfGrowLabel = new GrowLabel();
            this.onConfCheckBox = new NewCheckBox();
            this.atAllTimesCheckBox = new NewCheckBox();
            this.dstTextBox = new TextBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.headingLabel = new Label();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.dstGrowLabel, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.atAllTimesGrowLabel, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.onConfGrowLabel, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.onConfCheckBox, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.atAllTimesCheckBox, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.dstTextBox, 1, 2);
            this.tableLayoutPanel3.Location = new Point(10, 21);
            this.tableLayoutPanel3.Margin = new Padding(10, 0, 10, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.Size = new Size(354, 94);
            this.tableLayoutPanel3.TabIndex = 0;
            this.tableLayoutPanel3.Paint += new PaintEventHandler(this.tableLayoutPanel3_Paint);
            // 
            // dstGrowLabel
            // 
            this.dstGrowLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.dstGrowLabel.Location = new Point(10, 74);
            this.dstGrowLabel.Margin = new Padding(10, 4, 10, 4);
            this.dstGrowLabel.Name = "dstGrowLabel";
            this.dstGrowLabel.Size = new Size(157, 13);
            this.dstGrowLabel.TabIndex = 17;
            this.dstGrowLabel.Text = "Destination";
            // 
            // atAllTimesGrowLabel
            // 
            this.atAllTimesGrowLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.atAllTimesGrowLabel.Location = new Point(10, 38);
            this.atAllTimesGrowLabel.Margin = new Padding(10, 4, 10, 4);
            this.atAllTimesGrowLabel.Name = "atAllTimesGrowLabel";
            this.atAllTimesGrowLabel.Size = new Size(157, 26);
            this.atAllTimesGrowLabel.TabIndex = 13;
            this.atAllTimesGrowLabel.Text = "At other times when busy or do not disturb";
            // 
            // onConfGrowLabel
            // 
            this.onConfGrowLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.onConfGrowLabel.Location = new Point(10, 4);
            this.onConfGrowLabel.Margin = new Padding(10, 4, 10, 4);
            this.onConfGrowLabel.Name = "onConfGrowLabel";
            this.onConfGrowLabel.Size = new Size(157, 26);
            this.onConfGrowLabel.TabIndex = 14;
            this.onConfGrowLabel.Text = "When user on a call or conference";
            // 
            // onConfCheckBox
            // 
            this.onConfCheckBox.Anchor = AnchorStyles.Right;
            this.onConfCheckBox.CheckAlign = ContentAlignment.MiddleRight;
            this.onConfCheckBox.Location = new Point(339, 10);
            this.onConfCheckBox.Margin = new Padding(0);
            this.onConfCheckBox.Name = "onConfCheckBox";
            this.onConfCheckBox.TabIndex = 15;
            this.onConfCheckBox.UseVisualStyleBackColor = true;
            // 
            // atAllTimesCheckBox
            // 
            this.atAllTimesCheckBox.Anchor = AnchorStyles.Right;
            this.atAllTimesCheckBox.CheckAlign = ContentAlignment.MiddleRight;
            this.atAllTimesCheckBox.Location = new Point(339, 44);
            this.atAllTimesCheckBox.Margin = new Padding(0);
            this.atAllTimesCheckBox.Name = "atAllTimesCheckBox";
            this.atAllTimesCheckBox.TabIndex = 16;
            this.atAllTimesCheckBox.UseVisualStyleBackColor = true;
            // 
            // dstTextBox
            // 
            this.dstTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.dstTextBox.Location = new Point(180, 71);
            this.dstTextBox.Name = "dstTextBox";
            this.dstTextBox.Size = new Size(171, 20);
            this.dstTextBox.TabIndex = 18;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.headingLabel, 0, 0);
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new Size(374, 115);
            this.tableLayoutPanel2.TabIndex = 18;
            // 
            // headingLabel
            // 
            this.headingLabel.Anchor = AnchorStyles.Left;
            this.headingLabel.AutoSize = true;
            this.headingLabel.Location = new Point(10, 4);
            this.headingLabel.Margin = new Padding(10, 4, 10, 4);
            this.headingLabel.Name = "headingLabel";
            this.headingLabel.Size = new Size(107, 13);
            this.headingLabel.TabIndex = 2;
            this.headingLabel.Text = "SmartBusy for Teams";
            // 
            // ConfigControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "ConfigControl";
            this.Size = new Size(374, 118);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
