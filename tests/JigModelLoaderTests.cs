/*
 * Loads a jig design from a temporary file and checks that each PictureRectangle becomes one
 * entry, in file order, with its NeedDigitalAdjust flag and its offsets read as numbers.
 */
using System.IO;
using Xunit;

public class JigModelLoaderTests
{
    [Fact]
    public void LoadModelReadsTheRectanglesWithTheirDigitalAdjustFlag()
    {
        string path = Path.GetTempFileName();
        // The second rectangle has no offsets, yet it still counts as a rectangle.
        File.WriteAllText(path, "<Jig><FileName>J1</FileName><PictureRectangles>"
            + "<PictureRectangle><No>001-001</No><OffsetH>1.5</OffsetH><OffsetW>2.5</OffsetW><NeedDigitalAdjust>true</NeedDigitalAdjust></PictureRectangle>"
            + "<PictureRectangle><No>002-001</No><NeedDigitalAdjust>false</NeedDigitalAdjust></PictureRectangle>"
            + "</PictureRectangles></Jig>");

        var model = new JigModelLoader().LoadModel(path);

        Assert.Equal(2, model.PictureRectangles.Count);
        Assert.True(model.PictureRectangles[0].NeedDigitalAdjust);
        Assert.Equal(2.5, model.PictureRectangles[0].OffsetW);
        Assert.False(model.PictureRectangles[1].NeedDigitalAdjust);
    }
}
