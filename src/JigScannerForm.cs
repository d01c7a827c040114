/*
 * Runs the scanning-station window. A `FileSystemWatcher` on the backup (tc400Result) directory
 * feeds `ProcessResultFile`, which queues each result picture in `lstCardProcessQueue`, removes
 * the queued entry when its matching result XML arrives, and switches the NFC controls between
 * idle and busy. A barcode can come from a scanner typing into the form, collected by `KeyPress`
 * and flushed by a 500 ms timer, or from manual entry with the start button. Either way it goes to
 * `GeneratingCard`, which validates and looks it up. `DealInstrumentResult` then rewrites the zero
 * points in the oldest queued file from the jig design file and dequeues that entry. On close,
 * leftover results are backed up or deleted, and the generated cards are moved away.
 */
using JigLink.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

/// <summary>
/// 主窗体
/// <para>响应FileSystemWatcher类的事件通知</para>
/// </summary>
public sealed class JigScannerForm : Form
{
    /// <summary>
    /// 条码管理
    /// </summary>
    private BarcodeManager barcodeManager;
    /// <summary>
    /// 扫码输入计时器
    /// </summary>
    private readonly Timer timer;
    /// <summary>
    /// 扫码输入条码
    /// </summary>
    private string barcodeData = string.Empty;
    /// <summary>
    /// 图卡更改队列
    /// </summary>
    private List<string> lstCardProcessQueue = new List<string>();
    /// <summary>
    /// 监听tc400Result文件状态
    /// </summary>
    private readonly FileSystemWatcher tc400ResultWatcher;
    /// <summary>
    /// 组件容器
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// 释放
    /// </summary>
    private bool disposed;

    /// <summary>
    /// `labelNFCOn` being visible marks the idle state, in which a queued result is waiting.
    /// `Timer_Tick` tests it before accepting a scanned barcode, and it is toggled together with
    /// `labelNFCOff`.
    /// </summary>
    private Label labelNFCOn;
    private Label labelNFCOff;
    /// <summary>
    /// When checked, manual entry is active: the textbox and start button are enabled, and
    /// `JigScannerForm_KeyPress` stops collecting scanner characters.
    /// </summary>
    private CheckBox checkBoxNFC;
    private TextBox textBoxNFCReader;
    private Label labelNFCReader;
    private GroupBox groupBoxNFC;
    private Button buttonStart;
    private Button buttonBarcodeLookup;
    private Button buttonBarcode;
    private MenuStrip menuStripMain;
    private ToolStripMenuItem toolStripMenuItemHelp;
    private ToolStripMenuItem toolStripMenuItemAbout;

