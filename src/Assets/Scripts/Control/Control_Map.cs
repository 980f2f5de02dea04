/*
 * Drives the dice roll on the board map. A button press hides the button, shows a quick rolling
 * number, moves the star marker step by step around the grid ring, and then fires any event
 * handler on the tile where it stops. The player's position lives in the player manager's
 * PlayerStep. Button visibility follows eventManager.BtnShow, and ResetButton is registered with
 * the event manager so that manager can refresh the button later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace Control
{
    public class Control_Map : BaseControl
    {
        /// <summary>
        /// Assigned on each enable, so it refers to the most recently enabled instance.
        /// </summary>
        public static Control_Map Instance;
        public List<Image> Grids;
        private Image Star;
        private Button Btn_Random;
        private Text Txt_Num;
        private Manager.EventManager eventManager;
        private void OnEnable()
        {
            Instance = this;
        }
        void Start()
        {
            Star = Global.UnityTools.FindChildComponent<Image>("Star", this.transform);
            Txt_Num = Global.UnityTools.FindChildComponent<Text>("Num_Point",this.transform);
            Btn_Random = Global.UnityTools.FindChildComponent<Button>("Btn_Random", this.transform);
            Btn_Random.onClick.AddListener(OnRandomClick);
            Txt_Num.gameObject.SetActive(false);
            eventManager = mFacade.GetEventManager();
            // Hands ResetButton to the event manager so that changes to BtnShow made elsewhere can
            // be reflected on the button.
            eventManager.InjectAction(ResetButton);
        }

        #region 按钮
        /// <summary>
        /// Clearing BtnShow before ResetButton makes ResetButton hide the roll button, so no second
        /// roll can start while the star moves.
        /// </summary>
        private void OnRandomClick()
        {eventManager.SetBtnShow(false);
            mFacade.PlayEffectSound(Global.StaticAndConstData.AUDIO_RANDOM_CLICK);
            ResetButton();
            StartCoroutine(Move());
        }
        #endregion

        #region 协程
        IEnumerator Move()
        {
            int steps = Random.Range(1, 7);
            // Started without waiting, so the number display and the movement run concurrently.
            StartCoroutine(NumChange(steps));

            for (int i = 1; i <= steps; i++)
            {
                mPlayerManager.PlayerStep += 1;
                // Wraps the position around the ring. With 10 grids, position 8 and a roll of 4
                // visits 9, 0, 1, 2.
                mPlayerManager.PlayerStep %= Grids.Count;
                Star.transform.DOMove(Grids[mPlayerManager.PlayerStep].transform.position, 0.5f);
                // Waiting the same 0.5 s as the tween lets each hop finish before the next starts.
                yield return new WaitForSeconds(0.5f);
            }
            // Only grids with an IHandleEvent subclass attached trigger an event; on other grids
            // the roll ends with nothing further happening.
            var handle = Grids[mPlayerManager.PlayerStep].GetComponent<IHandleEvent>();
            if (handle != null)
            {
                handle.HandleEvent();
            }
        }
        /// <summary>
        /// Cycles 1 through 6 at 0.05 s each, then shows the real roll for 0.5 s (about 0.8 s in
        /// total) before hiding the text.
        /// </summary>
        IEnumerator NumChange(int point)
        {
            Txt_Num.gameObject.SetActive(true);
            Txt_Num.text = 1.ToString();
            yield return new WaitForSeconds(0.05f);
            Txt_Num.text = 2.ToString();
            yield return new WaitForSeconds(0.05f);
            Txt_Num.text = 3.ToString();
            yield return new WaitForSeconds(0.05f);
            Txt_Num.text = 4.ToString();
            yield return new WaitForSeconds(0.05f);
            Txt_Num.text = 5.ToString();
            yield return new WaitForSeconds(0.05f);
            Txt_Num.text = 6.ToString();
            yield return new WaitForSeconds(0.05f);
            Txt_Num.text = point.ToString();
            yield return new WaitForSeconds(0.5f);
            Txt_Num.gameObject.SetActive(false);
        }
        #endregion

        #region 重置
        public void ResetButton()
        {
            Btn_Random.gameObject.SetActive(eventManager.BtnShow);
        }
        public void SetPos()
        {
            // Looks up the child components itself when Start has not run yet, so SetPos also
            // works if called first.
            if (!Star)
            {
                Star = Global.UnityTools.FindChildComponent<Image>("Star", this.transform);
                Txt_Num = Global.UnityTools.FindChildComponent<Text>("Num_Point", this.transform);
                Btn_Random = Global.UnityTools.FindChildComponent<Button>("Btn_Random", this.transform);
                Txt_Num.gameObject.SetActive(false);
                eventManager = mFacade.GetEventManager();
                mPlayerManager = mFacade.GetPlayerManager();

            }
            // Snaps by local position without a tween, unlike Move, which tweens to world
            // positions.
            Star.transform.localPosition = Grids[mPlayerManager.PlayerStep].transform.localPosition;
        }
        #endregion
    }
}
