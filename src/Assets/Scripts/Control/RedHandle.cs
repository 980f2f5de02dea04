/*
 * Applies a random stat-loss event. HandleEvent picks one registered event, draws a loss r from 1
 * to 3, runs the event and then shows the message at the same index in language entry 14 with r
 * appended.
 */
using UnityEngine;

namespace Control {
    public class RedHandle : IHandleEvent
    {
	    private int r;
	    public override void HandleEvent()
        {
            // The int overload excludes the upper bound, so the index is always a valid position
            // in mEvent.
            int index = Random.Range(0, mEvent.Count);
            // Must be set before the event runs, because every event reads r.
            r = Random.Range(1, 4);
            mEvent[index]();
            mFacade.ShowEventMessage(Language[14].AttrTypeValue[index] + r);
        }
	    /// <summary>
	    /// Registration order must match the order of the messages in language entry 14, because
	    /// one index selects both.
	    /// </summary>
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

        /// <summary>
        /// Events 1 to 6 each lower a single stat by r. Events 7 to 21 each lower two stats.
        /// </summary>
        private void Event1()
	    {
		     playerManager.TiyuMinus(r);
	    }
	    private void Event2()
	    {
            playerManager.JisuanjiMinus(r);
	    }
	    private void Event3()
	    {
            playerManager.JingjiMinus(r);
        }
	    private void Event4()
	    {
            playerManager.YishuMinus(r);
	    }
	    private void Event5()
	    {
            playerManager.LikeMinus(r); 
	    }
	    private void Event6()
	    {
            playerManager.WenkeMinus(r);
        }
	    private void Event7()
	    {
		    playerManager.JisuanjiMinus(r);
            playerManager.YishuMinus(r);
        }
	    private void Event8()
	    {
		    playerManager.JisuanjiMinus(r);
            playerManager.TiyuMinus(r);
        }
	    private void Event9()
	    {
		    playerManager.JisuanjiMinus(r);
            playerManager.WenkeMinus(r);
        }
	    private void Event10()
	    {
		    playerManager.JisuanjiMinus(r);
            playerManager.YishuMinus(r);
        }
	    private void Event11()
	    {
		    playerManager.JisuanjiMinus(r);
            playerManager.JingjiMinus(r);

        }
	    private void Event12()
	    {
		    playerManager.LikeMinus(r);
            playerManager.TiyuMinus(r);
        }
	    private void Event13()
	    {
		    playerManager.WenkeMinus(r);
            playerManager.LikeMinus(r);
        }
	    private void Event14()
	    {
		    playerManager.LikeMinus(r);
            playerManager.YishuMinus(r);

        }
	    private void Event15()
	    {
		    playerManager.LikeMinus(r);
            playerManager.JingjiMinus(r);

        }
	    private void Event16()
	    {
		    playerManager.TiyuMinus(r);
            playerManager.YishuMinus(r);
        }
	    private void Event17()
	    {
		    playerManager.WenkeMinus(r);
            playerManager.YishuMinus(r);
        }
	    private void Event18()
	    {
		    playerManager.WenkeMinus(r);
            playerManager.TiyuMinus(r);
        }
	    private void Event19()
	    {
		    playerManager.JingjiMinus(r);
            playerManager.YishuMinus(r);
        }
	    private void Event20()
	    {
		    playerManager.WenkeMinus(r);
            playerManager.JingjiMinus(r);

        }
	    private void Event21()
	    {
		    playerManager.TiyuMinus(r);
            playerManager.JingjiMinus(r);
        }
	    /// <summary>
	    /// Lowers all six stats by r, so r = 3 costs 18 points in total.
	    /// </summary>
	    private void Event22()
	    {
            playerManager.JisuanjiMinus(r);
            playerManager.YishuMinus(r);
            playerManager.WenkeMinus(r);
            playerManager.LikeMinus(r);
            playerManager.JingjiMinus(r);
            playerManager.TiyuMinus(r);
        }
    }
}
