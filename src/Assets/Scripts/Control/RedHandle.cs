using UnityEngine;

namespace Control {
    public class RedHandle : IHandleEvent
    {
	    private int amount;
	    public override void HandleEvent()
        {
            int index = Random.Range(0, mEvent.Count);
            amount = Random.Range(1, 4);
            mEvent[index]();
            mFacade.ShowEventMessage(Language[14].AttrTypeValue[index] + amount);
        }
	    protected override void InitEvent()
	    {
		    mEvent.Add(Event1);
		    mEvent.Add(Event2);
		    mEvent.Add(Event3);
		    mEvent.Add(Event4);
		    mEvent.Add(Event5);
		    mEvent.Add(Event6);
		    mEvent.Add(Event7);
		    mEvent.Add(Event8);
		    mEvent.Add(Event9);
		    mEvent.Add(Event10);
		    mEvent.Add(Event11);
		    mEvent.Add(Event12);
		    mEvent.Add(Event13);
		    mEvent.Add(Event14);
		    mEvent.Add(Event15);
		    mEvent.Add(Event16);
		    mEvent.Add(Event17);
		    mEvent.Add(Event18);
		    mEvent.Add(Event19);
		    mEvent.Add(Event20);
		    mEvent.Add(Event21);
		    mEvent.Add(Event22);
	    }

        private void Event1()
	    {
		     playerManager.TiyuPlus(amount);
	    }
	    private void Event2()
	    {
            playerManager.JisuanjiPlus(amount);
	    }
	    private void Event3()
	    {
            playerManager.JingjiPlus(amount);
        }
	    private void Event4()
	    {
            playerManager.YishuPlus(amount);
	    }
	    private void Event5()
	    {
            playerManager.LikePlus(amount); 
	    }
	    private void Event6()
	    {
            playerManager.WenkePlus(amount);
        }
	    private void Event7()
	    {
		    playerManager.JisuanjiPlus(amount);
            playerManager.YishuPlus(amount);
        }
	    private void Event8()
	    {
		    playerManager.JisuanjiPlus(amount);
            playerManager.TiyuPlus(amount);
        }
	    private void Event9()
	    {
		    playerManager.JisuanjiPlus(amount);
            playerManager.WenkePlus(amount);
        }
	    private void Event10()
	    {
		    playerManager.JisuanjiPlus(amount);
            playerManager.YishuPlus(amount);
        }
	    private void Event11()
	    {
		    playerManager.JisuanjiPlus(amount);
            playerManager.JingjiPlus(amount);

        }
	    private void Event12()
	    {
		    playerManager.LikePlus(amount);
            playerManager.TiyuPlus(amount);
        }
	    private void Event13()
	    {
		    playerManager.WenkePlus(amount);
            playerManager.LikePlus(amount);
        }
	    private void Event14()
	    {
		    playerManager.LikePlus(amount);
            playerManager.YishuPlus(amount);

        }
	    private void Event15()
	    {
		    playerManager.LikePlus(amount);
            playerManager.JingjiPlus(amount);

        }
	    private void Event16()
	    {
		    playerManager.TiyuPlus(amount);
            playerManager.YishuPlus(amount);
        }
	    private void Event17()
	    {
		    playerManager.WenkePlus(amount);
            playerManager.YishuPlus(amount);
        }
	    private void Event18()
	    {
		    playerManager.WenkePlus(amount);
            playerManager.TiyuPlus(amount);
        }
	    private void Event19()
	    {
		    playerManager.JingjiPlus(amount);
            playerManager.YishuPlus(amount);
        }
	    private void Event20()
	    {
		    playerManager.WenkePlus(amount);
            playerManager.JingjiPlus(amount);

        }
	    private void Event21()
	    {
		    playerManager.TiyuPlus(amount);
            playerManager.JingjiPlus(amount);
        }
	    private void Event22()
	    {
            playerManager.JisuanjiPlus(amount);
            playerManager.YishuPlus(amount);
            playerManager.WenkePlus(amount);
            playerManager.LikePlus(amount);
            playerManager.JingjiPlus(amount);
            playerManager.TiyuPlus(amount);
        }
    }
}
