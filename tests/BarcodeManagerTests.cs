using System.Collections.Generic;
using JigLink.Model;
using Xunit;

public class BarcodeManagerTests
{
    [Fact]
    public void FindByIdFindsAnEntryByItsBarcodeAndNotByItsName()
    {
        var manager = new BarcodeManager();
        manager.BarcodeData = new BarcodeModel
        {
            BarcodeDataDetails = new List<BarcodeDataDetail>
            {
                new BarcodeDataDetail { ID = 1, Name = "12345670", Barcode = "96385074" },
                new BarcodeDataDetail { ID = 2, Name = "JigB", Barcode = "12345670" },
            }
        };

        Assert.Equal(2, manager.FindById("12345670").ID);
        Assert.Equal(1, manager.FindById("96385074").ID);
        Assert.Null(manager.FindById("JigB"));
    }
}
