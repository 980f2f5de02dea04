/*
 * Drives the shop, bag, earning menu, street stall, calligraphy contest and stock market through
 * text commands, clicking the way a player does, and checks both the screen dump and the player
 * state. Each test starts from a fresh player made in the constructor, with 1000 money and 6
 * action points, as the tests' arithmetic assumes. The local Run wrapper fails a test on any
 * command that reports an error. Buy and CopyTarget bundle the multi-step UI sequences the tests
 * reuse. Later tests save, load, reboot and switch language to check that reopened panels show the
 * new state.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Global.GameEnum;
using Global.JsonType;
using Manager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// 商店、背包、赚钱菜单、摆摊、书法、炒股
    /// </summary>
    public class ShopEarnTests : GameTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own fresh player from
        /// NewPlayer.
        /// </summary>
        public ShopEarnTests() { NewPlayer(); }

        // 每条命令都必须点得到、设得上
        private new string Run(string command)
        {
            // Hides the base Run so that every call in this class, including those made through Do
            // and Buy, fails on the first output containing "error:" instead of carrying on with a
            // broken screen.
            var output = base.Run(command);
            Assert.DoesNotContain("error:", output);
            return output;
        }

        /// <summary>
        /// Runs the commands in order through the checking Run and stops at the first one that
        /// fails.
        /// </summary>
        private void Do(params string[] commands) { foreach (var c in commands) Run(c); }

        // 在商店当前页点第n个物品,选数量,购买并确认,返回提示,再关掉提示
        private string Buy(int nth, int count)
        {
            Run("click ShopAttr(Clone) " + nth);
            Run("set Sli_Num " + count);
            // The first Btn_OK answers the purchase confirmation, so the tip read next is the
            // result message, such as 购买成功！ or a refusal.
            Do("click Btn_Buy", "click Btn_OK");
            var tip = Top();
            // Dismissing the result tip leaves the shop on top, so the next Buy can click the list
            // again.
            Run("click Btn_OK");
            return tip;
        }

        private static string Field(string screen, string pattern)
        {
            // Returns the first capture group of the pattern in the screen dump. When nothing
            // matches, the failure message carries the whole dump, so a changed layout shows what
            // was actually there.
            var m = Regex.Match(screen, pattern);
            Assert.True(m.Success, pattern + " not in\n" + screen);
            return m.Groups[1].Value;
        }

        [Fact]
        public void ShopListsItemsAndBuyingAToolPaysAndPutsItInTheBag()
        {
            Run("click Btn_Shop");
            // The dump nests Txt_Money right under Txt_Name, so matching both across the newline
            // checks that the first goods row is the data cable priced 15.
            Assert.Contains("Txt_Name: \"数据线\"\n      Txt_Money: \"15\"", Run("show"));
            // Btn_2 switches to the tools page, whose second entry is the brush.
            Do("click Btn_2", "click ShopAttr(Clone) 2", "set Sli_Num 5");
            var box = Run("show");
            Assert.Contains("Txt_BuyTitle: \"毛笔\"", box);
            Assert.Contains("Txt_Content: \"解锁书法大赛。\"", box);
            // A tool can be owned only once, so the slider range is 0..1 and the requested 5 is
            // clamped to 1.
            Assert.Contains("Sli_Num [slider 1 (0..1)]", box);
            Run("click Btn_Buy");
            Assert.Contains("确定要购买吗？", Top());
            Run("click Btn_OK");
            Assert.Contains("购买成功！", Top());
            // 1000 starting money minus the one brush leaves 700, so the brush costs 300.
            Assert.Equal(700, Player.GetMoney());
            Assert.True(Player.ItemCheck(15));
            AssertNoErrors();
        }

        [Fact]
        public void ShopRefusesCountZeroAnOwnedToolAndTooLittleMoney()
        {
            Run("click Btn_Shop");
            // A zero count is refused and nothing is charged.
            Assert.Contains("购买数量不能为0！", Buy(1, 0));
            Run("click Btn_2");
            Assert.Contains("购买成功！", Buy(2, 1));
            Assert.Contains("你已经拥有这个道具了！", Buy(2, 1));
            // The fifth tool on page 2 costs more than the 700 left after the brush.
            Assert.Contains("金钱不足！", Buy(5, 1));
            // Only the brush was paid for, and it is the single bag entry, so the three refusals
            // changed nothing.
            Assert.Equal(700, Player.GetMoney());
            Assert.Single(Player.GetBagList());
            AssertNoErrors();
        }

        [Fact]
        public void BuyingTheSameGoodsTwiceAddsUpAndReopeningTheShopKeepsTheCount()
        {
            Run("click Btn_Shop");
            Buy(1, 3);
            Buy(1, 2);
            // Three cables plus two cables at 15 each: 1000 − 5 × 15 = 925.
            Assert.Equal(1000 - 75, Player.GetMoney());
            // Btn_3 opens the bag from the shop. Closing and reopening the shop first checks that
            // the reopened bag shows the two purchases as one row of 5.
            Do("click Btn_Close", "click Btn_Shop", "click Btn_3", "click Btn_All");
            Assert.Contains("Txt_Title: \"数据线\"\n        Txt_Num: \"5\"", Run("show"));
            AssertNoErrors();
        }

        [Fact]
        public void BagFiltersGoodsAndToolsAndTheDrinkGivesActionPointsAndCountsDown()
        {
            // Gives two energy drinks (38), four cables (1) and the brush (15) straight into the
            // bag.
            Give(38, 2);
            Give(1, 4);
            Give(15);
            // Inside the bag, the second Btn_Shop click is the goods filter, which lists the drink
            // and the cable but not the brush.
            Do("click Btn_Shop", "click Btn_3", "click Btn_Shop");
            var goods = Run("show");
            Assert.Contains("能量饮料", goods);
            Assert.Contains("数据线", goods);
            Assert.DoesNotContain("毛笔", goods);
            Run("click Btn_Tools");
            var tools = Run("show");
            Assert.Contains("毛笔", tools);
            Assert.DoesNotContain("数据线", tools);
            // With no filter the drink is the first row. Using one adds 2 to the 6 starting
            // points, making 8, and its count drops from 2 to 1.
            Do("click Btn_All", "click BagAttr(Clone) 1");
            Assert.Contains("行动力 +2", Top());
            Run("click Btn_OK");
            Assert.Equal(8, Player.GetActionPoint());
            Assert.Contains("Txt_Title: \"能量饮料\"\n        Txt_Num: \"1\"", Run("show"));
            // Neither the cable nor the brush can be used from the bag.
            Run("click BagAttr(Clone) 2");
            Assert.Contains("这个物品不能直接使用！", Top());
            Do("click Btn_OK", "click BagAttr(Clone) 3");
            Assert.Contains("这个物品不能直接使用！", Top());
            AssertNoErrors();
        }

        [Fact]
        public void EarningMenuAsksForWeatherWorkToolsActionPointsAndAnOpenMarket()
        {
            // Sets each blocking condition in turn (bad weather, work ban, missing tool, closed
            // market, too few points), checks its tip, then clears it before the next one.
            Player.SetWeather(Weather.BigRain);
            Run("click Btn_Earn");
            Assert.Contains("天气太恶劣了", Top());
            Run("click Btn_OK");
            Player.SetWeather(Weather.Sun);
            Events.CanWork = false;
            Run("click Btn_Earn");
            Assert.Contains("你正被禁止工作", Top());
            Run("click Btn_OK");
            Events.CanWork = true;
            Do("click Btn_Earn", "click Btn_Shufa");
            Assert.Contains("你还没有这个玩法需要的道具", Top());
            Run("click Btn_OK");
            // Item 23 unlocks stock trading, so the next refusal can only come from the market
            // being closed.
            Give(23);
            Events.Xiushi = true;
            Do("click Btn_Earn", "click Btn_Chaogu");
            Assert.Contains("股市休市期间无法炒股", Top());
            Run("click Btn_OK");
            Events.Xiushi = false;
            Do("click Btn_Earn", "click Btn_Chaogu");
            Assert.StartsWith("StockPanel", Top());
            // Opening the stock panel costs 2 of the 6 starting points.
            Assert.Equal(4, Player.GetActionPoint());
            Run("click Btn_Close");
            // Leaves 1 point, below the 2 needed, and the refused attempt takes none.
            Player.ActionMinus(3);
            Do("click Btn_Earn", "click Btn_Chaogu");
            Assert.Contains("行动力不足！", Top());
            Assert.Equal(1, Player.GetActionPoint());
            AssertNoErrors();
        }

        [Fact]
        public void StallSellsGoodsFromTheBagAndPaysTheTakingsAtTheEnd()
        {
            // Item 14 is the stall licence, listed as 摊位许可证 in the next test. The five cables are
            // the goods to sell.
            Give(14);
            Give(1, 5);
            Do("click Btn_Earn", "click Btn_Baitan");
            // A stall day runs through morning, afternoon and a third period, and each Btn_Next
            // click advances one period.
            Assert.Contains("Txt_Time: \"时段：上午\"", Run("show"));
            Run("click Btn_Shuma");
            // The price is read from the screen rather than fixed in the test. The regex also
            // requires the 需求 demand line that follows it.
            var price = int.Parse(Field(Run("show"), "Txt_Name: \"数据线\"\n\\s*Txt_Money: \"(\\d+)\"\n\\s*Txt_Xuqiu: \"需求：\\d+\""));
            // Selling 2 of the 5 cables earns 2 × price; for example, a price of 20 earns 40.
            Do("click BaitanAttr(Clone) 1", "set Sli_Num 2", "click Btn_Sell");
            Assert.Contains("卖出成功，收入 " + 2 * price + " 元！", Top());
            Run("click Btn_OK");
            // Index 1 is the cable stack because the licence was given first, and 5 − 2 = 3 cables
            // remain.
            Assert.Equal(3, Player.GetBagList()[1].Num);
            // Asking to sell 4 with only 3 left is refused.
            Do("set Sli_Num 4", "click Btn_Sell");
            Assert.Contains("你的货物数量不够！", Top());
            Do("click Btn_OK", "click BaitanAttr(Clone) 2", "click Btn_Sell");
            Assert.Contains("背包里没有这种货物", Top());
            Run("click Btn_OK");
            // The running total counts only the one sale; the refused attempts add nothing.
            Assert.Contains("今日收入：" + 2 * price, Run("show"));
            Run("click Btn_Next");
            Assert.Contains("时段：下午", Run("show"));
            // Btn_Zahuo and Btn_Shuma switch goods categories, and the two further Btn_Next clicks
            // finish the third period and end the day.
            Do("click Btn_Zahuo", "click Btn_Next", "click Btn_Shuma", "click Btn_Next");
            Assert.Contains("今天的摆摊结束了", Run("show"));
            // Btn_Over pays out the day's takings, so money ends at 1000 + 2 × price.
            Run("click Btn_Over");
            Assert.Contains("今天摆摊共收入 " + 2 * price + " 元", Top());
            Assert.Equal(1000 + 2 * price, Player.GetMoney());
            AssertNoErrors();
        }

        [Fact]
        public void StallPaysLessInRainInspectorsComeWithoutTheLicenceAndTheStallBagListsEveryGood()
        {
            Give(14);
            Give(1, 2);
            Give(7, 3);
            Player.SetWeather(Weather.Rain);
            Do("click Btn_Earn", "click Btn_Baitan", "click Btn_Shuma");
            var price = int.Parse(Field(Run("show"), "Txt_Name: \"数据线\"\n\\s*Txt_Money: \"(\\d+)\""));
            Do("click BaitanAttr(Clone) 1", "set Sli_Num 2", "click Btn_Sell", "click Btn_OK");
            // Opening and closing the stall bag once, then giving two more cables, checks that
            // reopening it shows the current contents rather than the earlier view.
            Do("click Btn_Bag", "click Btn_BagClose");
            Give(1, 2);
            Run("click Btn_Bag");
            var bag = Run("show");
            // The two sold cables are gone, so the row shows only the 2 given since.
            Assert.Contains("Txt_Name: \"数据线\"\n        Txt_Num: \"2\"", bag);
            Assert.Contains("Txt_Name: \"纸巾\"\n        Txt_Num: \"3\"", bag);
            Assert.Contains("Txt_Name: \"摊位许可证\"", bag);
            Run("click Btn_BagClose");
            // Three Btn_Next clicks end the day, and Btn_Shuma runs between them only while
            // periods remain.
            for (int i = 0; i < 3; i++) { Run("click Btn_Next"); if (i < 2) Run("click Btn_Shuma"); }
            Run("click Btn_Over");
            // Rain cuts the takings to 90%, truncated to an integer; with a price of 20 the day
            // pays (int)(40 × 0.9) = 36.
            var paid = (int)(2 * price * 0.9f);
            Assert.Contains("共收入 " + paid + " 元", Top());
            Assert.Equal(1000 + paid, Player.GetMoney());
            Run("click Btn_OK");

            // Removes the licence, which was given first and so sits at index 0, so the stall now
            // runs without it.
            Player.GetBagList().RemoveAt(0);
            bool inspected = false;
            // The inspectors need not come in any particular period, so up to ten stall days of
            // three periods are tried, and the test fails only if none of them brings 城管来检查了.
            for (int i = 0; i < 10 && !inspected; i++)
            {
                // Restores action points so that each retried stall day can be opened.
                Player.ActionPointReset();
                Do("click Btn_Earn", "click Btn_Baitan");
                for (int t = 0; t < 3 && !inspected; t++)
                {
                    Do("click Btn_Zahuo", "click Btn_Next");
                    inspected = Top().Contains("城管来检查了");
                }
                // After an inspection, Btn_OK closes its tip and returns to the main panel.
                // Otherwise the day is ended with Btn_Over and its takings tip is dismissed.
                Run(inspected ? "click Btn_OK" : "click Btn_Over");
                if (!inspected) Run("click Btn_OK");
            }
            Assert.True(inspected);
            Assert.StartsWith("MainPanel", Top());
            AssertNoErrors();
        }

        // 把玩家的字调成和范字一样
        private void CopyTarget(int sizeOff, int shadowOff)
        {
            var target = GameObject.Find("Attr_Target").GetComponent<Text>();
            var style = target.fontStyle;
            // sizeOff and shadowOff move the font size and shadow distance away from the target so
            // that scoring can be tested. Bold and italic each map to a 0/1 slider taken from the
            // combined FontStyle.
            Run("set Sli_Size " + (target.fontSize + sizeOff));
            Run("set Sli_Shadow " + (target.GetComponent<Shadow>().effectDistance.x + shadowOff));
            Run("set Sli_Bold " + (style == FontStyle.Bold || style == FontStyle.BoldAndItalic ? 1 : 0));
            Run("set Sli_I " + (style == FontStyle.Italic || style == FontStyle.BoldAndItalic ? 1 : 0));
            // Colours are written with the round-trip "R" format and the invariant culture, so the
            // slider receives the exact float with a dot as the decimal point in every locale.
            Run("set Sli_R " + target.color.r.ToString("R", CultureInfo.InvariantCulture));
            Run("set Sli_G " + target.color.g.ToString("R", CultureInfo.InvariantCulture));
            Run("set Sli_B " + target.color.b.ToString("R", CultureInfo.InvariantCulture));
        }

        [Fact]
        public void CalligraphyCopiesTheTargetComparesAndPaysForAPerfectMatchWithTheBonusTool()
        {
            // Item 15 unlocks the contest (see the earning-menu test), and item 18 is the extra
            // tool this run holds.
            Give(15);
            Give(18);
            Do("click Btn_Earn", "click Btn_Shufa");
            Assert.Contains("书法大赛规则", Top());
            Run("click Btn_OK");
            CopyTarget(0, 0);
            var target = GameObject.Find("Attr_Target").GetComponent<Text>();
            var text = GameObject.Find("Attr_Text").GetComponent<Text>();
            Assert.Equal(target.fontSize, text.fontSize);
            Assert.Equal(target.fontStyle, text.fontStyle);
            // Btn_Duibi slides both texts for comparison, and after the 1.5 s wait both sit at x =
            // 0.
            Do("click Btn_Duibi", "wait 1.5");
            Assert.Equal(0f, target.rectTransform.localPosition.x);
            Assert.Equal(0f, text.rectTransform.localPosition.x);
            Run("click Btn_Submit");
            var result = Run("show");
            // Newlines in the dump are turned into a literal \n so that each label and its value
            // on the next line can be matched as one string.
            Assert.Contains("相似度：\\n100%", result.Replace("\n", "\\n"));
            Assert.Contains("获得奖金：\\n400", result.Replace("\n", "\\n"));
            // The perfect copy pays 400 on top of the starting 1000.
            Assert.Equal(1400, Player.GetMoney());
            AssertNoErrors();
        }

        [Fact]
        public void CalligraphyTakesPointsOffForSizeAndShadowAndPaysByTheBestTool()
        {
            Give(15);
            Give(16);
            Give(17);
            Do("click Btn_Earn", "click Btn_Shufa", "click Btn_OK");
            var target = GameObject.Find("Attr_Target").GetComponent<Text>();
            // Each offset points up from a low value and down from a high one, so the size always
            // moves by 10 and the shadow by 2.
            CopyTarget(target.fontSize <= 70 ? 10 : -10, target.GetComponent<Shadow>().effectDistance.x <= 0 ? 2 : -2);
            Run("click Btn_Submit");
            // The size and shadow errors leave 88%, and the pay is 200 × 0.88 × 1.5, about 264,
            // with the player holding tools 16 and 17.
            var money = (int)(200 * (88 / 100f) * 1.5f);
            Assert.Contains("88%", Run("show"));
            Assert.Equal(1000 + money, Player.GetMoney());
            AssertNoErrors();
        }

        [Fact]
        public void StocksMoveOnTheirCountdownAndCanBeBoughtHeldAndSold()
        {
            Give(23);
            // Item 23 opens trading, and adding 9000 gives 10000 to buy with.
            Player.MoneyAdd(9000);
            Do("click Btn_Earn", "click Btn_Chaogu", "wait 2");
            var before = Run("show");
            // After 2 s the countdown reads 23 s, so with item 23 the refresh interval is 25 s.
            Assert.Contains("刷新倒计时：23s", before);
            var price = int.Parse(Field(before, "Stock1\n\\s*Txt_Name: \"星辰科技\"\n\\s*Txt_Price: \"(\\d+)\""));
            // Btn_Buy 1 opens the buy box for the first stock, and the eleventh Btn_Buy confirms
            // it. An empty amount closes the box without buying.
            Do("click Btn_Buy 1", "type Buy_Num", "click Btn_Buy 11");    // 数量清空
            Assert.Null(GameObject.Find("BuyPanel"));
            Assert.Equal(10000, Player.GetMoney());
            Do("click Btn_Buy 1", "type Buy_Num 2", "click Btn_Buy 11");
            Assert.Equal(10000 - 2 * price, Player.GetMoney());
            // Waiting 25 s passes the refresh, so the first stock's price has changed.
            Run("wait 25");
            var now = int.Parse(Field(Run("show"), "Stock1\n\\s*Txt_Name: \"星辰科技\"\n\\s*Txt_Price: \"(\\d+)\""));
            Assert.NotEqual(price, now);
            Run("click Btn_My");
            var mine = Run("show");
            // The holding shows the price paid next to the refreshed price.
            Assert.Contains("Txt_BuyPrice: \"" + price + "\"", mine);
            Assert.Contains("Txt_NowPrice: \"" + now + "\"", mine);
            Assert.Contains("Txt_HaveCount: \"2\"", mine);
            // A non-digit amount closes the box and keeps both shares.
            Do("click Btn_Sell", "type Buy_Num 一", "click Btn_Buy 11");
            Assert.Null(GameObject.Find("BuyPanel"));
            Assert.Contains("Txt_HaveCount: \"2\"", Run("show"));
            Do("click Btn_Sell", "type Buy_Num 1", "click Btn_Buy 11");
            // Selling one share pays the current price, and one of the two shares stays in the
            // first stock slot.
            Assert.Contains("股票卖出成功，获得 " + now + " 元！", Top());
            Assert.Equal(10000 - 2 * price + now, Player.GetMoney());
            Assert.Equal(1, Player.GetStockList()[0].Count);
            AssertNoErrors();
        }

        [Fact]
        public void TheFastestStockToolShortensTheCountdownAndBuyingBeyondTheMoneyIsRefused()
        {
            Give(26);
            Do("click Btn_Earn", "click Btn_Chaogu", "wait 1");
            // After 1 s the countdown reads 9 s, so with item 26 the stocks refresh every 10 s
            // instead of every 25 s.
            Assert.Contains("刷新倒计时：9s", Run("show"));
            // 100 shares of the seventh stock cost more than 1000 and are refused, so money and
            // its slot (index 6) stay untouched.
            Do("click Btn_Buy 7", "type Buy_Num 100", "click Btn_Buy 11");
            Assert.Contains("金钱不足！", Top());
            Assert.Equal(1000, Player.GetMoney());
            Assert.Equal(0, Player.GetStockList()[6].Count);
            AssertNoErrors();
        }

        [Fact]
        public void AfterLoadingASaveTheStockPanelShowsTheLoadedHoldings()
        {
            Give(23);
            Player.MoneyAdd(5000);
            Do("click Btn_Earn", "click Btn_Chaogu", "click Btn_Close", "click Btn_Save");
            // The first Btn_Save opens the save screen, and the second one plus Grid0 writes slot
            // 0 while no stock is held.
            Do("click Btn_Save", "click Grid0", "click Btn_Exit", "click Btn_Earn", "click Btn_Chaogu");
            // The two shares bought after saving must vanish on load.
            Do("click Btn_Buy 1", "type Buy_Num 2", "click Btn_Buy 11", "click Btn_Close");
            // Btn_Load with Grid0 restores slot 0, and the 3 s wait gives the load time before the
            // menu is used.
            Do("click Btn_Save", "click Btn_Load", "click Grid0", "wait 3", "click Btn_Earn");
            Do("click Btn_Chaogu", "click Btn_My");
            // Neither the panel nor the player's list still shows the two shares.
            Assert.DoesNotContain("Txt_HaveCount", Run("show"));
            Run("click Btn_Close");
            Assert.Equal(0, Player.GetStockList()[0].Count);
            AssertNoErrors();
        }

        [Fact]
        public void TheBagReopenedAfterLoadingListsTheLoadedItemsAndEachDrinkUsedCounts()
        {
            Give(38, 3);
            // Saves slot 0 holding three drinks. Boot and NewPlayer then start a different game.
            Do("click Btn_Save", "click Btn_Save", "click Grid0", "click Btn_Exit");
            Boot();
            NewPlayer();
            Give(7, 2);
            // Opening the bag in the other game, where it holds two tissues, gives the load a
            // stale bag view to replace.
            Do("click Btn_Shop", "click Btn_3", "click Btn_Close");
            Do("click Btn_Save", "click Btn_Load", "click Grid0", "wait 3", "click Btn_Shop");
            var bag = Run("show");
            Assert.Contains("Txt_Title: \"能量饮料\"\n        Txt_Num: \"3\"", bag);
            Assert.DoesNotContain("纸巾", bag);
            // Three uses, with the bag closed and reopened after the first, add 3 × 2 to the 6
            // starting points, making 12 and emptying the bag.
            Do("click BagAttr(Clone) 1", "click Btn_OK", "click Btn_Close", "click Btn_Shop");
            Do("click BagAttr(Clone) 1", "click Btn_OK", "click BagAttr(Clone) 1", "click Btn_OK");
            Assert.Equal(12, Player.GetActionPoint());
            Assert.Empty(Player.GetBagList());
            AssertNoErrors();
        }

        [Fact]
        public void TheShopReopenedAfterSwitchingToEnglishListsAndSellsEnglishGoods()
        {
            // The shop is opened once in Chinese before Sel_Language is set to 1, so the reopened
            // shop must pick up the English names.
            Do("click Btn_Shop", "click Btn_Close", "click Btn_Setting", "set Sel_Language 1", "click Btn_Close", "click Btn_Shop");
            Assert.Contains("Txt_Name: \"Tissues\"", Run("show"));
            // Tissues are the seventh shop item, so buying one puts an English-named row in the
            // bag.
            Buy(7, 1);
            Run("click Btn_3");
            Assert.Contains("Txt_Title: \"Tissues\"", Run("show"));
            AssertNoErrors();
        }

        [Fact]
        public void LoadingASaveWithAnEmptyBagLeavesNoItemOfTheOtherGameInTheBag()
        {
            // Saves slot 0 with an empty bag, before any items are given.
            Do("click Btn_Save", "click Btn_Save", "click Grid0", "click Btn_Exit");
            Give(7, 2);
            Give(38);
            // Opening the bag while it holds tissues and a drink gives it rows that loading the
            // empty save has to clear.
            Do("click Btn_Shop", "click Btn_3", "click Btn_Close");
            Do("click Btn_Save", "click Btn_Load", "click Grid0", "wait 3", "click Btn_Shop");
            var bag = Run("show");
            Assert.Contains("Txt_Tips: \"背包里什么也没有\"", bag);
            Assert.DoesNotContain("BagAttr", bag);
            AssertNoErrors();
        }
    }
}
