/*
 * Plays study, video and part-time work from the main panel like a player and checks costs, gains
 * and refusals. Expected messages are built by Tip from the same TipsPanel language text, so the
 * checks follow the current language data instead of fixed wording. Screen runs show and returns
 * the top entry. Each test calls NewPlayer first, and the 1000 money and 6 action points the
 * numbers rely on come from there.
 */
using Global.GameEnum;
using Manager;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// 学习、看视频、打工:从主界面点进去,像玩家一样操作
    /// </summary>
    public class StudyWorkTests : GameTest
    {
        /// <summary>
        /// 第index条提示的文字(与TipsPanel同样的格式)
        /// </summary>
        string Tip(int index, int value = 0, string attr = "")
        {
            // ComponentText[index] is a format string in which value fills {0} and attr fills {1};
            // for example, Tip(5, 3, "情商") formats entry 5 with 3 and 情商.
            return string.Format(GameFacade._Instance.GetUILanguage(GameUIPanel.TipsPanel).ComponentText[index], value, attr);
        }

        string Screen()
        {
            // Runs show so that Top reflects the current screen, then returns it.
            Run("show");
            return Top();
        }

        [Fact]
        public void StudyingACoursePaysPointsAndMoneyAndRaisesTheAttribute()
        {
            NewPlayer();
            int like = Player.GetLikeValue();
            Run("click Btn_Study");
            // Btn_2 picks the 情商 subject, and Btn_Right moves from its first course to its second.
            Run("click Btn_2");
            Run("click Btn_Right");
            Assert.Contains("读社交礼仪书", Screen());
            Run("click Btn_Study");
            Assert.StartsWith("XunWenPanel", Top());
            Assert.Contains("确定要学习这门课程吗？\n消耗行动力：1", Top());
            Run("click Btn_OK");
            // The gain can be anything from 2 to 4, so it is read back and reused to build the
            // expected tip.
            int gain = Player.GetLikeValue() - like;
            Assert.InRange(gain, 2, 4);
            // The course costs 1 point and 100 money: 6 − 1 = 5 and 1000 − 100 = 900.
            Assert.Equal(5, Player.GetActionPoint());
            Assert.Equal(900, Player.GetMoney());
            Assert.Contains(Tip(5, gain, "情商"), Top());
            // 一次点击只问一次:确认框只在栈里一次,关掉学习界面就回到主界面
            Run("click Btn_OK");
            Assert.StartsWith("StudyPanel", Screen());
            Run("click Btn_Close");
            Assert.StartsWith("MainPanel", Screen());
            AssertNoErrors();
        }

        [Fact]
        public void AttributeButtonsAndArrowsBrowseTheSevenCoursesBothWays()
        {
            NewPlayer();
            Run("click Btn_Study");
            Run("click Btn_3");
            Assert.Contains("当前科目：艺术", Screen());
            Assert.Contains("临摹简笔画", Top());
            // 第一门往左一步就到第七门
            Run("click Btn_Left");
            Assert.Contains("艺术学院进修", Screen());
            Assert.Contains("3000", Top());
            Run("click Btn_Right");
            Assert.Contains("临摹简笔画", Screen());
            // Six steps right from the first course reach the seventh, and one more step wraps
            // back to the first.
            for (int i = 0; i < 6; i++) Run("click Btn_Right");
            Assert.Contains("艺术学院进修", Screen());
            Run("click Btn_Right");
            Assert.Contains("临摹简笔画", Screen());
            // 换科目保留当前的课程序号,显示的课程属于新科目
            Run("click Btn_Left");
            // The left step puts the index on the seventh course, so switching to 计算机 shows that
            // subject's seventh course.
            Run("click Btn_6");
            Assert.Contains("当前科目：计算机", Screen());
            Assert.Contains("人工智能课程", Top());
            AssertNoErrors();
        }

        [Fact]
        public void StudyIsRefusedWhenBannedShortOfPointsOrShortOfMoney()
        {
            NewPlayer();
            // While studying is banned, both Btn_Study and Btn_Video give tip 29.
            Events.Study = false;
            Run("click Btn_Study");
            Assert.Contains(Tip(29), Screen());
            Run("click Btn_OK");
            Run("click Btn_Video");
            Assert.Contains(Tip(29), Screen());
            Run("click Btn_OK");
            Events.Study = true;

            Run("click Btn_Study");
            // Left from the first course gives the default subject's seventh course, which is
            // refused with tip 4 at 1000 money, and nothing is charged.
            Run("click Btn_Left");
            Run("click Btn_Study");
            Run("click Btn_OK");
            Assert.Contains(Tip(4), Screen());
            Assert.Equal(1000, Player.GetMoney());
            Run("click Btn_OK");

            // With 6000 money but only 2 points, the same course is refused with tip 2, and the
            // attribute stays as it was.
            Player.MoneyAdd(5000);
            Player.ActionMinus(Player.GetActionPoint() - 2);
            int wenke = Player.GetWenkeValue();
            Run("click Btn_Study");
            Run("click Btn_OK");
            Assert.Contains(Tip(2), Screen());
            Assert.Equal(6000, Player.GetMoney());
            Assert.Equal(wenke, Player.GetWenkeValue());
            AssertNoErrors();
        }

        [Fact]
        public void WatchingAVideoPaysAPointAndRaisesTheAttribute()
        {
            NewPlayer();
            int tiyu = Player.GetTiyuValue();
            Run("click Btn_Video");
            Assert.Contains("历史纪录片", Screen());
            Run("click Btn_4");
            var list = Screen();
            Assert.Contains("当前分类：体育", list);
            Assert.Contains("球赛直播", list);
            Assert.Contains("奥运会集锦", list);
            Assert.DoesNotContain("历史纪录片", list);
            // Video2 is the second video in the 体育 list.
            Run("click Video2");
            Assert.Contains("确定要观看这个视频吗？\n消耗行动力：1", Top());
            Run("click Btn_OK");
            // A video costs 1 point and no money, and it adds exactly 1 to 体育.
            Assert.Equal(tiyu + 1, Player.GetTiyuValue());
            Assert.Equal(5, Player.GetActionPoint());
            Assert.Equal(1000, Player.GetMoney());
            Assert.Contains(Tip(3, 1, "体育"), Top());
            Run("click Btn_OK");
            // Back on the first category the 体育 videos are gone, so the list follows the selected
            // category.
            Run("click Btn_1");
            Assert.Contains("历史纪录片", Screen());
            Assert.DoesNotContain("球赛直播", Top());
            AssertNoErrors();
        }

        [Fact]
        public void APartTimeJobShowsItsNeedsAndPaysOnceADay()
        {
            NewPlayer();
            Run("click Btn_PartTime");
            Run("click Btn_2");
            Assert.Contains("当前类别：高级", Screen());
            Assert.Contains("程序员", Top());
            Run("click Btn_1");
            Assert.Contains("发传单", Screen());
            // Opens the details of the fourth job without taking it, and Btn_Return goes back to
            // the list.
            Run("click WorkAttr(Clone) 4");
            var confirm = Run("show");
            Assert.Contains("Txt_Name: \"小学生家教\"", confirm);
            Assert.Contains("需求一：文科 20", confirm);
            Assert.Contains("需求二：无 0", confirm);
            Assert.Contains("消耗行动力：2", confirm);
            Assert.Contains("报酬：150", confirm);
            Run("click Btn_Return");
            Run("click WorkAttr(Clone) 1");
            // Btn_Yes takes job 1, which pays 80 and costs 2 points (6 → 4).
            Run("click Btn_Yes");
            Assert.Contains(Tip(7, 80), Screen());
            Assert.Equal(1080, Player.GetMoney());
            Assert.Equal(4, Player.GetActionPoint());
            Run("click Btn_OK");
            // A second try on the same day is refused with tip 6 and changes neither money nor
            // points.
            Run("click WorkAttr(Clone) 1");
            Run("click Btn_Yes");
            Assert.Contains(Tip(6), Screen());
            Assert.Equal(1080, Player.GetMoney());
            Assert.Equal(4, Player.GetActionPoint());
            AssertNoErrors();
        }

        [Fact]
        public void WorkIsRefusedInStormsWhileBannedWithUnmetNeedsOrTooFewPoints()
        {
            NewPlayer();
            // Both storm kinds stop the work panel from opening, leaving the TipsPanel on top.
            foreach (var weather in new[] { Weather.BigRain, Weather.BigWind })
            {
                Player.SetWeather(weather);
                Run("click Btn_PartTime");
                Assert.StartsWith("TipsPanel", Screen());
                Assert.Contains(Tip(20), Top());
                Run("click Btn_OK");
            }
            // Rain still allows work, so the next refusal comes from the ban set by
            // SetCantWorkdTarget(2).
            Player.SetWeather(Weather.Rain);
            Events.SetCantWorkdTarget(2);
            Run("click Btn_PartTime");
            Assert.Contains(Tip(27), Screen());
            Run("click Btn_OK");
            Events.CanWork = true;

            Run("click Btn_PartTime");
            // The new player does not meet the needs of the first job in category 6, so it is
            // refused with tip 8, with no pay and no points spent.
            Run("click Btn_6");
            Run("click WorkAttr(Clone) 1");
            Run("click Btn_Yes");
            Assert.Contains(Tip(8), Screen());
            Assert.Equal(1000, Player.GetMoney());
            Assert.Equal(6, Player.GetActionPoint());
            Run("click Btn_OK");

            // The 1 point left is below the 2 that job 1 costs, so it is refused with tip 4 and
            // IsWork stays false.
            Player.ActionMinus(5);
            Run("click Btn_1");
            Run("click WorkAttr(Clone) 1");
            Run("click Btn_Yes");
            Assert.Contains(Tip(4), Screen());
            Assert.Equal(1000, Player.GetMoney());
            Assert.False(Player.IsWork);
            AssertNoErrors();
        }

        [Fact]
        public void StudyVideosAndWorkReopenedAfterSwitchingToEnglishListEnglishNames()
        {
            NewPlayer();
            // Each panel is opened and closed in Chinese first, so the later checks cover panels
            // reopened after Sel_Language 1.
            foreach (var panel in new[] { "Btn_Study", "Btn_Video", "Btn_PartTime" }) { Run("click " + panel); Run("click Btn_Close"); }
            Run("click Btn_Setting");
            Run("set Sel_Language 1");
            Run("click Btn_Close");
            Run("click Btn_Study");
            Assert.Contains("Read the newspaper", Screen());
            Run("click Btn_Close");
            Run("click Btn_Video");
            Assert.Contains("History documentary", Screen());
            Run("click Btn_Close");
            Run("click Btn_PartTime");
            Run("click WorkAttr(Clone) 1");
            Assert.Contains("Txt_Name: \"Flyer distributor\"", Run("show"));
            AssertNoErrors();
        }
    }
}
