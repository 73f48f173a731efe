using Evvedex;
using Xunit;

namespace Evvedex.Tests;

public class ImageTests
{
    [Fact]
    public void BlankImageHasItsSize()
    {
        var image = new AgkImage(64, 32);
        Assert.Equal(64, image.Width);
        Assert.Equal(32, image.Height);
    }
}
