/*
 * Base for the game tests. Each test object gets its own temporary save folder and boots the
 * program fresh, then drives it only through console commands. Helpers create a player, put shop
 * items in the bag, read the topmost panel's texts and fail on any logged error. The assembly
 * attribute turns off parallel runs, because the engine, the environment variable and the
 * singletons are shared by every test.
 */
using System;
using System.IO;
using Global;
using Manager;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// 每个测试都从程序的启动开始:自己的存档目录,重置引擎,Program.Boot()
    /// </summary>
    public abstract class GameTest
    {
        protected readonly string SaveFolder;

        protected GameTest()
        {
            // xUnit creates a new instance for each test, so each test gets a new GUID folder and
            // saves never leak between tests.
            SaveFolder = Path.Combine(Path.GetTempPath(), "ProgramTests", Guid.NewGuid().ToString("N"));
            Boot();
        }

        /// <summary>
        /// 重新启动程序(存档目录不变)
        /// </summary>
        protected void Boot()
        {
            // Set before anything boots so that the program started below uses this test's folder.
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
            // Cleared so that the next boot builds a new JsonControl instead of reusing the
            // previous one.
            JsonControl._Instance = null;
            Engine.Reset();
            // A fixed seed makes the game's random draws the same on every run.
            UnityEngine.Random.InitState(7);
            Program.Boot();
        }

        protected string Run(string command)
        {
            return Engine.Execute(command);
        }

        protected PlayerManager Player { get { return GameFacade._Instance.GetPlayerManager(); } }

        protected EventManager Events { get { return GameFacade._Instance.GetEventManager(); } }

        /// <summary>
        /// 从开始界面创建角色,等开场字幕离开
        /// </summary>
        protected void NewPlayer(string name = "小明")
        {
            Run("click Btn_StartGame");
            Run("type Inp_Name " + name);
            Run("click Btn_Create");
            // 5 s covers the 4.5 s after which MainFlowTests finds the opening gone and the main
            // panel on top.
            Run("wait 5");
        }

        /// <summary>
        /// 用游戏自己的商店数据把物品放进背包(id为0表示不给)
        /// </summary>
        protected void Give(int id, int num = 1)
        {
            // Find returns the shop entry itself, and its Num is set before it is added to the
            // bag.
            if (id <= 0) return;
            var item = GameFacade._Instance.ReturnNeedAttrPanelLanguagePack<Global.JsonType.ShopData>(Global.GameEnum.GameUIPanel.ShopPanel).Find(d => d.id == id);
            item.Num = num;
            Player.AddInBag(item);
        }

        /// <summary>
        /// 当前最上层界面的文字
        /// </summary>
        protected string Top()
        {
            var canvas = GameObject.Find("Canvas").transform;
            // Walks Canvas children from last to first, because later siblings are drawn above
            // earlier ones; FadeBackground and UIPool are skipped because they are not panels.
            for (int i = canvas.childCount - 1; i >= 0; i--)
            {
                var panel = canvas.GetChild(i).gameObject;
                if (panel.activeSelf && panel.name != "FadeBackground" && panel.name != "UIPool")
                {
                    // Gives the panel name, then the texts of its active Text children in
                    // depth-first order, one per line; the result is empty when no panel is
                    // active.
                    return panel.name + "\n" + string.Join("\n", Array.ConvertAll(panel.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text));
                }
            }
            return "";
        }

        protected void AssertNoErrors()
        {
            // Any Engine.Log line that begins with "error" fails the test.
            Assert.DoesNotContain(Engine.Log, line => line.StartsWith("error"));
        }
    }
}
