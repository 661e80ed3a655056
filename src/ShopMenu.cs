using UnityEngine;

/// <summary>
/// The shop: MenuManager.itemIds with their store prices. A consumable item credits gems[i] gems;
/// the one that is not consumable is the premium pack, credited as a restore is.
/// </summary>
public class ShopMenu : MonoBehaviour {
	public MenuManager menu;
	public UILabel[] priceLabels = new UILabel[4];
	public int[] gems = new int[4];
	private int buying;
	private string filename = "Bass.txt";

	public void Init(){
		for(int i = 0; i < menu.itemIds.Length; i++){
			priceLabels[i].text = PS_SingletonBehaviour<PS_Plugin>.Instance.GetItemData(menu.itemIds[i]).price;
		}
	}

	public void OnBuy(int num){
		if(MenuManager.currentState == MenuState.AddCoin && menu.isBtnEnabled){
			menu.ButtonSoundEnter();
			buying = num;
			PS_SingletonBehaviour<PS_Plugin>.Instance.Purchase(menu.itemIds[num], OnPurchased);
		}
	}

	private void OnPurchased(string log, bool isSuccess){
		if(!isSuccess){
			menu.scroll.ScrollOneshot("WorningsPurchaseFailed");
			return;
		}
		if(!PS_SingletonBehaviour<PS_Plugin>.Instance.IsConsumable(menu.itemIds[buying])){
			menu.OnRestore(log, true);
			return;
		}
		ES2.Save<int>(ES2.Load<int>(filename + "?tag=gemNums") + gems[buying], filename + "?tag=gemNums");
		menu.OnGettedSound();
		// A negative consumption counts the gems up.
		menu.SetGemGradually(-gems[buying]);
	}

	public void OnClose(){
		if(MenuManager.currentState == MenuState.AddCoin && menu.isBtnEnabled){
			menu.ButtonSoundCancel();
			menu.isBtnEnabled = false;
			menu.OnShopClose();
		}
	}
}
