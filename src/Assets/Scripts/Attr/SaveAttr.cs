/*
 * One save slot that either writes or loads a game, depending on Mode, which ButtonClickMode sets.
 * SetSaveData shows the slot's text and date. Clicking in save mode collects the player's full
 * state and event data into a new SaveData with this slot's id, saves it and calls the injected
 * refresh action. In load mode it reads the slot, rebuilds the player from it, refreshes the data,
 * closes panels and moves the map. Awake finds the components because OnInit is empty, but mFacade
 * only exists once the base Start has run.
 */
using UnityEngine;
using Global;
using Global.GameEnum;
using Global.JsonType;
using UnityEngine.UI;
using Manager;
using Control;
using System;

public class SaveAttr : BaseAttr
{
    public int id;

    private Action Refresh;

    private Button Btn_self;

    private Text Grid_Content;

    private Text Grid_Time;

    private SaveData Data;

    //0--保存  1--读取
    private int Mode;

    /// <summary>
    /// Set through SetStartPanel. After a load it causes one extra PopPanel and a push of
    /// MainPanel, and then it is cleared.
    /// </summary>
    private bool IsStartPanel;

    public void SetStartPanel()
    {
        IsStartPanel = true;
    }

    public SaveData GetSaveData()
    {
        return Data;
    }

    //初始化
    public override void OnInit()
    {
        
    }

    private void Awake()
    {
        Btn_self = GetComponent<Button>();
        Grid_Content = UnityTools.FindChildComponent<Text>("Grid_Content",transform);
        Grid_Time = UnityTools.FindChildComponent<Text>("Grid_Time", transform);
        Btn_self.onClick.AddListener(OnButtonClick);
    }

    //初始化格子内具体的内容
    public void SetSaveData(SaveData data,string Content,string empty)
    {
        Data = data;
        // Empty slots stay clickable in save mode so they can be written, but not in load mode.
        if(Data == null && Mode == 0)
        {
            Grid_Content.text = empty;
            Btn_self.interactable = true;
            Grid_Time.text = "";
        }
        else if(Data == null && Mode == 1)
        {
            Grid_Content.text = empty;
            Btn_self.interactable = false;
            Grid_Time.text = "";
        }
        else
        {
            // A slot that has data shows Content and its save time. Its interactable state is left
            // as it was.
            Grid_Content.text = Content;
            Grid_Time.text = data.SaveTime;
        }
    }

    public void OnButtonClick()
    {
        PlayerManager manager = mFacade.GetPlayerManager();
        EventManager eventManager = mFacade.GetEventManager();
        switch (Mode)
        {
            case 0:
                // Only the date part is stored, in the current culture's short format.
                string time = System.DateTime.Now.ToShortDateString();

                // The attribute order in this constructor is not the same as in the
                // CreateOrLoadPlayer call below. Each list must follow its own method's parameter
                // order.
                Data = new SaveData(id, manager.GetPlayerName(), manager.GetIconName(), manager.GetWenkeValue(),
                                        manager.GetLikeValue(), manager.GetYishuValue(), manager.GetTiyuValue(),
                                        manager.GetJingjiValue(), manager.GetJisuanjiValue(), manager.GetMoney(),
                                        manager.GetActionPoint(), manager.GetDay(), manager.GetWorkState(), manager.GetWeather(),
                                        time, manager.IsWork, manager.GetBagList(), manager.GetStockList(), manager.PlayerStep,eventManager.SaveEventData());
                mFacade.SaveData(Data);
                Refresh();
                break;

            case 1:
                SaveData saveData = mFacade.LoadData(id);
                manager.CreateOrLoadPlayer(saveData.PlayerName, saveData.Icon, saveData.Wenke, saveData.Yishu,
                                            saveData.Tiyu, saveData.Like, saveData.Jisuanji,
                                            saveData.Jingji, saveData.Money, saveData.ActionPoint,
                                            saveData.Day, saveData.WorkState, saveData.Weather,
                                            saveData.IsWork, saveData.BagList, saveData.StockList,saveData.Step,saveData.EventData);
                Refresh();
                // Every load runs this first PopPanel. When the slot was opened from the start
                // panel, a second pop and a push of MainPanel follow.
                mFacade.PopPanel();
                if(IsStartPanel)
                {
                    mFacade.PopPanel();
                    IsStartPanel = false;
                    mFacade.PushPanel(GameUIPanel.MainPanel);
                }
                // These run after the player is rebuilt, so they use the loaded values. The map is
                // moved before the 2-second fade starts.
                manager.RefreshValue();
                manager.RefreshPlayerData();
                Control_Map.Instance.SetPos();
                mFacade.Fade(2.0f, true);
                break;

        }
    }

    //进入Load界面计数
    public void ButtonClickMode(int index)
    {
        Mode = index;
    }

    public void InjectAction(Action action)
    {
        Refresh = action;
    }
}
