/// <summary>
/// One gift/clothing item row as the present boxes list, sort and show it (prices per rental
/// period, texture and voice paths, sort keys).
/// </summary>
public class SItemInfo
{
	public int idPosition;          // item code
	public string nameEnabled;      // thumbnail path
	public string dataCount;
	public string childLock;        // first period price / days
	public string nextQuery;        // second period price
	public string childFilter;      // third period price
	public int queryInstance;       // cash item index
	public string lastWindow;       // style title
	public string lastColor;        // style info
	public string nextContainer;    // link or profile of the style item
	public string dlc;              // shown name
	public int dld;                 // payment kind
	public int dle;                 // period
	public bool dli;
	public bool dlj;
	public string dlk;              // style texture path
	public int itemID;
	public string itemName;
	public int itemCategory;
	public int bonusIcon;
	public int deltaMin;
	public int price;
	public int priceSilver;
	public int priceGold;
	public string priceCash;
}
