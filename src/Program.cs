/*
 * Starts the console build. It sets UTF-8 output, builds a minimal scene with the UI canvas and
 * the script manager, and pushes StartPanel. It runs one frame and then hands standard input and
 * output to Engine.Run.
 */
using Global;
using Manager;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 程序入口:搭建Unity场景里的物体,打开开始界面,然后交给控制台
/// </summary>
public static class Program
{
    public static void Main()
    {
        System.Console.OutputEncoding = System.Text.Encoding.UTF8;
        Boot();
        Engine.Run(System.Console.In, System.Console.Out);
    }

    /// <summary>
    /// 场景:Canvas(UIPool、FadeBackground)与_ScriptManager(GameObjectPool、GameFacade)
    /// </summary>
    public static void Boot()
    {
        var canvas = new GameObject("Canvas");
        new GameObject("UIPool").transform.SetParent(canvas.transform);
        var fade = new GameObject("FadeBackground");
        fade.transform.SetParent(canvas.transform);
        fade.AddComponent<Image>().color = Color.black;

        var scriptManager = new GameObject("_ScriptManager");
        var pool = scriptManager.AddComponent<GameObjectPool>();
        pool.Pools = new List<GameObjectPool.PoolObject>();
        // Each of the seven prefabs is loaded from ObjectFactory.PATH_PREFAB plus its name and
        // pooled with a Count of 5.
        foreach (var name in new[] { "WorkAttr", "ShopAttr", "BagAttr", "SingButton", "MyStockAttr", "BaitanAttr", "BagAttr2" })
        {
            pool.Pools.Add(new GameObjectPool.PoolObject { go = Resources.Load<GameObject>(ObjectFactory.PATH_PREFAB + name), Count = 5 });
        }
        scriptManager.AddComponent<GameFacade>();

        GameFacade._Instance.PushPanel(GameEnum.GameUIPanel.StartPanel);
        // This frame runs the pending Start calls before the console is handed any input.
        Engine.Frame();
    }
}
