/*
 * Base class for list-cell components. Start fetches the facade and the player manager and then
 * calls the subclass's OnInit, so both fields are null before the first frame. Subclasses get
 * their data through one of the SetAttrValue overloads. AddAttrValue applies the stored AttrJson:
 * it rolls a gain, spends action points and then money, and raises the attribute only if both
 * succeed. It closes the current panel in every branch.
 */
using UnityEngine;
using Global;
using Global.JsonType;
using Manager;

public abstract class BaseAttr : MonoBehaviour
{
    protected AttrJson AttrJson;
    protected GameFacade mFacade;
    protected PlayerManager PlayerManager;

    public abstract void OnInit();

    private void Start()
    {
        mFacade = GameFacade._Instance;
        PlayerManager = mFacade.GetPlayerManager();

        OnInit();
    }
    //获取数据并且自动增加一些属性 故事通用
    public virtual void SetAttrValue(AttrJson json)
    {
        if (string.IsNullOrEmpty(json.Money.ToString()))
        {
            json.Money = 0;
        }

        AttrJson = json;
    }

    //通用方法--来实现属性增加
    public void AddAttrValue(int index)
    {
         
        int addValue = 0;
        // A MinAdd of 1 always gives 1. Otherwise the gain runs from MinAdd to MaxAdd, both ends
        // included. For example, 2 and 4 give 2, 3 or 4.
        if(AttrJson.MinAdd == 1)
        {
            addValue = 1;
        }
        else
        {
            addValue = UnityEngine.Random.Range(AttrJson.MinAdd, AttrJson.MaxAdd+1);
        }

        //处理属性
        Global.GameEnum.AttrType attrType;
        // The parse result is not checked. A name that doesn't match leaves attrType at the enum's
        // default value.
        System.Enum.TryParse(AttrJson.AttrType, out attrType);

        // Money is only charged after action points have been taken. Message 2 means action points
        // ran short, message 4 means money ran short, and index is shown on success together with
        // the gain.
        if (PlayerManager.ActionMinus(AttrJson.ReduceAction))
        {
            if (PlayerManager.MoneyMinus(AttrJson.Money))
            {
                PlayerManager.PlayerAttrTypeAdd(attrType, addValue);
                mFacade.PopPanel();
                mFacade.ShowMessagePanel(index, addValue, attrType);
            }
            else
            {
                mFacade.PopPanel();
                mFacade.ShowMessagePanel(4);
            }
        }
        else
        {
            mFacade.PopPanel();
            mFacade.ShowMessagePanel(2);
        }
    }

    //供商店，饮品店物品使用
    public virtual void SetAttrValue<T>(T attr)
    {

    }

}
