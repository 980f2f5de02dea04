/*
 * Binds one study option's data to its UI row and lets the player start studying it after a
 * confirmation.
 */
using Global;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace Control
{
    public class StudyAttr : BaseAttr
    {

        private Text Attr_Name;
        private Text Attr_Point;
        private Text Attr_Money;
        private Text Attr_Add;
        private Button Btn_Study;
        public override void OnInit()
        {
            Attr_Name = UnityTools.FindChildComponent<Text>("Attr_Name",transform);
            Attr_Point = UnityTools.FindChildComponent<Text>("Need_Point", transform);
            Attr_Money = UnityTools.FindChildComponent<Text>("Need_Money", transform);
            Attr_Add = UnityTools.FindChildComponent<Text>("Attr_Add", transform);
            Btn_Study = UnityTools.FindChildComponent<Button>("Btn_Study", transform);
            // OnInit wires the click listener, so it runs once per row; SetAttrValue calls it only
            // when Attr_Name is still unset.
            Btn_Study.onClick.AddListener(OnStudyClick);
        }
        public override void SetAttrValue(JsonType.AttrJson json)
        {
            base.SetAttrValue(json);
            // Finds the child widgets if SetAttrValue runs before OnInit. The texts below are read
            // from AttrJson only after the base call.
            if (!Attr_Name)OnInit();
            Attr_Name.text = AttrJson.AttrName;
            Attr_Point.text = AttrJson.ReduceAction.ToString();
            Attr_Money.text = AttrJson.Money.ToString();
            // Shows the gain range as "min~max"; for example, MinAdd 2 and MaxAdd 5 display "2~5".
            Attr_Add.text = AttrJson.MinAdd + "~" + AttrJson.MaxAdd;
        }
        public void OnStudyClick()
        {
            mFacade.PlayEffectSound(StaticAndConstData.AUDIO_BUTTON_EFFECT);
            // The prompt receives the ReduceAction value. The callback passes the fixed value 5 to
            // AddAttrValue.
            mFacade.ShowXunWenMessage(AttrJson.ReduceAction, () => { AddAttrValue(5); }, 1);
        }




    }
}
