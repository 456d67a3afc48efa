/*
 * Runs in-app purchases from PlayerPrefs values instead of buttons. Each Update reloads
 * BankVisual, coinsStore and numbermoney. Until _canBuy is set it starts the store once and then
 * accepts initialization. After that, a numbermoney code of 15, 32, 16 or 33 buys the 100, 400,
 * 900 or 2000 pack. BuyCallback resets the shared keys and, on success, adds the pack's coins to
 * coinsStore.
 */
using UnityEngine;


public class IW_Test : MonoBehaviour
{
    private bool _canBuy;
    private bool _buying;
	int types;
	int Coins;
	public int BankVisual;
	public void Start ()
	{
		if(PlayerPrefs.GetInt("ConnectAppstore") == 0){
			PlayerPrefs.SetInt("ConnectAppstore", 0);
		}
		else{
			PlayerPrefs.SetInt("ConnectAppstore", 1);
		}
		// ConnectAppstore always ends up 0 after Start, so the first Update calls Init.
		PlayerPrefs.SetInt("ConnectAppstore", 0);

		PlayerPrefs.SetInt("stopbuying", 0);

		PlayerPrefs.SetInt("VisualButtons", 0);
	}
	public void Update()
	{
		BankVisual = PlayerPrefs.GetInt("BankVisual");
		Coins = PlayerPrefs.GetInt("coinsStore");
		types = PlayerPrefs.GetInt("numbermoney");

		if(!_canBuy)
		{
			if(PlayerPrefs.GetInt("ConnectAppstore") == 0)
			{	
				Init();
				PlayerPrefs.SetInt("ConnectAppstore", 1);
			}
			else
			{
				// This branch runs from the frame after Init onward while _canBuy is still false;
				// it sets _canBuy and clears any pending purchase code.
				InitCallback(true);
			}
		}
		else if(!_buying)
		{

			// Buy sets _buying, so later Updates start no new purchase until BuyCallback clears
			// it; numbermoney holds one code, so at most one pack matches.
			if(types == 15)
			{
				Buy(IW_ITEM.BUY_100);

				PlayerPrefs.SetInt("VisualButtons", 0);
			}
			if(types == 32)
			{
				Buy(IW_ITEM.BUY_400);

				PlayerPrefs.SetInt("VisualButtons", 0);
			}
			if(types == 16) //900
			{
				Buy(IW_ITEM.BUY_900);

				PlayerPrefs.SetInt("VisualButtons", 0);
			}
			if(types == 33) //2000
			{
				Buy(IW_ITEM.BUY_2000);
				PlayerPrefs.SetInt("VisualButtons", 0);
			}
		}
	}
	
	private void Init()
	{
		Debug.Log("Init buy items magazine");
		Debug.Log(IW_Purchase.Init(new IW_Purchase.DeferredResultDelegate(InitCallback)));

		PlayerPrefs.SetInt("surebox", 0);
		PlayerPrefs.SetInt("BankVisual", 0);
    	PlayerPrefs.SetInt("stopbuying", 1);
    	PlayerPrefs.SetInt("numbermoney", -1);
		PlayerPrefs.SetInt("boxbank", 0);

		PlayerPrefs.SetInt("VisualButtons", 0);
	}
	
	private void InitCallback( bool result )
	{

		if(result)
		{

			PlayerPrefs.SetInt("VisualButtons", 0);
			PlayerPrefs.SetInt("boxbank", 0);
			if(types == 15)
			{
				types = 0;
				PlayerPrefs.SetInt("numbermoney", types);
			}
			if(types == 32)
			{
				types = 0;
				PlayerPrefs.SetInt("numbermoney", types);
			}
			if(types == 16) //900
			{
				types = 0;
				PlayerPrefs.SetInt("numbermoney", types);
			}
			if(types == 33) //2000
			{
				types = 0;
				PlayerPrefs.SetInt("numbermoney", types);
			}
			
			_canBuy = true;
		}
		else
		{
			PlayerPrefs.SetInt("VisualButtons", 0);
			PlayerPrefs.SetInt("surebox", 0);
			PlayerPrefs.SetInt("BankVisual", 0);
    		PlayerPrefs.SetInt("stopbuying", 1);
    		PlayerPrefs.SetInt("numbermoney", -1);
			PlayerPrefs.SetInt("boxbank", 0);
			// BuyCallback(false) resets the same keys and clears _buying, but _canBuy stays false
			// here.
			BuyCallback(false);
		}
	}
	
	private void Buy(IW_ITEM item)
	{
		_buying = true;

		// With BankVisual at 1, boxbank becomes 2 and errorbank 1, yet the purchase is still
		// requested.
		if(PlayerPrefs.GetInt("BankVisual") == 1)
		{
			PlayerPrefs.SetInt("boxbank", 2);
			PlayerPrefs.SetInt("errorbank", 1);
		}
		Debug.Log(IW_Purchase.BuyItem(item, new IW_Purchase.DeferredResultDelegate(BuyCallback)));
	}
	
	private void BuyCallback(bool result)
	{
		if(!result)
		{

			PlayerPrefs.SetInt("VisualButtons", 0);
			PlayerPrefs.SetInt("surebox", 0);
			PlayerPrefs.SetInt("BankVisual", 0);
    		PlayerPrefs.SetInt("stopbuying", 1);
			PlayerPrefs.SetInt("numbermoney", -1);
			PlayerPrefs.SetInt("boxbank", 0);
			// numbermoney was just set to -1 and is rewritten to 0 only when types held a pack
			// code.
			if(types == 15)
			{
				types = 0;
				PlayerPrefs.SetInt("numbermoney", types);
			}
			if(types == 32)
			{
				types = 0;
				PlayerPrefs.SetInt("numbermoney", types);
			}
			if(types == 16) //900
			{
				types = 0;
				PlayerPrefs.SetInt("numbermoney", types);
			}
			if(types == 33) //2000
			{
				types = 0;
				PlayerPrefs.SetInt("numbermoney", types);
			}
		}
		else
		{
			Debug.Log("Result Buy TRUE");
			PlayerPrefs.SetInt("surebox", 0);
			PlayerPrefs.SetInt("BankVisual", 0);
    		PlayerPrefs.SetInt("stopbuying", 1);
    		PlayerPrefs.SetInt("numbermoney", -1);
			PlayerPrefs.SetInt("boxbank", 0);
			PlayerPrefs.SetInt("VisualButtons", 0);
			if(types == 15)
			{
				Coins+=100;
				types = 0;
				PlayerPrefs.SetInt("numbermoney", types);
			}
			if(types == 32)
			{
				Coins+=400;
				types = 0;
				PlayerPrefs.SetInt("numbermoney", types);
			}
			if(types == 16) //900
			{
				Coins+=900;
				types = 0;
				PlayerPrefs.SetInt("numbermoney", types);
			}
			if(types == 33) //2000
			{
				Coins+=2000;
				types = 0;
				PlayerPrefs.SetInt("numbermoney", types);
			}
			// Coins is the coinsStore value read in the last Update plus the pack, for example 250
			// + 900 = 1150 when types was 16.
			PlayerPrefs.SetInt("coinsStore", Coins);
		}
		// Cleared on both outcomes so Update can act on the next code.
		_buying = false;
	}
}
