/*
 * Lists jobs of a chosen work type and lets the player take one. OnTypeChange reloads the WorkData
 * pack and GetWorkGameObject rebuilds the list from pool 0, wiring each item's click to
 * ClickCallBack, which opens the confirm panel with AcceptJob as its accept action. AcceptJob
 * refuses a second job, checks three attribute requirements through JuageAttr, then spends action
 * points and pays the job's money.
 */
using Global;
using Global.JsonType;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Control
{
    public class Control_WorkPanel : BaseControl
    {

        private View.WorkPanel workPanel;

        private Transform WorkGroup;

        private List<WorkData> Datas;

        private List<WorkAttr> ComponentData = new List<WorkAttr>();

        private GameEnum.WorkType CurrentType = GameEnum.WorkType.Final;

        private WorkData _CurrentData;

        private Manager.PlayerManager playerManager;

        public override void OnStart()
        {
            workPanel = GetComponent<View.WorkPanel>();
            WorkGroup = UnityTools.FindChildComponent<Transform>("WorkGroup",transform);
            playerManager = mFacade.GetPlayerManager();
        }

        public void OnTypeChange(GameEnum.WorkType type)
        {
            // Reloaded on every type change, so GetWorkGameObject needs OnTypeChange to have run
            // first.
            Datas = mFacade.ReturnNeedAttrPanelLanguagePack<WorkData>(GameEnum.GameUIPanel.WorkPanel);

            CurrentType = type;
            GetWorkGameObject(type);
        }

        public void GetWorkGameObject(GameEnum.WorkType type)
        {
            // Items from the previous list go back to pool 0 before new ones are taken, so the
            // group holds only the current type's jobs.
            if(ComponentData.Count > 0)
            {
                foreach (var item in ComponentData)
                {
                    GameObjectPool._Instance.ReturnPool(0, item.gameObject);
                }
                ComponentData.Clear();
            }

            foreach (var item in Datas)
            {
                if(type == item.type)
                {
                    // One pooled item per entry of the requested type; they are kept in
                    // ComponentData so the next rebuild can return them.
                    var attr = GameObjectPool._Instance.GetObject(0).GetComponent<WorkAttr>();
                    attr.gameObject.SetActive(true);
                    attr.transform.SetParent(WorkGroup);
                    attr.SetWorkData(item);
                    attr.SetCallBack(ClickCallBack);
                    ComponentData.Add(attr);
                }
            }
        }

        private void ClickCallBack(WorkData data)
        {
            _CurrentData = data;
            workPanel.GetConfirmPanel().SetActive(true);
            
            // The lambda captures data, so the confirm button accepts the job that was clicked.
            workPanel.SetConfirmPanel(_CurrentData, () => { AcceptJob(data); });
        }

        private void AcceptJob(WorkData data)
        {

            // IsWork blocks any further job once one has been accepted.
            if(playerManager.IsWork)
            {
                mFacade.ShowMessagePanel(6, 0);
                workPanel.GetConfirmPanel().SetActive(false);
                return;
            }

            // All three requirements must hold; a requirement of AttrType.Null always passes.
            if (JuageAttr(data.NeedAttr1,data.data1) && JuageAttr(data.NeedAttr2, data.data2) && JuageAttr(data.NeedAttr3, data.data3))
            {
                // Money and IsWork change only when ActionMinus reports the action points were
                // available.
                if(playerManager.ActionMinus(data.ActionPoint))
                {
                    mFacade.ShowMessagePanel(7, data.Money);

                    playerManager.MoneyAdd(data.Money);
                    playerManager.IsWork = true;

                    workPanel.GetConfirmPanel().SetActive(false);
                }
                else
                {
                    mFacade.ShowMessagePanel(4, 0);
                    workPanel.GetConfirmPanel().SetActive(false);
                    return;
                }
            }else
            {
                mFacade.ShowMessagePanel(8, 0);
                workPanel.GetConfirmPanel().SetActive(false);
            }
        }

        private bool JuageAttr(GameEnum.AttrType type,int value)
        {
            // Each type compares the player's current value with the minimum, so Wenke 50 against
            // 40 passes and equality passes too; types not listed fail.
            switch(type)
            {
                case GameEnum.AttrType.Null:
                    return true;
                case GameEnum.AttrType.Wenke:
                    return playerManager.GetWenkeValue() >= value;
                case GameEnum.AttrType.Like:
                    return playerManager.GetLikeValue() >= value ;
                case GameEnum.AttrType.Yishu:
                    return playerManager.GetYishuValue() >= value;
                case GameEnum.AttrType.Tiyu:
                    return playerManager.GetTiyuValue() >= value;
                case GameEnum.AttrType.Jingji:
                    return playerManager.GetJingjiValue() >= value;
                case GameEnum.AttrType.Jisuanji:
                    return playerManager.GetJisuanjiValue() >= value;
                default:
                    return false;
            }
        }


    }
}
