/*
 * List cell for an activity that raises an attribute. SetAttrValue stores the AttrJson through the
 * base class and shows its name and content. A click plays the button sound and opens a
 * confirmation that shows the action-point cost. Confirming runs the base AddAttrValue with
 * message index 3. ClearAttr empties a filled cell.
 */
using UnityEngine;
using Global;
using Global.JsonType;
using UnityEngine.UI;

public class VideoAttr : BaseAttr
{
    public int id;

    private Button Btn_Vedio;
    private Text Txt_Title;
    private Text Txt_NeedPoint;

    //初始化方法
    public override void OnInit()
    {
        //获取组建
        Btn_Vedio = GetComponent<Button>();
        //添加方法
        Btn_Vedio.onClick.AddListener(OnClick);
    }

    //父类 AttrJson json,获取象中数据
    public override void SetAttrValue(AttrJson json)
    {
        base.SetAttrValue(json);

        if(!Txt_Title)
        {
            Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", this.transform);
            Txt_NeedPoint = UnityTools.FindChildComponent<Text>("Txt_NeedPoint", this.transform);
        }

        Txt_Title.text = AttrJson.AttrName;
        Txt_NeedPoint.text = AttrJson.Content;
    }

    public void ClearAttr()
    {
        // Clearing only happens when data is set, which means the text fields have already been
        // found.
        if (AttrJson != null)
        {
            AttrJson = null;
            Txt_Title.text = "";
            Txt_NeedPoint.text = "";
        }
    }

    //--------------------------------------------------------
    //需求：需要加钱，体力，随机办理属性成功
    public void OnClick()
    {
        mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
        mFacade.ShowXunWenMessage(AttrJson.ReduceAction, () => AddAttrValue(3),0);
    }
}
