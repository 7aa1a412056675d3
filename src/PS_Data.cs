/*
 * Plain data holders for shop entries, with no validation or logic of their own. RubyPrice,
 * HeartPrice, StarPrice and GeneralPrice are filled through constructors, and GeneralPrice can
 * also take materials and scales afterwards. BillingPurchase and TStorePurchage hold only string
 * fields that callers set directly.
 */
using UnityEngine;
using LitJson;
using P31RestKit;


/// <summary>
/// Fields that a constructor overload does not take keep their defaults. For example,
/// RubyPrice(100, 0.99f, 2) leaves nameEnabled at 0 and strDiscount null.
/// </summary>
public class RubyPrice
{
	public int idPosition;
	public float payment;
	public ICONLEVEL icon;
	public int nameEnabled;
    public string strDiscount;

    public RubyPrice( int _count, float _price, ICONLEVEL _icon )
    {
        this.idPosition = _count;
        this.payment = _price;
		this.icon = _icon;		
	}
	
	/// <summary>
	/// The int is cast to ICONLEVEL without a range check, so a value with no named enum member is
	/// stored unchanged.
	/// </summary>
	public RubyPrice( int _count, float _price, int _icon )
	{
        this.idPosition = _count;
        this.payment = _price;
		this.icon = (ICONLEVEL)_icon;	
	}
	
	public RubyPrice( int _count, float _price, int _icon, int _marketIndex )
	{
        this.idPosition = _count;
        this.payment = _price;
		this.icon = (ICONLEVEL)_icon;
        this.nameEnabled = _marketIndex;
	}

    public RubyPrice(int _count, float _price, int _icon, int _marketIndex, string _strDiscount)
    {
        this.idPosition = _count;
        this.payment = _price;
        this.icon = (ICONLEVEL)_icon;
        this.nameEnabled = _marketIndex;
        this.strDiscount = _strDiscount;
    }
}

public class HeartPrice
{
    public int idPosition;
    public int nameEnabled;
    public ICONLEVEL icon;

    /// <summary>
    /// _count is stored in idPosition and _price in nameEnabled, matching the layout of StarPrice.
    /// </summary>
    public HeartPrice( int _count, int _price, ICONLEVEL _icon )
    {
        this.idPosition = _count;
        this.nameEnabled = _price;
        this.icon = _icon;
    }

}

public class StarPrice
{
    public int idPosition;
    public int nameEnabled;
    public ICONLEVEL icon;
    public string strDiscount;

    /// <summary>
    /// The discount string is stored as given and may be null.
    /// </summary>
    public StarPrice( int _count, int _price, ICONLEVEL _icon, string _discount )
    {
        this.idPosition = _count;
        this.nameEnabled = _price;
        this.icon = _icon;
        this.strDiscount = _discount;
    }

}

public class GeneralPrice
{
    public int idPosition;
    public int nameEnabled;
    public int dataCount;
    public int childLock;
    public ICONLEVEL icon;
    public string itemName;
    
    public string subName;
    public string extraName;
    public Material itemMaterial;
    public Material itemBGMaterial;
    public Vector3 matScale;
    public Vector3 bgMatScale;

    public SGeneralItemInfo generalItemInfo;

    /// <summary>
    /// Arguments map as _item to idPosition, _payment to dataCount, _price to nameEnabled and
    /// _period to childLock. The materials stay null, the scales stay Vector3.zero and
    /// generalItemInfo stays unset until assigned later.
    /// </summary>
    public GeneralPrice( int _item, int _payment, int _price, int _period, ICONLEVEL _icon, string _itemName, string _subName )
    {
        this.idPosition = _item;
        this.dataCount = _payment;
        this.nameEnabled = _price;
        this.childLock = _period;
        this.icon = _icon;
        this.itemName = _itemName;
        this.subName = _subName;
    }

    public GeneralPrice(int _item, int _payment, int _price, int _period, ICONLEVEL _icon, string _itemName)
    {
        this.idPosition = _item;
        this.dataCount = _payment;
        this.nameEnabled = _price;
        this.childLock = _period;
        this.icon = _icon;
        this.itemName = _itemName;
        this.subName = null;
    }

    /// <summary>
    /// mat1 pairs with scale1 and mat2 with scale2, and a later call replaces all four values.
    /// </summary>
    public void SetItemImage( Material mat1, Vector3 scale1, Material mat2, Vector3 scale2 )
    {
        itemMaterial = mat1;
        itemBGMaterial = mat2;
        matScale = scale1;
        bgMatScale = scale2;
    }
}

/// <summary>
/// There is no constructor, so all nine strings are null until assigned.
/// </summary>
public class BillingPurchase
{
    public string idPosition;
    public string nameEnabled;
    public string dataCount;
    public string childLock;
    public string nextQuery;
    public string childFilter;
    public string queryInstance;
    public string lastColor;
    public string lastWindow;
}

public class TStorePurchage
{
    public string idPosition;
    public string nameEnabled;

}
