/*
 * Drives the private members of JigScannerForm through reflection: Call invokes a non-public
 * instance method and Field reads a non-public field. WriteCard puts an instrument picture card in
 * the temp directory. The tests push these cards through the card queue, either by adding them
 * directly or by handing files to ProcessResultFile. They check the first scanner keystroke, the
 * zero points written to corrected cards, the info code files for cards that cannot be corrected,
 * and the pairing of a result file with its card by key.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

public class JigScannerFormTests
{
    internal static object Call(Form form, string method, params object[] arguments)
    {
        // GetMethod returns null for a wrong name, so a misspelt method fails with a
        // NullReferenceException rather than a clear message.
        return form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, arguments);
    }

    internal static T Field<T>(Form form, string field)
    {
        return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }

    static string WriteCard(string key, int offsetsPerPicture)
    {
        string offsets = string.Empty;
        // Offsets are numbered from 1 and start with zero points; for example, offsetsPerPicture 2
        // gives PicNum 1 and 2 inside one Picture node.
        for (int number = 1; number <= offsetsPerPicture; number++)
        {
            offsets += $"<PicOffset><PicNum>{number}</PicNum><ZeroPointW>0</ZeroPointW><ZeroPointH>0</ZeroPointH></PicOffset>";
        }
        string path = Path.Combine(Path.GetTempPath(), $"Picture_{key}.xml");
        File.WriteAllText(path, $"<ApiContext><Picture>{offsets}</Picture></ApiContext>");
        return path;
    }

    [Fact]
    public void FirstStartTakesAScannerKeystroke()
    {
        // Removing the backup directory puts the form into the state of a first start.
        if (Directory.Exists(AppConfig.DirectoryPaths.BackupDirectory))
        {
            Directory.Delete(AppConfig.DirectoryPaths.BackupDirectory, true);
        }
        using (var form = new JigScannerForm())
        {
            Call(form, "JigScannerForm_KeyPress", form, new KeyPressEventArgs('1'));
            var timer = Field<Timer>(form, "timer");
            Assert.True(timer.Enabled);
            // Stopping the timer keeps its Tick from running after the form is disposed.
            timer.Stop();
        }
    }

    [Fact]
    public void CardGetsTheDesignsZeroPointsOrAnInfoCode()
    {
        if (Directory.Exists(AppConfig.DirectoryPaths.TempDirectory))
        {
            Directory.Delete(AppConfig.DirectoryPaths.TempDirectory, true);
        }
        Directory.CreateDirectory(AppConfig.DirectoryPaths.JigDirectory);
        // Rectangle 001-001 is not digitally adjusted, so the card's two offsets take 002 and 003
        // in turn. That gives 10 + 2.5 = 12.500 and 20 + 1.5 = 21.500, then 10 + 5 = 15.000 and 20
        // + 3 = 23.000, all in the 0.000 format.
        File.WriteAllText(Path.Combine(AppConfig.DirectoryPaths.JigDirectory, "J1" + AppConfig.FileExtensions.FileExtension),
            "<Jig><FirstOriginW>10</FirstOriginW><FirstOriginH>20</FirstOriginH><PictureRectangles>"
            + "<PictureRectangle><No>001-001</No><OffsetH>100</OffsetH><OffsetW>100</OffsetW><NeedDigitalAdjust>false</NeedDigitalAdjust></PictureRectangle>"
            + "<PictureRectangle><No>002-001</No><OffsetH>1.5</OffsetH><OffsetW>2.5</OffsetW><NeedDigitalAdjust>true</NeedDigitalAdjust></PictureRectangle>"
            + "<PictureRectangle><No>003-001</No><OffsetH>3</OffsetH><OffsetW>5</OffsetW><NeedDigitalAdjust>true</NeedDigitalAdjust></PictureRectangle>"
            + "</PictureRectangles></Jig>");
        using (var form = new JigScannerForm())
        {
            var queue = Field<List<string>>(form, "lstCardProcessQueue");
            queue.Add(WriteCard("0001", 2));
            Call(form, "DealInstrumentResult", "J1");
            var card = new XmlDocument();
            card.Load(Path.Combine(AppConfig.DirectoryPaths.TempDirectory, "0001_Api.xml"));
            var offsets = card.SelectNodes("/ApiContext/Picture/PicOffset");
            Assert.Equal("12.500", offsets[0]["ZeroPointW"].InnerText);
            Assert.Equal("21.500", offsets[0]["ZeroPointH"].InnerText);
            Assert.Equal("15.000", offsets[1]["ZeroPointW"].InnerText);
            Assert.Equal("23.000", offsets[1]["ZeroPointH"].InnerText);
            // The processed card is taken off the queue.
            Assert.Empty(queue);

            // more offsets per picture than the design has adjustable rectangles: code 1
            queue.Add(WriteCard("0002", 3));
            Call(form, "DealInstrumentResult", "J1");
            // Three offsets against two adjustable rectangles give an info code file whose name
            // puts 1_ before the key.
            Assert.True(File.Exists(Path.Combine(AppConfig.DirectoryPaths.TempDirectory, "1_0002_Api.xml")));

            // no design for the jig: code 2
            queue.Add(WriteCard("0003", 1));
            Call(form, "DealInstrumentResult", "NoSuchJig");
            Assert.True(File.Exists(Path.Combine(AppConfig.DirectoryPaths.TempDirectory, "2_0003_Api.xml")));
        }
    }

    [Fact]
    public void AResultFileRetiresTheCardWithItsKey()
    {
        using (var form = new JigScannerForm())
        {
            form.Show();
            var queue = Field<List<string>>(form, "lstCardProcessQueue");
            string card = WriteCard("0004", 1);
            Call(form, "ProcessResultFile", card);
            Assert.Equal(new[] { card }, queue);
            // A picture card joins the queue and makes the on label visible.
            Assert.True(Field<Label>(form, "labelNFCOn").Visible);

            // another name, or a result with another key, leaves the queue as it is
            Call(form, "ProcessResultFile", Path.Combine(Path.GetTempPath(), "Image_0005.xml"));
            Call(form, "ProcessResultFile", Path.Combine(Path.GetTempPath(), "Result_0005.xml"));
            Assert.Equal(new[] { card }, queue);

            Call(form, "ProcessResultFile", Path.Combine(Path.GetTempPath(), "Result_0004.xml"));
            // Only the result whose key, the part after the underscore, matches the card's key
            // removes the card file and empties the queue.
            Assert.False(File.Exists(card));
            Assert.Empty(queue);
            Assert.True(Field<Label>(form, "labelNFCOff").Visible);
            Assert.False(Field<CheckBox>(form, "checkBoxNFC").Enabled);
        }
    }
}
