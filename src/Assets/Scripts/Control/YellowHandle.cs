/*
 * Applies a random money or stock event. HandleEvent runs one of 28 registered events and then
 * shows the message at the same index in language entry 11. Events add or take fixed sums, scale
 * money by a percentage, move every stock's value, add shares or set the stock-blocking Xiushi
 * flag. MoneyJudge costs end the game when the player cannot pay.
 */
using Global;
using Global.GameEnum;
using UnityEngine;
using View;

namespace Control {
    public class YellowHandle : IHandleEvent
    {
	    public override void HandleEvent()
        {
            int index = Random.Range(0, mEvent.Count);
            mEvent[index]();
            mFacade.ShowEventMessage(Language[11].AttrTypeValue[index]);
	    }
	    /// <summary>
	    /// Registration order must match the order of the messages in language entry 11, because
	    /// the same index selects both.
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
		    mEvent.Add(Event23);
		    mEvent.Add(Event24);
		    mEvent.Add(Event25);
		    mEvent.Add(Event26);
		    mEvent.Add(Event27);
		    mEvent.Add(Event28);
	    }
	    private void Event1()
	    {
		    playerManager.MoneyAdd(200);
	    }
	    private void Event2()
	    {
		    playerManager.MoneyAdd(1000);
	    }

	    private void Event3()
	    {
		    int money = playerManager.GetMoney();
		    // Gains 2% of current money, truncated: 1234 gives 24.
		    money = (int)(money * 0.02f);
		    playerManager.MoneyAdd(money);
	    }
	    private void Event4()
	    {
		    int money = playerManager.GetMoney();
		    // Loses 10% of current money, truncated: 1234 gives 123.
		    money = (int)(money * 0.1f);
		    playerManager.MoneyMinus(money);
	    }
	    private void Event5()
	    {
		    int money = playerManager.GetMoney();
		    money = (int)(money * 0.1f);
		    playerManager.MoneyAdd(money);
	    }
	    private void Event6()
	    {
            foreach (var stock in playerManager.GetStockList())
            {
                // Each held stock loses a third of its buy value, truncated: 300 falls by 99 to
                // 201. The quotation is set to -0.33.
                stock.BuyMoney -= (int)(stock.BuyMoney * 0.33f);
                stock.Quotation = -0.33f;
            }
        }
	    private void Event7()
	    {
            foreach (var stock in playerManager.GetStockList())
            {
                // Each held stock gains a third of its buy value, truncated: 300 rises by 99 to
                // 399.
                stock.BuyMoney += (int)(stock.BuyMoney * 0.33f);
                stock.Quotation = 0.33f;
            }
        }
	    private void Event8()
	    {
		    playerManager.MoneyMinus(200);
	    }
	    private void Event9()
	    {
            // Setting Xiushi makes Control_EarnPanel.Chaogu refuse the stock panel with message
            // 30.
            eventManager.SetXiushiTarget(1);
            eventManager.Xiushi = true;
        }
	    private void Event10()
	    {
		    playerManager.MoneyAdd(100);
	    }
	    private void Event11()
	    {
            MoneyJudge(50);
        }
	    private void Event12()
	    {
            MoneyJudge(200);
        }
	    private void Event13()
	    {
            playerManager.MoneyAdd(500);

        }
	    private void Event14()
	    {
            MoneyJudge(200);
        }
	    private void Event15()
	    {
            MoneyJudge(500);
        }
	    private void Event16()
	    {
            playerManager.MoneyAdd(1000);
        }
	    private void Event17()
	    {
            // Adds 100 shares only to the first held stock with id 10. It does nothing if the
            // player holds none.
            foreach (var stock in playerManager.GetStockList())
            {
                if (stock.id == 10)
                {
                    stock.Count+=100;
                    return;
                }
            }
        }
	    private void Event18()
	    {
            playerManager.MoneyAdd(1000);

        }
	    private void Event19()
	    {
            MoneyJudge(500);
        }
	    private void Event20()
	    {
            MoneyJudge(200);
        }
	    private void Event21()
	    {
            MoneyJudge(500);
        }
	    private void Event22()
	    {
            MoneyJudge(100);
        }
	    private void Event23()
	    {
            playerManager.MoneyAdd(500);
        }
	    private void Event24()
	    {
            playerManager.MoneyAdd(100);
        }
	    private void Event25()
	    {
            MoneyJudge(500);
        }
	    private void Event26()
	    {
            playerManager.MoneyAdd(300);
        }
	    private void Event27()
	    {
            playerManager.MoneyAdd(200);
        }
	    private void Event28()
	    {
            playerManager.MoneyAdd(500);
        }

	    /// <summary>
	    /// A cost the player cannot cover ends the game: MoneyMinus returning false leads to the
	    /// over panel.
	    /// </summary>
	    private void MoneyJudge(int cost)
	    {
		    if (!playerManager.MoneyMinus(cost))
		    {
                // Pops the current panel first, then pushes the over panel with end value 0.
                mFacade.PopPanel();
                (mFacade.PushPanel(GameUIPanel.OverPanel) as OverPanel).SetEnd(0);
            }
        }
    }
}
