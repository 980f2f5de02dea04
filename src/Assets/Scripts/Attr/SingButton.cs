/*
 * A pooled button for a timed tap. It grows in and shrinks out while a score counts up and then
 * down. Each enable resets the score and starts the scale coroutine again. A click reports the
 * current score to Click and returns the object to pool 3. If the animation ends first, the object
 * goes back to the pool and NoClick is called. SetCallBack must be called before the button is
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Global;
using Manager;

public class SingButton : MonoBehaviour
{
    private Button Btn_Self;

    private UnityEngine.Events.UnityAction<int> Click;
    private UnityEngine.Events.UnityAction NoClick;

    private int Point;

    private void Start()
    {
        Btn_Self = GetComponent<Button>();
        Btn_Self.onClick.AddListener(OnClick);
    }

    private void OnEnable()
    {
        Point = 0;
        transform.localScale = Vector3.zero;
        StartCoroutine(ScaleAdd());
    }

    private IEnumerator ScaleAdd()
    {
        float scale = 0;
        while (scale < 1.5f)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            scale += Time.deltaTime;
            transform.localScale = new Vector3(scale, scale,scale);
            // The score goes up by one per step, capped at 100, while the button grows to 1.5. It
            // goes down by one per step, floored at 0, while it shrinks at twice the speed. So a
            // tap near the peak scores highest.
            Point++;
            if(Point >= 100)
            {
                Point = 100;
            }
        }
        yield return new WaitForSeconds(0.5f);
        while (scale > 0)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            scale -= Time.deltaTime * 2;
            transform.localScale = new Vector3(scale, scale, scale);
            Point--;
            if(Point <= 0)
            {
                Point = 0;
            }
        }
        Xiaoshi();
    }

    public void SetCallBack(UnityEngine.Events.UnityAction<int> click, UnityEngine.Events.UnityAction noclick)
    { 
        NoClick = noclick;
        Click = click;
    }

    private void OnClick()
    {
        GameFacade._Instance.PlayEffectSound(StaticAndConstData.AUDIO_SING_TOUCH);
        Click(Point);
        GameObjectPool._Instance.ReturnPool(3, this.gameObject);
    }

    private void Xiaoshi()
    {
        GameObjectPool._Instance.ReturnPool(3, this.gameObject);
        NoClick();
    }
}