    /// <summary>
    /// 构造函数
    /// </summary>
    public JigScannerForm()
    {
        try
        {
            InitializeComponent();
            // The designed size from `InitializeComponent` becomes the minimum, so the window
            // cannot shrink below its layout.
            MinimumSize = new System.Drawing.Size(Width, Height);
            MaximizeBox = false;
            // The directories must exist before the watcher is built, because `FileSystemWatcher`
            // rejects a `Path` that does not exist.
            CreateDirectory();
            tc400ResultWatcher = new FileSystemWatcher()
            {
                Path = AppConfig.DirectoryPaths.BackupDirectory,
                Filter = AppConfig.FileSearchPattern,
                IncludeSubdirectories = false,
                // Events are raised on the window's thread, which alone touches the card queue.
                SynchronizingObject = this,
            };
            tc400ResultWatcher.Created += TC400ResultWatcher_Created;
            // Raising starts only after the handler is attached, so no `Created` event is lost to
            // a missing subscriber.
            tc400ResultWatcher.EnableRaisingEvents = true;
            // 500 ms window: all characters typed from the first keystroke until the tick are
            // treated as one barcode.
            timer = new Timer() { Interval = 500 };
            timer.Tick += Timer_Tick;
        }
        catch (Exception exception)
        {
            // If a step throws, construction still completes and only a log entry records it;
            // fields assigned after the failing step remain null.
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error, Name, Name, string.Format(LogContent.ErrorInfo, exception.GetType(), exception.Message));
        }
    }

    /// <summary>
    /// 处理tc400Result目录中新增的图片和图卡文件
    /// </summary>
    /// <param name="fullPath">文件全路径</param>
    private void ProcessResultFile(string fullPath)
    {
        try
        {
            string fileName = Path.GetFileName(fullPath);
            // Both patterns are anchored with ^ and $, so the whole file name must match. The
            // picture test runs first, so a name fitting both patterns is treated as a picture.
            if (Regex.IsMatch(fileName, $@"^{Constant.RegexIsResultPictureFileName}$"))
            {
                FileInfo fileInfo = new FileInfo(fullPath);
                // The path is queued before the length check, so a zero-length picture is still
                // queued and is only logged as an error.
                lstCardProcessQueue.Add(fullPath);
                // This handler already runs on the window thread, so `Invoke` performs the switch
                // to idle at once, and the form starts accepting a scan.
                Invoke(new Action(ChangeForm2NFCScanIdle));
                //等待WinSCP下载图片大小不为0
                if (fileInfo.Length != 0)
                {
                    AppLogger.GetInstance().WriteLevel(LogLevel2.Info, Name, Constant.FileSystemEvent, LogContent.WinSCPCreatedOne + fileName);
                }
                else
                {
                    AppLogger.GetInstance().WriteLevel(LogLevel2.Error, Name, Constant.FileSystemEvent, LogContent.ImageIsZero + fileName);
                }
            }
            else if (Regex.IsMatch(fileName, $@"^{Constant.RegexIsResultXMLFileName}$"))
            {
                AppLogger.GetInstance().WriteLevel(LogLevel2.Info, Name, Constant.FileSystemEvent, StringDecoder.GetString(102553357) + fileName);
                string code = GetPairingKey(fullPath);
                // Pictures and result XMLs are paired by the key from GetPairingKey,
                // not by full name. If several queued files share a key, only the first match is
                // removed.
                int index = lstCardProcessQueue.FindIndex(file => GetPairingKey(file) == code);
                if (index != -1)
                {
                    string filePath = lstCardProcessQueue[index];
                    // Once its result XML has arrived, the matched queued file is deleted from
                    // disk before it leaves the queue.
                    File.Delete(filePath);
                    lstCardProcessQueue.RemoveAt(index);
                    AppLogger.GetInstance().WriteLevel(LogLevel2.Info, Name, Constant.FileSystemEvent, LogContent.DeleteOne + filePath);
                    // When the last queued entry is matched, the form leaves idle: the checkbox is
                    // cleared and disabled, and the off label is shown.
                    if (lstCardProcessQueue.Count == 0)
                    {
                        Invoke(new Action(ChangeForm2CardProcessGoingStatus));
                    }
                }
            }
            else
            {
                // Files matching neither pattern are left in place; only a warning is logged.
                AppLogger.GetInstance().WriteLevel(LogLevel2.Warning, Name, Constant.FileSystemEvent, LogContent.SkipOne + fullPath);
            }
        }
        catch (Exception exception)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error, Name, Constant.FileSystemEvent, string.Format(LogContent.ErrorInfo, exception.GetType(), exception.Message));
        }
    }

    /// <summary>
    /// 窗体事件,打开条码查询窗体
    /// </summary>
    private void ButtonBarcodeLookup_Click(object sender, EventArgs e)
    {
        // `using` disposes the dialog after `ShowDialog` returns; an exception from the dialog is
        // logged without its details.
        using (BarcodeLookupForm barcodeLookupForm = new BarcodeLookupForm())
        {
            try
            {
                barcodeLookupForm.ShowDialog();
            }
            catch (Exception)
            {
                AppLogger.GetInstance().WriteLevel(LogLevel2.Error, Name, StringDecoder.GetString(102554990), StringDecoder.GetString(102552765));
            }
        }
    }

    /// <summary>
    /// 窗体事件,打开条码窗体
    /// </summary>
    private void ButtonBarcode_Click(object sender, EventArgs e)
    {
        // Same pattern as the lookup dialog: modal display, disposal afterwards, and a fixed log
        // message on error.
        using (BarcodeForm barcodeForm = new BarcodeForm())
        {
            try
            {
                barcodeForm.ShowDialog();
            }
            catch (Exception)
            {
                AppLogger.GetInstance().WriteLevel(LogLevel2.Error, Name, StringDecoder.GetString(102552668), StringDecoder.GetString(102552697));
            }
        }
    }

    /// <summary>
    /// 窗体事件,开始生成图卡
    /// </summary>
    private void ButtonStart_Click(object sender, EventArgs e)
    {
        // The manual path overwrites anything the scanner capture collected; `GeneratingCard`
        // clears `barcodeData` afterwards either way.
        barcodeData = textBoxNFCReader.Text;
        GeneratingCard();
    }

    /// <summary>
    /// 窗体事件,NFC复选框事件,启用/禁用键盘扫码输入
    /// </summary>
    private void CheckBoxNFC_CheckedChanged(object sender, EventArgs e)
    {
        // Manual entry controls follow the checkbox, and `JigScannerForm_KeyPress` reads the same
        // flag to stop scanner capture.
        textBoxNFCReader.Enabled = checkBoxNFC.Checked;
        buttonStart.Enabled = checkBoxNFC.Checked;
    }

    /// <summary>
    /// 窗体事件,键盘事件扫码输入
    /// </summary>
    private void JigScannerForm_KeyPress(object sender, KeyPressEventArgs e)
    {
        //扫码枪重新聚焦
        ActiveControl = textBoxNFCReader;
        //手动输入未开启的情况下，进行数据匹配
        if (!checkBoxNFC.Checked)
        {
            // With `KeyPreview` set, the form sees every key first. The first character of a new
            // barcode starts the timer, and later ones only append until the tick.
            if (string.IsNullOrEmpty(barcodeData))
            {
                timer.Start();
            }
            barcodeData += e.KeyChar.ToString();
        }
    }

    /// <summary>
    /// 窗体事件,textBoxNFCReader.KeyPress,控制textBoxNFCReader输入字符事件
    /// </summary>
    private void TextBoxNFCReader_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Only digits '0'–'9' (codes 48–57) and backspace (8) reach the textbox; for example, 'A'
        // (65) is marked handled and dropped.
        if (e.KeyChar < 48 || e.KeyChar > 57)
        {
            if (e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// 生成图卡
    /// </summary>
    private void GeneratingCard()
    {
        try
        {
            barcodeManager = new BarcodeManager();
            // The lookup runs before validation. If `TryGenerateBarcode` fails, the lookup result
            // is ignored and the invalid-barcode message is shown instead of the not-registered
            // one.
            BarcodeDataDetail targetModel = barcodeManager.FindByBarcode(barcodeData);
            if (!barcodeManager.TryGenerateBarcode(barcodeData))
            {
                MessageBox.Show(ResourceStrings.InvalidBarcode(), ResourceStrings.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (targetModel == null)
            {
                MessageBox.Show(ResourceStrings.BarcodeNotRegistered(), ResourceStrings.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Consumes the oldest queued result, using this barcode's data-source name to find
                // the design file.
                DealInstrumentResult(targetModel.Name);
                MessageBox.Show(string.Format(ResourceStrings.CardWritten(), targetModel.Name, targetModel.Barcode, targetModel.Remarks), ResourceStrings.InformationCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                textBoxNFCReader.Text = barcodeData;
                // With nothing left queued, all input is locked until `ProcessResultFile` queues
                // another picture and restores idle.
                if (lstCardProcessQueue.Count == 0)
                {
                    labelNFCOn.Visible = false;
                    labelNFCOff.Visible = true;
                    checkBoxNFC.Enabled = false;
                    textBoxNFCReader.Enabled = false;
                    buttonStart.Enabled = false;
                }
            }
        }
        catch (Exception exception)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error, Name, LogContent.StartClick, string.Format(LogContent.ErrorInfo, exception.GetType(), exception.Message));
        }
        finally
        {
            // Clearing even after an error lets the next scanner keystroke start the timer again.
            barcodeData = string.Empty;
        }
    }

    /// <summary>
    /// 处理仪器输出结果
    /// </summary>
    /// <param name="dataSourceName">数据源名称</param>
    private void DealInstrumentResult(string dataSourceName)
    {
        try
        {
            //确保目录要存在
            if (!Directory.Exists(AppConfig.DirectoryPaths.TempDirectory))
            {
                Directory.CreateDirectory(AppConfig.DirectoryPaths.TempDirectory);
            }
            XmlNodeList xmlNodeList;
            int picIndex;
            JigModel targetModel;
            List<JigPictureRectangleModel> lstJigPictureRectangle;
            XmlDocument apiContext = new XmlDocument();
            //加载任意tc400输出的图卡
            apiContext.Load(lstCardProcessQueue.First());
            JigModelLoader jigModelLoader = new JigModelLoader();
            //查询图卡对应的设计文件
            targetModel = jigModelLoader.LoadModel(System.IO.Path.Combine(AppConfig.DirectoryPaths.JigDirectory, dataSourceName + AppConfig.FileExtensions.FileExtension));
            if (targetModel != null)
            {
                AppLogger.GetInstance().WriteLevel(LogLevel2.Info, Name, LogContent.StartProcessQueue, LogContent.StartProcess + Path.GetFileName(lstCardProcessQueue.First()) + LogContent.CorrespondingCardInfo + targetModel.FileName + AppConfig.FileExtensions.FileExtension);
                XmlNode root = apiContext.SelectSingleNode(Constant.ApiContext);
                int picNum = root.SelectNodes(Constant.ApiPicture).Count;
                xmlNodeList = root.SelectNodes(Constant.PicOffset);
                // Only rectangles flagged `NeedDigitalAdjust` take part, and their list order is
                // what the picture numbers index into.
                lstJigPictureRectangle = targetModel.PictureRectangles.Where(picture => picture.NeedDigitalAdjust == true).ToList();
                //判断设计文件中矩形区的个数与仪器输出的图片个数是否匹配
                if (xmlNodeList.Count / picNum <= lstJigPictureRectangle.Count)
                {
                    for (picIndex = 0; picIndex < xmlNodeList.Count; picIndex++)
                    {
                        // Picture numbers in the XML are 1-based, so "2" selects
                        // `lstJigPictureRectangle[1]`. A number past the list or a non-numeric
                        // value throws and is handled as code 3.
                        int index = Convert.ToInt32(xmlNodeList[picIndex].SelectSingleNode(Constant.ApiPicNum).InnerText) - 1;
                        // Zero point = jig origin + rectangle offset; e.g. `FirstOriginW` 10 and
                        // `OffsetW` 2.5 write 12.5 in `MillimeterFormat`. The H value is computed
                        // the same way.
                        xmlNodeList[picIndex].SelectSingleNode(Constant.ApiZeroPointW).InnerText = (targetModel.FirstOriginW + lstJigPictureRectangle[index].OffsetW).ToString(Constant.MillimeterFormat);
                        xmlNodeList[picIndex].SelectSingleNode(Constant.ApiZeroPointH).InnerText = (targetModel.FirstOriginH + lstJigPictureRectangle[index].OffsetH).ToString(Constant.MillimeterFormat);
                    }
                    // The corrected XML is saved under its pairing key plus `ApiFileSuffix` in the
                    // temp directory, not under its own file name.
                    string newFileName = $"{GetPairingKey(lstCardProcessQueue.First())}{Constant.ApiFileSuffix}";
                    apiContext.Save(Path.Combine(AppConfig.DirectoryPaths.TempDirectory, newFileName));
                    AppLogger.GetInstance().WriteLevel(LogLevel2.Info, Name, LogContent.StartProcessQueue, LogContent.SaveCardWithDateCorrect + newFileName);
                }
                else
                {
                    // Code 1 marks a count mismatch. It must run before the finally block
                    // dequeues, because the marker name is built from the queue head.
                    ProcessCardExceptionResult(1);
                    AppLogger.GetInstance().WriteLevel(LogLevel2.Error, Name, LogContent.StartProcessQueue, string.Format(LogContent.CardNumNotMatchInstrument, lstJigPictureRectangle.Count, xmlNodeList.Count / picNum));
                }
            }
            else
            {
                //生成的数据源没有图卡文件
                ProcessCardExceptionResult(2);
            }
        }
        catch (Exception exception)
        {
            // XML or XPath errors give code 2, the same code as a missing design file; any other
            // exception gives code 3.
            if (exception is XmlException || exception is XPathException)
            {
                //处理仪器输出结果的数据源异常
                ProcessCardExceptionResult(2);
            }
            else
            {
                //处理图卡生成异常
                ProcessCardExceptionResult(3);
            }
            // Whatever the outcome, the finally block dequeues the head, so each scan consumes one
            // queued result. The file itself stays on disk for `CleanTC400Result`.
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error, Name, LogContent.StartProcessQueue, string.Format(LogContent.ErrorInfo, exception.GetType(), exception.Message));
        }
        finally
        {
            //删除出队的文件
            lstCardProcessQueue.RemoveAt(0);
        }
    }

    /// <summary>
    /// 处理在编辑设计文件后没有数据源对应或tc400输出结果异常
    /// </summary>
    /// <param name="infoCode">提示异常编号</param>
    private void ProcessCardExceptionResult(int infoCode)
    {
        try
        {
            // Creates an empty marker file named code_key plus suffix, e.g. "2_" followed by the
            // head's pairing key. `using` closes the handle immediately.
            using (File.Create(Path.Combine(AppConfig.DirectoryPaths.TempDirectory, $"{infoCode}_{GetPairingKey(lstCardProcessQueue.First())}{Constant.ApiFileSuffix}")))
            {
                AppLogger.GetInstance().WriteLevel(LogLevel2.Info, Name, LogContent.CreateOneInfoCode, string.Format(LogContent.InfoCode, infoCode));
            }
        }
        catch (Exception)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error, Name, LogContent.CreateOneInfoCode, string.Format(LogContent.FailToCreateOneInfoCode, infoCode));
        }
    }

    /// <summary>
    /// 窗体事件,打开关于窗体
    /// </summary>
    private void ToolStripMenuItemAbout_Click(object sender, EventArgs e)
    {
        // Modal About dialog, disposed afterwards; errors are logged with a fixed message.
        using (AboutForm aboutForm = new AboutForm())
        {
            try
            {
                aboutForm.ShowDialog();
            }
            catch (Exception)
            {
                AppLogger.GetInstance().WriteLevel(LogLevel2.Error, Name, StringDecoder.GetString(102552065), StringDecoder.GetString(102552098));
            }
        }
    }

    /// <summary>
    /// 窗体事件,关闭窗体
    /// </summary>
    private void FormMainClosed(object sender, FormClosedEventArgs e)
    {
        //清理tc400Result
        CleanTC400Result();
        //备份图卡
        CleanLocalResult();
    }

    /// <summary>
    /// 窗体事件,确保目录存在并处理已有的文件
    /// </summary>
    private void JigScannerForm_Shown(object sender, EventArgs e)
    {
        CreateDirectory();
        // `Created` fires only for new files, so files already present at startup are replayed
        // here oldest first, keeping queue order equal to arrival order.
        foreach (string fullPath in new DirectoryInfo(AppConfig.DirectoryPaths.BackupDirectory).GetFiles(AppConfig.FileSearchPattern).OrderBy(file => file.CreationTime).Select(file => file.FullName))
        {
            ProcessResultFile(fullPath);
        }
    }

    /// <summary>
    /// 切换窗体为图卡处理中状态
    /// </summary>
    private void ChangeForm2CardProcessGoingStatus()
    {
        // If the box was checked, unchecking raises `CheckBoxNFC_CheckedChanged`, which also
        // disables the textbox and start button.
        checkBoxNFC.Checked = false;
        checkBoxNFC.Enabled = false;
        labelNFCOff.Visible = true;
        labelNFCOn.Visible = false;
    }

    /// <summary>
    /// 恢复软件窗体为空闲状态
    /// </summary>
    private void ChangeForm2NFCScanIdle()
    {
        // Hiding the off label and showing the on label is what lets `Timer_Tick` accept the next
        // scan.
        checkBoxNFC.Enabled = true;
        checkBoxNFC.Checked = false;
        labelNFCOff.Visible = false;
        labelNFCOn.Visible = true;
    }

    /// <summary>
    /// System.Timer,输入确认事件处理扫码条码
    /// </summary>
    private void Timer_Tick(object sender, EventArgs e)
    {
        // Stopping first makes the tick fire once per barcode; the next keystroke after
        // `barcodeData` is cleared restarts it.
        timer.Stop();
        // Trailing CR/LF from an Enter key are removed, e.g. "123\r" becomes "123"; a result left
        // empty is ignored.
        barcodeData = barcodeData.TrimEnd('\r', '\n');
        //扫码枪读取成功
        if (!string.IsNullOrEmpty(barcodeData))
        {
            // Without a waiting result the scan is rejected and discarded. In the other branch,
            // `GeneratingCard` clears `barcodeData` itself.
            if (!labelNFCOn.Visible)
            {
                MessageBox.Show(ResourceStrings.NoCardWaiting(), ResourceStrings.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                barcodeData = string.Empty;
            }
            else
            {
                GeneratingCard();
            }
        }
    }

    /// <summary>
    /// 备份并清理tc400Result目录
    /// </summary>
    private void CleanTC400Result()
    {
        try
        {
            // Each close gets its own backup folder, named by the current time in
            // `Constant.BeijingTimeFormat`.
            string backupPath = System.IO.Path.Combine(AppConfig.DirectoryPaths.ResourcesBackupDirectory, DateTime.Now.ToString(Constant.BeijingTimeFormat));
            List<string> lstTC400Result = Directory.GetFiles(AppConfig.DirectoryPaths.BackupDirectory, AppConfig.FileSearchPattern).ToList();
            //确保目录要存在
            if (!Directory.Exists(backupPath))
            {
                Directory.CreateDirectory(backupPath);
            }
            //备份队列外的图片，删除结果文件
            foreach (string fullPath in lstTC400Result)
            {
                // Pictures whose key matches a queued entry stay for the next start, where `Shown`
                // re-queues them. Other pictures move to the backup folder, and result XMLs are
                // deleted.
                if (Regex.IsMatch(Path.GetFileName(fullPath), $@"^{Constant.RegexIsResultPictureFileName}$") && !lstCardProcessQueue.Any(file => GetPairingKey(file) == GetPairingKey(fullPath)))
                {
                    File.Move(fullPath, System.IO.Path.Combine(backupPath, Path.GetFileName(fullPath)));
                }
                else if (Regex.IsMatch(Path.GetFileName(fullPath), $@"^{Constant.RegexIsResultXMLFileName}$"))
                {
                    File.Delete(fullPath);
                }
            }
        }
        catch (Exception exception)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error, Name, LogContent.CleanTC400Result, string.Format(LogContent.ErrorInfo, exception.GetType(), exception.Message));
        }
    }

    /// <summary>
    /// 将生成的图卡移动到备份目录
    /// </summary>
    private void CleanLocalResult()
    {
        try
        {
            // Every matching file in the temp directory, including corrected cards and marker
            // files, moves into a folder named by the current time.
            string backupPath = System.IO.Path.Combine(AppConfig.DirectoryPaths.ResourcesTempDirectory, DateTime.Now.ToString(Constant.BeijingTimeFormat));
            string[] finishedCards = Directory.GetFiles(AppConfig.DirectoryPaths.TempDirectory, AppConfig.FileSearchPattern);
            if (!Directory.Exists(backupPath))
            {
                Directory.CreateDirectory(backupPath);
            }
            foreach (string card in finishedCards)
            {
                File.Move(card, Path.Combine(backupPath, Path.GetFileName(card)));
            }
        }
        catch (Exception exception)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error, Name, LogContent.CleanLocalResult, string.Format(LogContent.ErrorInfo, exception.GetType(), exception.Message));
        }
    }


    /// <summary>
    /// Directory.Create,确保目录已经创建
    /// </summary>
    private void CreateDirectory()
    {
        // Called from both the constructor and `Shown`. A single catch covers all the directories,
        // so one failure skips the ones after it.
        try
        {
            //确保tc400Result目录已经创建
            if (!Directory.Exists(AppConfig.DirectoryPaths.BackupDirectory))
            {
                Directory.CreateDirectory(AppConfig.DirectoryPaths.BackupDirectory);
            }
            //确保Result目录已经创建
            if (!Directory.Exists(AppConfig.DirectoryPaths.TempDirectory))
            {
                Directory.CreateDirectory(AppConfig.DirectoryPaths.TempDirectory);
            }
            if (!Directory.Exists(AppConfig.DirectoryPaths.ExportDirectory))
            {
                Directory.CreateDirectory(AppConfig.DirectoryPaths.ExportDirectory);
            }
            if (!Directory.Exists(AppConfig.DirectoryPaths.DataDirectory))
            {
                Directory.CreateDirectory(AppConfig.DirectoryPaths.DataDirectory);
            }
            //确保Jig目录已经创建
            if (!Directory.Exists(AppConfig.DirectoryPaths.JigDirectory))
            {
                Directory.CreateDirectory(AppConfig.DirectoryPaths.JigDirectory);
            }
        }
        catch (Exception exception)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error, Name, LogContent.CreateDirectory, string.Format(LogContent.ErrorInfo, exception.GetType(), exception.Message));
        }
    }

    /// <summary>
    /// 处理文件名称,返回按分隔符拆分后的第二段
    /// </summary>
    /// <param name="fileName">处理文件名称</param>
    /// <returns>拆分后的第二段</returns>
    private string GetPairingKey(string fileName)
    {
        // Splits the name without its extension on the `Constant.BorderPoint` pattern and returns
        // the second piece. A name without a separator yields one piece, so [1] throws
        // `IndexOutOfRangeException`.
        return Regex.Split(Path.GetFileNameWithoutExtension(fileName), Constant.BorderPoint)[1];
    }

    /// <summary>
    /// 释放内存
    /// </summary>
    /// <param name="disposing">释放信号</param>
    protected override void Dispose(bool disposing)
    {
        // The flag makes repeated `Dispose` calls return early. The watcher is released only on
        // explicit disposal, not from a finalizer.
        if (disposed)
        {
            return;
        }
        if (disposing && components != null)
        {
            components.Dispose();
        }
        if (disposing)
        {
            tc400ResultWatcher?.Dispose();
        }
        base.Dispose(disposing);
        disposed = true;
    }

    /// <summary>
    /// 初始化窗体控件
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JigScannerForm));
        labelNFCOn = new Label();
        labelNFCOff = new Label();
        checkBoxNFC = new CheckBox();
        textBoxNFCReader = new TextBox();
        labelNFCReader = new Label();
        groupBoxNFC = new GroupBox();
        buttonStart = new Button();
        buttonBarcodeLookup = new Button();
        buttonBarcode = new Button();
        menuStripMain = new MenuStrip();
        toolStripMenuItemHelp = new ToolStripMenuItem();
        toolStripMenuItemAbout = new ToolStripMenuItem();
        groupBoxNFC.SuspendLayout();
        menuStripMain.SuspendLayout();
        SuspendLayout();
        // labelNFCOn
        resources.ApplyResources(labelNFCOn, "labelNFCOn");
        labelNFCOn.Name = "labelNFCOn";
        // labelNFCOff
        resources.ApplyResources(labelNFCOff, "labelNFCOff");
        labelNFCOff.Name = "labelNFCOff";
        // checkBoxNFC
        resources.ApplyResources(checkBoxNFC, "checkBoxNFC");
        checkBoxNFC.Name = "checkBoxNFC";
        checkBoxNFC.UseVisualStyleBackColor = true;
        checkBoxNFC.CheckedChanged += CheckBoxNFC_CheckedChanged;
        // textBoxNFCReader
        resources.ApplyResources(textBoxNFCReader, "textBoxNFCReader");
        textBoxNFCReader.Name = "textBoxNFCReader";
        textBoxNFCReader.KeyPress += TextBoxNFCReader_KeyPress;
        // labelNFCReader
        resources.ApplyResources(labelNFCReader, "labelNFCReader");
        labelNFCReader.Name = "labelNFCReader";
        // groupBoxNFC
        groupBoxNFC.Controls.Add(checkBoxNFC);
        groupBoxNFC.Controls.Add(textBoxNFCReader);
        groupBoxNFC.Controls.Add(buttonStart);
        groupBoxNFC.Controls.Add(labelNFCReader);
        resources.ApplyResources(groupBoxNFC, "groupBoxNFC");
        groupBoxNFC.Name = "groupBoxNFC";
        groupBoxNFC.TabStop = false;
        // buttonStart
        resources.ApplyResources(buttonStart, "buttonStart");
        buttonStart.Name = "buttonStart";
        buttonStart.UseVisualStyleBackColor = true;
        buttonStart.Click += ButtonStart_Click;
        // buttonBarcodeLookup
        resources.ApplyResources(buttonBarcodeLookup, "buttonBarcodeLookup");
        buttonBarcodeLookup.Name = "buttonBarcodeLookup";
        buttonBarcodeLookup.UseVisualStyleBackColor = true;
        buttonBarcodeLookup.Click += ButtonBarcodeLookup_Click;
        // buttonBarcode
        resources.ApplyResources(buttonBarcode, "buttonBarcode");
        buttonBarcode.Name = "buttonBarcode";
        buttonBarcode.UseVisualStyleBackColor = true;
        buttonBarcode.Click += ButtonBarcode_Click;
        // menuStripMain
        menuStripMain.Items.AddRange(new ToolStripItem[] { toolStripMenuItemHelp });
        resources.ApplyResources(menuStripMain, "menuStripMain");
        menuStripMain.Name = "menuStripMain";
        // toolStripMenuItemHelp
        toolStripMenuItemHelp.DropDownItems.AddRange(new ToolStripItem[] { toolStripMenuItemAbout });
        toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
        resources.ApplyResources(toolStripMenuItemHelp, "toolStripMenuItemHelp");
        // toolStripMenuItemAbout
        toolStripMenuItemAbout.Name = "toolStripMenuItemAbout";
        resources.ApplyResources(toolStripMenuItemAbout, "toolStripMenuItemAbout");
        toolStripMenuItemAbout.Click += ToolStripMenuItemAbout_Click;
        // JigScannerForm
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(buttonBarcodeLookup);
        Controls.Add(buttonBarcode);
        Controls.Add(groupBoxNFC);
        Controls.Add(labelNFCOff);
        Controls.Add(labelNFCOn);
        Controls.Add(menuStripMain);
        KeyPreview = true;
        MainMenuStrip = menuStripMain;
        Name = "JigScannerForm";
        FormClosed += FormMainClosed;
        Shown += JigScannerForm_Shown;
        KeyPress += JigScannerForm_KeyPress;
        groupBoxNFC.ResumeLayout(false);
        groupBoxNFC.PerformLayout();
        menuStripMain.ResumeLayout(false);
        menuStripMain.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// FileSystemWatcher.Created,响应WinSCP标准输出在tc400Result新增图片和Result目录下新增图卡文件
    /// </summary>
    /// <param name="e">FileSystemEventArgs事件参数</param>
    private void TC400ResultWatcher_Created(object sender, FileSystemEventArgs e)
    {
        // `SynchronizingObject` raises this handler on the window thread, so the queue is only
        // ever read and changed there.
        ProcessResultFile(e.FullPath);
    }
}
