/*
 * Opens each window of the program and checks its title, control texts, layout and initial enabled
 * or visible state. It then exercises deleting on the barcode register and the messages of the
 * barcode lookup. Find locates a control anywhere in a form's tree by name, given either as text
 * or as a number passed through StringDecoder.GetString. The assembly attribute runs the tests one
 * after another, since they share the data and jig directories, the register file and
 * Application.OpenForms.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JigLink.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScreenTests
{
    static T Find<T>(Control form, int name) where T : Control
    {
        return Find<T>(form, StringDecoder.GetString(name));
    }

    static T Find<T>(Control form, string name) where T : Control
    {
        // Single throws when no control or more than one carries the name, so each lookup also
        // checks that the name is unique.
        return (T)form.Controls.Find(name, true).Single();
    }

    [Fact]
    public void EachScreenOpensLaidOutWithItsTexts()
    {
        using (var main = new JigScannerForm())
        {
            main.Show();
            Assert.Equal("Jig Scanner", main.Text);
            Assert.Equal("Barcode register", Find<Button>(main, "buttonBarcode").Text);
            Assert.Equal(new System.Drawing.Point(222, 180), Find<Button>(main, "buttonBarcodeLookup").Location);
            // Before any start the off label shows instead of the on label, and the NFC check box,
            // the reader box and the start button are disabled.
            Assert.False(Find<Label>(main, "labelNFCOn").Visible);
            Assert.True(Find<Label>(main, "labelNFCOff").Visible);
            Assert.False(Find<CheckBox>(main, "checkBoxNFC").Enabled);
            Assert.False(Find<TextBox>(main, "textBoxNFCReader").Enabled);
            Assert.False(Find<Button>(main, "buttonStart").Enabled);
            Assert.Equal("About", ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems[0].Text);
        }
        using (var register = new BarcodeForm())
        {
            register.Show();
            Assert.Equal("Barcode register", register.Text);
            Assert.Equal("Export", Find<Button>(register, 102554590).Text);
            var grid = Find<DataGridView>(register, 102554416);
            Assert.Equal(new[] { "Select", "Name", "Barcode", "Remarks" }, grid.Columns.Cast<DataGridViewColumn>().Select(column => column.HeaderText));
            var sizes = Find<ComboBox>(register, 102554450);
            Assert.Equal(new[] { "Large", "Medium", "Small" }, sizes.Items.Cast<string>());
            // The size list offers three sizes, and Medium is chosen when the register opens.
            Assert.Equal("Medium", sizes.SelectedItem);
            Assert.Equal("/ 100", Find<Label>(register, 102554442).Text);
        }
        using (var lookup = new BarcodeLookupForm())
        {
            lookup.Show();
            Assert.Equal("Barcode lookup", lookup.Text);
            Assert.Equal("Type the barcode by hand", Find<CheckBox>(lookup, 102552391).Text);
            Assert.False(Find<TextBox>(lookup, 102552417).Enabled);
            Assert.False(Find<Button>(lookup, 102554608).Enabled);
            Assert.False(Find<Label>(lookup, 102551579).Visible);
            Assert.False(Find<TextBox>(lookup, 102552035).Visible);
            Assert.False(Find<Button>(lookup, 102554506).Enabled);
        }
        using (var about = new AboutForm())
        {
            about.Show();
            var grid = Find<DataGridView>(about, 102555272);
            Assert.Equal(new[] { "Item", "Value" }, grid.Columns.Cast<DataGridViewColumn>().Select(column => column.HeaderText));
            Assert.Equal(new[] { "1.0.0.0", "JigScanner", "JigScanner", "Copyright © 2026 JigScanner" }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[1].Value));
            Assert.Equal("Close", Find<Button>(about, 102555296).Text);
        }
    }

    [Fact]
    public void DeleteKeepsTheRemarksOfTheRowsThatStay()
    {
        using (new DesignFileAndRegister())
        using (var answer = new Timer { Interval = 200 })
        {
            // answers the confirmation with Yes
            answer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Last().DialogResult = DialogResult.Yes;
            using (var form = new BarcodeForm())
            {
                form.Show();
                var data = JigScannerFormTests.Field<BarcodeManager>(form, "barcodeManager").BarcodeData;
                data.BarcodeDataDetails = new List<BarcodeDataDetail>
                {
                    new BarcodeDataDetail { ID = 1, Name = "JigA", Barcode = "96385074", Remarks = string.Empty },
                    new BarcodeDataDetail { ID = 2, Name = AppConfig.FileSearchPattern, Barcode = "12345670", Remarks = string.Empty },
                };
                var grid = Find<DataGridView>(form, 102554416);
                // The columns are cleared so that PopulateGrid fills the grid afresh from the two
                // entries set just above.
                grid.Columns.Clear();
                JigScannerFormTests.Call(form, "PopulateGrid");
                // Column 0 is the Select check box and column 3 holds remarks, so JigA is marked
                // for deletion while the other row gets a remark typed in.
                grid[0, 0].Value = true;
                grid[3, 1].Value = "Left rack";

                answer.Start();
                Find<Button>(form, 102554506).PerformClick();
                answer.Stop();
                var entry = Assert.Single(data.BarcodeDataDetails);
                Assert.Equal(AppConfig.FileSearchPattern, entry.Name);
                Assert.Equal("Left rack", entry.Remarks);
                // The remark typed into the grid reaches the kept entry and is still shown in the
                // one row that is left.
                Assert.Equal("Left rack", Assert.Single(grid.Rows.Cast<DataGridViewRow>()).Cells[3].Value);
            }
        }
    }

    [Fact]
    public void LookupShowsInvalidAndNotRegisteredMessages()
    {
        using (var lookup = new BarcodeLookupForm())
        {
            lookup.Show();
            var message = Find<Label>(lookup, 102551622);
            var code = Find<TextBox>(lookup, 102552417);
            var show = Find<Button>(lookup, 102554608);
            Find<CheckBox>(lookup, 102552391).Checked = true;

            // 1234 has four digits, not the eight of an EAN-8 code, so it gets the invalid
            // message.
            code.Text = "1234";
            show.PerformClick();
            Assert.True(message.Visible);
            Assert.Equal("This is not a valid EAN-8 barcode.", message.Text);

            // 96385074 passes the EAN-8 check: 9×3 + 6 + 3×3 + 8 + 5×3 + 0 + 7×3 = 86, and 10 − 6
            // = 4 is its last digit. Because it is valid yet not in the register, it gets the not
            // registered message.
            code.Text = "96385074";
            show.PerformClick();
            Assert.True(message.Visible);
            Assert.Equal("Barcode 96385074 is not registered.", message.Text);
            // With no entry found, the delete button stays disabled.
            Assert.False(Find<Button>(lookup, 102554506).Enabled);
        }
    }
}
