/*
 * Creates, caches and stacks UI panels. OnInit reads the panel-to-prefab paths from UIPath.json,
 * finds the Canvas and its UIPool child, and keeps the Canvas across scene loads. PushUIPanel
 * builds a panel on first use, wires it through InjectAttr and caches it, then shows it and pushes
 * it. PopUIPanel hides the top panel and parks it under UIPool, where it stays cached for reuse.
 * Language broadcasts reach every cached panel, whether it is shown or not.
 */
using Global;
using Global.JsonType;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using View;

namespace Manager
{
    public class UIManager : IBaseManager
    {

        private GameEnum.GameUIPanel _CurrentState;
        private List<LoadUI> UIList;
        /// <summary>
        /// Each panel type has one instance for the manager's lifetime; entries are removed only by
        /// Destroy.
        /// </summary>
        private Dictionary<GameEnum.GameUIPanel, IBaseUI> _DicUIForm = new Dictionary<GameEnum.GameUIPanel, IBaseUI>();
        /// <summary>
        /// The stack can hold the same instance more than once: pushing TipsPanel twice puts it on
        /// the stack twice, and two pops are needed to remove both.
        /// </summary>
        private Stack<IBaseUI> UIStack = new Stack<IBaseUI>();

        private Transform _Pool;
        private GameObject _canvas;
        public UIManager(GameFacade facade) : base(facade)
        {

        }
        #region 字段
        /// <summary>
        /// 当前UI状态
        /// </summary>
        public GameEnum.GameUIPanel CurrentState { get => _CurrentState; set => _CurrentState = value; }

        public GameObject Canvas { get => _canvas; set => _canvas = value; }

        public int GetStackCount()
        {
            return UIStack.Count;
        }
        #endregion

        #region Methods
        public override void OnInit()
        {
            UIList = JsonControl.GetInstance().LoadJsonDataSingle<UIPanelDic>("UIPath.json").UIList;
            Canvas = GameObject.Find("Canvas");
            _Pool = Canvas.transform.Find("UIPool");
            Object.DontDestroyOnLoad(Canvas);
        }

        /// <summary>
        /// 把面板推进栈容器
        /// </summary>
        public IBaseUI PushUIPanel(GameEnum.GameUIPanel Type)
        {
            IBaseUI baseUI = null;

            _DicUIForm.TryGetValue(Type, out baseUI);
            if (baseUI == null)
            {
                string CurrentPathUI = "";
                // The path comes from the first UIList entry whose UIType equals the enum name.
                foreach (var item in UIList)
                {
                    if (item.UIType == System.Enum.GetName(typeof(GameEnum.GameUIPanel), Type))
                    {
                        CurrentPathUI = item.UIPath;
                        break;
                    }
                }
                baseUI = ObjectFactory.GetInstance.InstantiateGameObject(CurrentPathUI, Canvas.transform).GetComponent<IBaseUI>();

                // InjectAttr runs once per panel, at creation, because later pushes take the
                // cached instance.
                baseUI.InjectAttr(mfacade,this);
                baseUI.transform.SetParent(Canvas.transform);
                _DicUIForm.Add(Type, baseUI);
            }
            // CurrentState follows the last push, and PopUIPanel does not change it.
            CurrentState = Type;
            baseUI.Show();
            
            // Re-parenting on every push brings back a panel that an earlier pop moved under
            // UIPool.
            baseUI.transform.SetParent(Canvas.transform);
            UIStack.Push(baseUI);
            return baseUI;
        }

        /// <summary>
        /// 将面板弹出栈容器
        /// </summary>
        public IBaseUI PopUIPanel()
        {
            // Popping an empty stack returns null instead of throwing.
            if (UIStack.Count > 0)
            {
                IBaseUI baseUI = UIStack.Pop();
                baseUI.Hide();
                baseUI.transform.SetParent(_Pool);

                return baseUI;
            }
            else
            {
                return null;
            }
        }

        public override void Destroy()
        {
            // Only the references are cleared; this does not destroy the panel GameObjects.
            _DicUIForm.Clear();
            UIStack.Clear();
        }

        //广播动态文本进行更改
        public void BroadCastLanguageChange()
        {
            foreach (var uiPanel in _DicUIForm)
            {
                uiPanel.Value.LanguageSet();
            }
        }
        public void BoradCastLanguageAttr()
        {
            foreach (var uiPanel in _DicUIForm)
            {
                uiPanel.Value.LanguageAttrJudge();
            }
        }


        #endregion

        #region 弹窗信息展示
        /// <summary>
        /// 简单文本提示
        /// </summary>
        public void ShowTipMessage(int index, int value = 0)
        {
            // Each tip call pushes TipsPanel again, which adds another stack entry for the same
            // instance before the text is set.
            PushUIPanel(GameEnum.GameUIPanel.TipsPanel).GetComponent<TipsPanel>().ShowTipsText(index, value);
        }

        public void ShowTipMessage(int index, int value,GameEnum.AttrType type)
        {
            PushUIPanel(GameEnum.GameUIPanel.TipsPanel).GetComponent<TipsPanel>().ShowTipsText(index, value,type);
        }

        public void ShowEventText(string text)
        {
            PushUIPanel(GameEnum.GameUIPanel.TipsPanel).GetComponent<TipsPanel>().ShowTipsText(text);
        }
        #endregion

        #region 带有选择与事件回调的弹窗
        public void ShowXunWenMessage(int actionValue, UnityAction ut, int index)
        {
            PushUIPanel(GameEnum.GameUIPanel.XunWenPanel).GetComponent<XunWenPanel>().Show(actionValue, ut,  index);
        }

        public void ShowXunWenMessage(UnityAction ut, int index)
        {
            PushUIPanel(GameEnum.GameUIPanel.XunWenPanel).GetComponent<XunWenPanel>().Show(ut,index);
        }
        #endregion
    }
}
