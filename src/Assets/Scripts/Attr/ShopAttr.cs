/*
 * Shows one shop item (icon, name and buy price) and passes its ShopData to the callback from
 * InjectCallBackg when clicked. The base Start calls OnInit to find the children and hook up the
 * button. SetAttrValue repeats the lookups when it runs first, so a cell can be filled before its
 * first frame. The click plays the button sound and then calls the callback, which must already be
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using Global;
using Global.GameEnum;
using Global.JsonType;
using System;

public class ShopAttr : BaseAttr
{
    private Image Icon;
    private Text Txt_Name;
    private Text Txt_Money;
    private Button Btn_Self;
    private ShopData data;

    private Action<ShopData> CallBack;

    public void InjectCallBackg(Action<ShopData> action)
    {
        CallBack = action;
    }

    public override void OnInit()
    {
        Icon = UnityTools.FindChildComponent<Image>("Icon", transform);
        Txt_Name = UnityTools.FindChildComponent<Text>("Txt_Name", transform);
        Txt_Money = UnityTools.FindChildComponent<Text>("Txt_Money", transform);
        Btn_Self = GetComponent<Button>();
        Btn_Self.onClick.AddListener(OnButtonClick);
    }

    //供商店调用
    public override void SetAttrValue<T>(T attr)
    {
        data = attr as ShopData;

        if (!Icon)
        {
            Icon = UnityTools.FindChildComponent<Image>("Icon", transform);
            Txt_Name = UnityTools.FindChildComponent<Text>("Txt_Name", transform);
            Txt_Money = UnityTools.FindChildComponent<Text>("Txt_Money", transform);
        }

        Icon.sprite = ObjectFactory.GetInstance.GetSpriteObject("ShopIcon/" + data.IconName, Global.GameEnum.ObjectType.Sprite);
        Txt_Name.text = data.ShopName;
        Txt_Money.text = data.Buy.ToString();
    }

    public void OnButtonClick()
    {
        mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
        CallBack(data);
    }


}
