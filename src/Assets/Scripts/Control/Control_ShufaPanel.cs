/*
 * Runs a calligraphy-matching game. InitTarget gives a target text a random shadow offset, font
 * size, colour and bold/italic style. The player moves sliders that restyle a second text live to
 * copy it. OnSubmitClick turns the differences between slider and target values into points lost
 * from 100. It then scales a base pay of 200 by the remaining points and an item multiplier, and
 * pays the player. The compare button slides both texts to the centre and back. OnDisable resets
 * the sliders, the player's text and the score, then rolls a new target for the next visit.
 */
using Global;
using Global.JsonType;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Control
{
    public class Control_ShufaPanel : BaseControl
    {
        View.ShufaPanel shufaPanel;

        int RandomShadow;

        int RandomSize;

        bool IsBold;

        bool IsItalic;

        float R;

        float G;

        float B;

        /// <summary>
        /// Text is the player's editable copy, and Target is the randomly styled text to match.
        /// </summary>
        Text Text;
        Text Target;

        Slider Sli_Size;

        Slider Sli_I;

        Slider Sli_Bold;

        Slider Sli_Shadow;

        Slider Sli_Red;

        Slider Sli_Green;

        Slider Sli_Blue;

        /// <summary>
        /// True while both texts are moved to the centre for comparison.
        /// </summary>
        bool Duibi;

        Vector3 OriginialTextPos;
        Vector3 OriginalTargetPos;

        /// <summary>
        /// Money and Point are reduced in place by OnSubmitClick and are restored to 200 and 100
        /// only in OnDisable.
        /// </summary>
        int Money = 200;

        int Point = 100;

        /// <summary>
        /// Pay multiplier from held items, set by AddCal at submit.
        /// </summary>
        float Add = 1;

        #region 生命周期

        public override void OnStart()
        {
            shufaPanel = GetComponent<View.ShufaPanel>();

            Sli_Size = UnityTools.FindChildComponent<Slider>("Sli_Size",transform);
            Sli_I = UnityTools.FindChildComponent<Slider>("Sli_I", transform);
            Sli_Bold = UnityTools.FindChildComponent<Slider>("Sli_Bold",transform);
            Sli_Shadow=UnityTools.FindChildComponent<Slider>("Sli_Shadow",transform);
            Sli_Red = UnityTools.FindChildComponent<Slider>("Sli_R",transform);
            Sli_Green = UnityTools.FindChildComponent<Slider>("Sli_G",transform);
            Sli_Blue = UnityTools.FindChildComponent<Slider>("Sli_B",transform);

            InitTarget();

            InitSlider();

            mFacade.ShowMessagePanel(22);
        }

        #endregion

        #region Button

        public void OnSubmitClick()
        {
            mFacade.PlayEffectSound(GameEnum.EffectClip.Button);

            // Shadow and size lose one point per unit of difference, e.g. a target size of 70
            // against a slider at 60 costs 10.
            int shadowLoss = (int)Mathf.Abs(RandomShadow - Sli_Shadow.value);
            int sizeLoss = (int)Mathf.Abs(RandomSize - Sli_Size.value);
            int italicLoss = 0;
            int boldLoss = 0;

            // Bold and italic are penalised only when the target has them. The cast happens before
            // the multiply, so a slider at 0 costs 10 and a slider at 1 costs 0. A bold slider on
            // a non-bold target costs nothing.
            if (IsBold)
            {
                boldLoss = (int)Mathf.Abs(1 - Sli_Bold.value) * 10;
            }
            if (IsItalic)
            {
                italicLoss = (int)Mathf.Abs(1 - Sli_I.value) * 10;
            }

            int redLoss = 0;
            int blueLoss = 0;
            int greenLoss = 0;

            // Colour channels range from 0 to 1, so the rounded difference is 0 or 1 and each
            // channel costs 0 or 5. A difference above 0.5 costs 5.
            redLoss = (int)Mathf.Round(Mathf.Abs(R - Sli_Red.value)) * 5;
            blueLoss = (int)Mathf.Round(Mathf.Abs(B - Sli_Blue.value)) * 5;
            greenLoss = (int)Mathf.Round(Mathf.Abs(G - Sli_Green.value)) * 5;

            Point = Point - shadowLoss - sizeLoss - boldLoss - italicLoss- redLoss - greenLoss - blueLoss;

            AddCal();

            // Example: losses of 5 for shadow, 10 for size and 10 for bold leave 75 points. With
            // no item, Add is 1 and the pay is 200 * 0.75 = 150. With the strongest item it is
            // 300.
            Money = (int)(Money * (Point / 100f)*Add);

            // Losses can exceed 100, which makes both values negative. They are then clamped to
            // zero, so MoneyAdd never receives a negative amount.
            if(Money < 0)
            {
                Money = 0;
                Point = 0;
            }

            shufaPanel.SetReuslt(Point, Money);

            mPlayerManager.MoneyAdd(Money);

        }

        public void OnDuibiClick()
        {
            mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
            // Moves only the x coordinate to 0 over one second, keeping y and z, so the texts meet
            // in the middle. The next click returns them to the positions stored by InitTarget.
            if (Duibi == true)
            {
                Target.rectTransform.DOLocalMove(OriginalTargetPos, 1);
                Text.rectTransform.DOLocalMove(OriginialTextPos, 1);
                Duibi = false;
            }
            else
            {
                Target.rectTransform.DOLocalMove(new Vector3(0, OriginalTargetPos.y, OriginalTargetPos.z), 1.0f);
                Text.rectTransform.DOLocalMove(new Vector3(0, OriginialTextPos.y, OriginialTextPos.z), 1.0f);
                Duibi = true;
            }
        }

        #endregion

        private void InitTarget()
        {
            Target = shufaPanel.AttrTarget();

            Text = shufaPanel.AttrText();

            // The original positions are captured here, before any comparison move.
            OriginalTargetPos = Target.rectTransform.localPosition;

            OriginialTextPos = Text.rectTransform.localPosition;

            // ReturnRandom includes max, so the shadow ranges from -5 to 5 and the size from 50 to
            // 90.
            RandomShadow = ReturnRandom(-5, 5);

            RandomSize = ReturnRandom(50, 90);

            InitColor();

            IsBold = RandomBool();

            IsItalic = RandomBool();

            if (IsBold == true && IsItalic == true)
            {
                Target.fontStyle = FontStyle.BoldAndItalic;
            }
            else if (IsBold == true)
            {
                Target.fontStyle = FontStyle.Bold;
            }
            else if (IsItalic == true)
            {
                Target.fontStyle = FontStyle.Italic;
            }
            else
            {
                Target.fontStyle = FontStyle.Normal;
            }

            // The shadow distance uses the same value on both axes, as OnShadowSlider does for the
            // player's text.
            Target.GetComponent<Shadow>().effectDistance = new Vector2(RandomShadow, RandomShadow);

            Target.fontSize = RandomSize;

            Target.color = new Color(R, G, B);
        }

        private void InitSlider()
        {
            Sli_Size.onValueChanged.AddListener(OnSizeSlider);
            Sli_Shadow.onValueChanged.AddListener(OnShadowSlider);
            Sli_Bold.onValueChanged.AddListener(OnBoldSlider);
            Sli_I.onValueChanged.AddListener(OnItalicSlider);
            Sli_Red.onValueChanged.AddListener(OnRSlider);
            Sli_Green.onValueChanged.AddListener(OnGSlider);
            Sli_Blue.onValueChanged.AddListener(OnBSlider);
        }

        private void OnSizeSlider(float value)
        {
            Text.fontSize = ((int)Sli_Size.value);
        }

        private void OnItalicSlider(float value)
        {
            // Both style handlers compute the style from both sliders, so moving either one gives
            // the combined style. Any value above 0 counts as on.
            Text.fontStyle = Sli_Bold.value > 0 ? Sli_I.value > 0 ? FontStyle.BoldAndItalic : FontStyle.Bold : Sli_I.value > 0 ? FontStyle.Italic : FontStyle.Normal;
        }

        private void OnBoldSlider(float value)
        {
            Text.fontStyle = Sli_Bold.value > 0 ? Sli_I.value > 0 ? FontStyle.BoldAndItalic : FontStyle.Bold : Sli_I.value > 0 ? FontStyle.Italic : FontStyle.Normal;
        }

        private void OnShadowSlider(float value)
        {
            Text.GetComponent<Shadow>().effectDistance = new Vector2(Sli_Shadow.value, Sli_Shadow.value);
        }

        private void OnRSlider(float value)
        {
            // Each colour handler replaces one channel, keeps the other two and forces alpha to 1.
            Text.color = new Color(Sli_Red.value,Text.color.g, Text.color.b, 1);
        }

        private void OnGSlider(float value)
        {
            Text.color = new Color(Text.color.r, Sli_Green.value, Text.color.b, 1);
        }

        private void OnBSlider(float value)
        {
            Text.color = new Color(Text.color.r, Text.color.g, Sli_Blue.value, 1);
        }

        private void InitColor()
        {
            R = Random.Range(0f, 1f);

            G = Random.Range(0f, 1f);

            B = Random.Range(0f, 1f);
        }

        private int ReturnRandom(int min,int max)
        {
            // Random.Range with ints excludes the upper bound, hence max + 1.
            return Random.Range(min,max+1);
        }

        private bool RandomBool()
        {
            // The range 0 to 100 gives 101 outcomes: 51 yield false and 50 yield true.
            return Random.Range(0,101) <= 50 ? false : true;
        }

        private void AddCal()
        {
            // Checks the strongest item first. With none held, Add returns to 1.
            if (mPlayerManager.ItemCheck((int)BonusItem.ItemId.ShufaCiD)) { Add = 2; return; }
            if (mPlayerManager.ItemCheck((int)BonusItem.ItemId.Shufac)) { Add = 1.5f; return; }
            if (mPlayerManager.ItemCheck((int)BonusItem.ItemId.Shufab)) { Add = 1.2f; return; }

            Add = 1.0f;
        }

        private void OnDisable()
        {
            Money = 200;
            RandomShadow = 0;
            Point = 100;
            RandomSize = 0;
            R = 0;
            G = 0;
            B = 0;
            IsBold = false;
            IsItalic = false;
            // Setting a slider value fires its onValueChanged listeners when the value changes,
            // which restyles Text. Text is then also set explicitly to the same defaults.
            Sli_Shadow.value = 0;
            Sli_Bold.value = 0;
            Sli_I.value = 0;
            Sli_Red.value = 0;
            Sli_Green.value = 0;
            Sli_Blue.value = 0;
            Sli_Size.value = 50;
            Text.color = Color.black;
            Text.fontSize = 50;
            Text.fontStyle = FontStyle.Normal;
            Add = 1.0f;
            // A new target is rolled now, so the next opening shows a fresh puzzle.
            InitTarget();
        }
    }
}
