/*
 * End-to-end tests that drive the booted game only through console clicks, typing, slider and
 * dropdown settings and simulated waits. They read the results back from the scene, from the
 * topmost panel's texts and from the player and event managers. Most expected strings come from
 * the game's own language packs through Attr and Ui. Random outcomes are pinned by reseeding
 * UnityEngine.Random: SeedFor finds a seed whose second draw hits a wanted event, and RollOnto
 * places the player so that the first draw, the dice, lands on a given square.
 */
using System;
using System.Linq;
using Control;
using Global.GameEnum;
using Manager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// 新游戏、主界面、地图、下一天、结局、详情、介绍、设置
    /// </summary>
    public class MainFlowTests : GameTest
    {
        static GameFacade Facade { get { return GameFacade._Instance; } }

        /// <summary>
        /// Searches inactive children too; First throws when no Text has that name, which fails the
        /// test.
        /// </summary>
        static string Txt(string panel, string name)
        {
            return GameObject.Find(panel).GetComponentsInChildren<Text>(true).First(t => t.name == name).text;
        }

        static string Sprite(string panel, string name)
        {
            // Compares sprite names such as Icon2 rather than sprite objects.
            return GameObject.Find(panel).GetComponentsInChildren<Image>(true).First(i => i.name == name).sprite.name;
        }

        /// <summary>
        /// list picks one array of the attribute language pack and index picks one entry in it, as
        /// TypeString and WeatherString do in IBaseUI.
        /// </summary>
        static string Attr(int list, int index) { return Facade.GetAttrLanguagePack()[list].AttrTypeValue[index]; }

        static string Ui(GameUIPanel panel, int index) { return Facade.GetUILanguage(panel).ComponentText[index]; }

        /// <summary>
        /// Sum of the six attributes, used to check by how much an event changed them all.
        /// </summary>
        int Attrs() { return Player.GetWenkeValue() + Player.GetLikeValue() + Player.GetYishuValue() + Player.GetTiyuValue() + Player.GetJingjiValue() + Player.GetJisuanjiValue(); }

        /// <summary>
        /// 掷骰子落在square格:按种子算出点数,把玩家放到相应的起点,再点骰子
        /// </summary>
        void RollOnto(int square, int seed)
        {
            UnityEngine.Random.InitState(seed);
            int dice = UnityEngine.Random.Range(1, 7);
            // Reseeded again after peeking, so that the game's own click repeats exactly the dice
            // draw just taken.
            UnityEngine.Random.InitState(seed);
            // Range(1, 7) gives 1..6. Example: square 2 with a dice of 5 starts the player on (2 -
            // 5 + 24) % 24 = 21, and 21 + 5 wraps to 2 on the 24-square board.
            Player.PlayerStep = (square - dice + 24) % 24;
            Run("click Btn_Random");
            // 4 s is long enough for the star to move and the square's tip to appear, as the dice
            // test shows.
            Run("wait 4");
        }

        /// <summary>
        /// 第一个使事件序号满足条件的种子(骰子之后的下一次随机就是事件序号)
        /// </summary>
        static int SeedFor(int count, Func<int, bool> ok)
        {
            // ok must accept some index in 0..count-1, otherwise the loop never ends.
            for (int s = 1; ; s++)
            {
                UnityEngine.Random.InitState(s);
                // This discarded draw stands for the dice; the next draw, Range(0, count), is the
                // event index 0..count-1.
                UnityEngine.Random.Range(1, 7);
                if (ok(UnityEngine.Random.Range(0, count))) return s;
            }
        }

        [Fact]
        public void StartScreenOpensCreationWithAFadeAndTheSettings()
        {
            Assert.StartsWith("StartPanel\n一年五十万", Top());
            Run("click 游戏设置");
            Assert.StartsWith("SettingPanel", Top());
            Run("click Btn_Close");
            Run("click 开始游戏");
            Assert.StartsWith("PlayerCreatePanel", Top());
            Assert.True(GameObject.Find("FadeBackground").activeSelf);
            Run("wait 2.5");
            Assert.Null(GameObject.Find("FadeBackground"));
            Assert.Null(GameObject.Find("StartPanel"));
            AssertNoErrors();
        }

        [Fact]
        public void CreationArrowsCycleTheIconsAndRandomRollsZeroToThirty()
        {
            Run("click Btn_StartGame");
            Assert.Equal("Icon1", Sprite("PlayerCreatePanel", "Icon"));
            // Icons wrap around: left from Icon1 gives Icon4, and two rights then give Icon1 and
            // Icon2.
            Run("click Btn_Left");
            Assert.Equal("Icon4", Sprite("PlayerCreatePanel", "Icon"));
            Run("click Btn_Right");
            Run("click Btn_Right");
            Assert.Equal("Icon2", Sprite("PlayerCreatePanel", "Icon"));
            var names = new[] { "Attr_Wenke", "Attr_Like", "Attr_Yishu", "Attr_Tiyu", "Attr_Jingji", "Attr_Jisuanji" };
            // Three rerolls of six attributes give 18 values; each must lie in 0..30, and more
            // than six distinct values show that the rolls really vary.
            var rolled = Enumerable.Range(0, 3).SelectMany(i => { Run("click Btn_Random"); return names.Select(n => int.Parse(Txt("PlayerCreatePanel", n))); }).ToList();
            Assert.All(rolled, v => Assert.InRange(v, 0, 30));
            Assert.True(rolled.Distinct().Count() > 6);
            AssertNoErrors();
        }

        [Fact]
        public void CreatingNeedsANameThenOpensDayOneAndTheOpeningLeaves()
        {
            Run("click Btn_StartGame");
            Run("click Btn_Right");
            // No name has been typed yet, so creating is refused with the tips panel's text 0 and
            // its OK button.
            Run("click Btn_Create");
            Assert.Equal("TipsPanel\n" + Ui(GameUIPanel.TipsPanel, 0) + "\n确定", Top());
            Run("click Btn_OK");
            Assert.StartsWith("PlayerCreatePanel", Top());
            // Read before creating, to check that the rolled values carry over to the new player.
            int wenke = int.Parse(Txt("PlayerCreatePanel", "Attr_Wenke")), jisuanji = int.Parse(Txt("PlayerCreatePanel", "Attr_Jisuanji"));
            Run("type Inp_Name 小明");
            Run("click Btn_Create");
            Run("frame");
            Assert.Equal("StartAnimPanel\n" + Ui(GameUIPanel.StartAnimPanel, 0), Top());
            // A new player starts on day 1 with 6 action points, 1000 money and 10 entries in the
            // stock list.
            Assert.Equal(new object[] { "小明", "Icon2", 1, 6, 1000, wenke, jisuanji, 10 },
                new object[] { Player.GetPlayerName(), Player.GetIconName(), Player.GetDay(), Player.GetActionPoint(), Player.GetMoney(), Player.GetWenkeValue(), Player.GetJisuanjiValue(), Player.GetStockList().Count });
            Assert.Equal("1", Txt("MainPanel", "Attr_Day"));
            Assert.Equal("6", Txt("MainPanel", "Attr_Point"));
            // After 4.5 s the opening has left and the creation panel is destroyed.
            Run("wait 4.5");
            Assert.StartsWith("MainPanel", Top());
            Assert.Null(GameObject.Find("PlayerCreatePanel"));
            AssertNoErrors();
        }

        [Fact]
        public void TheOpeningWaitsForAPanelOpenedMeanwhileInsteadOfClosingIt()
        {
            Run("click Btn_StartGame");
            Run("type Inp_Name 小明");
            Run("click Btn_Create");
            Run("wait 1");
            // The detail panel is pushed while the opening is still showing; when the opening
            // leaves, it must not close this panel, which is the case LeaveWhenOnTop in IBaseUI
            // waits out.
            Run("click Btn_Detail");
            Run("wait 5");
            Assert.StartsWith("PlayerPanel", Top());
            Run("click Btn_Close");
            Run("wait 0.5");
            Assert.StartsWith("MainPanel", Top());
            Assert.Null(GameObject.Find("StartAnimPanel"));
            AssertNoErrors();
        }

        [Fact]
        public void TheDiceMovesTheStarRunsTheSquareAndHidesUntilTheNextDay()
        {
            NewPlayer();
            var map = GameObject.Find("Map").GetComponent<Control_Map>();
            Run("click Btn_Random");
            // The dice button disappears on the click itself and stays away after the tip is
            // closed, until the next day is confirmed.
            Assert.Null(GameObject.Find("Btn_Random"));
            Run("wait 4");
            Assert.InRange(Player.PlayerStep, 1, 6);
            // The star ends exactly on the grid of the square the player now stands on.
            Assert.Equal(map.Grids[Player.PlayerStep].transform.position, GameObject.Find("Star").transform.position);
            Assert.StartsWith("TipsPanel", Top());
            Run("click Btn_OK");
            Assert.Null(GameObject.Find("Btn_Random"));
            Run("click Btn_NextDay");
            // Confirms the next-day question.
            Run("click Btn_OK");
            Assert.NotNull(GameObject.Find("Btn_Random"));
            AssertNoErrors();
        }

        [Fact]
        public void SquaresStartWrapsAndGivesTwoPointsRedLowersBlueRaisesYellowPays()
        {
            NewPlayer();
            // Any seed works here because only the dice matters for square 0; passing start adds 2
            // action points, 6 + 2 = 8.
            RollOnto(0, SeedFor(1, e => true));
            Assert.Equal(0, Player.PlayerStep);
            Assert.Equal(8, Player.GetActionPoint());
            Assert.Contains(Ui(GameUIPanel.TipsPanel, 32), Top());
            Run("click Btn_OK");
            // Shows the dice button again, which otherwise stays hidden until the next day, so
            // that the test can roll again on the same day.
            Events.SetBtnShow(true);
            // Each attribute is raised by 50 so that the red square's loss cannot be cut off at
            // zero.
            Player.WenkeAdd(50); Player.LikeAdd(50); Player.YishuAdd(50); Player.TiyuAdd(50); Player.JingjiAdd(50); Player.JisuanjiAdd(50);
            int before = Attrs();
            int seed = SeedFor(22, e => e == 21);
            RollOnto(2, seed);
            // Replays the game's draws: dice, event 21 of 22, then r from Range(1, 4), which is
            // 1..3, taken from each of the six attributes; r = 2, for example, lowers the sum by
            // 12.
            UnityEngine.Random.InitState(seed); UnityEngine.Random.Range(1, 7); UnityEngine.Random.Range(0, 22);
            int r = UnityEngine.Random.Range(1, 4);
            Assert.Equal(before - 6 * r, Attrs());
            // The tip shows the event's text with r appended.
            Assert.Contains(Attr(14, 21) + r, Top());
            Run("click Btn_OK");
            Events.SetBtnShow(true);
            before = Attrs();
            seed = SeedFor(22, e => e == 0);
            RollOnto(3, seed);
            // For blue event 0, r comes from Range(1, 5), which is 1..4.
            UnityEngine.Random.InitState(seed); UnityEngine.Random.Range(1, 7); UnityEngine.Random.Range(0, 22);
            r = UnityEngine.Random.Range(1, 5);
            // The blue event raises the sum by r alone, not by 6 * r.
            Assert.Equal(before + r, Attrs());
            Assert.Contains(Attr(13, 0) + r, Top());
            Run("click Btn_OK");
            Events.SetBtnShow(true);
            // Yellow event 1 of 28 doubles the starting 1000 to 2000.
            RollOnto(1, SeedFor(28, e => e == 1));
            Assert.Equal(2000, Player.GetMoney());
            Assert.Contains(Attr(11, 1), Top());
            AssertNoErrors();
        }

        [Fact]
        public void ABlackBillWithoutMoneyEndsTheGameAndTheEndingWaitsForTheEventTip()
        {
            NewPlayer();
            // Spends all 1000 starting money so that the black square's bill cannot be paid.
            Player.MoneyMinus(1000);
            RollOnto(4, SeedFor(21, e => e == 14));
            Assert.Equal("TipsPanel\n" + Attr(12, 14) + "\n确定", Top());
            // The ending panel is built at once behind the tip, and the main panel is already
            // gone.
            Assert.Contains(Ui(GameUIPanel.OverPanel, 0), Txt("OverPanel", "Txt_Content"));
            Assert.Null(GameObject.Find("MainPanel"));
            // Even after 9 s the tip stays on top; the start screen comes only after the tip is
            // closed.
            Run("wait 9");
            Assert.StartsWith("TipsPanel", Top());
            Run("click Btn_OK");
            Run("wait 0.5");
            Assert.StartsWith("StartPanel", Top());
            Assert.Null(GameObject.Find("OverPanel"));
            AssertNoErrors();
        }

        [Fact]
        public void NextDayAsksThenAdvancesResetsRollsCountsDownAndFades()
        {
            NewPlayer();
            Run("click Btn_NextDay");
            Assert.Contains(Attr(4, 2), Top());
            Run("click Btn_Cancel");
            Run("wait 1");
            // State that the next day must reset or count down: no action points left, BigRain, a
            // can't-work target of 0 and Xiushi set with a target of 1.
            Player.ActionMinus(6);
            Player.SetWeather(Weather.BigRain);
            Events.SetCantWorkdTarget(0);
            Events.SetXiushiTarget(1);
            Events.Xiushi = true;
            Run("click Btn_NextDay");
            // With no action points left, the question uses entry 3 of list 4 instead of entry 2.
            Assert.Contains(Attr(4, 3), Top());
            Run("click Btn_OK");
            Assert.Equal(2, Player.GetDay());
            Assert.Equal(6, Player.GetActionPoint());
            Assert.NotEqual(Weather.BigRain, Player.GetWeather());
            Assert.Equal(Attr(2, (int)Player.GetWeather()), Txt("MainPanel", "Attr_Weather"));
            Assert.Equal("2", Txt("MainPanel", "Attr_Day"));
            Assert.True(Events.CanWork);
            Assert.Contains(Ui(GameUIPanel.TipsPanel, 30), Top());
            Assert.True(GameObject.Find("FadeBackground").activeSelf);
            // Xiushi is still set on day 2 and is cleared on the day after.
            Assert.True(Events.Xiushi);
            Run("click Btn_OK");
            Run("click Btn_NextDay");
            Run("click Btn_OK");
            Assert.False(Events.Xiushi);
            AssertNoErrors();
        }

        [Fact]
        public void PassingDay364ShowsTheEndingThenTheStartScreen()
        {
            NewPlayer();
            // Jumps from day 1 to 364 without the UI, so the next confirmed day passes the last
            // one.
            Player.NextDayLogic(363);
            Assert.Equal(364, Player.GetDay());
            Run("wait 3");
            Run("click Btn_NextDay");
            Run("click Btn_OK");
            Assert.Equal("OverPanel\n" + Ui(GameUIPanel.OverPanel, 1), Top());
            Run("wait 8.5");
            Assert.StartsWith("StartPanel", Top());
            Assert.Null(GameObject.Find("MainPanel"));
            AssertNoErrors();
        }

        [Theory]
        [InlineData(300, 300, 9)]
        [InlineData(200, 250, 8)]
        [InlineData(150, 300, 2)]
        public void RichEndingsFollowTheAttributes(int all, int jingji, int ending)
        {
            // all is added to five attributes and jingji to the sixth; together with the 500000
            // money, the three cases expect over-panel texts 9, 8 and 2.
            NewPlayer();
            Player.MoneyAdd(500000);
            Player.WenkeAdd(all); Player.LikeAdd(all); Player.YishuAdd(all); Player.TiyuAdd(all); Player.JisuanjiAdd(all);
            Player.JingjiAdd(jingji);
            Player.NextDayLogic(363);
            Run("wait 3");
            Run("click Btn_NextDay");
            Run("click Btn_OK");
            Assert.Equal("OverPanel\n" + Ui(GameUIPanel.OverPanel, ending), Top());
        }

        [Fact]
        public void PlayerDetailsShowTheCharacterAndFollowChanges()
        {
            Run("click Btn_StartGame");
            Run("click Btn_Left");
            Run("type Inp_Name 小明");
            Run("click Btn_Create");
            Run("wait 5");
            Run("click Btn_Detail");
            // Chinese labels are listed in the panel's depth-first child order, so reordering the
            // panel's children changes this string.
            Assert.StartsWith("PlayerPanel\n个人信息\n小明\n工作状态：\n无业游民\n金钱：\n1000\n目标：\n500000\n属性\n文科：\n" + Player.GetWenkeValue() + "\n情商：\n" + Player.GetLikeValue()
                + "\n艺术：\n" + Player.GetYishuValue() + "\n体育：\n" + Player.GetTiyuValue() + "\n经济：\n" + Player.GetJingjiValue() + "\n计算机：\n" + Player.GetJisuanjiValue(), Top());
            // Btn_Left from Icon1 gives Icon4.
            Assert.Equal("Icon4", Sprite("PlayerPanel", "PlayerIcon"));
            Player.MoneyAdd(234);
            Player.TiyuAdd(5);
            // Changes made directly on the player appear on the open panel without reopening it:
            // 1000 + 234 = 1234.
            Assert.Equal("1234", Txt("PlayerPanel", "Attr_Money"));
            Assert.Equal(Player.GetTiyuValue().ToString(), Txt("PlayerPanel", "Attr_Tiyu"));
            Run("click Btn_Close");
            Assert.StartsWith("MainPanel", Top());
            AssertNoErrors();
        }

        [Fact]
        public void IntroductionTopicsShowTheirTextAndCloseReturns()
        {
            NewPlayer();
            Run("click Btn_Introduce");
            var data = Facade.ReturnNeedAttrPanelLanguagePack<Global.JsonType.IntroduceData>(GameUIPanel.IntroducePanel);
            // Clicked from 8 down to 1 so that each click replaces what the previous one showed;
            // Btn_i shows entry i - 1 of the introduce data.
            for (int i = 8; i >= 1; i--)
            {
                Run("click Btn_" + i);
                Assert.Equal(data[i - 1].Title, Txt("IntroducePanel", "Txt_Title2"));
                Assert.Equal(data[i - 1].Content, Txt("IntroducePanel", "Txt_Content"));
            }
            Run("click Btn_Close");
            Assert.StartsWith("MainPanel", Top());
            AssertNoErrors();
        }

        [Fact]
        public void SlidersSetTheVolumesAndTheIcons()
        {
            Run("click Btn_GameSetting");
            // sources[0] follows Sli_Bg and sources[1] follows Sli_SG; the first check shows that
            // sources[1] starts at 0.5.
            var sources = GameObject.Find("_AudioManager").GetComponentsInChildren<AudioSource>();
            // Img_Bg and Img_SG change with their own slider, while Icon depends on both volumes:
            // Bg 0 with SG 0.5 gives Music2, and both at 0 give Music0.
            Run("set Sli_Bg 0");
            Assert.Equal(new object[] { 0f, 0.5f, "Music5", "Music2" },
                new object[] { sources[0].volume, sources[1].volume, Sprite("SettingPanel", "Img_Bg"), Sprite("SettingPanel", "Icon") });
            Run("set Sli_SG 0");
            Assert.Equal(new object[] { 0f, "Music7", "Music0" }, new object[] { sources[1].volume, Sprite("SettingPanel", "Img_SG"), Sprite("SettingPanel", "Icon") });
            Run("set Sli_Bg 0.8");
            Assert.Equal(new object[] { 0.8f, "Music4", "Music1" }, new object[] { sources[0].volume, Sprite("SettingPanel", "Img_Bg"), Sprite("SettingPanel", "Icon") });
            Run("set Sli_SG 0.3");
            Assert.Equal(new object[] { 0.3f, "Music6", "Music3" }, new object[] { sources[1].volume, Sprite("SettingPanel", "Img_SG"), Sprite("SettingPanel", "Icon") });
            AssertNoErrors();
        }

        [Fact]
        public void EnglishRetextsTheOpenPanelsAndUnsupportedLanguagesGiveTipOne()
        {
            NewPlayer();
            Run("click Btn_Setting");
            // Option 1 is English, and panels that are already open get their texts replaced at
            // once.
            Run("set Sel_Language 1");
            Assert.Equal("Day: ", Txt("MainPanel", "Txt_Day"));
            Assert.Equal(new[] { "Sunny", "Rainy", "Storm", "Gale" }[(int)Player.GetWeather()], Txt("MainPanel", "Attr_Weather"));
            Assert.Equal("Language", Txt("SettingPanel", "Txt_Language"));
            // Options 2 and 3 are refused with the English tip, while the language stays English.
            Run("set Sel_Language 2");
            Assert.Equal("TipsPanel\nThis language is not supported yet!\nOK", Top());
            Run("click Btn_OK");
            Run("set Sel_Language 3");
            Assert.Equal("TipsPanel\nThis language is not supported yet!\nOK", Top());
            Assert.Equal(Language.English, Facade.GetCurrentLanguage());
            // The console's show output confirms that the dropdown itself stays on option 1.
            Assert.Contains("Sel_Language [dropdown 1: English]", Run("show"));
            Assert.Equal("Next day", Txt("MainPanel", "Btn_NextDay"));
            Run("click Btn_OK");
            Run("click Btn_Close");
            // Rolled after the settings are closed, so the event tip is taken from the English
            // pack.
            RollOnto(3, SeedFor(22, e => e == 21));
            Assert.Contains("A fulfilling day: every attribute +", Top());
            AssertNoErrors();
        }

        [Fact]
        public void TheGuideReopenedAfterSwitchingToEnglishShowsItsPageInEnglish()
        {
            NewPlayer();
            Run("click Btn_Introduce");
            // The guide is left on page 3 while the game is still in Chinese.
            Run("click Btn_3");
            Run("click Btn_Close");
            Run("click Btn_Setting");
            Run("set Sel_Language 1");
            Run("click Btn_Close");
            Run("click Btn_Introduce");
            // Reopened after the switch, the guide shows its page in English, so page data cached
            // in Chinese is not reused.
            Assert.Equal("Study & videos", Txt("IntroducePanel", "Txt_Title2"));
            Assert.StartsWith("Study: every attribute has 7 courses", Txt("IntroducePanel", "Txt_Content"));
            AssertNoErrors();
        }
    }
}
