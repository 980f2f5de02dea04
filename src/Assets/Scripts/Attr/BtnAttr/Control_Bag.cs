/*
 * Runs the bag panel. Three filter buttons rebuild a grid of pooled BagAttr cells from the
 * player's bag list, showing all items, only Shop-type items or only Earn-type items. Each rebuild
 * first goes through HaveItem, which plays the click sound, reads the bag list again, returns the
 * current cells to pool 2 and shows the empty tip when the list is empty. Every cell gets Refresh
 * as its callback, so using an item selects All again and rebuilds the full list. LanguageSwitch
 * swaps bag entries for freshly loaded language data but keeps their counts.
 */
using System.Collections.Generic;
using UnityEngine;
using Control;
using UnityEngine.UI;
using Manager;
using Global;
using Global.GameEnum;
using Global.JsonType;

public class Control_Bag : BaseControl
{
    private Transform Bag_Grids;
    private Button Btn_All;
    private Button Btn_Shop;
    private Button Btn_Tools;

    private Text Tips;

    private PlayerManager playerManager;
    /// <summary>
    /// Read again by HaveItem and LanguageSwitch before each use.
    /// </summary>
    private List<ShopData> BagData;
    /// <summary>
    /// Holds the cells now on screen, so HaveItem can return each one to the pool before the next
    /// rebuild.
    /// </summary>
    private List<BagAttr> Bag = new List<BagAttr>();

    public override void OnStart()
    {
        playerManager = GameFacade._Instance.GetPlayerManager();

        Bag_Grids = transform.Find("Grids");
        Btn_All = UnityTools.FindChildComponent<Button>("Btn_All", transform);
        Btn_Shop = UnityTools.FindChildComponent<Button>("Btn_Shop", transform);
        Btn_Tools = UnityTools.FindChildComponent<Button>("Btn_Tools", transform);
        Tips = UnityTools.FindChildComponent<Text>("Txt_Tips", transform);

        Tips.gameObject.SetActive(false);

        Btn_All.onClick.AddListener(BtnAllClick);
        Btn_Shop.onClick.AddListener(BtnShopClick);
        Btn_Tools.onClick.AddListener(BtnToolClick);
    }

    //开启背包
    public void ShowBag()
    {
        gameObject.SetActive(true);
        BtnAllClick();
    }

    public void HideBag()
    {
        gameObject.SetActive(false);
    }

    //点击显示全部
    private void BtnAllClick()
    {
        if (HaveItem())
        {
            foreach (ShopData data in BagData)
            {
                InitGrid(data);
            }
        }
    }

    //点击显示商店可买
    private void BtnShopClick()
    {
        if (HaveItem())
        {
            foreach (ShopData data in BagData)
            {
                if (data.type == ShopPanelType.Shop)
                {
                    InitGrid(data);
                }
            }
        }
    }

    //点击显示工具
    private void BtnToolClick()
    {
        if (HaveItem())
        {
            foreach (ShopData data in BagData)
            {
                if (data.type == ShopPanelType.Earn)
                {
                    InitGrid(data);
                }
            }
        }
    }

    //实例化背包物品
    private void InitGrid(ShopData data)
    {
        // Pool key 2 holds bag cells. The cell is filled before it is given a parent and made
        // active.
        var grid = GameObjectPool._Instance.GetObject(2).GetComponent<BagAttr>();
        grid.SetAttrValue(data);
        grid.transform.SetParent(Bag_Grids);
        grid.SetCallBack(Refresh);
        grid.gameObject.SetActive(true);
        Bag.Add(grid);
    }

    //初始化容器
    private bool HaveItem()
    {
        GameFacade._Instance.PlayEffectSound(GameEnum.EffectClip.Button);
        BagData = playerManager.GetBagList();
        if (Bag.Count > 0)
        {
            foreach(BagAttr attr in Bag)
            {
                GameObjectPool._Instance.ReturnPool(2, attr.gameObject);
            }
            Bag.Clear();
        }
        // Cells are returned before this check, so an empty bag leaves an empty grid with the tip
        // showing. A filter that matches nothing still returns true, so its grid stays empty and
        // no tip appears.
        if (BagData.Count <= 0)
        {
            Tips.gameObject.SetActive(true);
            return false;
        }

        Tips.gameObject.SetActive(false);

        return true;
    }

    private void Refresh()
    {
        Btn_All.Select();
        BtnAllClick();
    }

    public void LanguageSwitch()
    {
        BagData = playerManager.GetBagList();
        if (BagData.Count <= 0)
        {
            return;
        }
        var list = mFacade.ReturnNeedAttrPanelLanguagePack<ShopData>(GameUIPanel.ShopPanel);
        // Each bag entry is replaced by the first language-pack item with the same id. Entries
        // with no match are left as they are. For example, bag id 38 with count 3 becomes the
        // pack's id 38 object with Num set to 3.
        for (int j = 0; j < BagData.Count; j++)
        {
            foreach (var item in list)
            {
                if (item.id == BagData[j].id)
                {
                    item.Num = BagData[j].Num;//重新读取的数据数量为0,保留背包里的数量
                    BagData[j] = item;
                    break;
                }
            }
        }
        // The changed list is written back, so later rebuilds show the new language's names.
        playerManager.SetBagList(BagData);
    }

}
