using System;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

public sealed class AboutForm : Form
{
    private System.ComponentModel.IContainer components=null;
    /// <param name="disposing">true if you are disposing of the managed and unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
        // The disposed flag makes a repeated Dispose call do nothing, so components and the base
        // form are disposed only once.
        if(!disposed)
        {
            if(disposing&&components!=null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            disposed=true;
        }
    }
    private bool disposed=false;
    private System.Windows.Forms.DataGridView dataGridView=null;
    private System.Windows.Forms.Button closeButton=null;
    public AboutForm()
    {
        InitializeComponent();
        // Must come after InitializeComponent, which sets the size from resources; the form can
        // then grow but never shrink below its designed layout.
        this.MinimumSize=new System.Drawing.Size(this.Width,this.Height);
        MaximizeBox=false;
        MinimizeBox=false;
        // Each column is added under a key name that is used again below to set its minimum width.
        dataGridView.Columns.Add(StringDecoder.GetString(102555349),ResourceStrings.ItemHeader());
        dataGridView.Columns.Add(StringDecoder.GetString(102555330),ResourceStrings.ValueHeader());
        dataGridView.Columns[StringDecoder.GetString(102555349)].MinimumWidth=50;
        dataGridView.Columns[StringDecoder.GetString(102555330)].MinimumWidth=300;
        // Sorting is turned off so the rows stay in the order they are added below.
        foreach(DataGridViewColumn column in dataGridView.Columns)
        {
            column.SortMode=DataGridViewColumnSortMode.NotSortable;
        }
        Assembly assembly=Assembly.GetExecutingAssembly();
        // Each attribute must be present on the assembly; a missing one returns null, and the
        // property read in the Rows.Add calls below then throws in the constructor.
        AssemblyFileVersionAttribute fileVersion=(AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(assembly,typeof(AssemblyFileVersionAttribute));
        AssemblyCompanyAttribute company=(AssemblyCompanyAttribute)Attribute.GetCustomAttribute(assembly,typeof(AssemblyCompanyAttribute));
        AssemblyProductAttribute product=(AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly,typeof(AssemblyProductAttribute));
        AssemblyCopyrightAttribute copyright=(AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly,typeof(AssemblyCopyrightAttribute));
        dataGridView.Rows.Add(new object[] {StringDecoder.GetString(102555342),fileVersion.Version});
        dataGridView.Rows.Add(new object[] {StringDecoder.GetString(102555388),company.Company});
        dataGridView.Rows.Add(new object[] {StringDecoder.GetString(102555370),product.Product});
        dataGridView.Rows.Add(new object[] {StringDecoder.GetString(102555288),copyright.Copyright});
    }
    private void closeButton_Click(object sender, EventArgs e)
    {
        Close();
    }
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources=new
        System.ComponentModel.ComponentResourceManager
        (typeof(AboutForm));
        dataGridView=new System.Windows.Forms.DataGridView();
        closeButton=new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)dataGridView).BeginInit();
        SuspendLayout();
        //
        // dataGridView
        //
        dataGridView.AllowUserToAddRows=false;
        dataGridView.AllowUserToDeleteRows=false;
        resources.ApplyResources
        (dataGridView,StringDecoder.GetString(102555272));
        dataGridView.ColumnHeadersHeightSizeMode=DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dataGridView.Name=StringDecoder.GetString(102555272);
        dataGridView.ReadOnly=true;
        dataGridView.RowHeadersVisible=false;
        dataGridView.RowTemplate.Height=21;
        //
        // closeButton
        //
        resources.ApplyResources
        (closeButton,StringDecoder.GetString(102555296));
        closeButton.Name=StringDecoder.GetString(102555296);
        closeButton.UseVisualStyleBackColor=true;
        closeButton.Click += new System.EventHandler(closeButton_Click);
        //
        // AboutForm
        //
        resources.ApplyResources
        (this,StringDecoder.GetString(102555217));
        AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(closeButton);
        Controls.Add(dataGridView);
        Name=StringDecoder.GetString(102555229);
        ((System.ComponentModel.ISupportInitialize)dataGridView).EndInit();
        ResumeLayout(false);
    }
}
static class Program
{
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
        Mutex mutex;
        bool createdNew;
        // With initiallyOwned set to true, createdNew is true only when no mutex with this name
        // existed yet, and this thread then holds it while the form runs.
        mutex=new Mutex(true,StringDecoder.GetString(102553648),out createdNew);
        try
        {
            if(createdNew)
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new JigScannerForm());
                // Released once the main form has closed, and only by the instance that created
                // and owns the mutex.
                mutex.ReleaseMutex();
            }
            else
            {
                // A second instance never owned the mutex, so it only shows the warning and does
                // not release it.
                System.Windows.Forms.MessageBox.Show(ResourceStrings.AlreadyRunning(),ResourceStrings.WarningCaption(),
                MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
            }
        }
        finally
        {
            // The handle is disposed on both paths, including when Run throws.
            mutex.Dispose();
        }
    }
}
