/*
 * Shows the barcode register held by a BarcodeManager in a four-column grid (tick, name, barcode,
 * remarks) and lets the user export ticked entries as EAN-8 JPEG images, delete ticked entries,
 * reload, or open a lookup dialog. PopulateGrid builds the columns and rows from BarcodeData, and
 * SaveGridToData writes ticks and remarks back by row index, so grid row i must stay aligned with
 * BarcodeDataDetails[i]. Every action that reloads the register first saves the grid, then clears
 * both columns and rows before repopulating. The same save runs when the form closes. Entries
 * beyond the first 100 are shown but cannot have their remarks edited.
 */
using JigLink;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;

public sealed class BarcodeForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Owns the loaded register; the grid is only a view of it, rebuilt after each Load or
	/// Reconcile.
	/// </summary>
	private BarcodeManager barcodeManager;

	private IContainer components;

	/// <summary>
	/// Makes Dispose run its body at most once, even if it is called repeatedly.
	/// </summary>
	private bool disposed;

	private Button exportButton;

	private Button lookupButton;

	private Button reloadButton;

	private Label descriptionLabel;

	private Button deleteButton;

	/// <summary>
	/// SaveGridToData moves focus to this label to take it off the grid, so a cell still being
	/// edited is committed before its value is read.
	/// </summary>
	private Label focusLabel;

	/// <summary>
	/// Item order matters: index 0 is large, 1 medium and 2 small, matching the cases in
	/// ExportButton_Click.
	/// </summary>
	private ComboBox sizeComboBox;

	private Label maxCountLabel;

	private Label countLabel;

	private CheckBox selectAllCheckBox;

	private DataGridView barcodeGrid;

	public BarcodeForm()
	{
		InitializeComponent();
		// The designed size becomes the minimum, so the user can enlarge the form but not shrink
		// it below its layout.
		base.MinimumSize = new Size(base.Width, base.Height);
		// Appends the entry limit of 100 to the label's resource text.
		maxCountLabel.Text += 100.ToString();
		sizeComboBox.Items.AddRange(new object[] { ResourceStrings.LargeSize(), ResourceStrings.MediumSize(), ResourceStrings.SmallSize() });
		sizeComboBox.SelectedIndex = 1;
		barcodeManager = new BarcodeManager();
		// Ticks loaded from the register are shown first and then cleared, so the form always
		// opens with nothing ticked.
		PopulateGrid();
		ClearChecks();
	}

	/// <summary>
	/// Exports one image per ticked row that has a barcode value, after the user picks a target in
	/// a file dialog.
	/// </summary>
	private void ExportButton_Click(object sender, EventArgs e)
	{
		try
		{
			if (HasCheckedRows())
			{
				if (!Directory.Exists(AppConfig.DirectoryPaths.ExportDirectory))
				{
					Directory.CreateDirectory(AppConfig.DirectoryPaths.ExportDirectory);
				}
				using (OpenFileDialog openFileDialog = new OpenFileDialog())
				{
					openFileDialog.InitialDirectory = AppConfig.DirectoryPaths.ExportDirectory;
					openFileDialog.FileName = StringDecoder.GetString(102555114);
					openFileDialog.Filter = StringDecoder.GetString(102555036);
					// The chosen file need not exist, because only its directory is used; images
					// are named after each row's name column.
					openFileDialog.CheckFileExists = false;
					if (openFileDialog.ShowDialog() == DialogResult.OK)
					{
						BarcodeWriter barcodeWriter = new BarcodeWriter
						{
							Format = BarcodeFormat.EAN_8
						};
						barcodeWriter.Options.Height = 135;
						barcodeWriter.Options.Width = 220;
						// Example: medium (index 1) keeps 220x135; large doubles it to 440x270;
						// small gives (int)(220*0.8)=176 by (int)(135*0.8)=108.
						switch (sizeComboBox.SelectedIndex)
						{
						case 0:
							barcodeWriter.Options.Height *= 2;
							barcodeWriter.Options.Width *= 2;
							break;
						case 2:
							barcodeWriter.Options.Height = (int)(barcodeWriter.Options.Height * 0.8);
							barcodeWriter.Options.Width = (int)(barcodeWriter.Options.Width * 0.8);
							break;
						}
						int exportedCount = 0;
						for (int i = 0; i < barcodeGrid.RowCount; i++)
						{
							// Unticked rows and rows with an empty barcode cell are skipped and
							// not counted.
							if (!(bool)barcodeGrid[0, i].Value || barcodeGrid[2, i].Value == null)
							{
								continue;
							}
							string barcode = barcodeGrid[2, i].Value.ToString();
							using (Bitmap bitmap = barcodeWriter.Write(barcode))
							{
								bitmap.SetResolution(150f, 150f);
								string path = Path.Combine(Path.GetDirectoryName(openFileDialog.FileName), barcodeGrid[1, i].Value.ToString() + AppConfig.FileExtensions.BackupExtension);
								bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
								exportedCount++;
								AppLogger.GetInstance().WriteLevel(LogLevel2.Info, StringDecoder.GetString(102555021), StringDecoder.GetString(102555069), StringDecoder.GetString(102554965) + barcode + StringDecoder.GetString(102555005) + path);
							}
						}
						// The count covers only images actually saved, so it can be lower than the
						// number of ticked rows.
						MessageBox.Show(string.Format(ResourceStrings.ExportDone(), exportedCount), ResourceStrings.InformationCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
			}
			else
			{
				MessageBox.Show(ResourceStrings.NothingTicked(), ResourceStrings.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		catch (Exception ex)
		{
			// An exception stops the loop; images already written stay on disk and no count is
			// shown.
			AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102555021), StringDecoder.GetString(102555069), string.Format(StringDecoder.GetString(102555159), ex.GetType(), ex.Message));
			MessageBox.Show(ResourceStrings.ExportFailed(), ResourceStrings.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}

	private void LookupButton_Click(object sender, EventArgs e)
	{
		using (BarcodeLookupForm lookupForm = new BarcodeLookupForm())
		{
			try
			{
				// Grid edits are stored before the dialog opens; afterwards the register is
				// reloaded and the grid rebuilt so changes to the stored data appear.
				SaveGridToData();
				lookupForm.ShowDialog();
				barcodeManager.Load();
				// PopulateGrid adds its four columns on every call, so columns must be cleared
				// first or they would repeat.
				barcodeGrid.Columns.Clear();
				barcodeGrid.Rows.Clear();
				PopulateGrid();
			}
			catch (Exception ex)
			{
				AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102555021), StringDecoder.GetString(102554990), string.Format(StringDecoder.GetString(102555159), ex.GetType(), ex.Message));
			}
		}
	}

	private void ReloadButton_Click(object sender, EventArgs e)
	{
		try
		{
			// Saving before Load keeps ticks and remarks that would otherwise be lost when the
			// register is read again.
			SaveGridToData();
			barcodeManager.Load();
			barcodeGrid.Columns.Clear();
			barcodeGrid.Rows.Clear();
			PopulateGrid();
		}
		catch (Exception ex)
		{
			AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102555021), StringDecoder.GetString(102554889), string.Format(StringDecoder.GetString(102555159), ex.GetType(), ex.Message));
		}
	}

	private void DeleteButton_Click(object sender, EventArgs e)
	{
		try
		{
			if (HasCheckedRows())
			{
				if (MessageBox.Show(ResourceStrings.ConfirmDeleteTicked(), ResourceStrings.InformationCaption(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// The grid is saved while its rows still stand index-aligned with the register.
					SaveGridToData();
					for (int i = 0; i < barcodeGrid.RowCount; i++)
					{
						if ((bool)barcodeGrid[0, i].Value)
						{
							// The tick is cleared in the grid only; the grid is rebuilt from the
							// register after reconciling.
							barcodeGrid[0, i].Value = false;
							// Entries are removed by the text in the name column.
							barcodeManager.RemoveDetail(barcodeGrid[1, i].Value.ToString());
						}
					}
					// Reconcile runs after all removals; the grid is rebuilt from the register below.
					barcodeManager.Reconcile();
					barcodeGrid.Columns.Clear();
					barcodeGrid.Rows.Clear();
					PopulateGrid();
				}
			}
			else
			{
				MessageBox.Show(ResourceStrings.NothingTicked(), ResourceStrings.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		catch (Exception ex)
		{
			AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102555021), StringDecoder.GetString(102554912), string.Format(StringDecoder.GetString(102555159), ex.GetType(), ex.Message));
		}
	}

	private void SelectAllCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		try
		{
			for (int i = 0; i < barcodeGrid.RowCount; i++)
			{
				// Sets every row to the checkbox state, so unticking it clears all rows as well.
				barcodeGrid[0, i].Value = selectAllCheckBox.Checked;
			}
		}
		catch (Exception ex)
		{
			AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102555021), StringDecoder.GetString(102554331), string.Format(StringDecoder.GetString(102555159), ex.GetType(), ex.Message));
		}
	}

	/// <summary>
	/// Any exception is logged and treated as nothing ticked, so export and delete then show the
	/// nothing-ticked message.
	/// </summary>
	private bool HasCheckedRows()
	{
		try
		{
			for (int i = 0; i < barcodeGrid.RowCount; i++)
			{
				if ((bool)barcodeGrid[0, i].Value)
				{
					return true;
				}
			}
			return false;
		}
		catch (Exception ex)
		{
			AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102555021), StringDecoder.GetString(102554336), string.Format(StringDecoder.GetString(102555159), ex.GetType(), ex.Message));
			return false;
		}
	}

	private void BarcodeForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		SaveGridToData();
	}

	/// <summary>
	/// Copies ticks and remarks row by row into the register at the same index, then saves it;
	/// failures are only logged, not shown.
	/// </summary>
	private void SaveGridToData()
	{
		try
		{
			base.ActiveControl = focusLabel;
			for (int i = 0; i < barcodeGrid.RowCount; i++)
			{
				// The cast needs a bool in the tick cell, which PopulateGrid, ClearChecks and the
				// select-all handler always store.
				barcodeManager.BarcodeData.BarcodeDataDetails[i].Check = (bool)barcodeGrid[0, i].Value;
				barcodeManager.BarcodeData.BarcodeDataDetails[i].Remarks = barcodeGrid[3, i].Value.ToString();
			}
			barcodeManager.Save();
		}
		catch (Exception ex)
		{
			AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102555021), StringDecoder.GetString(102554256), StringDecoder.GetString(102554246));
			AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102555021), StringDecoder.GetString(102554256), string.Format(StringDecoder.GetString(102555159), ex.GetType(), ex.Message));
		}
	}

	private void PopulateGrid()
	{
		try
		{
			countLabel.ForeColor = Color.Black;
			countLabel.Text = barcodeManager.BarcodeData.BarcodeCount.ToString();
			using (DataGridViewCheckBoxColumn dataGridViewColumn = new DataGridViewCheckBoxColumn
			{
				Name = StringDecoder.GetString(102554279),
				HeaderText = ResourceStrings.SelectHeader(),
				Width = 50
			})
			{
				barcodeGrid.Columns.Add(dataGridViewColumn);
			}
			barcodeGrid.Columns.Add(StringDecoder.GetString(102554194), ResourceStrings.NameHeader());
			barcodeGrid.Columns.Add(StringDecoder.GetString(102554207), ResourceStrings.BarcodeHeader());
			barcodeGrid.Columns.Add(StringDecoder.GetString(102554189), ResourceStrings.RemarksHeader());
			barcodeGrid.Columns[StringDecoder.GetString(102554279)].MinimumWidth = 50;
			barcodeGrid.Columns[StringDecoder.GetString(102554194)].MinimumWidth = 100;
			barcodeGrid.Columns[StringDecoder.GetString(102554207)].MinimumWidth = 100;
			barcodeGrid.Columns[StringDecoder.GetString(102554189)].MinimumWidth = 300;
			foreach (DataGridViewColumn column in barcodeGrid.Columns)
			{
				// Sorting is disabled so row order never departs from register order, which
				// SaveGridToData relies on.
				column.SortMode = DataGridViewColumnSortMode.NotSortable;
			}
			((DataGridViewTextBoxColumn)barcodeGrid.Columns[3]).MaxInputLength = 100;
			foreach (JigLink.Model.BarcodeDataDetail barcodeDataDetail in barcodeManager.BarcodeData.BarcodeDataDetails)
			{
				barcodeGrid.Rows.Add(barcodeDataDetail.Check, barcodeDataDetail.Name, barcodeDataDetail.Barcode, barcodeDataDetail.Remarks);
				// Name and barcode come only from the register; only the tick and remarks are
				// editable.
				barcodeGrid[1, barcodeGrid.RowCount - 1].ReadOnly = true;
				barcodeGrid[2, barcodeGrid.RowCount - 1].ReadOnly = true;
				// Example: with 105 entries, rows 101 to 105 get locked grey remarks cells.
				if (barcodeGrid.RowCount > 100)
				{
					barcodeGrid[3, barcodeGrid.RowCount - 1].ReadOnly = true;
					barcodeGrid[3, barcodeGrid.RowCount - 1].Style.BackColor = Color.Gray;
				}
			}
			// The count label turns red and a warning is shown and logged once per rebuild while
			// the register exceeds 100 entries.
			if (barcodeManager.BarcodeData.BarcodeCount > 100)
			{
				countLabel.ForeColor = Color.Red;
				MessageBox.Show(string.Format(ResourceStrings.TooManyBarcodes(), 100), ResourceStrings.WarningCaption(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				AppLogger.GetInstance().WriteLevel(LogLevel2.Info, StringDecoder.GetString(102555021), StringDecoder.GetString(102554235), string.Format(StringDecoder.GetString(102554129), 100, barcodeManager.BarcodeData.BarcodeCount));
			}
		}
		catch (Exception ex)
		{
			AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102555021), StringDecoder.GetString(102554235), string.Format(StringDecoder.GetString(102555159), ex.GetType(), ex.Message));
		}
	}

	/// <summary>
	/// Unticks every row in the grid only; the register is updated at the next save.
	/// </summary>
	private void ClearChecks()
	{
		try
		{
			for (int i = 0; i < barcodeGrid.RowCount; i++)
			{
				barcodeGrid[0, i].Value = false;
			}
		}
		catch (Exception ex)
		{
			AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102555021), StringDecoder.GetString(102554153), string.Format(StringDecoder.GetString(102555159), ex.GetType(), ex.Message));
		}
	}

	/// <summary>
	/// Disposes designer components only when called from Dispose(), then the base form, and marks
	/// the form disposed.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (!disposed)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
			disposed = true;
		}
	}

	/// <summary>
	/// Creates the controls, applies their localized resources and wires the event handlers; grid
	/// rows can be added or removed only by code, never by the user.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(BarcodeForm));
		exportButton = new System.Windows.Forms.Button();
		lookupButton = new System.Windows.Forms.Button();
		reloadButton = new System.Windows.Forms.Button();
		descriptionLabel = new System.Windows.Forms.Label();
		deleteButton = new System.Windows.Forms.Button();
		focusLabel = new System.Windows.Forms.Label();
		sizeComboBox = new System.Windows.Forms.ComboBox();
		maxCountLabel = new System.Windows.Forms.Label();
		countLabel = new System.Windows.Forms.Label();
		selectAllCheckBox = new System.Windows.Forms.CheckBox();
		barcodeGrid = new System.Windows.Forms.DataGridView();
		((System.ComponentModel.ISupportInitialize)barcodeGrid).BeginInit();
		SuspendLayout();
		componentResourceManager.ApplyResources(exportButton, StringDecoder.GetString(102554590));
		exportButton.Name = StringDecoder.GetString(102554590);
		exportButton.UseVisualStyleBackColor = true;
		exportButton.Click += new System.EventHandler(ExportButton_Click);
		componentResourceManager.ApplyResources(lookupButton, StringDecoder.GetString(102554608));
		lookupButton.Name = StringDecoder.GetString(102554608);
		lookupButton.UseVisualStyleBackColor = true;
		lookupButton.Click += new System.EventHandler(LookupButton_Click);
		componentResourceManager.ApplyResources(reloadButton, StringDecoder.GetString(102554597));
		reloadButton.Name = StringDecoder.GetString(102554597);
		reloadButton.UseVisualStyleBackColor = true;
		reloadButton.Click += new System.EventHandler(ReloadButton_Click);
		componentResourceManager.ApplyResources(descriptionLabel, StringDecoder.GetString(102554518));
		descriptionLabel.Name = StringDecoder.GetString(102554518);
		componentResourceManager.ApplyResources(deleteButton, StringDecoder.GetString(102554506));
		deleteButton.Name = StringDecoder.GetString(102554506);
		deleteButton.UseVisualStyleBackColor = true;
		deleteButton.Click += new System.EventHandler(DeleteButton_Click);
		componentResourceManager.ApplyResources(focusLabel, StringDecoder.GetString(102554559));
		focusLabel.Name = StringDecoder.GetString(102554559);
		componentResourceManager.ApplyResources(sizeComboBox, StringDecoder.GetString(102554450));
		sizeComboBox.FormattingEnabled = true;
		sizeComboBox.Name = StringDecoder.GetString(102554450);
		componentResourceManager.ApplyResources(maxCountLabel, StringDecoder.GetString(102554442));
		maxCountLabel.Name = StringDecoder.GetString(102554442);
		componentResourceManager.ApplyResources(countLabel, StringDecoder.GetString(102554467));
		countLabel.Name = StringDecoder.GetString(102554467);
		componentResourceManager.ApplyResources(selectAllCheckBox, StringDecoder.GetString(102554392));
		selectAllCheckBox.Name = StringDecoder.GetString(102554392);
		selectAllCheckBox.UseVisualStyleBackColor = true;
		selectAllCheckBox.CheckedChanged += new System.EventHandler(SelectAllCheckBox_CheckedChanged);
		barcodeGrid.AllowUserToAddRows = false;
		barcodeGrid.AllowUserToDeleteRows = false;
		componentResourceManager.ApplyResources(barcodeGrid, StringDecoder.GetString(102554416));
		barcodeGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		barcodeGrid.Name = StringDecoder.GetString(102554416);
		barcodeGrid.RowHeadersVisible = false;
		barcodeGrid.RowTemplate.Height = 21;
		componentResourceManager.ApplyResources(this, StringDecoder.GetString(102555217));
		base.AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(barcodeGrid);
		Controls.Add(selectAllCheckBox);
		Controls.Add(countLabel);
		Controls.Add(maxCountLabel);
		Controls.Add(sizeComboBox);
		Controls.Add(focusLabel);
		Controls.Add(deleteButton);
		Controls.Add(descriptionLabel);
		Controls.Add(reloadButton);
		Controls.Add(lookupButton);
		Controls.Add(exportButton);
		Name = StringDecoder.GetString(102555021);
		base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(BarcodeForm_FormClosing);
		((System.ComponentModel.ISupportInitialize)barcodeGrid).EndInit();
		ResumeLayout(false);
	}
}
