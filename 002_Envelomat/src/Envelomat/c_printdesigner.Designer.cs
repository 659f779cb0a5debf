namespace Envelomat
{
    partial class C_PrintDesigner
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_PrintDesigner));
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.splitter = new System.Windows.Forms.Splitter();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelBorder = new System.Windows.Forms.Panel();
            this.panelDesignerMain = new System.Windows.Forms.Panel();
            this.panelDesigner = new System.Windows.Forms.Panel();
            this.c_DesignerPanel = new Envelomat.C_DesignerPanel();
            this.labelBorderTop = new System.Windows.Forms.Label();
            this.labelBorderBottom = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.buttonDelete = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.panelProperties = new System.Windows.Forms.Panel();
            this.panelEnvelopeBorderMain = new System.Windows.Forms.Panel();
            this.panelEnvelopeBorder = new System.Windows.Forms.Panel();
            this.labelPaper = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelUnit = new System.Windows.Forms.Label();
            this.comboBoxUnit = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanelBorder = new System.Windows.Forms.TableLayoutPanel();
            this.numericUpDownLeft = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRight = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownTop = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBottom = new System.Windows.Forms.NumericUpDown();
            this.labelLeft = new System.Windows.Forms.Label();
            this.labelRight = new System.Windows.Forms.Label();
            this.labelTop = new System.Windows.Forms.Label();
            this.labelBottom = new System.Windows.Forms.Label();
            this.panelFields = new System.Windows.Forms.Panel();
            this.comboBoxFields = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panelMain.SuspendLayout();
            this.panelBorder.SuspendLayout();
            this.panelDesignerMain.SuspendLayout();
            this.panelDesigner.SuspendLayout();
            this.panelProperties.SuspendLayout();
            this.panelEnvelopeBorderMain.SuspendLayout();
            this.panelEnvelopeBorder.SuspendLayout();
            this.tableLayoutPanelBorder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBottom)).BeginInit();
            this.panelFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.propertyGrid.Name = "propertyGrid";
            this.toolTip.SetToolTip(this.propertyGrid, resources.GetString("propertyGrid.ToolTip"));
            // 
            // splitter
            // 
            resources.ApplyResources(this.splitter, "splitter");
            this.splitter.Name = "splitter";
            this.splitter.TabStop = false;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelBorder);
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.ForeColor = System.Drawing.Color.White;
            this.panelMain.Name = "panelMain";
            this.panelMain.SizeChanged += new System.EventHandler(this.panelMain_SizeChanged);
            this.panelMain.Click += new System.EventHandler(this.panelMain_Click);
            // 
            // panelBorder
            // 
            this.panelBorder.Controls.Add(this.panelDesignerMain);
            resources.ApplyResources(this.panelBorder, "panelBorder");
            this.panelBorder.Name = "panelBorder";
            this.panelBorder.SizeChanged += new System.EventHandler(this.panelBorder_SizeChanged);
            this.panelBorder.Click += new System.EventHandler(this.panelBorder_Click);
            // 
            // panelDesignerMain
            // 
            this.panelDesignerMain.Controls.Add(this.panelDesigner);
            this.panelDesignerMain.Controls.Add(this.labelTitle);
            resources.ApplyResources(this.panelDesignerMain, "panelDesignerMain");
            this.panelDesignerMain.Name = "panelDesignerMain";
            // 
            // panelDesigner
            // 
            this.panelDesigner.BackColor = System.Drawing.Color.DarkGray;
            this.panelDesigner.Controls.Add(this.c_DesignerPanel);
            this.panelDesigner.Controls.Add(this.labelBorderTop);
            this.panelDesigner.Controls.Add(this.labelBorderBottom);
            resources.ApplyResources(this.panelDesigner, "panelDesigner");
            this.panelDesigner.Name = "panelDesigner";
            // 
            // c_DesignerPanel
            // 
            this.c_DesignerPanel.BackColor = System.Drawing.SystemColors.Control;
            this.c_DesignerPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_DesignerPanel.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.c_DesignerPanel, "c_DesignerPanel");
            this.c_DesignerPanel.Fields = ((System.Collections.Generic.Dictionary<string, string>)(resources.GetObject("c_DesignerPanel.Fields")));
            this.c_DesignerPanel.Name = "c_DesignerPanel";
            this.c_DesignerPanel.PrintScale = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.c_DesignerPanel.PropertyGrid = this.propertyGrid;
            this.c_DesignerPanel.SelectedControl = null;
            this.toolTip.SetToolTip(this.c_DesignerPanel, resources.GetString("c_DesignerPanel.ToolTip"));
            this.c_DesignerPanel.OnSelectedControl += new System.EventHandler(this.c_DesignerPanel_OnSelectedControl);
            this.c_DesignerPanel.Load += new System.EventHandler(this.c_DesignerPanel_Load);
            this.c_DesignerPanel.Click += new System.EventHandler(this.c_DesignerPanel_Click);
            this.c_DesignerPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.c_DesignerPanel_Paint);
            this.c_DesignerPanel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c_DesignerPanel_KeyDown);
            // 
            // labelBorderTop
            // 
            resources.ApplyResources(this.labelBorderTop, "labelBorderTop");
            this.labelBorderTop.Name = "labelBorderTop";
            // 
            // labelBorderBottom
            // 
            resources.ApplyResources(this.labelBorderBottom, "labelBorderBottom");
            this.labelBorderBottom.Name = "labelBorderBottom";
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonDelete.Image = global::Envelomat.Properties.Resources.Delete;
            this.buttonDelete.Name = "buttonDelete";
            this.toolTip.SetToolTip(this.buttonDelete, resources.GetString("buttonDelete.ToolTip"));
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Name = "label1";
            // 
            // panelProperties
            // 
            this.panelProperties.Controls.Add(this.propertyGrid);
            this.panelProperties.Controls.Add(this.panelEnvelopeBorderMain);
            this.panelProperties.Controls.Add(this.label1);
            this.panelProperties.Controls.Add(this.panelFields);
            resources.ApplyResources(this.panelProperties, "panelProperties");
            this.panelProperties.Name = "panelProperties";
            // 
            // panelEnvelopeBorderMain
            // 
            this.panelEnvelopeBorderMain.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.panelEnvelopeBorderMain.Controls.Add(this.panelEnvelopeBorder);
            this.panelEnvelopeBorderMain.Controls.Add(this.tableLayoutPanelBorder);
            resources.ApplyResources(this.panelEnvelopeBorderMain, "panelEnvelopeBorderMain");
            this.panelEnvelopeBorderMain.Name = "panelEnvelopeBorderMain";
            // 
            // panelEnvelopeBorder
            // 
            this.panelEnvelopeBorder.BackColor = System.Drawing.Color.FromArgb(67, 87, 123);
            this.panelEnvelopeBorder.Controls.Add(this.labelPaper);
            this.panelEnvelopeBorder.Controls.Add(this.label4);
            this.panelEnvelopeBorder.Controls.Add(this.label3);
            this.panelEnvelopeBorder.Controls.Add(this.labelUnit);
            this.panelEnvelopeBorder.Controls.Add(this.comboBoxUnit);
            resources.ApplyResources(this.panelEnvelopeBorder, "panelEnvelopeBorder");
            this.panelEnvelopeBorder.ForeColor = System.Drawing.Color.White;
            this.panelEnvelopeBorder.Name = "panelEnvelopeBorder";
            // 
            // labelPaper
            // 
            resources.ApplyResources(this.labelPaper, "labelPaper");
            this.labelPaper.ForeColor = System.Drawing.Color.White;
            this.labelPaper.Name = "labelPaper";
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // labelUnit
            // 
            resources.ApplyResources(this.labelUnit, "labelUnit");
            this.labelUnit.ForeColor = System.Drawing.Color.White;
            this.labelUnit.Name = "labelUnit";
            // 
            // comboBoxUnit
            // 
            this.comboBoxUnit.BackColor = System.Drawing.Color.FromArgb(67, 87, 123);
            this.comboBoxUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxUnit, "comboBoxUnit");
            this.comboBoxUnit.ForeColor = System.Drawing.Color.White;
            this.comboBoxUnit.FormattingEnabled = true;
            this.comboBoxUnit.Items.AddRange(new object[] {
            resources.GetString("comboBoxUnit.Items"),
            resources.GetString("comboBoxUnit.Items1")});
            this.comboBoxUnit.Name = "comboBoxUnit";
            this.comboBoxUnit.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnit_SelectedIndexChanged);
            // 
            // tableLayoutPanelBorder
            // 
            this.tableLayoutPanelBorder.BackColor = System.Drawing.Color.FromArgb(67, 87, 123);
            resources.ApplyResources(this.tableLayoutPanelBorder, "tableLayoutPanelBorder");
            this.tableLayoutPanelBorder.Controls.Add(this.numericUpDownLeft, 0, 1);
            this.tableLayoutPanelBorder.Controls.Add(this.numericUpDownRight, 1, 1);
            this.tableLayoutPanelBorder.Controls.Add(this.numericUpDownTop, 2, 1);
            this.tableLayoutPanelBorder.Controls.Add(this.numericUpDownBottom, 3, 1);
            this.tableLayoutPanelBorder.Controls.Add(this.labelLeft, 0, 0);
            this.tableLayoutPanelBorder.Controls.Add(this.labelRight, 1, 0);
            this.tableLayoutPanelBorder.Controls.Add(this.labelTop, 2, 0);
            this.tableLayoutPanelBorder.Controls.Add(this.labelBottom, 3, 0);
            this.tableLayoutPanelBorder.Name = "tableLayoutPanelBorder";
            // 
            // numericUpDownLeft
            // 
            this.numericUpDownLeft.DecimalPlaces = 2;
            this.numericUpDownLeft.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.numericUpDownLeft, "numericUpDownLeft");
            this.numericUpDownLeft.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownLeft.Name = "numericUpDownLeft";
            this.numericUpDownLeft.ValueChanged += new System.EventHandler(this.numericUpDownLeft_ValueChanged);
            // 
            // numericUpDownRight
            // 
            this.numericUpDownRight.DecimalPlaces = 2;
            this.numericUpDownRight.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.numericUpDownRight, "numericUpDownRight");
            this.numericUpDownRight.Name = "numericUpDownRight";
            this.numericUpDownRight.ValueChanged += new System.EventHandler(this.numericUpDownLeft_ValueChanged);
            // 
            // numericUpDownTop
            // 
            this.numericUpDownTop.DecimalPlaces = 2;
            this.numericUpDownTop.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.numericUpDownTop, "numericUpDownTop");
            this.numericUpDownTop.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownTop.Name = "numericUpDownTop";
            this.numericUpDownTop.ValueChanged += new System.EventHandler(this.numericUpDownLeft_ValueChanged);
            // 
            // numericUpDownBottom
            // 
            this.numericUpDownBottom.DecimalPlaces = 2;
            this.numericUpDownBottom.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.numericUpDownBottom, "numericUpDownBottom");
            this.numericUpDownBottom.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownBottom.Name = "numericUpDownBottom";
            this.numericUpDownBottom.ValueChanged += new System.EventHandler(this.numericUpDownLeft_ValueChanged);
            // 
            // labelLeft
            // 
            resources.ApplyResources(this.labelLeft, "labelLeft");
            this.labelLeft.ForeColor = System.Drawing.Color.White;
            this.labelLeft.Name = "labelLeft";
            // 
            // labelRight
            // 
            resources.ApplyResources(this.labelRight, "labelRight");
            this.labelRight.ForeColor = System.Drawing.Color.White;
            this.labelRight.Name = "labelRight";
            // 
            // labelTop
            // 
            resources.ApplyResources(this.labelTop, "labelTop");
            this.labelTop.ForeColor = System.Drawing.Color.White;
            this.labelTop.Name = "labelTop";
            // 
            // labelBottom
            // 
            resources.ApplyResources(this.labelBottom, "labelBottom");
            this.labelBottom.ForeColor = System.Drawing.Color.White;
            this.labelBottom.Name = "labelBottom";
            // 
            // panelFields
            // 
            this.panelFields.Controls.Add(this.buttonDelete);
            this.panelFields.Controls.Add(this.comboBoxFields);
            this.panelFields.Controls.Add(this.label2);
            resources.ApplyResources(this.panelFields, "panelFields");
            this.panelFields.Name = "panelFields";
            // 
            // comboBoxFields
            // 
            resources.ApplyResources(this.comboBoxFields, "comboBoxFields");
            this.comboBoxFields.BackColor = System.Drawing.Color.FromArgb(67, 87, 123);
            this.comboBoxFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFields.ForeColor = System.Drawing.Color.White;
            this.comboBoxFields.FormattingEnabled = true;
            this.comboBoxFields.Name = "comboBoxFields";
            this.comboBoxFields.SelectedIndexChanged += new System.EventHandler(this.comboBoxFields_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Name = "label2";
            // 
            // C_PrintDesigner
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(67, 87, 123);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.panelProperties);
            this.Name = "C_PrintDesigner";
            this.SizeChanged += new System.EventHandler(this.C_PrintDesigner_SizeChanged);
            this.Click += new System.EventHandler(this.C_PrintDesigner_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.C_PrintDesigner_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.C_PrintDesigner_KeyDown);
            this.panelMain.ResumeLayout(false);
            this.panelBorder.ResumeLayout(false);
            this.panelDesignerMain.ResumeLayout(false);
            this.panelDesigner.ResumeLayout(false);
            this.panelProperties.ResumeLayout(false);
            this.panelEnvelopeBorderMain.ResumeLayout(false);
            this.panelEnvelopeBorder.ResumeLayout(false);
            this.tableLayoutPanelBorder.ResumeLayout(false);
            this.tableLayoutPanelBorder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBottom)).EndInit();
            this.panelFields.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public C_DesignerPanel c_DesignerPanel;
        public System.Windows.Forms.PropertyGrid propertyGrid;
        public System.Windows.Forms.Splitter splitter;
        public System.Windows.Forms.Panel panelMain;
        public System.Windows.Forms.Panel panelBorder;
        public System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelProperties;
        private System.Windows.Forms.Panel panelDesigner;
        private System.Windows.Forms.Panel panelEnvelopeBorder;
        private System.Windows.Forms.Label labelUnit;
        private System.Windows.Forms.ComboBox comboBoxUnit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelBorder;
        private System.Windows.Forms.NumericUpDown numericUpDownLeft;
        private System.Windows.Forms.NumericUpDown numericUpDownRight;
        private System.Windows.Forms.NumericUpDown numericUpDownTop;
        private System.Windows.Forms.NumericUpDown numericUpDownBottom;
        private System.Windows.Forms.Label labelLeft;
        private System.Windows.Forms.Label labelRight;
        private System.Windows.Forms.Label labelTop;
        private System.Windows.Forms.Label labelBottom;
        private System.Windows.Forms.Panel panelFields;
        private System.Windows.Forms.ComboBox comboBoxFields;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelDesignerMain;
        public System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panelEnvelopeBorderMain;
        public System.Windows.Forms.Label labelPaper;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelBorderBottom;
        private System.Windows.Forms.Label labelBorderTop;
        private System.Windows.Forms.Button buttonDelete;
    }
}
