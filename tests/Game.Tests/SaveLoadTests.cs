/*
 * Tests for saving, loading and continuing a game. `SaveTo` and `LoadFrom` drive the save panel to
 * a numbered grid slot. The tests check three things: the single `SaveData.json` under
 * `SaveFolder`, the slot texts shown on the panel, and the `Player` and `Events` state after a
 * load. `Boot` restarts the game between steps, so each of those tests shows that a save survives
 * a restart and is read back from the file.
 */
using System;
using System.IO;
using System.Linq;
using Control;
using Global.GameEnum;
using Global.JsonType;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// 存档、读档、继续游戏
    /// </summary>
    public class SaveLoadTests : GameTest
    {
        /// <summary>
        /// Every slot lives in this one file, as entries of `JsonList` told apart by `id`.
        /// </summary>
        string SaveFile { get { return Path.Combine(SaveFolder, "SaveData.json"); } }

        /// <summary>
        /// 主界面 存档 → 存档 → 点格子
        /// </summary>
        void SaveTo(int slot)
        {
            Run("click Btn_Save");
            Run("click Btn_Save");
            // A successful slot click returns an empty string; clicking an empty slot on the load
            // screen returns text containing "disabled".
            Assert.Equal("", Run("click Grid" + slot));
            Run("click Btn_Close");
        }

        /// <summary>
        /// 主界面 存档 → 读档 → 点格子
        /// </summary>
        string LoadFrom(int slot)
        {
            Run("click Btn_Save");
            Run("click Btn_Load");
            var result = Run("click Grid" + slot);
            // The 3-second wait gives the load time to finish before the caller inspects state.
            Run("wait 3");
            return result;
        }

        [Fact]
        public void SavingWritesSaveDataJsonAndTheSlotShowsNameDayMoneyAndDate()
        {
            NewPlayer("小明");
            Player.MoneyAdd(234);
            Run("click Btn_Save");
            Run("click Btn_Save");
            // Before any save, all six slots read as empty.
            Assert.Equal(6, Top().Split('\n').Count(l => l == "空存档"));

            Run("click Grid3");

            var json = File.ReadAllText(SaveFile);
            Assert.Contains("\"id\":3", json);
            Assert.Contains("\"PlayerName\":\"小明\"", json);
            // 1234 is the new player's 1000 plus the 234 added above.
            Assert.Contains("\"Money\":1234", json);
            var screen = Top();
            Assert.Contains("存档\n玩家：小明\n天数：1\n金钱：1234\n" + DateTime.Now.ToShortDateString(), screen);
            Assert.Equal(5, screen.Split('\n').Count(l => l == "空存档"));
            AssertNoErrors();
        }

        [Fact]
        public void LoadingALaterSlotSavedFirstRestoresThatWholeGameAndRefreshesTheMainScreen()
        {
            Run("click Btn_StartGame");
            Run("type Inp_Name 小明");
            // Pressing `Btn_Right` before creating the player picks the icon that is later checked
            // as `Icon2`.
            Run("click Btn_Right");
            Run("click Btn_Create");
            Run("wait 5");
            // 存档3:下雨、个体户、已工作、背包、股票、第5格、各种事件禁令
            Player.MoneyAdd(2345);
            Player.WenkeAdd(11); Player.LikeAdd(12); Player.YishuAdd(13); Player.TiyuAdd(14); Player.JingjiAdd(15); Player.JisuanjiAdd(16);
            Player.ActionMinus(2);
            Player.SetWeather(Weather.Rain);
            Player.SetWorkState(WorkState.个体户);
            Player.IsWork = true;
            Give(38, 2);
            Player.GetStockList()[0].Count = 7;
            Player.PlayerStep = 5;
            Events.SetBtnShow(false);
            Events.Study = false;
            Events.Xiushi = true; Events.SetXiushiTarget(3);
            Events.SetCantWorkdTarget(2);
            var saved = new[] { Player.GetWenkeValue(), Player.GetLikeValue(), Player.GetYishuValue(), Player.GetTiyuValue(), Player.GetJingjiValue(), Player.GetJisuanjiValue() };
            SaveTo(3);

            // 重启,换一个玩家,下一天,换一个局面,存到前面的格子1
            Boot();
            NewPlayer("小红");
            Run("click Btn_NextDay");
            Run("click Btn_OK");
            Run("wait 3");
            // The second player's money becomes 1000 − 1000 = 0, as the slot list shows below.
            Player.MoneyMinus(1000);
            Player.WenkeMinus(5);
            Player.SetWorkState(WorkState.就业);
            Player.GetStockList()[0].Count = 1;
            Player.PlayerStep = 9;
            Events.Study = true; Events.Xiushi = false; Events.CanWork = true;
            SaveTo(1);

            // 读档界面:空格子不能点,两个存档各在自己的格子
            Run("click Btn_Save");
            Run("click Btn_Load");
            Assert.Contains("disabled", Run("click Grid0"));
            var slots = Top();
            Assert.Contains("玩家：小红\n天数：2\n金钱：0", slots);
            // 3345 is the starting 1000 plus the 2345 added.
            Assert.Contains("玩家：小明\n天数：1\n金钱：3345", slots);
            Run("click Grid3");
            Run("wait 3");

            Assert.Equal("小明", Player.GetPlayerName());
            Assert.Equal("Icon2", Player.GetIconName());
            Assert.Equal(saved, new[] { Player.GetWenkeValue(), Player.GetLikeValue(), Player.GetYishuValue(), Player.GetTiyuValue(), Player.GetJingjiValue(), Player.GetJisuanjiValue() });
            Assert.Equal(3345, Player.GetMoney());
            Assert.Equal(1, Player.GetDay());
            Assert.Equal(4, Player.GetActionPoint());
            Assert.Equal(Weather.Rain, Player.GetWeather());
            Assert.Equal(WorkState.个体户, Player.GetWorkState());
            Assert.True(Player.IsWork);
            Assert.True(Player.ItemCheck(38));
            Assert.Equal(7, Player.GetStockList()[0].Count);
            Assert.Equal(5, Player.PlayerStep);
            // The star marker must sit on grid 5, the same square as the restored `PlayerStep`.
            Assert.Equal(Control_Map.Instance.Grids[5].transform.localPosition.x, GameObject.Find("Star").transform.localPosition.x);
            Assert.Equal(Control_Map.Instance.Grids[5].transform.localPosition.y, GameObject.Find("Star").transform.localPosition.y);
            Assert.False(Events.BtnShow);
            Assert.False(Events.Study);
            Assert.True(Events.Xiushi);
            // `CanWork` is false because a work ban was set before saving.
            Assert.False(Events.CanWork);

            // 主界面与详情界面的文字随之刷新
            var main = Run("show");
            Assert.Contains("Attr_Day: \"1\"", main);
            Assert.Contains("Attr_Point: \"4\"", main);
            Assert.Contains("Attr_Weather: \"下雨\"", main);
            Assert.DoesNotContain("Btn_Random", main);
            Run("click Btn_Detail");
            var detail = Top();
            Assert.StartsWith("PlayerPanel", detail);
            Assert.Contains("小明", detail);
            Assert.Contains("个体户", detail);
            Assert.Contains("3345", detail);
            Assert.Equal("Icon2", GameObject.Find("PlayerIcon").GetComponent<Image>().sprite.name);
            AssertNoErrors();
        }

        [Fact]
        public void ContinueOnTheStartScreenAfterARestartOpensTheSlotsToLoadAndThenTheMainScreen()
        {
            NewPlayer("小红");
            Player.MoneyAdd(500);
            Player.DayAdd(3);
            SaveTo(2);

            Boot();
            Assert.StartsWith("StartPanel", Top());
            Run("click Btn_ContinueGame");
            Run("wait 1");
            var slots = Top();
            Assert.StartsWith("SavePanel", slots);
            Assert.Contains("读档\n", slots);
            // Day 4 is day 1 plus 3, and 1500 is 1000 plus 500.
            Assert.Contains("玩家：小红\n天数：4\n金钱：1500", slots);
            Assert.Contains("disabled", Run("click Grid0"));

            Run("click Grid2");
            Run("wait 3");

            Assert.StartsWith("MainPanel", Top());
            Assert.Null(GameObject.Find("StartPanel"));
            Assert.Equal("小红", Player.GetPlayerName());
            Assert.Equal(1500, Player.GetMoney());
            Assert.Contains("Attr_Day: \"4\"", Run("show"));
            AssertNoErrors();
        }

        [Fact]
        public void SavingAgainToASlotReplacesItsSaveAndLeavesTheOthers()
        {
            NewPlayer();
            SaveTo(0);
            Player.DayAdd(1);
            SaveTo(4);
            Player.DayAdd(1);
            SaveTo(4);

            var json = File.ReadAllText(SaveFile);
            // Counting `"PlayerName"` keys counts stored saves: slot 0 and slot 4, with slot 4's
            // day-2 save overwritten by day 3.
            Assert.Equal(2, json.Split("\"PlayerName\"").Length - 1);
            Run("click Btn_Save");
            Run("click Btn_Load");
            var slots = Top();
            Assert.Contains("天数：1\n", slots);
            Assert.Contains("天数：3\n", slots);
            Assert.DoesNotContain("天数：2\n", slots);
            AssertNoErrors();
        }

        [Fact]
        public void LoadingASlotAgainGivesTheSavedGameNotWhatWasPlayedSinceTheLastLoad()
        {
            NewPlayer();
            SaveTo(3);
            LoadFrom(3);
            // 读档后继续玩:买了东西、股票变了、走了几步
            Give(1, 3);
            Player.GetStockList()[0].Count = 99;
            Player.PlayerStep = 7;

            // Loading again must discard the purchases, stock and steps made since the last load,
            // returning to the fresh player's empty bag, zero stock and step 0.
            Assert.Equal("", LoadFrom(3));

            Assert.Empty(Player.GetBagList());
            Assert.Equal(0, Player.GetStockList()[0].Count);
            Assert.Equal(0, Player.PlayerStep);
            AssertNoErrors();
        }

        [Fact]
        public void SavingToAnotherSlotAfterALoadLeavesTheLoadedSlotAsSaved()
        {
            NewPlayer();
            Give(8, 2);
            Player.GetStockList()[0].Count = 2;
            SaveTo(3);
            LoadFrom(3);
            // 读档后继续玩:买纸巾、再买泡面、加仓,存到格子1
            Give(7, 3);
            Give(8, 4);
            Player.GetStockList()[0].Count += 5;
            SaveTo(1);

            // Slot 3 is read straight from the file to show that saving slot 1 left it as first
            // saved: item 8 as 泡面 with count 2, and stock 2.
            var slot3 = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(SaveFile))["JsonList"].First(s => (int)s["id"] == 3);
            Assert.Equal("泡面:2", string.Join(",", slot3["BagList"].Select(b => b["ShopName"] + ":" + b["Num"])));
            Assert.Equal(2, (int)slot3["StockList"][0]["Count"]);
            LoadFrom(3);
            Assert.Equal("泡面:2", string.Join(",", Player.GetBagList().Select(b => b.ShopName + ":" + b.Num)));
            Assert.Equal(2, Player.GetStockList()[0].Count);
            AssertNoErrors();
        }

        [Fact]
        public void AWorkBanOrAClosedMarketSurvivesTheLoadAndEndsOnItsDay()
        {
            NewPlayer("打工禁");
            Events.SetCantWorkdTarget(2);
            Events.CantWorkCount = 1;
            SaveTo(0);
            Boot();
            NewPlayer("休市");
            Give(23);
            Events.Xiushi = true;
            Events.SetXiushiTarget(3);
            Events.XiuShiCount = 1;
            SaveTo(1);

            Boot();
            Run("click Btn_ContinueGame");
            Run("wait 1");
            Run("click Grid0");
            Run("wait 3");
            // Lines without leading spaces are top-level objects, so only `UIPool` and `MainPanel`
            // remain after the load.
            Assert.Equal(new[] { "UIPool", "MainPanel" }, Run("show").Split('\n').Where(l => !l.StartsWith(" ")));
            Run("click Btn_PartTime");
            Assert.Contains("城管来检查了", Top());
            Run("click Btn_OK");
            // Two day changes after the load lift the work ban.
            for (int day = 0; day < 2; day++) { Run("click Btn_NextDay"); Run("click Btn_OK"); Run("wait 3"); }
            Assert.True(Events.CanWork);

            LoadFrom(1);
            Run("click Btn_Earn");
            Run("click Btn_Chaogu");
            Assert.Contains("股市休市期间无法炒股", Top());
            Assert.True(Events.Xiushi);
            Run("click Btn_OK");
            Run("click Btn_Close");
            Run("wait 1");
            // Three day changes after loading slot 1 end the market closure.
            for (int day = 0; day < 3; day++) { Run("click Btn_NextDay"); Run("click Btn_OK"); Run("wait 3"); }
            Assert.False(Events.Xiushi);
            AssertNoErrors();
        }
    }
}
