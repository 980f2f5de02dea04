/*
 * Fills a stall-screen bag cell with an item's icon, name and count from a ShopData. It finds its
 * child components on the first call. A count of zero or below only deactivates the cell.
 */
using UnityEngine;
using UnityEngine.UI;
using Global;

public class BagAttr2 : MonoBehaviour
{
    private Image Icon;
    private Text Txt_Name;
    private Text Txt_Num;
    private Global.JsonType.ShopData Shopdata;

    //---供商店调用
    public void SetAttrValue(Global.JsonType.ShopData data)
    {
        Shopdata = data;
        // Icon stays null until the first call, so the three lookups run once per instance.
        if(!Icon)
        {
            Icon = UnityTools.FindChildComponent<Image>("Icon", transform);
            Txt_Name = UnityTools.FindChildComponent<Text>("Txt_Name", transform);
            Txt_Num = UnityTools.FindChildComponent<Text>("Txt_Num", transform);
        }

        Icon.sprite = ObjectFactory.GetInstance.GetSpriteObject("ShopIcon/" + Shopdata.IconName, Global.GameEnum.ObjectType.Sprite);
        Txt_Name.text = Shopdata.ShopName;
        Txt_Num.text = Shopdata.Num.ToString();

        if(Shopdata.Num <= 0)
        {
            gameObject.SetActive(false);//由摆摊界面的BagHide统一归还对象池,这里归还会重复入池
        }
    }
}
