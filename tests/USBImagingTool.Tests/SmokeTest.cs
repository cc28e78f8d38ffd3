using Xunit;
namespace USBImagingTool.Tests
{
    public class SmokeTest
    {
        [Fact]
        public void Enum() { Assert.Equal("X64", EArchTypeSelected.X64.ToString()); }
    }
}
