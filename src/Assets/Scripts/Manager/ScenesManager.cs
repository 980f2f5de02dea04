/*
 * Fades a full-screen Image found by the name FadeBackground, which OnInit looks up and hides;
 * OnInit must run before Fade.
 */
using Global;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Manager
{
    public class ScenesManager : IBaseManager
    {
        private Image FadeImage;
        public ScenesManager(GameFacade facade) : base(facade)
        {
            
        }

        public override void OnInit()
        {
            FadeImage = GameObject.Find("FadeBackground").GetComponent<Image>();
            FadeImage.gameObject.SetActive(false);
        }

        public void Fade(float EffectTime=2, bool FadeIn=true)
        {
            
            // Moving the image to the last sibling draws it above the other children of its
            // parent.
            FadeImage.transform.SetAsLastSibling();
            var FadeStart = 0; var FadeEnd = 1;
            if (FadeIn == false)
            {
                FadeStart = 1;
                FadeEnd = 0;
            }
            FadeImage.gameObject.SetActive(true);
            // Alpha is set to FadeEnd and tweened to FadeStart. With FadeIn true the image starts
            // opaque at 1 and clears to 0 over EffectTime seconds; with false it goes from 0 to 1.
            // In both cases the image is hidden when the tween completes.
            FadeImage.color = new Color(FadeImage.color.r, FadeImage.color.g, FadeImage.color.b,FadeEnd);
            FadeImage.DOFade(FadeStart, EffectTime).OnComplete(()=> {
                FadeImage.gameObject.SetActive(false);
            });
        }
    }
}
