/*
 * Checks that LOWORD keeps the low sixteen bits of an int; for example, -1 gives 0xFFFF.
 */
using ODMAManagedArx.MgdUtils;
using Xunit;

namespace Tests
{
    public class MgdUtilsTests
    {
        [Theory]
        [InlineData(0x00050003, 3)]
        [InlineData(0x7FFF0000, 0)]
        [InlineData(-1, 0xFFFF)]
        public void LOWORD_KeepsTheLowSixteenBits(int number, int expected)
        {
            Assert.Equal(expected, number.LOWORD());
        }
    }
}
