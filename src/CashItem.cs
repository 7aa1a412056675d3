using UnityEngine;

/// <summary>
/// One row of the item shop's general list (the "GeneralShopItem" prefab that Item's Scroller
/// makes). Item gives each row itself as owner (avq) and the price to show (SetGeneralShop); a
/// press on the row buys that price through the owner.
/// </summary>
public class CashItem : MonoBehaviour
{
	public Item avq;
	GeneralPrice _price;
	UILabel _nameLabel;
	UILabel _priceLabel;
	UITexture _itemTexture;
	UITexture _bgTexture;

	/// <summary>Finds the row's labels and pictures and sends the row's button to BtnProc_Buy.</summary>
	public void Init()
	{
		UILabel[] labels = GetComponentsInChildren<UILabel>();
		_nameLabel = labels.Length > 0 ? labels[0] : null;
		_priceLabel = labels.Length > 1 ? labels[1] : null;
		UITexture[] textures = GetComponentsInChildren<UITexture>();
		_itemTexture = textures.Length > 0 ? textures[0] : null;
		_bgTexture = textures.Length > 1 ? textures[1] : null;
		UIButtonMessage button = GetComponent<UIButtonMessage>();
		button.target = gameObject;
		button.functionName = "BtnProc_Buy";
	}

	/// <summary>Shows genPrice: its name, its price, and its item and background pictures at their scales.</summary>
	public void SetGeneralShop(GeneralPrice genPrice)
	{
		_price = genPrice;
		if (_nameLabel != null)
		{
			_nameLabel.text = genPrice.itemName;
		}
		if (_priceLabel != null)
		{
			_priceLabel.text = genPrice.nameEnabled.ToString();
		}
		if (_itemTexture != null)
		{
			_itemTexture.material = genPrice.itemMaterial;
			_itemTexture.enabled = genPrice.itemMaterial != null;
			_itemTexture.transform.localScale = genPrice.matScale;
		}
		if (_bgTexture != null)
		{
			_bgTexture.material = genPrice.itemBGMaterial;
			_bgTexture.enabled = genPrice.itemBGMaterial != null;
			_bgTexture.transform.localScale = genPrice.bgMatScale;
		}
	}

	void BtnProc_Buy(GameObject obj)
	{
		if (avq != null && _price != null)
		{
			avq.BuyGenItem(_price);
		}
	}
}
