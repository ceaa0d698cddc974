namespace SQLjm.Job_Editing_Dialogs
{
	partial class EditJobSchedulesUC
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinDataSource.UltraDataColumn udc_Name = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Name");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn udc_Type = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Type");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn udc_OnSuccess = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("OnSuccess");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn udc_OnFailure = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("OnFailure");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn udc_ID = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("ID");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn udc_startingStepName = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("startingStepName");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc_Name = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Enabled");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Jobs in Schedule");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			this.udsSteps = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
			this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
			this.ubnExpotToExcel = new Infragistics.Win.Misc.UltraButton();
			this.ubnPrintGrid = new Infragistics.Win.Misc.UltraButton();
			this.lblSteps = new System.Windows.Forms.Label();
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.bnDelete = new Infragistics.Win.Misc.UltraButton();
			this.bnEdit = new Infragistics.Win.Misc.UltraButton();
			this.bnPick = new Infragistics.Win.Misc.UltraButton();
			this.bnNew = new Infragistics.Win.Misc.UltraButton();
			this.ugSchedules = new Infragistics.Win.UltraWinGrid.UltraGrid();
			udc_ID.DataType = typeof(int);
			((System.ComponentModel.ISupportInitialize)(this.udsSteps)).BeginInit();
			this.panelEx3.SuspendLayout();
			this.panelEx1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ugSchedules)).BeginInit();
			this.SuspendLayout();
			// 
			// udsSteps
			// 
			this.udsSteps.Band.Columns.AddRange(new object[] {
            udc_Name,
            udc_Type,
            udc_OnSuccess,
            udc_OnFailure,
            udc_ID,
            udc_startingStepName});
			// 
			// panelEx3
			// 
			this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx3.Controls.Add(this.ubnExpotToExcel);
			this.panelEx3.Controls.Add(this.ubnPrintGrid);
			this.panelEx3.Controls.Add(this.lblSteps);
			this.panelEx3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx3.Location = new System.Drawing.Point(0, 0);
			this.panelEx3.Name = "panelEx3";
			this.panelEx3.Size = new System.Drawing.Size(507, 24);
			this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.Panel;
			this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedCustomizeText;
			this.panelEx3.Style.GradientAngle = 90;
			this.panelEx3.TabIndex = 1;
			// 
			// ubnExpotToExcel
			// 
			this.ubnExpotToExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			appearance4.Image = global::SQLjm.Properties.Resources.GridToExcel_16;
			appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.ubnExpotToExcel.Appearance = appearance4;
			this.ubnExpotToExcel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Border3DSoft;
			this.ubnExpotToExcel.Location = new System.Drawing.Point(456, 3);
			this.ubnExpotToExcel.Name = "ubnExpotToExcel";
			this.ubnExpotToExcel.ShowFocusRect = false;
			this.ubnExpotToExcel.ShowOutline = false;
			this.ubnExpotToExcel.Size = new System.Drawing.Size(19, 18);
			this.ubnExpotToExcel.TabIndex = 6;
			this.ubnExpotToExcel.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.ubnExpotToExcel.Click += new System.EventHandler(this.ubnExpotToExcel_Click);
			// 
			// ubnPrintGrid
			// 
			this.ubnPrintGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			appearance3.Image = global::SQLjm.Properties.Resources.Print_16;
			appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.ubnPrintGrid.Appearance = appearance3;
			this.ubnPrintGrid.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Border3DSoft;
			this.ubnPrintGrid.Location = new System.Drawing.Point(479, 3);
			this.ubnPrintGrid.Name = "ubnPrintGrid";
			this.ubnPrintGrid.ShowFocusRect = false;
			this.ubnPrintGrid.ShowOutline = false;
			this.ubnPrintGrid.Size = new System.Drawing.Size(19, 18);
			this.ubnPrintGrid.TabIndex = 5;
			this.ubnPrintGrid.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.ubnPrintGrid.Click += new System.EventHandler(this.ubnPrintGrid_Click);
			// 
			// lblSteps
			// 
			this.lblSteps.AutoSize = true;
			this.lblSteps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSteps.Location = new System.Drawing.Point(3, 4);
			this.lblSteps.Name = "lblSteps";
			this.lblSteps.Size = new System.Drawing.Size(84, 13);
			this.lblSteps.TabIndex = 0;
			this.lblSteps.Text = "Schedule &list:";
			// 
			// panelEx1
			// 
			this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2000;
			this.panelEx1.Controls.Add(this.bnDelete);
			this.panelEx1.Controls.Add(this.bnEdit);
			this.panelEx1.Controls.Add(this.bnPick);
			this.panelEx1.Controls.Add(this.bnNew);
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelEx1.Location = new System.Drawing.Point(0, 500);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(507, 30);
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.Panel;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedCustomizeText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 2;
			// 
			// bnDelete
			// 
			this.bnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bnDelete.Location = new System.Drawing.Point(245, 4);
			this.bnDelete.Name = "bnDelete";
			this.bnDelete.Size = new System.Drawing.Size(75, 23);
			this.bnDelete.TabIndex = 3;
			this.bnDelete.Text = "&Remove";
			this.bnDelete.Click += new System.EventHandler(this.bnDelete_Click);
			// 
			// bnEdit
			// 
			this.bnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bnEdit.Location = new System.Drawing.Point(164, 4);
			this.bnEdit.Name = "bnEdit";
			this.bnEdit.Size = new System.Drawing.Size(75, 23);
			this.bnEdit.TabIndex = 2;
			this.bnEdit.Text = "&Edit...";
			this.bnEdit.Click += new System.EventHandler(this.bnEdit_Click);
			// 
			// bnPick
			// 
			this.bnPick.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bnPick.Location = new System.Drawing.Point(83, 4);
			this.bnPick.Name = "bnPick";
			this.bnPick.Size = new System.Drawing.Size(75, 23);
			this.bnPick.TabIndex = 1;
			this.bnPick.Text = "&Pick...";
			this.bnPick.Click += new System.EventHandler(this.bnPick_Click);
			// 
			// bnNew
			// 
			this.bnNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bnNew.Location = new System.Drawing.Point(2, 4);
			this.bnNew.Name = "bnNew";
			this.bnNew.Size = new System.Drawing.Size(75, 23);
			this.bnNew.TabIndex = 0;
			this.bnNew.Text = "&New...";
			this.bnNew.Click += new System.EventHandler(this.bnNew_Click);
			// 
			// ugSchedules
			// 
			appearance5.BackColor = System.Drawing.SystemColors.Window;
			appearance5.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.ugSchedules.DisplayLayout.Appearance = appearance5;
			this.ugSchedules.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn2.Header.VisiblePosition = 0;
			ultraGridColumn2.Width = 30;
			ugc_Name.Header.VisiblePosition = 1;
			ugc_Name.Width = 180;
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn3.Width = 66;
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn4.Width = 99;
			ultraGridColumn5.Header.VisiblePosition = 4;
			ultraGridColumn5.Width = 111;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn2,
            ugc_Name,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5});
			this.ugSchedules.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.ugSchedules.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ugSchedules.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance11.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance11.BorderColor = System.Drawing.SystemColors.Window;
			this.ugSchedules.DisplayLayout.GroupByBox.Appearance = appearance11;
			appearance14.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ugSchedules.DisplayLayout.GroupByBox.BandLabelAppearance = appearance14;
			this.ugSchedules.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance17.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance17.BackColor2 = System.Drawing.SystemColors.Control;
			appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
			appearance17.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ugSchedules.DisplayLayout.GroupByBox.PromptAppearance = appearance17;
			this.ugSchedules.DisplayLayout.MaxColScrollRegions = 1;
			this.ugSchedules.DisplayLayout.MaxRowScrollRegions = 1;
			appearance2.BackColor = System.Drawing.SystemColors.Window;
			appearance2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ugSchedules.DisplayLayout.Override.ActiveCellAppearance = appearance2;
			appearance18.BackColor = System.Drawing.SystemColors.Highlight;
			appearance18.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.ugSchedules.DisplayLayout.Override.ActiveRowAppearance = appearance18;
			this.ugSchedules.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.ugSchedules.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance15.BackColor = System.Drawing.SystemColors.Window;
			this.ugSchedules.DisplayLayout.Override.CardAreaAppearance = appearance15;
			appearance16.BorderColor = System.Drawing.Color.Silver;
			appearance16.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.ugSchedules.DisplayLayout.Override.CellAppearance = appearance16;
			this.ugSchedules.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.ugSchedules.DisplayLayout.Override.CellPadding = 0;
			appearance13.BackColor = System.Drawing.SystemColors.Control;
			appearance13.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance13.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
			appearance13.BorderColor = System.Drawing.SystemColors.Window;
			this.ugSchedules.DisplayLayout.Override.GroupByRowAppearance = appearance13;
			appearance1.TextHAlignAsString = "Left";
			this.ugSchedules.DisplayLayout.Override.HeaderAppearance = appearance1;
			this.ugSchedules.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.ugSchedules.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
			appearance19.BackColor = System.Drawing.SystemColors.Window;
			appearance19.BorderColor = System.Drawing.Color.Silver;
			this.ugSchedules.DisplayLayout.Override.RowAppearance = appearance19;
			this.ugSchedules.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
			appearance6.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ugSchedules.DisplayLayout.Override.TemplateAddRowAppearance = appearance6;
			this.ugSchedules.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.ugSchedules.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.ugSchedules.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ugSchedules.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ugSchedules.Location = new System.Drawing.Point(0, 24);
			this.ugSchedules.Name = "ugSchedules";
			this.ugSchedules.Size = new System.Drawing.Size(507, 476);
			this.ugSchedules.TabIndex = 0;
			this.ugSchedules.Text = "ultraGrid1";
			this.ugSchedules.AfterRowActivate += new System.EventHandler(this.ugSchedules_AfterRowActivate);
			// 
			// EditJobSchedulesUC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ugSchedules);
			this.Controls.Add(this.panelEx1);
			this.Controls.Add(this.panelEx3);
			this.Name = "EditJobSchedulesUC";
			this.Size = new System.Drawing.Size(507, 530);
			this.Load += new System.EventHandler(this.EditJobSchedulesUC_Load);
			((System.ComponentModel.ISupportInitialize)(this.udsSteps)).EndInit();
			this.panelEx3.ResumeLayout(false);
			this.panelEx3.PerformLayout();
			this.panelEx1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ugSchedules)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private Infragistics.Win.UltraWinGrid.UltraGrid ugSchedules;
		private Infragistics.Win.UltraWinDataSource.UltraDataSource udsSteps;
		private DevComponents.DotNetBar.PanelEx panelEx3;
		private Infragistics.Win.Misc.UltraButton ubnExpotToExcel;
		private Infragistics.Win.Misc.UltraButton ubnPrintGrid;
		private System.Windows.Forms.Label lblSteps;
		private DevComponents.DotNetBar.PanelEx panelEx1;
		private Infragistics.Win.Misc.UltraButton bnDelete;
		private Infragistics.Win.Misc.UltraButton bnEdit;
		private Infragistics.Win.Misc.UltraButton bnPick;
		private Infragistics.Win.Misc.UltraButton bnNew;
	}
}
