/*
 * Looks up a scanned barcode in the BarcodeManager store, shows the matching entry and lets the
 * user delete it. Input arrives in one of two ways. With UseScannerChk ticked, the user types into
 * ScanTbx and presses the button. With it unticked, keystrokes reach the form through KeyPreview
 * and collect in Scanstring until a 500 ms timer fires. Both paths end in ScanTbxProcess, which
 * clears Scanstring afterwards. The manager is created on Load and saved on FormClosing.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using JigLink.Model;

public sealed class BarcodeLookupForm : Form
{
    private BarcodeManager barcodeManager;
    /// <summary>
    /// The timer starts at the first captured key and is not restarted by later keys. Everything
    /// typed within 500 ms of that key is therefore treated as one scan.
    /// </summary>
    private readonly Timer CheckTimer = null;
    private System.ComponentModel.IContainer components = null;
    private bool disposed;
    private System.Windows.Forms.Label TitleLbl;
    private System.Windows.Forms.Label ScanLbl;
    private System.Windows.Forms.Button ScanTbxBtn;
    private System.Windows.Forms.TextBox ScanTbx;
    private System.Windows.Forms.Button BarcodeDeleteBtn;
    private System.Windows.Forms.Label ScanResultMsgLbl;
    private System.Windows.Forms.Label BarcodeTitleLbl;
    private System.Windows.Forms.CheckBox UseScannerChk;
    private System.Windows.Forms.GroupBox ScanGrp;
    private System.Windows.Forms.Label BarcodeNameLbl;
    private System.Windows.Forms.Label BarcodeValueLbl;
    private System.Windows.Forms.Label BarcodeRemarksLbl;
    private System.Windows.Forms.Label BarcodeNoLbl;
    private System.Windows.Forms.Label BarcodeCodeLbl;
    private System.Windows.Forms.TextBox BarcodeText;
    /// <summary>
    /// Pending input. An empty value means no capture is in progress, and the next form-level key
    /// then arms the timer.
    /// </summary>
    private string Scanstring = string.Empty;

    public BarcodeLookupForm()
    {
        InitializeComponent();
        // The designed size becomes the minimum size, so the layout cannot be shrunk.
        this.MinimumSize = new System.Drawing.Size(this.Width, this.Height);
        MaximizeBox = false;
        CheckTimer = new Timer() { Interval = 500 };
    }

    /// <summary>
    /// 入力された文字が、数値のみ受け付ける
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ScanTbx_KeyPress(object sender, KeyPressEventArgs e)
    {
        //数字とBackspace以外の入力を無効にする
        if ((e.KeyChar < '0' || '9' < e.KeyChar) && e.KeyChar != '\b')
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// 入力イベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ScanTbxBtn_Click(object sender, EventArgs e)
    {
        // Copies the typed text into the shared buffer so that manual entry goes through the same
        // processing as captured scans.
        Scanstring = ScanTbx.Text;
        ScanTbxProcess();
    }

    /// <summary>
    /// 入力イベント
    /// </summary>
    private void ScanTbxProcess()
    {
        try
        {
            //全ての表示項目を非表示にする
            ClearVisibleOfDisp();

            // Uses exact, case-sensitive matching, and the first entry wins if barcodes repeat. A
            // null detail list makes Where throw, which the catch below logs.
            BarcodeDataDetail data
                = barcodeManager.BarcodeData.BarcodeDataDetails.Where(x => x.Barcode == Scanstring).FirstOrDefault();

            //バーコードの確認を行う
            if (!barcodeManager.TryGenerateBarcode(Scanstring))
            {
                // バーコード読取結果の非表示項目を表示
                ScanResultMsgLbl.Text = ResourceStrings.ScannedBarcodeInvalid();
                ScanResultMsgLbl.Visible = true;
                BarcodeTitleLbl.Visible = false;
                BarcodeDeleteBtn.Enabled = false;
            }
            else if (data is null)
            {
                ScanResultMsgLbl.Text = string.Format(ResourceStrings.ScannedBarcodeNotRegistered(), Scanstring);
                ScanResultMsgLbl.Visible = true;
                BarcodeTitleLbl.Visible = false;
                BarcodeDeleteBtn.Enabled = false;
            }
            else
            {
                // Writes the scan back into the box so that a scan captured from keystrokes is
                // visible.
                ScanTbx.Text = Scanstring;
                // バーコード読取OKの非表示項目を表示
                BarcodeTitleLbl.Text = ResourceStrings.BarcodeRegistered();
                DispBarcodeText(data);
                BarcodeTitleLbl.Visible = true;
                ScanResultMsgLbl.Visible = false;
                BarcodeDeleteBtn.Enabled = true;
            }
        }
        catch (Exception ex)
        {
            // The exception is logged and the method returns; the finally block still empties
            // Scanstring.
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102551736), StringDecoder.GetString(102552601),
                string.Format(StringDecoder.GetString(102555159), ex.GetType(), ex.Message));
            return;
        }

        finally
        {
            //入力された文字列を消去する
            Scanstring = String.Empty;
        }
    }

    /// <summary>
    /// 入力イベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BarcodeLookupForm_KeyPress(object sender, KeyPressEventArgs e)
    {
        //自動読取なしのとき
        if (!UseScannerChk.Checked)
        {
            // Only the first character of a scan arms the timer. The -= before += keeps exactly
            // one OnCheckTimer subscription across repeated scans.
            if (string.IsNullOrEmpty(Scanstring))
            {
                CheckTimer.Tick -= OnCheckTimer;
                CheckTimer.Tick += OnCheckTimer;
                CheckTimer.Start();
            }

            //読み込んだバーコードを蓄積して比較
            Scanstring = Scanstring + e.KeyChar;
        }
    }

    /// <summary>
    /// チェックあり変更イベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void UseScannerChk_CheckedChanged(object sender, EventArgs e)
    {
        // Ticking enables manual entry. Unticking disables it and turns on form-level key capture.
        ScanTbx.Enabled = UseScannerChk.Checked;
        ScanTbxBtn.Enabled = UseScannerChk.Checked;
    }

    /// <summary>
    /// 削除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BarcodeDeleteBtn_Click(object sender, EventArgs e)
    {
        try
        {

            if (MessageBox.Show(ResourceStrings.ConfirmDeleteBarcode(), ResourceStrings.InformationCaption(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // BarcodeNoLbl holds the entry's Name, set by DispBarcodeText. Deletion is
                // therefore keyed by Name, for the entry from the last successful lookup.
                barcodeManager.RemoveDetail(BarcodeNoLbl.Text);
                BarcodeDeleteBtn.Enabled = false;
                BarcodeTitleLbl.Visible = false;
                // 表示項目を初期化
                ClearVisibleOfDisp();
            }
        }
        catch (Exception ex)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102551736), StringDecoder.GetString(102554912),
                string.Format(StringDecoder.GetString(102555159), ex.GetType(), ex.Message));
        }
    }

    /// <summary>
    /// 終了時の保存処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BarcodeLookupForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        barcodeManager.Save();
    }

    /// <summary>
    /// Also blanks BarcodeNoLbl, which the delete button reads. The result and title labels are
    /// left to the caller.
    /// </summary>
    private void ClearVisibleOfDisp()
    {
        BarcodeNameLbl.Visible = false;
        BarcodeValueLbl.Visible = false;
        BarcodeRemarksLbl.Visible = false;
        BarcodeNoLbl.Text = string.Empty;
        BarcodeCodeLbl.Text = string.Empty;
        BarcodeText.Visible = false;
    }

    private void DispBarcodeText(BarcodeDataDetail bd)
    {
        BarcodeNameLbl.Visible = true;
        BarcodeValueLbl.Visible = true;
        BarcodeRemarksLbl.Visible = true;
        BarcodeNoLbl.Text = bd.Name;
        BarcodeCodeLbl.Text = bd.Barcode;
        BarcodeText.Visible = true;
        BarcodeText.Text = bd.Remarks;
    }

    /// <summary>
    /// ロード時の初期化
    /// </summary>
    private void BarcodeLookupForm_Load(object sender, EventArgs e)
    {
        // Lookups, deletions and the save on close all use this manager.
        barcodeManager = new BarcodeManager();
    }

    private void OnCheckTimer(object sender, EventArgs e)
    {
        CheckTimer.Stop();
        // A scanner's trailing Enter arrives as '\r' and is removed here. A buffer holding only
        // line breaks becomes empty, is skipped, and the next key starts a new capture.
        Scanstring = Scanstring.TrimEnd('\r', '\n');
        if (!string.IsNullOrEmpty(Scanstring))
        {
            ScanTbxProcess();
        }
    }

    protected override void Dispose(bool disposing)
    {
        // Repeated Dispose calls return here without disposing twice.
        if (disposed)
        {
            return;
        }
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
        disposed = true;
    }

    /// <summary>
    /// Sets KeyPreview, which lets BarcodeLookupForm_KeyPress see keys before the focused control.
    /// The automatic capture path depends on this.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BarcodeLookupForm));
        this.TitleLbl = new System.Windows.Forms.Label();
        this.ScanLbl = new System.Windows.Forms.Label();
        this.ScanTbxBtn = new System.Windows.Forms.Button();
        this.ScanTbx = new System.Windows.Forms.TextBox();
        this.BarcodeDeleteBtn = new System.Windows.Forms.Button();
        this.ScanResultMsgLbl = new System.Windows.Forms.Label();
        this.BarcodeTitleLbl = new System.Windows.Forms.Label();
        this.UseScannerChk = new System.Windows.Forms.CheckBox();
        this.ScanGrp = new System.Windows.Forms.GroupBox();
        this.BarcodeNameLbl = new System.Windows.Forms.Label();
        this.BarcodeValueLbl = new System.Windows.Forms.Label();
        this.BarcodeRemarksLbl = new System.Windows.Forms.Label();
        this.BarcodeNoLbl = new System.Windows.Forms.Label();
        this.BarcodeCodeLbl = new System.Windows.Forms.Label();
        this.BarcodeText = new System.Windows.Forms.TextBox();
        this.ScanGrp.SuspendLayout();
        this.SuspendLayout();

        resources.ApplyResources(this.TitleLbl, StringDecoder.GetString(102551723));
        this.TitleLbl.Name = StringDecoder.GetString(102551723);

        resources.ApplyResources(this.ScanLbl, StringDecoder.GetString(102552344));
        this.ScanLbl.Name = StringDecoder.GetString(102552344);

        resources.ApplyResources(this.ScanTbxBtn, StringDecoder.GetString(102554608));
        this.ScanTbxBtn.Name = StringDecoder.GetString(102554608);
        this.ScanTbxBtn.UseVisualStyleBackColor = true;
        this.ScanTbxBtn.Click += new System.EventHandler(this.ScanTbxBtn_Click);

        resources.ApplyResources(this.ScanTbx, StringDecoder.GetString(102552417));
        this.ScanTbx.Name = StringDecoder.GetString(102552417);
        this.ScanTbx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScanTbx_KeyPress);

        resources.ApplyResources(this.BarcodeDeleteBtn, StringDecoder.GetString(102554506));
        this.BarcodeDeleteBtn.Name = StringDecoder.GetString(102554506);
        this.BarcodeDeleteBtn.UseVisualStyleBackColor = true;
        this.BarcodeDeleteBtn.Click += new System.EventHandler(this.BarcodeDeleteBtn_Click);

        resources.ApplyResources(this.ScanResultMsgLbl, StringDecoder.GetString(102551622));
        this.ScanResultMsgLbl.Name = StringDecoder.GetString(102551622);

        resources.ApplyResources(this.BarcodeTitleLbl, StringDecoder.GetString(102551649));
        this.BarcodeTitleLbl.Name = StringDecoder.GetString(102551649);

        resources.ApplyResources(this.UseScannerChk, StringDecoder.GetString(102552391));
        this.UseScannerChk.Name = StringDecoder.GetString(102552391);
        this.UseScannerChk.UseVisualStyleBackColor = true;
        this.UseScannerChk.CheckedChanged += new System.EventHandler(this.UseScannerChk_CheckedChanged);

        resources.ApplyResources(this.ScanGrp, StringDecoder.GetString(102552369));
        this.ScanGrp.Controls.Add(this.UseScannerChk);
        this.ScanGrp.Controls.Add(this.ScanTbx);
        this.ScanGrp.Controls.Add(this.ScanTbxBtn);
        this.ScanGrp.Controls.Add(this.ScanLbl);
        this.ScanGrp.Name = StringDecoder.GetString(102552369);
        this.ScanGrp.TabStop = false;

        resources.ApplyResources(this.BarcodeNameLbl, StringDecoder.GetString(102551579));
        this.BarcodeNameLbl.Name = StringDecoder.GetString(102551579);

        resources.ApplyResources(this.BarcodeValueLbl, StringDecoder.GetString(102551566));
        this.BarcodeValueLbl.Name = StringDecoder.GetString(102551566);

        resources.ApplyResources(this.BarcodeRemarksLbl, StringDecoder.GetString(102551590));
        this.BarcodeRemarksLbl.Name = StringDecoder.GetString(102551590);

        resources.ApplyResources(this.BarcodeNoLbl, StringDecoder.GetString(102552030));
        this.BarcodeNoLbl.Name = StringDecoder.GetString(102552030);

        resources.ApplyResources(this.BarcodeCodeLbl, StringDecoder.GetString(102552014));
        this.BarcodeCodeLbl.Name = StringDecoder.GetString(102552014);

        resources.ApplyResources(this.BarcodeText, StringDecoder.GetString(102552035));
        this.BarcodeText.Name = StringDecoder.GetString(102552035);
        this.BarcodeText.ReadOnly = true;

        resources.ApplyResources(this, StringDecoder.GetString(102555217));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.BarcodeText);
        this.Controls.Add(this.BarcodeCodeLbl);
        this.Controls.Add(this.BarcodeNoLbl);
        this.Controls.Add(this.BarcodeRemarksLbl);
        this.Controls.Add(this.BarcodeValueLbl);
        this.Controls.Add(this.BarcodeNameLbl);
        this.Controls.Add(this.ScanGrp);
        this.Controls.Add(this.BarcodeTitleLbl);
        this.Controls.Add(this.ScanResultMsgLbl);
        this.Controls.Add(this.BarcodeDeleteBtn);
        this.Controls.Add(this.TitleLbl);
        this.KeyPreview = true;
        this.Name = StringDecoder.GetString(102551736);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BarcodeLookupForm_FormClosing);
        this.Load += new System.EventHandler(this.BarcodeLookupForm_Load);
        this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BarcodeLookupForm_KeyPress);
        this.ScanGrp.ResumeLayout(false);
        this.ScanGrp.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
