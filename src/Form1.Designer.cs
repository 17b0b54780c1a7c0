namespace WixInstaller {
	
	
	/// <summary>
	///Represents the Form1 class.
	///</summary>
	public partial class Form1 {
		
		private System.ComponentModel.IContainer components = null;
		
		private System.Windows.Forms.MenuStrip menuStrip1;
		
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		
		private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;

		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		
		private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem1;
		
		private System.Windows.Forms.ToolStripMenuItem generateComponentsXMLToolStripMenuItem;

		private System.Windows.Forms.ToolStripMenuItem extToolStripMenuItem;
		
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbRootFolder;
		private System.Windows.Forms.Button btnReload;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.DataGridView dgvComponents;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.Button btnAutoGen;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbRootVar;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDir;
		private System.Windows.Forms.DataGridViewTextBoxColumn colName;
		private System.Windows.Forms.DataGridViewTextBoxColumn CmpId;
		private System.Windows.Forms.DataGridViewTextBoxColumn colGuid;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDirectory;
		private System.Windows.Forms.DataGridViewTextBoxColumn colFeature;
		private System.Windows.Forms.DataGridViewTextBoxColumn colCondition;
		private System.Windows.Forms.DataGridViewTextBoxColumn colFileId;
		private System.Windows.Forms.DataGridViewTextBoxColumn colSource;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colIsInclude;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colIsFolder;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ToolStripMenuItem generateComponentsXMLToolStripMenuItem2;
		
		/// <summary>
		///Clean up any resources being used.
		///</summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>		
		protected override void Dispose(bool disposing) {
			if ((disposing && (this.components != null))) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		///<summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		///</summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.generateComponentsXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.extToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.tbRootFolder = new System.Windows.Forms.TextBox();
            this.btnReload = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dgvComponents = new System.Windows.Forms.DataGridView();
            this.colDir = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CmpId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDirectory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFeature = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCondition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFileId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIsInclude = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colIsFolder = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.btnAutoGen = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbRootVar = new System.Windows.Forms.TextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.generateComponentsXMLToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvComponents)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1014, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveAsToolStripMenuItem1,
            this.generateComponentsXMLToolStripMenuItem,
            this.generateComponentsXMLToolStripMenuItem2,
            this.extToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.newToolStripMenuItem.Text = "New...";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.openToolStripMenuItem.Text = "Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem1
            // 
            this.saveAsToolStripMenuItem1.Name = "saveAsToolStripMenuItem1";
            this.saveAsToolStripMenuItem1.Size = new System.Drawing.Size(237, 22);
            this.saveAsToolStripMenuItem1.Text = "Save As...";
            this.saveAsToolStripMenuItem1.Click += new System.EventHandler(this.saveAsToolStripMenuItem1_Click);
            // 
            // generateComponentsXMLToolStripMenuItem
            // 
            this.generateComponentsXMLToolStripMenuItem.Name = "generateComponentsXMLToolStripMenuItem";
            this.generateComponentsXMLToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.generateComponentsXMLToolStripMenuItem.Text = "Generate Components XML";
            this.generateComponentsXMLToolStripMenuItem.Click += new System.EventHandler(this.generateComponentsXMLToolStripMenuItem_Click);
            // 
            // extToolStripMenuItem
            // 
            this.extToolStripMenuItem.Name = "extToolStripMenuItem";
            this.extToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.extToolStripMenuItem.Text = "Ext";
            this.extToolStripMenuItem.Click += new System.EventHandler(this.extToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Root Folder";
            // 
            // tbRootFolder
            // 
            this.tbRootFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRootFolder.Location = new System.Drawing.Point(80, 35);
            this.tbRootFolder.Name = "tbRootFolder";
            this.tbRootFolder.Size = new System.Drawing.Size(529, 20);
            this.tbRootFolder.TabIndex = 2;
            // 
            // btnReload
            // 
            this.btnReload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReload.Location = new System.Drawing.Point(846, 32);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(75, 23);
            this.btnReload.TabIndex = 10;
            this.btnReload.Text = "Reload...";
            this.btnReload.UseVisualStyleBackColor = true;
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.dgvComponents);
            this.groupBox1.Location = new System.Drawing.Point(13, 68);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(989, 408);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data";
            // 
            // dgvComponents
            // 
            this.dgvComponents.AllowUserToAddRows = false;
            this.dgvComponents.AllowUserToDeleteRows = false;
            this.dgvComponents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvComponents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvComponents.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDir,
            this.colName,
            this.CmpId,
            this.colGuid,
            this.colDirectory,
            this.colFeature,
            this.colCondition,
            this.colFileId,
            this.colSource,
            this.colIsInclude,
            this.colIsFolder});
            this.dgvComponents.Location = new System.Drawing.Point(7, 20);
            this.dgvComponents.Name = "dgvComponents";
            this.dgvComponents.Size = new System.Drawing.Size(976, 382);
            this.dgvComponents.TabIndex = 0;
            this.dgvComponents.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvComponents_CellLeave);
            // 
            // colDir
            // 
            this.colDir.HeaderText = "Dir";
            this.colDir.Name = "colDir";
            this.colDir.ReadOnly = true;
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // CmpId
            // 
            this.CmpId.HeaderText = "CmpId";
            this.CmpId.Name = "CmpId";
            // 
            // colGuid
            // 
            this.colGuid.HeaderText = "Guid";
            this.colGuid.Name = "colGuid";
            // 
            // colDirectory
            // 
            this.colDirectory.HeaderText = "Directory";
            this.colDirectory.Name = "colDirectory";
            // 
            // colFeature
            // 
            this.colFeature.HeaderText = "Feature";
            this.colFeature.Name = "colFeature";
            // 
            // colCondition
            // 
            this.colCondition.HeaderText = "Condition";
            this.colCondition.Name = "colCondition";
            // 
            // colFileId
            // 
            this.colFileId.HeaderText = "FileId";
            this.colFileId.Name = "colFileId";
            // 
            // colSource
            // 
            this.colSource.HeaderText = "Source";
            this.colSource.Name = "colSource";
            // 
            // colIsInclude
            // 
            this.colIsInclude.DataPropertyName = "dgvIsInclude";
            this.colIsInclude.FalseValue = "False";
            this.colIsInclude.HeaderText = "Is Include";
            this.colIsInclude.Name = "colIsInclude";
            this.colIsInclude.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colIsInclude.TrueValue = "True";
            this.colIsInclude.Width = 60;
            // 
            // colIsFolder
            // 
            this.colIsFolder.HeaderText = "Is Folder";
            this.colIsFolder.Name = "colIsFolder";
            this.colIsFolder.ReadOnly = true;
            this.colIsFolder.Width = 60;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // btnAutoGen
            // 
            this.btnAutoGen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoGen.Location = new System.Drawing.Point(927, 32);
            this.btnAutoGen.Name = "btnAutoGen";
            this.btnAutoGen.Size = new System.Drawing.Size(75, 23);
            this.btnAutoGen.TabIndex = 15;
            this.btnAutoGen.Text = "Auto Gen";
            this.btnAutoGen.UseVisualStyleBackColor = true;
            this.btnAutoGen.Click += new System.EventHandler(this.btnAutoGen_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(615, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Root Var";
            // 
            // tbRootVar
            // 
            this.tbRootVar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRootVar.Location = new System.Drawing.Point(670, 34);
            this.tbRootVar.Name = "tbRootVar";
            this.tbRootVar.Size = new System.Drawing.Size(170, 20);
            this.tbRootVar.TabIndex = 5;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 479);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1014, 22);
            this.statusStrip1.TabIndex = 16;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // generateComponentsXMLToolStripMenuItem2
            // 
            this.generateComponentsXMLToolStripMenuItem2.Name = "generateComponentsXMLToolStripMenuItem2";
            this.generateComponentsXMLToolStripMenuItem2.Size = new System.Drawing.Size(237, 22);
            this.generateComponentsXMLToolStripMenuItem2.Text = "Generate Components XML 2 (Dir)";
            this.generateComponentsXMLToolStripMenuItem2.Click += new System.EventHandler(this.generateComponentsXMLToolStripMenuItem2_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 501);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tbRootVar);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnAutoGen);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnReload);
            this.Controls.Add(this.tbRootFolder);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wix Installer Components Generation";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvComponents)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
