/*
 * Shows a long list through a fixed pool of prefab copies under an offset transform, reusing
 * copies as rows scroll by. Init builds the pool and links each copy to the draggable camera, and
 * SetScrollItem sets the data count and the fill callback. Update turns the camera height into a
 * top row, and Reposition moves pool rows there, calling onShowItem only when a copy gets a new
 * data index.
 */
using UnityEngine;

public class Scroller : MonoBehaviour
{
	public delegate void funcItemEvent( int itemNum, GameObject itemObj);

	private int				_topRow			= 0;
	/// <summary>
	/// Data index each pool copy is showing, or -1 after a refresh until it is assigned.
	/// </summary>
	private int[]			_itemIndex		= new int[16];
	private float			_itemHeight		= 70.0f;
	public GameObject[]		_items			= new GameObject[30];

	private Transform		_tfOffset	= null;
	private GameObject		_tfCamera	= null;
	private UIDraggableCamera _target	= null;

	private int				_columnCount	= 1;
	private int		_itemCount			= 0;
	/// <summary>
	/// X position per column, chosen by pool index modulo the column count.
	/// </summary>
	private float[]			_rowWidth	= new float[2] { -180, 180 };

	public int		maxCount;//배열에 몇개 가지고 있을것인지 최대값.

	public float offsetY			= 0;
	public funcItemEvent onShowItem	= null;
	public funcItemEvent onItemEvent	= null;
	// Use this for initialization
	public bool Init ( string prefabPath, Transform offset,
	                   GameObject cam, int maxCnt, int columnCnt, float[] posX, float itemHeight )
	{
		_itemIndex		= new int[maxCnt];
		_items			= new GameObject[ maxCnt ];

		_tfCamera		= cam;
		_tfOffset		= offset;

		_columnCount	= (int)columnCnt;
		_rowWidth		= posX;
		_itemHeight		= itemHeight;
		maxCount		= maxCnt;

		GameObject goPrefab = gsResources.Load( prefabPath );
		if ( goPrefab == null )
			return false;

		_target = _tfCamera.GetComponent<UIDraggableCamera>();
		_target.rootForBounds = offset;

		for ( int nItemCount = 0; nItemCount < _items.Length; ++nItemCount )
		{
			GameObject item = Instantiate( goPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
			item.transform.parent = _tfOffset;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			item.name = nItemCount.ToString();
			UIDragCamera dragCam = item.GetComponent<UIDragCamera>();
			if ( dragCam != null )
			{
				dragCam.draggableCamera = _target;
			}
			_items[ nItemCount ]		= item;
		}

		return true;
	}

	public void SetScrollItem( int itemListCnt, funcItemEvent funcShowItem)
	{
		_itemCount		= itemListCnt;
		onShowItem		= funcShowItem;
	}

	public int SetDragCamera( string childPath )
	{
		int nVal = 0;

		for ( int nItemCount = 0; nItemCount < _items.Length; ++nItemCount )
		{
			GameObject goTarget = GlobalData.FindChildByPath ( _items[nItemCount].transform, childPath );
			if ( goTarget != null )
			{
				goTarget.GetComponent<UIDragCamera>().draggableCamera = _target;
				++nVal;
			}
		}

		return nVal;
	}

	void Update ()
	{
		// Skips work while the camera is hidden or its bounds root belongs to another scroller
		// sharing it.
		if ( _tfCamera == null
		     || _tfCamera.active == false
		     || _target == null
		     || _target.rootForBounds != _tfOffset )
			return;

		Reposition( false );
	}
	
	private int GetCoulmTop ()
	{
		// Truncated row at the top of the view, e.g. camera y -350, offsetY 0 and height 70 give
		// row 5.
		return (int ) (-(_tfCamera.transform.localPosition.y + offsetY) / _itemHeight);
	}

	public void Reposition ( bool refresh )
	{
		if ( refresh == true )
			Reposition ( 1 );
		else
			Reposition ( 0 );
	}

	public void Reposition ( int refresh )
	{
		int itemNum			= _items.Length;
		int itemRow			= itemNum / _columnCount;

		if ( refresh != 0 )
		{
			for (int i = 0; i < itemNum; ++i )
			{
				_itemIndex[i] = -1;
			}
			_topRow = -1;
		}

		// Without a refresh, recycling is needed only when the data outnumbers the pool.
		if ( _itemCount > itemNum || refresh != 0 )
		{
			int pos				= GetCoulmTop();

			if ( _topRow != pos )
			{
				_topRow = pos;
				for ( int it = 0; it < itemRow; ++it )
				{
					// Pool rows act as a ring: with 10 copies in 2 columns (5 rows) and top row 7,
					// data rows 7 to 11 use pool rows 2, 3, 4, 0, 1, and data row 7 starts at list
					// index 14.
					int cnt = pos + it;
					int panRow		= cnt % itemRow;
					int idList		= cnt * _columnCount;
					int idPan		= panRow * _columnCount;

					if ( idList >= 0 && idList < _itemCount )
						SetPanelRow ( idList, idPan, -cnt * _itemHeight );
				}

				if ( refresh != 0 )
				{
					// Copies left unassigned by a refresh, such as those past the end of a short
					// list, are hidden.
					for ( int it = 0; it < itemNum; ++it )
					{
						if ( _itemIndex [ it ] < 0 )
						{
							if ( _items[ it ].active )
								_items[ it ].SetActiveRecursively( false );
						}
					}
				}
			}
		}
	}

	void SetPanelRow(int ListNum, int PanNum, float PosY )
	{
		for (int nCount = ListNum; nCount < ListNum + _columnCount; ++PanNum, ++nCount)
		{
			if (PanNum >= _items.Length || PanNum < 0)
				break;

			// This copy already shows this index, so the callback is not run again.
			if (_itemIndex[PanNum] == nCount && _items[PanNum].active)
				continue;

			// A final row can be partly filled, and its columns past the data count are hidden.
			if (nCount < _itemCount)
			{
				Vector3 qtemp		= _items[PanNum].transform.localPosition;
				qtemp.x				= _rowWidth[ PanNum % _columnCount ];
				_items[PanNum].transform.localPosition = new Vector3( qtemp.x, PosY,qtemp.z);

				if ( onShowItem != null )
					onShowItem( nCount, _items[PanNum] );

				_itemIndex[PanNum] = nCount;
				if (!_items[PanNum].active)
					_items[PanNum].SetActiveRecursively(true);
			}
			else if (_items[PanNum].active)
			{
				_items[PanNum].SetActiveRecursively(false);
			}
		}
	}
	
}
