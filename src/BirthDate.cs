/*
 * Runs a three-column scroll picker for a birth date (year, month, day) and reports the chosen
 * date, the derived age and a sign number through a callback. BirthDayInit fills each column with
 * label items and hides the picker. OpenBirthDate shows it and positions the three column objects
 * through a short coroutine. While the picker is active, Update calls UpdateBirthDay each frame;
 * it maps each column's local y to an index, highlights the matching item, eases the column toward
 * rest and refreshes the age and sign display. BirthBtnOK clamps the day to the month's length and
 * invokes the stored callback.
 */
using UnityEngine;
using System.Collections;

public class BirthDate : MonoBehaviour {
	int idPosition;
	int nameEnabled;
	int dataCount;

	UILabel kanjiName;
	UILabel kanjiNum;
	UILabel okText;

	GameObject CamBonth;
	GameObject CamDay;
	GameObject CamMonth;
	GameObject childLock;
	public GameObject nextQuery;

	GameObject childFilter;

	UISprite signSprite;
	UILabel ageLabel;

	GameObject queryInstance;
	GameObject lastColor;

	UILabel unlockUIUpdate_num1;
	UILabel unlockUIUpdate_num2;

	readonly Vector3 dayItem_hsTextScale = new Vector3( 1.1f, 1.2f, 1.0f );
	readonly Vector3 dayItem_birthTextScale = new Vector3( 1.1f, 1.2f, 1.0f );
	readonly Vector3 dayItem_birthText_mStretch = new Vector3( 1.75f, 1.75f, 1.0f );
	readonly Color originColor = new Color32( 224, 224, 224, 200 );
	readonly Color moveColor = new Color32( 255, 236, 127, 255 );

	float pTest;

	/// <summary>
	/// camDay, camMon and camYear hold the index last selected in each column; -1 means nothing is
	/// selected yet, so the next UpdateBirthDay treats any index as a change.
	/// </summary>
	int camDay;
	GameObject lastWindow;

	int camMon;
	GameObject nextContainer;

	int camYear = -1;
	GameObject pathInstance;
	int MaxDay = 31;
	bool isMove;
	private funcResult func;
	/// <summary>
	/// Last sign and age shown; UpdateSignAge only updates the UI and replays animations when a new
	/// value differs from these.
	/// </summary>
	int birthSign;
	int birthAge;

	
	// Use this for initialization
	void Awake () {
	
	}
	void Start () {
		// Starts at 1 January 2000, so idPosition, nameEnabled and dataCount hold a valid date
		// before the picker is first opened.
		BirthDayInit( 2000, 1, 1 );	
	}
	
	// Update is called once per frame
	void Update () {
		if ( CamBonth != null )
		{
			if ( CamBonth.active )
			{
				UpdateBirthDay();
			}
		}
	}
	
	//--------------------------
	//--------------------------
	
