/*
 * Eases a character view's zoom toward a target and places an icon and a name tag from that zoom,
 * while reading mouse or first-touch input. Start finds the scene objects by name, Update moves
 * zoom toward targetZoom and calls UpdateAvata, and LateUpdate turns a double tap into
 * AvataTouchMotion and a vertical swipe on the left half of the screen into a new targetZoom.
 */
using UnityEngine;

public class AvataControl : MonoBehaviour
{
	public enum eAvataMODE
	{
		Free,
		Normal,
		ZoomIn,
	};

	private GameObject			 iconObject;
	public GameObject nameGroup;
	public Vector3				 iconZoomOffset = new Vector3( 0f, 0.3f, 0f );
	public Vector3				 iconBaseOffset = new Vector3( -0.5f, -0.25f, 0.1f );
	public Vector3				 nameScaleBase = new Vector3( 0.1f, 0.05f, 0.05f );
	public Vector3				 nameBaseOffset = new Vector3( -5f, -0.17f, 0.1f );
	public Vector3				 nameZoomOffset = new Vector3( 0.1f, 0f, 0f );
	public Vector3				 nameFixedOffset = new Vector3( 45f, 90f, -21f );
	public float				zoom;
	public float				targetZoom;
	private float				 lastTouchTime;
	private float				 lastMotionTime;
	private Camera				 mainCamera;
	private Touch				 currentTouch;
	public BoxCollider			 boundary;
	private float				 savedZoom;
	private eAvataMODE			 currentMode = eAvataMODE.Free;
	private CharacterData		 characterData;
	public float				 nextMotionTime;
	public bool					 swipeZoomEnabled = true;
	private CharRot				 charRot;
	private Vector2				 touchStartPos;
	/// <summary>
	/// Touch being tracked for release; -1 when the press came from the mouse.
	/// </summary>
	private int					 touchIndex = 0;
	void Start()
	{
		// Same value SetMode uses for Normal; Update eases zoom toward it.
		targetZoom = 0.4f;
		savedZoom = targetZoom;
		iconObject = GameObject.Find( "chPautItem" );
		nameGroup = GameObject.Find( "chNameGroup" );
		mainCamera = GameObject.Find( "MainCamera" ).camera;
		boundary = GameObject.Find( "AvataBoundary" ).GetComponent<BoxCollider>();
		charRot = base.GetComponent<CharRot>();
	}
	public void SetZoomFixed( float pos )
	{
		// Setting zoom and target together leaves Update nothing to ease, so the layout jumps at
		// once.
		zoom = pos;
		targetZoom = pos;
		UpdateAvata();
	}
	private void UpdateAvata()
	{
		//アイコン位置
		Vector3 iconPos = iconZoomOffset * zoom + iconBaseOffset;
		iconObject.transform.localPosition = iconPos;
		//ネームタグ位置
		Vector3 nameScale = nameScaleBase * ( 0.5f + ( zoom * 0.35f ) );
		Vector3 namePos = nameZoomOffset * zoom + nameFixedOffset + nameBaseOffset;
		if ( nameGroup != null ) {
			nameGroup.transform.localScale = nameScale;
			nameGroup.transform.localPosition = namePos;
		}
	}
	void Update()
	{
		// Each frame covers a fixed fraction of the remaining gap, with a 0.0001 floor so it
		// finishes and a clamp so it never overshoots; with fixedDeltaTime 0.02, rate is 0.1 and
		// zoom 0.4 heading to 1 becomes 0.46.
		float rate = Time.fixedDeltaTime * 5f;
		if ( zoom < targetZoom ) {
			float step = ( targetZoom - zoom ) * rate;
			if ( step < 0.0001f ) {
				step = 0.0001f;
			}
			zoom += step;
			if ( zoom > targetZoom ) {
				zoom = targetZoom;
			}
			UpdateAvata();
		}
		else if ( zoom > targetZoom ) {
			float step = ( zoom - targetZoom ) * rate;
			if ( step < 0.0001f ) {
				step = 0.0001f;
			}
			zoom -= step;
			if ( zoom < targetZoom ) {
				zoom = targetZoom;
			}
			UpdateAvata();
		}
	}
	void LateUpdate()
	{
		// Only touch 0 is scanned for a new press, and a mouse press takes priority.
		int eventNum = 1;
		bool touched = Input.GetMouseButtonDown( 0 );
		if ( !touched ) {
			for ( var n = 0; n < ( Input.touchCount >= eventNum ? eventNum : Input.touchCount ); n++ ) {
				Touch thisTouch = Input.GetTouch( n );
				if ( thisTouch.phase == TouchPhase.Began ) {
					touchStartPos = Input.GetTouch( n ).position;
					touched = true;
					touchIndex = n;
					break;
				}
			}
		}
		else {
			touchIndex = -1;
			touchStartPos = Input.mousePosition;
		}
		if ( touched ) {
			float sinceTouch = Time.time - lastTouchTime;
			float sinceMotion = Time.time - lastMotionTime;
			// A motion needs a second press within 0.3 s, at least 0.3 s since the last motion,
			// zoom at 0.9 or above or 0.25 or below, the 5 s cooldown passed, and CharRot
			// accepting the pointer.
			if ( sinceTouch < 0.3f ) {
				if ( sinceMotion > 0.3f ) {
					if ( zoom >= 0.9f || zoom <= 0.25f ) {
						if ( Time.time > nextMotionTime ) {
							if ( charRot.CheckBoxPosition( Input.mousePosition ) ) {
								lastMotionTime = Time.time;
								AvataTouchMotion( 1 );
							}
						}
						savedZoom = targetZoom;
					}
				}
			}
			lastTouchTime = Time.time;
		}
		Vector2 releasePos = Input.mousePosition;
		bool released = false;
		// Release is mouse-up for a mouse press, or the tracked touch going Stationary.
		if ( touchIndex < 0 ) {
			if ( Input.GetMouseButtonUp( 0 ) ) {
				released = true;
			}
		}
		if ( touchIndex >= 0 && touchIndex < Input.touchCount ) {
			Touch touch = Input.GetTouch( touchIndex );
			if ( touch.phase == TouchPhase.Stationary ) {
				releasePos = Input.GetTouch( touchIndex ).position;
				released = true;
			}
		}
		if ( released ) {
			if ( releasePos.x < Screen.width / 2.0f && swipeZoomEnabled ) {
				//縮小
				float swipe = touchStartPos.y - releasePos.y;
				if ( swipe < -50.0f ) {
					if ( targetZoom != 0.0f ) {
						targetZoom = 0.0f;
					}
				}
				//拡大
				if ( swipe > 50.0f ) {
					if ( targetZoom == 0.0f ) {
						targetZoom = 1.0f;
					}
				}
			}
		}
	}
	public bool SetMode( eAvataMODE mode )
	{
		switch ( mode ) {
			case eAvataMODE.Free: break;
			case eAvataMODE.Normal: targetZoom = 0.4f; break;
			case eAvataMODE.ZoomIn: targetZoom = 1f; break;
		}
		currentMode = mode;
		return true;
	}
	//ﾓｰｼｮﾝ
	public void AvataTouchMotion( int MotionNum )
	{
		// The loop keeps the last active child's CharacterData.
		for ( int i = 0; i < base.transform.GetChildCount(); i++ ) {
			if ( base.transform.GetChild( i ).gameObject.active ) {
				characterData = base.transform.GetChild( i ).GetComponent<CharacterData>();
			}
		}
		nextMotionTime = Time.time + 5.0f;
		string aaa = null;
		// The int range excludes 3, so one of the three prefixes is always chosen.
		switch ( Random.Range( 0, 3 ) ) {
			case 0: aaa = "SSN2_";
			break;
			case 1: aaa = "SSN_";
			break;
			case 2: aaa = "SPN_";
			break;
		}
		characterData.SetAnimationSpeed( 2f );
		if ( characterData.adg ) {
			characterData.SetAnimation( aaa + "tap" );
		}
		else {
			characterData.SetAnimation( aaa + "click" );
		}
	}
}
