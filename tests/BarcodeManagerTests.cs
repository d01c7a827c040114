/*
 * Checks barcode lookup, removal by name and the reconciling of the barcode register with the
 * design files on disk. The first and last tests set BarcodeData by hand and touch no files. The
 * register test works on the real data and jig directories through DesignFileAndRegister, which
 * restores the register afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JigLink.Model;
using Xunit;

public class BarcodeManagerTests
{
    [Fact]
    public void FindByBarcodeFindsAnEntryByItsBarcodeAndNotByItsName()
    {
        // Entry 1's name equals entry 2's barcode, so a lookup that matched names would return the
        // wrong entry for 12345670.
        var manager = new BarcodeManager();
        manager.BarcodeData = new BarcodeModel
        {
            BarcodeDataDetails = new List<BarcodeDataDetail>
            {
                new BarcodeDataDetail { ID = 1, Name = "12345670", Barcode = "96385074" },
                new BarcodeDataDetail { ID = 2, Name = "JigB", Barcode = "12345670" },
            }
        };

        Assert.Equal(2, manager.FindByBarcode("12345670").ID);
        Assert.Equal(1, manager.FindByBarcode("96385074").ID);
        // JigB is only a name here, and looking it up returns null.
        Assert.Null(manager.FindByBarcode("JigB"));
    }

    [Fact]
    public void TheRegisterFollowsTheDesignFilesAndKeepsItsRemarks()
    {
        using (var files = new DesignFileAndRegister())
        {
            // File.Delete throws when the directory is missing, so the data directory is made
            // first. Deleting the register makes the manager build its data from the design files
            // alone, which gives one entry named after the single design file.
            Directory.CreateDirectory(AppConfig.DirectoryPaths.DataDirectory);
            File.Delete(files.Register);
            var manager = new BarcodeManager();
            var entry = Assert.Single(manager.BarcodeData.BarcodeDataDetails);
            Assert.Equal(AppConfig.FileSearchPattern, entry.Name);
            Assert.NotEqual(0, entry.ID);
            Assert.NotNull(entry.Barcode);

            // an entry without a barcode keeps its place and remarks and is given one
            entry.Barcode = null;
            // The extra entry has no design file, so Reconcile is expected to drop it while
            // keeping the same entry object and filling in its missing barcode.
            entry.Remarks = "Left rack";
            manager.BarcodeData.LastIssueBarcode = "0000001";
            manager.BarcodeData.BarcodeDataDetails.Add(new BarcodeDataDetail { ID = 99, Name = "NoDesign", Barcode = "96385074" });
            manager.Reconcile();
            Assert.Same(entry, Assert.Single(manager.BarcodeData.BarcodeDataDetails));
            Assert.NotNull(entry.Barcode);
            manager.Save();
            // A fresh manager reads the saved register, which shows that the remark survives Save.
            Assert.Equal("Left rack", new BarcodeManager().BarcodeData.BarcodeDataDetails.Single().Remarks);
        }
    }

    [Fact]
    public void RemoveDetailTakesTheNamedEntryOut()
    {
        var manager = new BarcodeManager();
        manager.BarcodeData = new BarcodeModel
        {
            BarcodeCount = 2,
            BarcodeDataDetails = new List<BarcodeDataDetail>
            {
                new BarcodeDataDetail { ID = 1, Name = "JigA", Barcode = "96385074" },
                new BarcodeDataDetail { ID = 2, Name = "JigB", Barcode = "12345670" },
            }
        };

        manager.RemoveDetail("JigA");

        Assert.Equal(new[] { "JigB" }, manager.BarcodeData.BarcodeDataDetails.Select(detail => detail.Name));
        // Removing JigA also lowers BarcodeCount from 2 to 1.
        Assert.Equal(1, manager.BarcodeData.BarcodeCount);
    }
}

/// <summary>
/// Writes the one design file that the stand-in's search pattern finds (a file of that very name);
/// on dispose deletes it and puts the register file back as it was.
/// </summary>
sealed class DesignFileAndRegister : IDisposable
{
    public readonly string Register = Path.Combine(AppConfig.DirectoryPaths.DataDirectory, AppConfig.DataFileName);
    readonly string design = Path.Combine(AppConfig.DirectoryPaths.JigDirectory, AppConfig.FileSearchPattern);
    readonly string registerBefore;

    public DesignFileAndRegister()
    {
        // A null here records that no register existed, so Dispose then leaves none behind.
        registerBefore = File.Exists(Register) ? File.ReadAllText(Register) : null;
        Directory.CreateDirectory(AppConfig.DirectoryPaths.JigDirectory);
        File.WriteAllText(design, "<Jig><PictureRectangles /></Jig>");
    }

    public void Dispose()
    {
        File.Delete(design);
        File.Delete(Register);
        if (registerBefore != null)
        {
            File.WriteAllText(Register, registerBefore);
        }
    }
}