	void BirthDayInit( int year, int month, int day ){
		idPosition = year;
		nameEnabled = month;
		dataCount = day;
		
		// Must be found first because Update checks it for null and activity before doing any
		// work.
		CamBonth = GameObject.Find( this.name + "/birthCenter" );
		
		float aspectTest;
		aspectTest = (Screen.width > Screen.height) ? (float)Screen.width : (float)Screen.height;
		
		float sScreenH;
		sScreenH = (Screen.width < Screen.height) ? (float)Screen.width : (float)Screen.height;
		
		// Longer screen side divided by the shorter side, times 800; for 1920x1080 this is about
		// 1422.2. It sets the collider width and is the base y offset every column position is
		// measured from.
		pTest = aspectTest / sScreenH * 800.0f;
		CamBonth.GetComponent<BoxCollider>().size = new Vector3( pTest, 80.0f, 30.0f );
		
		GameObject BirthBaseItem;
		BirthBaseItem = gsResources.Load( "prefab.mission/mapSelect/birthItem" );
		
		GameObject sBirthCenterYear, sBirthCenterMonth, sBirthCenterDay;
		sBirthCenterYear 	= GameObject.Find( "birthCenter/birthYear" );
		sBirthCenterMonth 	= GameObject.Find( "birthCenter/birthMonth" );
		sBirthCenterDay 	= GameObject.Find( "birthCenter/birthDay" );
		childFilter = GameObject.Find( "BirthDate/birthCenter/dd/dd_info" );
		childFilter.SetActiveRecursively( false );
		
		CamDay 		= GameObject.Find( "birthCenter/birthDay" ); 
		CamMonth 	= GameObject.Find( "birthCenter/birthMonth" );
		childLock 	= GameObject.Find( "birthCenter/birthYear" );
		
		nextQuery 	= GameObject.Find( "birthCenter/nextQuery/ok" );
		
		signSprite	= GameObject.Find( "birthCenter/birth_star/star_mask/star_base" ).GetComponent<UISprite>();
		ageLabel	= GameObject.Find( "birthCenter/ageLabel/label" ).GetComponent<UILabel>();

		queryInstance = GameObject.Find( "birthCenter/textBlue" );
		lastColor = GameObject.Find( "birthCenter/birthText_M" );
		unlockUIUpdate_num1 = GameObject.Find( "birthCenter/queryDate/okText_01" ).GetComponent<UILabel>();		
		unlockUIUpdate_num2 = GameObject.Find( "birthCenter/queryDate/okText_02" ).GetComponent<UILabel>();

		gsText.ResizeLabel( unlockUIUpdate_num1, 72 );
		gsText.ResizeLabel( unlockUIUpdate_num2, 72 );

		Vector3 _01, _02;
		_01 	= new Vector3( 10.0f, -4.0f, 0.0f );
		_02 	= new Vector3( 300.0f, 0.0f, 0.0f );
		
		// Creates 163 year items (1869 to 2031). The two end items are blank padding named "-1",
		// so the lookups in UpdateBirthDay by year name only ever find 1870 to 2030.
		for ( int i=1869; i<(2030+2); i+=1 )
		{
			GameObject hsText_YearInstance;
			hsText_YearInstance = Object.Instantiate( BirthBaseItem ) as GameObject;
			hsText_YearInstance.transform.parent = sBirthCenterYear.transform;
			hsText_YearInstance.transform.localScale = Vector3.one;
			
			UILabel dayItem_hsTextY, dayItem_yearTextY;
			dayItem_hsTextY 	= hsText_YearInstance.transform.GetChild( 0 ).GetComponent<UILabel>();
			dayItem_yearTextY	= hsText_YearInstance.transform.GetChild( 1 ).GetComponent<UILabel>();
			
			dayItem_hsTextY.transform.localScale = dayItem_hsTextScale;
			dayItem_hsTextY.color = originColor;
			
			if ( i>=1870 && i<=2030 )
			{
				hsText_YearInstance.name = i.ToString();
				dayItem_yearTextY.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.year );
				
				dayItem_hsTextY.text = i.ToString();
			}
			else
			{
				hsText_YearInstance.name = "-1";
				dayItem_yearTextY.text = string.Empty;
				
				dayItem_hsTextY.text = string.Empty;
			}
		}
		
