/*
 * Button-driven form of the same purchase flow: OnGUI shows an Init button until IW_Purchase
 * reports success, then four buy buttons, and a status label while initializing or buying. A
 * failed init clears _initializing but leaves _canBuy false, so the Init button returns.
 */
using UnityEngine;

public class IW_Tests : MonoBehaviour
{
    private bool _initializing;
    private bool _canBuy;
    private bool _buying;
	
	public void OnGUI()
	{
		if(!_canBuy)
		{
			if(!_initializing)
			{
				if(GUI.Button(new Rect(10, 10, 300, 40), "Init"))
				{
					Init();
				}
			}
			else
			{
				GUI.Label(new Rect(10, 210, 300, 40), "Initializing...");
			}
		}
		else if(!_buying)
		{
			if(GUI.Button(new Rect(10, 10, 300, 40), "Buy 100"))
			{
				Buy(IW_ITEM.BUY_100);
			}
			if(GUI.Button(new Rect(10, 60, 300, 40), "Buy 400"))
			{
				Buy(IW_ITEM.BUY_400);
			}
			if(GUI.Button(new Rect(10, 110, 300, 40), "Buy 900"))
			{
				Buy(IW_ITEM.BUY_900);
			}
			if(GUI.Button(new Rect(10, 160, 300, 40), "Buy 2000"))
			{
				Buy(IW_ITEM.BUY_2000);
			}
		}
		else
		{
			GUI.Label(new Rect(10, 210, 300, 40), "Buying...");
		}
	}
	
	private void Init()
	{
		_initializing = true;
		
		Debug.Log(IW_Purchase.Init(new IW_Purchase.DeferredResultDelegate(InitCallback)));
	}
	
	private void InitCallback( bool result )
	{
		if(result)
		{
			_canBuy = true;
		}
		
		_initializing = false;
	}
	
	private void Buy(IW_ITEM item)
	{
		_buying = true;
		
		Debug.Log(IW_Purchase.BuyItem(item, new IW_Purchase.DeferredResultDelegate(BuyCallback)));
	}
	
	private void BuyCallback(bool result)
	{
		// The result is ignored; success and failure both bring the buy buttons back.
		_buying = false;
	}
}
