using Xunit;

namespace yaanp.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void AnpLibConstHoldsThePlatformNewLine()
        {
            Assert.Equal(System.Environment.NewLine, AnpLib.Const.EnterNewLineChars);
        }
    }
}