		// Creates 14 month items with blank "-1" padding at indices 0 and 13; months 1 to 12 are
		// named by their number.
		for ( int i=0; i<(12+2); i+=1 )
		{
			GameObject hsText_MonthInstance;
			hsText_MonthInstance = Object.Instantiate( BirthBaseItem ) as GameObject;
			hsText_MonthInstance.transform.parent = sBirthCenterMonth.transform;
			hsText_MonthInstance.transform.localScale = Vector3.one;
			
			UILabel hsText_hsTextM, hsText_MonthM;
			hsText_hsTextM 	= hsText_MonthInstance.transform.GetChild( 0 ).GetComponent<UILabel>();
			hsText_MonthM	= hsText_MonthInstance.transform.GetChild( 1 ).GetComponent<UILabel>();
			
			hsText_hsTextM.color = originColor;
			
			if ( i>=1 && i<=12 )
			{
				hsText_MonthInstance.name = i.ToString();
				hsText_MonthM.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.month );
				hsText_hsTextM.text = i.ToString();
			}
			else
			{
				hsText_MonthInstance.name = "-1";
				hsText_MonthM.text = string.Empty;
				hsText_hsTextM.text = string.Empty;
			}
		}
		
		// Creates 33 day items with padding at 0 and 32; days 1 to 31 are always built, and the
		// month's length is enforced later through MaxDay.
		for ( int i=0; i<(31+2); i+=1 ) 
		{
			GameObject dayItem_Day;
			dayItem_Day = Object.Instantiate( BirthBaseItem ) as GameObject;
			dayItem_Day.transform.parent = sBirthCenterDay.transform;
			dayItem_Day.transform.localScale = Vector3.one;
			
			UILabel dayItem_hsTextD, dayItem_dayTextD;
			dayItem_hsTextD 	= dayItem_Day.transform.GetChild( 0 ).GetComponent<UILabel>();
			dayItem_dayTextD	= dayItem_Day.transform.GetChild( 1 ).GetComponent<UILabel>();
			
			dayItem_hsTextD.transform.localScale 	= dayItem_birthText_mStretch;
			dayItem_hsTextD.transform.localPosition 	= _01;
			dayItem_hsTextD.color = originColor;
			
			dayItem_dayTextD.transform.localPosition 	= _02;
			
			if ( i>=1 && i<=31 )
			{
				dayItem_Day.name = i.ToString();
				dayItem_dayTextD.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.day );
				dayItem_hsTextD.text = i.ToString();
			}
			else
			{
				dayItem_Day.name = "-1";
				dayItem_dayTextD.text = string.Empty;
				dayItem_hsTextD.text = string.Empty;
			}	
		}
		
		// Grids are repositioned after all children are added so the items get their layout
		// positions before the picker is hidden.
		sBirthCenterDay.GetComponent<UIGrid>().Reposition();
		sBirthCenterMonth.GetComponent<UIGrid>().Reposition();
		sBirthCenterYear.GetComponent<UIGrid>().Reposition();
		
		CamBonth.SetActiveRecursively( false );
		nextQuery.SetActiveRecursively( false );
	}
	
	//------------------
	//------------------
	
	void SetColor_BirthItem( Transform dayItem, Color color )
	{
		// Sets both labels to a fixed color and disables their UIColorChange components.
		dayItem.GetChild( 0 ).GetComponent<UILabel>().color = color;
		dayItem.GetChild( 1 ).GetComponent<UILabel>().color = color;
		
		dayItem.GetChild( 0 ).GetComponent<UIColorChange>().enabled = false;
		dayItem.GetChild( 1 ).GetComponent<UIColorChange>().enabled = false;
	}
	
	//---------------
	//---------------
	
	void ChangeColor_BirthItem( Transform dayItem, float r, float g, float b, float a, float spd )
	{
		// Hands both labels of an item to UIColorChange with a target color and speed, rather than
		// setting the color directly.
		dayItem.GetChild( 0 ).GetComponent<UIColorChange>().SetChangeColor( r, g, b, a, spd );
		dayItem.GetChild( 1 ).GetComponent<UIColorChange>().SetChangeColor( r, g, b, a, spd );
	}
	
	//---------------
	//---------------
	
	void UpdateBirthItem( GameObject item, GameObject lastItem )
	{
		// Highlights the new item. A different previous item is faded to white with zero alpha at
		// speed 4.
		SetColor_BirthItem( item.transform, moveColor );
		
		if( lastItem != null ) {
			if( item != lastItem ) {
				ChangeColor_BirthItem( lastItem.transform, 255, 255, 255, 0.0f, 4.0f );
			}
		}
	}
	
	//--------------
	//--------------
	
	void MoveBirthCam( GameObject objCam, float targetY )
	{
		// Moves the column toward targetY at 15% of the remaining distance per second, with a
		// floor of 0.15 per second, scaled by frame time and clamped so it never overshoots. A gap
		// of 100 gives 15 units/s, about 0.25 per frame at 60 fps.
		Vector3 cameraPoint = objCam.transform.localPosition;
		
		float base_moveSpeed;
		base_moveSpeed =  cameraPoint.y - targetY;
		
		if( base_moveSpeed < 0 ) 
		{
			base_moveSpeed = -base_moveSpeed;
		}
		
		base_moveSpeed *= 0.15f;
		if ( base_moveSpeed < 0.15f )
		{
			base_moveSpeed = 0.15f;
		}
		
		base_moveSpeed *= Time.deltaTime;
		
		if ( cameraPoint.y < targetY )
		{
			cameraPoint.y += base_moveSpeed;
			if ( cameraPoint.y > targetY ) 
			{
				cameraPoint.y = targetY;
			}
		}
		
		if ( cameraPoint.y > targetY )
		{
			cameraPoint.y -= base_moveSpeed;
			if ( cameraPoint.y < targetY )
			{
				cameraPoint.y = targetY;
			}
		}
		
		objCam.transform.localPosition = cameraPoint;
	}
	
	//--------------
	//--------------
	
	void UpdateBirthDay() 
	{
		int _temp;
		int _camColoum;
		bool _changed = false;
		
		// Converts the column's y into a distance below pTest; each item is 200 units tall, so y =
		// pTest - 650 gives column 650 and index 3.
		_camColoum = ( int )(  -( CamMonth.transform.localPosition.y - pTest )  );
		_temp = _camColoum / 200;
		
		if ( _temp < 1 ) {
			_temp = 1;
		} else if ( _temp > 12 ) {
			_temp = 12;
		}
		
		// On a new index, the item is looked up by its name; the index is recorded even if no item
		// is found, so the lookup is not retried each frame.
		if( _temp != camMon ) 
		{
			GameObject _item = GameObject.Find( "birthCenter/birthMonth/" + _temp );
			
			if( _item != null ) 
			{
				UpdateBirthItem( _item, nextContainer );
				nameEnabled = _temp;
				nextContainer = _item;
				
				// February's length depends on the year, so MaxDay is recomputed whenever either
				// month or year changes.
				MaxDay = CalcMaxDay( idPosition, nameEnabled );
			}
			
			camMon = _temp;
			_changed = true;
		} else {
			int base_targetY;
			// When the index is unchanged, the column settles at index*200+195; for index 3 the
			// target column is 795, still within index 3. Gaps of 5 units or less are left alone
			// so it stops jittering.
			base_targetY = _temp * 200 + 195;
			
			if( Mathf.Abs( ( base_targetY - _camColoum )  ) > 5 ) {
				MoveBirthCam( CamMonth, -base_targetY + pTest );
			}
		}
		
		_camColoum = ( int )(  -( childLock.transform.localPosition.y - pTest )  );
		// The year column is offset by 1869, the padding item, so column 200 maps to 1870.
		_temp = _camColoum / 200 + 1869;
		
		if ( _temp < 1870 ) {
			_temp = 1870;
		} else if ( _temp > 2030 ) {
			_temp = 2030;
		}
		
		if( _temp != camYear ) 
		{
			GameObject _item = GameObject.Find( "birthCenter/birthYear/" + _temp );
			
			if( _item != null ) 
			{
				UpdateBirthItem( _item, pathInstance );
				idPosition = _temp;
				pathInstance = _item;
				
				MaxDay = CalcMaxDay( idPosition, nameEnabled );
			}
			
			camYear = _temp;
			_changed = true;
		} else {
			int cam_col_y;
			cam_col_y = ( _temp - 1869 ) * 200 + 195;
			
			if( Mathf.Abs( cam_col_y - _camColoum ) > 5 ) {
				MoveBirthCam( childLock, -cam_col_y + pTest );
			}
		}
		
		// The day column is processed after month and year so its clamp uses the MaxDay computed
		// this frame; for example, with February 2001 selected, a day index of 30 is clamped to
		// 28.
		_camColoum = ( int )(  -( CamDay.transform.localPosition.y - pTest )  );
		_temp = _camColoum / 200;
		
		if ( _temp < 1 ) {
			_temp = 1;
		}
		else if( _temp > MaxDay ) {
			_temp = MaxDay;
		}
		
		if( _temp != camDay ) 
		{
			GameObject _item = GameObject.Find( "birthCenter/birthDay/" + _temp );
			
			if( _item != null ) 
			{
				UpdateBirthItem( _item, lastWindow );
				dataCount = _temp;
				
				lastWindow = _item;
			}
			
			camDay = _temp;
			_changed = true;
		} else {
			int _r;
			_r = _temp * 200 + 195;
			
			if( Mathf.Abs( _r - _camColoum ) > 5 ) {
				MoveBirthCam( CamDay, -_r + pTest );
			}
		}
		
		// The age and sign are recalculated once per frame at most, and only if any column
		// changed.
		if( _changed ) {
			UpdateSignAge( camYear, camMon, camDay );
		}
	}
	
	//---------------
	//---------------
	
	public void OpenBirthDate( funcResult fresult, int year, int month, int day )
	{		
		// Both objects are activated so the show animation can run. The coroutine deactivates
		// nextQuery again after its delay.
		nextQuery.SetActiveRecursively( true );
		CamBonth.SetActiveRecursively( true );
		
		CamBonth.animation.Play();
		childFilter.SetActiveRecursively( false );
		
		queryInstance.transform.localScale = Vector3.zero;
		lastColor.transform.localScale = Vector3.zero;
		
		unlockUIUpdate_num1.color = 
			new Color32( 92, 128, 128, 255 );
		unlockUIUpdate_num2.color = 
			new Color32( 236, 117, 48, 255 );
		
		// The callback is stored after the coroutine is started; that is harmless because the
		// coroutine's body runs after its first wait.
		StartCoroutine( WaitBirthCameraShow( year, month, day ) );
		
		func = fresult;
	}
	
	IEnumerator WaitBirthCameraShow( int year, int month, int day )
	{
		yield return new WaitForSeconds( 0.02f );
		
		nextQuery.SetActiveRecursively( false );
				
		childLock.camera.enabled = true;
		CamMonth.camera.enabled = true;
		CamDay.camera.enabled = true;
		
		// isMove is set to true and never cleared here, so this reset of highlights and selection
		// state happens only on the first opening; later openings keep the previous indices.
		if ( !isMove )
		{
			if ( pathInstance != null ) 
			{
				SetColor_BirthItem( pathInstance.transform, originColor );
			}
			
			if ( nextContainer != null ) 
			{
				SetColor_BirthItem( nextContainer.transform, originColor );
			}
			
			if ( lastWindow != null ) 
			{
				SetColor_BirthItem( lastWindow.transform, originColor );
			}
			
			camDay 			= -1;
			lastWindow 		= null;
			camMon 			= -1;
			nextContainer 	= null;	
			camYear 		= -1;
			pathInstance 	= null;
			isMove 			= true;
		}
		
		float gBirthBtnPressDownPosY = pTest;
		// Places each column so its distance below pTest is index*200, which UpdateBirthDay maps
		// back to the requested value; year 1990 gives column 24200 and index 121+1869 = 1990.
		childLock.transform.localPosition = 
			new Vector3( 0.0f, gBirthBtnPressDownPosY - ( ( year-1869 ) * 200 ) , -15.5f );
		
		CamMonth.transform.localPosition = 
			new Vector3( 0.0f, gBirthBtnPressDownPosY - ( month * 200 ) , -15.5f );
		
		CamDay.transform.localPosition = 
			new Vector3( 0.0f, gBirthBtnPressDownPosY - ((day) * 200) , -15.5f );
		
		childFilter.SetActiveRecursively( true );
		
		childFilter.GetComponent<Animation>().Play();
		queryInstance.GetComponent<Animation>().Play();
		lastColor.GetComponent<Animation>().Play();
		
		unlockUIUpdate_num1.GetComponent<UIColorChange>().SetChangeColor( 255, 255, 255, 1.0f, 4.0f );
		unlockUIUpdate_num2.GetComponent<UIColorChange>().SetChangeColor( 255, 255, 255, 1.0f, 4.0f );
	}
	
	
	//------------------
	//------------------
	
	void UpdateSignAge( int year, int mon, int day )
	{
		int _age;
		// Age is only the difference in calendar years against the server time; month and day are
		// not considered.
		_age = GlobalData.GetServerTime().Year - year;
		
		if ( birthAge != _age ) 
		{
			birthAge = _age;
			ageLabel.text = _age.ToString();		
			
			// A running animation is rewound rather than restarted; an idle one is played.
			Animation a = ageLabel.transform.parent.GetComponent<Animation>();
			if ( a.isPlaying ) {
				a.Rewind();
			} else {
				a.Play();
			}
		}
		
		int _sign;
		_sign =	GetBirthSign( mon, day );
		
		if( birthSign != _sign )
		{
			birthSign = _sign;
			
			// The sprite name uses the two-digit sign, for example sign 3 gives "star_03", and the
			// scale is half the sprite's inner size.
			signSprite.spriteName = "star_" + _sign.ToString( "00" );
			
			float w, h;
			w = signSprite.sprite.inner.width * 0.5f;
			h = signSprite.sprite.inner.height * 0.5f;
			signSprite.transform.localScale = new Vector3( w, h, 1.0f );
			
			signSprite.enabled = true;
			Animation a = signSprite.transform.parent.GetComponent<Animation>();
			if ( !a.isPlaying ) 
			{
				a.Play();
			}
		}
	}
	
	//------------------
	//------------------
	
	public static int GetBirthSign( int mon, int day )
	{
		// Returns 1 for 21 March to 20 April, then counts up through successive date ranges to 11
		// for 20 January to 18 February. Anything unmatched returns 12, which covers 19 February
		// to 20 March and also invalid input such as month 0.
		if( ( ( mon==3 && day>=21 ) || ( mon==4 && day<=20 ) ) )
		{
			return 1;
		}
		else if( ( mon==4 && day>=21 ) || ( mon==5 && day<=20 ) )
		{
			return 2;
		}			
		else if( ( mon==5 && day>=21 ) || ( mon==6 && day<=21 ) )
		{
			return 3;
		}
		else if( ( mon==6 && day>=22 ) || ( mon==7 && day<=21 ) )
		{
			return 4;
		}
		else if( ( mon==7 && day>=22 ) || ( mon==8 && day<=22 ) )
		{
			return 5;
		}
		else if( ( mon==8 && day>=23 ) || ( mon==9 && day<=23 ) )
		{
			return 6;
		}
		else if( ( mon==9 && day>=24 ) || ( mon==10 && day<=23 ) )
		{
			return 7;
		}
		else if( ( mon==10 && day>=24 ) || ( mon==11 && day<=22 ) )
		{
			return 8;
		}
		else if( ( mon==11 && day>=23 ) || ( mon==12 && day<=21 ) )
		{
			return 9;
		}
		else if( ( mon==12 && day>=22 ) || ( mon==1 && day<=19 ) )
		{
			return 10;
		}
		else if( ( mon==1 && day>=20 ) || ( mon==2 && day<=18 ) )
		{
			return 11;
		}
		
		return 12;
	}
	
	public static int GetHiddenDay( int sign, int mon )
	{
		// Returns 10 when the two arguments are equal and 0 otherwise.
		if ( sign == mon )
		{
			return 10;
		}
		
		return 0;
	}
	
	public static int GetHiddenMonth( int sign, int mon )
	{
		// When equal, the month moves up by one, except that 0 becomes 2; otherwise the month is
		// returned unchanged.
		if ( sign == mon )
		{
			if ( mon == 0 )
			{
				return 2;
			}
			else
			{
				return mon + 1;
			}
		}
		
		return mon;
	}
	
	public static int GetHiddenAge( int age )
	{
		int _age;
		// Each full decade counts 4, and a remainder of 1 to 5 adds 2 while 6 to 9 adds 3: 25
		// gives 10, 27 gives 11 and 30 gives 12.
		_age = ( age / 10 ) * 4;
		
		int _result;
		_result = age % 10;
		
		if( _result > 0 ) {
			if( _result <= 5 ) {
				_age += 2;
			} else {
				_age += 3;
			}
		}
		
		return _age;
	}
	
	int CalcMaxDay( int year, int month )
	{
		int _temp;
		_temp = ( month % 2 );
		
		// Leap-year rule for February: 2000 gives 29, 1900 gives 28 and 2004 gives 29.
		if ( month == 2 ) 
		{
			if ( ( year % 4 ) == 0 )
			{
				if ( ( year % 100) == 0 )
				{
					if ( ( year % 400 ) == 0 )
					{
						return 29;
					} else {
						return 28;
					}
				} else {
					return 29;
				}
			} else {
				return 28;
			}
		}
		
		// Odd months up to July and even months from August have 31 days, and the rest have 30:
		// July gives 31, August 31, September 30 and June 30.
		if ( month >= 8 ) 
		{
			if ( _temp == 0 ) {
				return 31;
			} else {
				return 30;
			}
		} else {
			if ( _temp == 0 )
			{
				return 30;
			} else {
				return 31;
			}
		}
	}
	
	void BirthBtnOK()
	{	
		int _maxday;
		// The day is clamped against the final year and month, because the day column may still
		// hold an index beyond the month's length.
		_maxday = CalcMaxDay( idPosition, nameEnabled );
	
		if( dataCount > _maxday )
		{
			dataCount = _maxday;
		}
		
		nextQuery.SetActiveRecursively( false );
		CamBonth.SetActiveRecursively( false );
		
		// The callback receives the age and sign last computed by UpdateSignAge, not values
		// recomputed here.
		if( func != null ) 
		{
			func( idPosition, nameEnabled, dataCount, birthAge, birthSign );
		}
	}
	
	/// <summary>
	/// Closes the picker without invoking the callback, leaving the stored selection as it was.
	/// </summary>
	public void BirthBtnX()
	{
		nextQuery.SetActiveRecursively( false );
		CamBonth.SetActiveRecursively( false );
	}
	
	/// <summary>
	/// Receives the chosen year, month and day plus the age and the sign number from GetBirthSign.
	/// </summary>
	public delegate void funcResult( int year, int month, int day, int age, int sign );
}
