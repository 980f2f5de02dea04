/*
 * Checks PlayerDataProxy's bounds: a spend larger than the balance is refused and leaves the
 * balance unchanged, an exact spend drains it to zero, and attribute changes are clamped to
 * 0..999.
 */
using Model;
using Xunit;

namespace Game.Tests
{
    public class BuildTests : GameTest
    {
        [Fact]
        public void MoneyCannotGoBelowZeroAndAttributesStayBetweenZeroAnd999()
        {
            var data = new PlayerDataProxy("小明", "Icon1", 990, 5, 0, 0, 0, 0, 100);
            Assert.False(data.MoneyMinus(101));
            Assert.Equal(100, data.GetMoney());
            Assert.True(data.MoneyMinus(100));
            Assert.Equal(0, data.GetMoney());
            data.WenkeAdd(20);
            Assert.Equal(999, data.GetWenke());
            data.YishuMinus(8);
            Assert.Equal(0, data.GetYishu());
        }
    }
}
