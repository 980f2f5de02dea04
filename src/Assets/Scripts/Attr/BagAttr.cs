/*
 * Shows one bag item (title, count and icon) in a pooled grid cell and handles a click on it.
 * SetAttrValue fills the cell from a ShopData. OnInit is called from the base Start and hooks up
 * the button. Clicking a Shop item with id 38 uses one unit, adds action points, lowers the count
 * on the ShopData and then calls the refresh callback given through SetCallBack. Any other item
 * only shows message 11.
 */
using UnityEngine;
using UnityEngine.UI;
using Global;
using Global.GameEnum;
using Global.JsonType;
using System;

public class BagAttr : BaseAttr
{
    private Text Txt_Title;
    private Image Icon;
    private Text Txt_Num;
    private ShopData data;
    private Button Btn_Self;

    private Action RefreshCallBack;

    public override void OnInit()
    {
        Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", transform);
        Icon = UnityTools.FindChildComponent<Image>("Icon", transform);
        Txt_Num = UnityTools.FindChildComponent<Text>("Txt_Num", transform);
        Btn_Self = GetComponent<Button>();
        Btn_Self.onClick.AddListener(UseItem);
    }

    public override void SetAttrValue<T>(T attr)
    {
        data = attr as ShopData;
        // Unity's object-to-bool check is false until OnInit has found the children, so the
        // lookups also run here when the cell is filled before its first Start.
        if(!Txt_Title)
        {
            Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", transform);
            Icon = UnityTools.FindChildComponent<Image>("Icon", transform);
            Txt_Num = UnityTools.FindChildComponent<Text>("Txt_Num", transform);
        }

        Txt_Title.text = data.ShopName;
        Txt_Num.text = data.Num.ToString();
        Icon.sprite = ObjectFactory.GetInstance.GetSpriteObject("ShopIcon/" + data.IconName, ObjectType.Sprite);
    }

    //点击进行操作
    private void UseItem()
    {
        mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
        switch (data.type)
        {
            case ShopPanelType.Shop:
                if(data.id == 38)
                {
                    mFacade.ShowMessagePanel(12);
                    mFacade.GetPlayerManager().ActionAdd(2);
                    mFacade.GetPlayerManager().UseItem(38, 1);
                    // The count is changed on the ShopData object itself. Reset hides the cell at
                    // zero before the callback runs. SetCallBack must have been called before such
                    // an item is clicked.
                    data.Num--;
                    Reset();
                    RefreshCallBack();
                }
                else
                {
                    mFacade.ShowMessagePanel(11);
                }
                break;
            case ShopPanelType.Earn:
                mFacade.ShowMessagePanel(11);
                break;
        }
    }

    private void Reset()
    {
        // Only exactly zero hides the cell. The count text is updated in every case.
        if (data.Num == 0)
        {
            gameObject.SetActive(false);
        }
        Txt_Num.text = data.Num.ToString();
    }

    public void SetCallBack(Action call)
    {
        RefreshCallBack = call;
    }
}
