using System;
using UnityEngine;
using LitJson;

/// <summary>
/// Being a MonoBehaviour lets it run the NetCommander coroutines with StartCoroutine, so requests
/// started here stop if this component's GameObject is deactivated or destroyed. In the comments
/// below, "field N" means the form field whose name is returned by j.PaneLoader.ShowForm(N), and a
/// "j.SelectionStream value" is an int returned by j.SelectionStream.ShowForm with a fixed number.
/// </summary>
public class DataProtocol : MonoBehaviour {
	/// <summary>
	/// Network component that runs every request coroutine. Awake creates it, so no request method
	/// may be called on this component before Awake has run. Its fullPath field, when set, overrides the
	/// default field-encryption key.
	/// </summary>
	public NetCommander	idPosition;
	/// <summary>
	/// Sent under field 13564 by many requests. Callback parameters named nameEnabled hide it in
	/// those methods, so they read it as this.nameEnabled. Its value is taken when each form is
	/// built, so a change affects only later requests, not ones already running.
	/// </summary>
	public string nameEnabled;
	/// <summary>
	/// Sent under field 13557 by many requests through the int field helper, so it travels as its
	/// ToString() text. As with nameEnabled, the value read is whatever it holds when the form is
	/// built.
	/// </summary>
	public int aeo;

	/// <summary>
	/// Path appended to either server base URL (GlobalData.loginSvrURI or
	/// GlobalData.mainSvrURI) on almost every request. It is fixed when the component is
	/// constructed.
	/// </summary>
	private string scriptPath = j.PaneLoader.ShowForm(15640);
	/// <summary>
	/// Holds the encrypted device token once the parameterless ShowForm() has run. While it is
	/// null, ProcessDatabase() falls through to its Facebook and device-identifier cases instead of
	/// sending a token.
	/// </summary>
	private string childFilter;
	private string dataCount = j.PaneLoader.ShowForm(15673);
	/// <summary>
	/// Default key for the encrypting field helper. When it is null that helper adds fields
	/// unencrypted even if the NetCommander's fullPath is set, because the null check on this field
	/// comes before the key choice.
	/// </summary>
	private string childLock = j.PaneLoader.ShowForm(15673);
	/// <summary>
	/// Key used only by the parameterless ShowForm() to encrypt the device token; the field helper
	/// never reads it, so changing the request key does not change the token.
	/// </summary>
	private string nextQuery = j.PaneLoader.ShowForm(15706);
	public string queryInstance;

	void Awake(){
		// A new NetCommander is assigned here, replacing any instance set earlier, so a fullPath
		// set on the earlier instance is lost; set fullPath only after Awake has run.
		idPosition = new NetCommander();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Builds the encrypted device token and caches it in childFilter. From then on,
	/// ProcessDatabase() sends that cached token as the session key unless
	/// GlobalData.sessionKey is already set. Calling this again recomputes the token from
	/// the current device identifier and overwrites the cache.
	/// </summary>
	public string ShowForm(){
		// The token is built from the device identifier followed by a checksum of its own
		// characters, so the same device gives the same token as long as the identifier and the
		// j.SelectionStream values are unchanged.
		string device = SystemInfo.deviceUniqueIdentifier;
		char[] arr = device.ToCharArray();
		int checkSum = j.SelectionStream.ShowForm(13875);
		int beforeChar = j.SelectionStream.ShowForm(13879);
		// The start index and the step are j.SelectionStream values, so the loop may skip
		// characters. Each visited character adds its code XOR the previous visited character's
		// code plus that character's index. Example: if 'A' (65) at index 0 is followed by a
		// visited 'B' (66) at index 1, the second step adds 66 XOR (65 + 0) = 3.
		for ( int i = j.SelectionStream.ShowForm(13883); i < device.Length; i += j.SelectionStream.ShowForm(13887) ) {
			checkSum += arr[i] ^ beforeChar;
			beforeChar = arr[i] + i;
		}
		// The modulo bounds the checksum before it is printed; while the sum stays non-negative
		// the remainder lies between zero and one less than the divisor.
		checkSum %= j.SelectionStream.ShowForm(13891);
		// The checksum is printed with a fixed format string and appended as text right after the
		// raw identifier, with no separator.
		device += checkSum.ToString(j.PaneLoader.ShowForm(12737));

		// The encryption uses the nextQuery key, not childLock or the NetCommander's fullPath, so
		// the token does not follow changes to the request key.
		childFilter = CheckJsNoteType.EncryptString( device, nextQuery);
		return childFilter;
	}

	/// <summary>
	/// Returns the session value for field 12879. The checks run in a fixed order:
	/// GlobalData.sessionKey if non-null (an empty string still wins), then the cached token behind
	/// a fixed prefix, then an empty string when a Facebook login exists, then the raw device
	/// identifier.
	/// </summary>
	public string ProcessDatabase(){
		if( GlobalData.sessionKey != null ){
			return GlobalData.sessionKey;
		}

		// The token is present only after the parameterless ShowForm() has run; it is sent behind
		// the fixed prefix from j.PaneLoader.ShowForm(12742) rather than bare.
		if( childFilter != null )
			return j.PaneLoader.ShowForm(12742) + childFilter;

		// With a Facebook login and no cached token, an empty string is sent; ProcessDatabase(int,
		// string, RecvFuncXML, ErrorFunc) adds the Facebook user id and access token as separate
		// fields. This call does not test GetFacebookProxy() for null, so the proxy must exist
		// whenever neither earlier case applies.
		if( SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().fbLoginInfo.IsLogin() ){
			return string.Empty;
		}
		return SystemInfo.deviceUniqueIdentifier;
	}
	
	/// <summary>
	/// Builds a resource path from a fixed prefix, the last characters of idPosition, a separator
	/// and nameEnabled. Substring(Length - n, m) needs idPosition to be at least n characters long
	/// or it throws ArgumentOutOfRangeException. ShowForm(string, string, RecvFuncImage, ErrorFunc)
	/// calls this with its two strings swapped.
	/// </summary>
	public string ToggleDialog( string idPosition, string nameEnabled ){
		string _device = j.PaneLoader.ShowForm(12745) + idPosition.Substring(idPosition.Length - j.SelectionStream.ShowForm(13895) , j.SelectionStream.ShowForm(13899)) + j.PaneLoader.ShowForm(12774) + nameEnabled;
		return _device;
	}

	/// <summary>
	/// Builds a path segment from a number: values below a j.SelectionStream bound are printed with
	/// a format string and cut to a fixed-length tail, larger ones are divided and printed whole,
	/// so the two ranges give differently shaped segments.
	/// </summary>
	public string ShowForm( int idPosition, string nameEnabled ){
		string _device;

		if( idPosition < j.SelectionStream.ShowForm(13903) ){
			_device = idPosition.ToString( j.PaneLoader.ShowForm(12783) );
			// The formatted number must be at least as long as the tail taken here, or Substring
			// throws; the format string decides that length.
			_device = _device.Substring( _device.Length - j.SelectionStream.ShowForm(13907) , j.SelectionStream.ShowForm(13911) );
		} else {
			_device = ( idPosition / j.SelectionStream.ShowForm(13915) ).ToString();
		}

		string targetId, nextValue;
		// nameEnabled must have a character at the index taken from j.SelectionStream; an empty or
		// too-short string throws IndexOutOfRangeException two statements later.
		char[] arr = nameEnabled.ToCharArray();
		// Adding a string to an int prints the full decimal value first, so the suffix follows the
		// whole number, not the cut tail used above.
		nextValue = idPosition + j.PaneLoader.ShowForm(12796);
		// The char is compared as its numeric code with a j.SelectionStream value; only on a match
		// does a fixed prefix go in front of the number and suffix.
		if( arr[j.SelectionStream.ShowForm(13919)] == j.SelectionStream.ShowForm(13923))
			nextValue = j.PaneLoader.ShowForm(12805) + nextValue;
		targetId = j.PaneLoader.ShowForm(12808) + _device + j.PaneLoader.ShowForm(12831) + nextValue;

		return targetId;
	}

	/// <summary>
	/// Builds the path used by ShowForm(string, string, int, RecvFuncBin, ErrorFunc): fixed prefix,
	/// the tail of idPosition, then the whole idPosition, nameEnabled and dataCount divided by the
	/// same separator, and a fixed suffix. idPosition must be at least as long as the tail the
	/// Substring takes, or it throws.
	/// </summary>
	public string ShowForm( string idPosition, string nameEnabled, int dataCount ){
		string _device;

		_device = j.PaneLoader.ShowForm(12842) + idPosition.Substring(idPosition.Length - j.SelectionStream.ShowForm(13939) , j.SelectionStream.ShowForm(13943)) + j.PaneLoader.ShowForm(12774) + idPosition + j.PaneLoader.ShowForm(11005) + nameEnabled + j.PaneLoader.ShowForm(11005) + dataCount + j.PaneLoader.ShowForm(12867);

		return _device;
	}

	/// <summary>
	/// Adds one field to a form; here idPosition is the form, hiding the field. With a key, both
	/// the name and the value are encrypted and the name also gets a fixed prefix, so a different
	/// key changes the field names the server receives as well as the values.
	/// </summary>
	public void ShowForm( WWWForm idPosition, string nameEnabled, string dataCount ){
		if( childLock == null ){
			idPosition.AddField( nameEnabled, dataCount );
		}else{
			string key;
			// A key set on the NetCommander takes precedence over the default. Setting fullPath
			// therefore changes how every later request in this class is encoded.
			if( this.idPosition.fullPath != null )
			{
				key = this.idPosition.fullPath;
			}else{
				key = childLock;
			}

			string _keyValue = CheckJsNoteType.EncryptString( nameEnabled, key);
			string _dataValue = CheckJsNoteType.EncryptString( dataCount, key);
			
			// The fixed prefix is joined after encryption, so it stays readable in front of the
			// encrypted name.
			idPosition.AddField( j.PaneLoader.ShowForm(12876) + _keyValue, _dataValue );
		}
	}
	
	/// <summary>
	/// Ints become text with ToString() and then follow the same encryption rule as strings.
	/// </summary>
	public void ShowForm( WWWForm idPosition, string nameEnabled, int dataCount ){
		ShowForm(idPosition, nameEnabled, dataCount.ToString() );
	}

	/// <summary>
	/// Largest game-server request: fifteen caller strings plus the session value and a fixed first
	/// field, all through the encrypting helper. The form order differs from the parameter order,
	/// since childLock (fourth parameter) is added after nextQuery (fifth). Several of the field
	/// numbers used here, such as 12886, 12893 and 12911, are the same numbers the settings reader
	/// looks up in its reply.
	/// </summary>
	public void ShowForm( string idPosition, string nameEnabled, string dataCount, string childLock, string nextQuery, string childFilter, string queryInstance, string lastColor, string lastWindow, string nextContainer, string pathInstance, string reasonMap, string variableDisposed, string valuesMap, string rootHandler, bool namesCache, NetCommander.RecvFuncXML nextUri, NetCommander.ErrorFunc childVersion ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		// System.Convert.ToString of the j.SelectionStream value gives its decimal text; this is
		// the first field added to this form, before the session value.
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(13975) );

		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(12886), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(12893), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(12900), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(12911), nextQuery );
		ShowForm(form, j.PaneLoader.ShowForm(12920), childLock);
		ShowForm(form, j.PaneLoader.ShowForm(12929), childFilter );
		ShowForm(form, j.PaneLoader.ShowForm(12942), queryInstance );
		ShowForm(form, j.PaneLoader.ShowForm(12953), lastColor );
		ShowForm(form, j.PaneLoader.ShowForm(12962), lastWindow );
		ShowForm(form, j.PaneLoader.ShowForm(12969), nextContainer );
		ShowForm(form, j.PaneLoader.ShowForm(12980), pathInstance );
		ShowForm(form, j.PaneLoader.ShowForm(12997), reasonMap );
		ShowForm(form, j.PaneLoader.ShowForm(13008), variableDisposed );
		ShowForm(form, j.PaneLoader.ShowForm(13017), valuesMap );
		ShowForm(form, j.PaneLoader.ShowForm(13026), rootHandler );

		// When namesCache is true one extra field with a fixed int is added; when false the field
		// is absent rather than sent with another value.
		if(namesCache){
			ShowForm(form, j.PaneLoader.ShowForm(13035), j.SelectionStream.ShowForm(13979));
		}

		// The URL is loginSvrURI plus scriptPath, and the j.SelectionStream value is cast to
		// SEND_NET_CMD to pick the command; the callbacks are passed to NetCommander and are not
		// called here.
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(13983), form, nextUri, childVersion));
	}
	
	/// <summary>
	/// Shorter form of the request above: valuesMap and rootHandler become empty strings, which are
	/// still added as fields, and the flag comes from comparing a j.SelectionStream value with
	/// zero.
	/// </summary>
	public void ShowForm( string idPosition, string nameEnabled, string dataCount, string childLock, string nextQuery, string childFilter, string queryInstance, string lastColor, string lastWindow, string nextContainer, string pathInstance, string reasonMap, string variableDisposed, NetCommander.RecvFuncXML valuesMap, NetCommander.ErrorFunc rootHandler ){
		ShowForm(idPosition, nameEnabled, dataCount, childLock, nextQuery, childFilter, queryInstance, lastColor, lastWindow, nextContainer, pathInstance, reasonMap, variableDisposed, string.Empty, string.Empty, j.SelectionStream.ShowForm(13987) != 0, valuesMap, rootHandler );
	}

	/// <summary>
	/// Same request with caller strings for all fifteen fields; only the flag is fixed, again from
	/// comparing a j.SelectionStream value with zero.
	/// </summary>
	public void ProcessDatabase( string idPosition, string nameEnabled, string dataCount, string childLock, string nextQuery, string childFilter, string queryInstance, string lastColor, string lastWindow, string nextContainer, string pathInstance, string reasonMap, string variableDisposed, string valuesMap, string rootHandler, NetCommander.RecvFuncXML namesCache, NetCommander.ErrorFunc nextUri ){
		ShowForm(idPosition, nameEnabled, dataCount, childLock, nextQuery, childFilter, queryInstance, lastColor, lastWindow, nextContainer, pathInstance, reasonMap, variableDisposed, valuesMap, rootHandler, j.SelectionStream.ShowForm(13991) != 0, namesCache, nextUri );
	}

	/// <summary>
	/// Sends the fixed field, the session value and one int under field 13056 on the game server;
	/// the int is sent even when zero.
	/// </summary>
	public void ShowForm( int idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(13995) );

		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(13056), idPosition );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(13999), form, nameEnabled, dataCount));
	}

	/// <summary>
	/// The caller's idPosition is used as the field name, not as a value, with nameEnabled as its
	/// int value; that name is encrypted like any fixed name when a key is set.
	/// </summary>
	public void ShowForm( string idPosition, int nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14003) );

		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, idPosition, nameEnabled );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14007), form, dataCount, childLock));
	}

	/// <summary>
	/// Three caller fields are always added; childLock and nextQuery are added only when non-null,
	/// so an empty string is still sent as an empty field.
	/// </summary>
	public void ToggleDialog( string idPosition, string nameEnabled, string dataCount, string childLock, string nextQuery, NetCommander.RecvFuncXML childFilter, NetCommander.ErrorFunc queryInstance ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14011) );

		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(13065), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(13078), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(13095), dataCount );

		if( childLock != null )
			ShowForm(form, j.PaneLoader.ShowForm(13118), childLock );
		if( nextQuery != null )
			ShowForm(form, j.PaneLoader.ShowForm(13131), nextQuery );
		

		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14015), form, childFilter, queryInstance));
	}

	/// <summary>
	/// Sends only the fixed field and the session value; the command value from
	/// j.SelectionStream.ShowForm(14023) is all that sets it apart from the next two requests.
	/// </summary>
	public void ShowForm( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14019) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14023), form, idPosition, nameEnabled));
	}

	/// <summary>
	/// Same two-field form as the previous request; only the command value differs.
	/// </summary>
	public void ProcessDatabase( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14027) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14031), form, idPosition, nameEnabled));
	}

	/// <summary>
	/// Third method with this same two-field body; a change made to one of the three is not applied
	/// to the others.
	/// </summary>
	public void ToggleDialog( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14035) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14039), form, idPosition, nameEnabled));
	}

	/// <summary>
	/// Builds a game-server form and passes it to ShowForm(WWWForm, RecvFuncXML, ErrorFunc), which
	/// appends device and store fields and starts the request. Facebook fields are added only on
	/// the two platforms named by j.SelectionStream values and only when a proxy exists and reports
	/// a login.
	/// </summary>
	public void ProcessDatabase( int idPosition, string nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14043) );

		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );

		// Application.platform is compared with two RuntimePlatform values cast from
		// j.SelectionStream; on any other platform no Facebook fields are sent, even with a login.
		if (Application.platform == (RuntimePlatform)j.SelectionStream.ShowForm(14047) || Application.platform == (RuntimePlatform)j.SelectionStream.ShowForm(14051)) {
			// This null check guards the login check below; the parameterless ProcessDatabase()
			// makes the same login call without it.
			if(SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy() != null) {
				if(SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().fbLoginInfo.IsLogin()) {
					// Both the user id and the access token are passed to GlobalData.Log before
					// they are added to the form.
					GlobalData.Log(j.PaneLoader.ShowForm(13156) + SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().fbLoginInfo.userId );
					GlobalData.Log(j.PaneLoader.ShowForm(13169) + SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().fbLoginInfo.accesToken );
					// Field 13186 also names the first caller field of the large
					// ProcessDatabase(string, string, int, ...) game-server request.
					ShowForm(form, j.PaneLoader.ShowForm(13186), SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().fbLoginInfo.userId );
					// Field 13193 is also used for the Facebook token read from the auth object in
					// a later login overload.
					ShowForm(form, j.PaneLoader.ShowForm(13193), SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().fbLoginInfo.accesToken );
				}
			}
		}

		// Zero means no value here: the int field is omitted rather than sent as zero.
		if( idPosition != 0 ) 
			ShowForm(form, j.PaneLoader.ShowForm(13204), idPosition );	
		// Both null and empty strings are skipped; the two nested checks together act like
		// string.IsNullOrEmpty.
		if( nameEnabled != null ){
			if(nameEnabled != string.Empty)
				ShowForm(form, j.PaneLoader.ShowForm(13217), nameEnabled );
		}
		
		// Hands the form on; the URL, the command and the extra device fields are chosen there.
		ShowForm(form, dataCount, childLock );
	}

	/// <summary>
	/// Login request built from a user-info object: the session field carries a fixed string
	/// instead of ProcessDatabase(), and it is added before the fixed field, the reverse of the
	/// game-server methods above. Eight values from the object follow, two of them bools mapped by
	/// GetBoolToInt, and ShowForm(WWWForm, RecvFuncXML, ErrorFunc) then completes and sends the
	/// form.
	/// </summary>
	public void ShowForm( AfreecaUserInfo idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14055) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), j.PaneLoader.ShowForm(13230) );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(13245), idPosition.userId );
		ShowForm(form, j.PaneLoader.ShowForm(13256), idPosition.nickName );
		ShowForm(form, j.PaneLoader.ShowForm(13271), idPosition.clanId );
		ShowForm(form, j.PaneLoader.ShowForm(13292), idPosition.clanName );
		ShowForm(form, j.PaneLoader.ShowForm(13317), idPosition.clanRegTime );
		// Bools go through GetBoolToInt so the server receives one of two fixed ints rather than
		// the text True or False.
		ShowForm(form, j.PaneLoader.ShowForm(13348), GetBoolToInt(idPosition.clanMaster));
		ShowForm(form, j.PaneLoader.ShowForm(13377), idPosition.profileUrl );
		ShowForm(form, j.PaneLoader.ShowForm(13406), GetBoolToInt(idPosition.messageAllow));

		ShowForm(form, nameEnabled, dataCount );
	}

	/// <summary>
	/// Maps true and false to two j.SelectionStream values; callers get whatever those return, not
	/// necessarily one and zero.
	/// </summary>
	private static int GetBoolToInt( bool b ){
		if( b ) return j.SelectionStream.ShowForm(14059);
		return j.SelectionStream.ShowForm(14063);
	}

	/// <summary>
	/// Same login pattern with another fixed session string and two values, the id and the name,
	/// read from the auth object.
	/// </summary>
	public void ShowForm( Ini3AuthInfo idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14067) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), j.PaneLoader.ShowForm(13439) );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(13448), idPosition.userid );
		ShowForm(form, j.PaneLoader.ShowForm(13471), idPosition.userName );

		ShowForm(form, nameEnabled, dataCount );
	}

	/// <summary>
	/// Same login pattern again; account, password and Facebook token are read through getters at
	/// call time, and the token goes under field 13193, the name used for the Facebook access token
	/// elsewhere.
	/// </summary>
	public void ShowForm( iCanAuthInfo idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14071) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), j.PaneLoader.ShowForm(13498) );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(13507), idPosition.GetUserAccount() );
		ShowForm(form, j.PaneLoader.ShowForm(13530), idPosition.GetUserPassword() );
		ShowForm(form, j.PaneLoader.ShowForm(13193), idPosition.GetUserFBToken() );

		ShowForm(form, nameEnabled, dataCount );
	}

	/// <summary>
	/// Completes a login-type form and sends it to loginSvrURI plus scriptPath. It appends aeo,
	/// this.nameEnabled, the OS platform and version, the store market and one fixed pair, so
	/// callers must add their own fields before calling; all of them pass through the same
	/// encrypting helper.
	/// </summary>
	public void ShowForm( WWWForm idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		ShowForm(idPosition, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(idPosition, j.PaneLoader.ShowForm(13564), this.nameEnabled);

		// Environment.OSVersion gives the runtime's view of the OS: Platform prints as an enum
		// name such as Win32NT or Unix, and Version as dotted numbers such as 10.0.19045.0.
		OperatingSystem osInfo = System.Environment.OSVersion;
		ShowForm(idPosition, j.PaneLoader.ShowForm(13581), osInfo.Platform.ToString());
		ShowForm(idPosition, j.PaneLoader.ShowForm(13598), osInfo.Version.ToString());

		// Read from IapItemDb.Instance() at send time; its ToString() text is what goes into the
		// form.
		ShowForm(idPosition, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());
		ShowForm(idPosition, j.PaneLoader.ShowForm(13632), j.PaneLoader.ShowForm(13647));

		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14075), idPosition, nameEnabled, dataCount));
	}

	/// <summary>
	/// Two-field game-server request; as in most game-server requests, the fixed field goes in
	/// first and the session value second.
	/// </summary>
	public void FormatNode( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14079) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14083), form, idPosition, nameEnabled));
	}

	/// <summary>
	/// Sends two caller strings under fields 13065 and 13078, the same first two fields as
	/// ToggleDialog with five strings, but without its third field or optional ones.
	/// </summary>
	public void EnableWindow( string idPosition, string nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14087) );

		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(13065), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(13078), nameEnabled );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14091), form, dataCount, childLock));
	}

	/// <summary>
	/// Like ToggleDialog with five strings, but with an ErrorFuncParm error callback, aeo, the OS
	/// details and the store market appended. childLock and nextQuery are skipped only when null.
	/// </summary>
	public void ShowForm( string idPosition, string nameEnabled, string dataCount, string childLock, string nextQuery, NetCommander.RecvFuncXML childFilter, NetCommander.ErrorFuncParm queryInstance ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14095) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(13118), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(13682), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(13701), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);

		if( childLock != null )
			ShowForm(form, j.PaneLoader.ShowForm(13714), childLock );
		// nextQuery goes under field 13217, the name ProcessDatabase(int, string, ...) uses for
		// its non-empty string.
		if( nextQuery != null )
			ShowForm(form, j.PaneLoader.ShowForm(13217), nextQuery );

		OperatingSystem osInfo = System.Environment.OSVersion;
		ShowForm(form, j.PaneLoader.ShowForm(13581), osInfo.Platform.ToString());
		ShowForm(form, j.PaneLoader.ShowForm(13598), osInfo.Version.ToString());

		ShowForm(form, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());
		ShowForm(form, j.PaneLoader.ShowForm(13632), j.PaneLoader.ShowForm(13647));

		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14099), form, childFilter, queryInstance));
	}

	/// <summary>
	/// Reduced form of the request above: no nextQuery, no OS or store fields, and its own command
	/// value.
	/// </summary>
	public void ShowForm( string idPosition, string nameEnabled, string dataCount, string childLock, NetCommander.RecvFuncXML nextQuery, NetCommander.ErrorFuncParm childFilter ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14103) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(13118), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(13682), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(13701), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		
		if( childLock != null )
			ShowForm(form, j.PaneLoader.ShowForm(13714), childLock );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14107), form, nextQuery, childFilter));
	}

	/// <summary>
	/// Sent to the web server base (GlobalData.mainSvrURI) instead of the game server base.
	/// </summary>
	public void ProcessDatabase( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFuncParm dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14111) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		// Both branches add the same field: an empty id is sent as an empty value, and any other
		// value, null included, is passed on unchanged.
		if( idPosition != string.Empty ){
			ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		}else{
			ShowForm(form, j.PaneLoader.ShowForm(13725), string.Empty );
		}
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14115), form, nameEnabled, dataCount));
	}

	/// <summary>
	/// The same request for callers whose error handler takes no uid (the friend list requests).
	/// </summary>
	public void ProcessDatabase( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		// The adapter drops the uid it receives and calls dataCount only when it is non-null, so a
		// null ErrorFunc is accepted here.
		ProcessDatabase(idPosition, nameEnabled, new NetCommander.ErrorFuncParm(delegate(string uid){ if( dataCount != null ) dataCount(); }) );
	}

	/// <summary>
	/// Field 13725 is always sent empty here; the int goes under field 13056, the same name
	/// ShowForm(int, RecvFuncXML, ErrorFunc) uses for its int on the game server.
	/// </summary>
	public void ShowForm( int idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFuncParm dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14119) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(13725), string.Empty );
		ShowForm(form, j.PaneLoader.ShowForm(13056), idPosition );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14123), form, nameEnabled, dataCount));
	}

	/// <summary>
	/// Passes a null second string, which the four-argument overload then leaves out of the form.
	/// </summary>
	public void ShowForm( string idPosition, NetCommander.RecvFuncXMLwithUID nameEnabled, NetCommander.ErrorFuncwithUID dataCount ){
		ShowForm(idPosition, null, nameEnabled, dataCount);
	}

	/// <summary>
	/// idPosition is both sent as field 13725 and handed to NetCommander alongside the UID-aware
	/// callbacks.
	/// </summary>
	public void ShowForm( string idPosition, string nameEnabled, NetCommander.RecvFuncXMLwithUID dataCount, NetCommander.ErrorFuncwithUID childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14127) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		if( idPosition != string.Empty ){
			ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		}else{
			ShowForm(form, j.PaneLoader.ShowForm(13725), string.Empty );
		}
		
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		
		// Only a null nameEnabled is skipped; an empty string is sent as an empty field 13734.
		if( nameEnabled != null )
			ShowForm(form, j.PaneLoader.ShowForm(13734), nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14131), form, idPosition, dataCount, childLock ));
	}

	/// <summary>
	/// Sends a record with the current GlobalData.GetServerTime() value formatted with a fixed pattern. The
	/// server therefore sees the client's reading at send time, not at the moment the record was
	/// made.
	/// </summary>
	public void ShowForm( string idPosition, int nameEnabled, string dataCount, string childLock, NetCommander.RecvFuncXMLwithUID nextQuery, NetCommander.ErrorFuncwithUID childFilter ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14135) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		if( idPosition != string.Empty ){
			ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		}else{
			ShowForm(form, j.PaneLoader.ShowForm(13725), string.Empty );
		}
		
		// dataCount is optional here; null leaves out field 13741, while an empty string is still
		// sent.
		if( dataCount != null )
			ShowForm(form, j.PaneLoader.ShowForm(13741), dataCount);
		
		ShowForm(form, j.PaneLoader.ShowForm(13752), GlobalData.GetServerTime().ToString(j.PaneLoader.ShowForm(13763)));
		ShowForm(form, j.PaneLoader.ShowForm(13766), nameEnabled);

		// childLock goes under field 12886, a name the settings reader also looks up in its reply.
		ShowForm(form, j.PaneLoader.ShowForm(12886), childLock);
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		
		// As in the other UID requests, idPosition is passed to NetCommander next to the UID
		// callbacks.
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14139), form, idPosition, nextQuery, childFilter ));
	}

	/// <summary>
	/// Unlike the other UID requests on mainSvrURI, field 13725 is added with no empty check, so
	/// any value, empty or not, is sent as given.
	/// </summary>
	public void ProcessDatabase( string idPosition, NetCommander.RecvFuncXMLwithUID nameEnabled, NetCommander.ErrorFuncwithUID dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14143) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14147), form, idPosition, nameEnabled, dataCount ));
	}

	/// <summary>
	/// Parses the server settings reply and copies known values into GlobalData.myAccountInfo. The
	/// XmlResolver is cleared so that external entities and DTDs in the reply are not fetched. The
	/// reply's first node is taken as the root, so it must start with the element itself, not an
	/// XML declaration or comment.
	/// </summary>
	public void ShowForm( string idPosition )
	{
		System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
		doc.XmlResolver = null;
		
		doc.LoadXml( idPosition );
		
		System.Xml.XmlNode root = doc.FirstChild;
		// The status node is required: SelectSingleNode returns null when it is missing, and
		// reading InnerText in the next statement then throws NullReferenceException.
		System.Xml.XmlNode temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(9891) );
		string consolidateDevProtocol = temp.InnerText;

		// A status of zero stops processing before any setting is applied, and all of
		// GlobalData.myAccountInfo keeps its previous values.
		if( int.Parse (temp.InnerText) == 0)
			return ;
		
		// Each node below is looked up relative to the root and is optional; a missing node leaves
		// its account field unchanged, so a reply can update any subset of them.
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(13775) );
		// The cast to object makes this a plain reference null check.
		if( (object)temp != null )
		{
			string num = temp.InnerText;
			// The value is dot-formatted, so it is read with the invariant culture whatever the
			// device's decimal separator.
			GlobalData.myAccountInfo.asz = float.Parse(num, System.Globalization.CultureInfo.InvariantCulture);
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(13792) );
		if( (object)temp != null )
		{
			string num = temp.InnerText;
			GlobalData.myAccountInfo.ata = float.Parse(num, System.Globalization.CultureInfo.InvariantCulture);
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(12886) );
		if( (object)temp != null )
		{
			string consolidateRunDetection = temp.InnerText;
			GlobalData.myAccountInfo.childFilter = consolidateRunDetection;
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(12893) );
		if( (object)temp != null )
		{
			string temDb = temp.InnerText;
			// int.Parse throws FormatException on text that is not an integer; fields already set
			// above stay changed when that happens, so a bad value can leave the account partly
			// updated.
			GlobalData.myAccountInfo.atb = int.Parse(temDb);
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(12911) );
		if( (object)temp != null )
		{
			string consolidateArch = temp.InnerText;
			GlobalData.myAccountInfo.queryInstance = consolidateArch;
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(12942));
		if( (object)temp != null )
		{
			string annotatePlugin = temp.InnerText;
			GlobalData.myAccountInfo.lastColor = annotatePlugin;
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(12953) );
		if( (object)temp != null )
		{
			string num = temp.InnerText ;
			GlobalData.myAccountInfo.atc = int.Parse(num);
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(12929) );
		if( (object)temp != null )
		{
			string num = temp.InnerText;
			GlobalData.myAccountInfo.ate = int.Parse(num);
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(13008) );
		if( (object)temp != null )
		{
			string activeVersion = temp.InnerText;
			GlobalData.myAccountInfo.lastWindow = activeVersion;
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(12980) );
		if( (object)temp != null )
		{
			string num = temp.InnerText;
			GlobalData.myAccountInfo.atf = int.Parse(num);
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(12969) );
		if( (object)temp != null )
		{
			string num = temp.InnerText;
			GlobalData.myAccountInfo.atg = int.Parse(num);
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(12962) );
		if( (object)temp != null )
		{
			string num = temp.InnerText;
			GlobalData.myAccountInfo.ath = int.Parse(num);
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(13811) );
		if( (object)temp != null )
		{
			string num = temp.InnerText;
			// Example: a reply with a nonzero status and only this node, holding 250, sets exp to
			// 250 and leaves level and every other field as they were.
			GlobalData.myAccountInfo.exp = int.Parse(num);
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(13818) );
		if( (object)temp != null )
		{
			string num = temp.InnerText;
			GlobalData.myAccountInfo.level = int.Parse(num);
		}
		
		temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(13829) );
		if( (object)temp != null )
		{
			string num = temp.InnerText;
			GlobalData.myAccountInfo.nextContainer = int.Parse(num);
		}
	}

	/// <summary>
	/// mainSvrURI request; here the session field is added before the fixed field, the reverse of
	/// the game-server order. The string goes under field 13836.
	/// </summary>
	public void FormatNode( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), System.Convert.ToString( j.SelectionStream.ShowForm(14151) ) );
		ShowForm(form, j.PaneLoader.ShowForm(13836), idPosition );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14155), form, nameEnabled, dataCount));
	}
	
	/// <summary>
	/// Two ints under fields 13847 and 13868; zero values are sent, not left out.
	/// </summary>
	public void CheckWindow( int idPosition, int nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), System.Convert.ToString( j.SelectionStream.ShowForm(14159) ) );
		ShowForm(form, j.PaneLoader.ShowForm(13847), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(13868), nameEnabled );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14163), form, dataCount, childLock));
	}
	
	/// <summary>
	/// Uploads two textures as PNG. If the first texture is null no request is made; instead the
	/// RegisterMember component on a GameObject found by a fixed name is told to finish.
	/// GameObject.Find returns null when no object has that name and GetComponent would then throw,
	/// so that object must exist on this path.
	/// </summary>
	public void JoinDomain( Texture2D idPosition, Texture2D nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		
		if( idPosition == null ){
			RegisterMember rm = GameObject.Find( j.PaneLoader.ShowForm(13885) ).GetComponent<RegisterMember>();
			if( rm != null )
				rm.RealFinishRegisterMember();
			return;
		}
		
		// EncodeToPNG needs readable textures, and the second texture must be non-null whenever
		// the first is, since only the first is checked.
		byte[]	backPng		= idPosition.EncodeToPNG();
		byte[]	fowardPng	= nameEnabled.EncodeToPNG();
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), System.Convert.ToString( j.SelectionStream.ShowForm(14167) ) );
		// AddBinaryData takes the field name, the bytes, a file name and a MIME type; all three
		// strings come from j.PaneLoader here.
		form.AddBinaryData(j.PaneLoader.ShowForm(13914), backPng, j.PaneLoader.ShowForm(13931), j.PaneLoader.ShowForm(13956));
		form.AddBinaryData(j.PaneLoader.ShowForm(13975), fowardPng, j.PaneLoader.ShowForm(13994), j.PaneLoader.ShowForm(13956));
		// int.Parse of a fixed string; if that text is not an integer this throws before the
		// request starts.
		ShowForm(form, j.PaneLoader.ShowForm(13836), int.Parse ( j.PaneLoader.ShowForm(14021) ));

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14171), form, dataCount, childLock));
	}
	
	/// <summary>
	/// Same upload as JoinDomain(Texture2D, ...) with the same null-texture path and field names,
	/// but encoded as JPEG with JPGEncoder and sent with other file names and MIME type.
	/// </summary>
	public void ProcessMenuItem( Texture2D idPosition, Texture2D nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		
		if( idPosition == null ){
			RegisterMember rm = GameObject.Find( j.PaneLoader.ShowForm(13885) ).GetComponent<RegisterMember>();
			if( rm != null )
				rm.RealFinishRegisterMember();
			return;
		}
		
		JPGEncoder	encBack		= new JPGEncoder( idPosition.GetPixels(), idPosition.width, idPosition.height, j.SelectionStream.gpp(14175));
		// For each encoder doEncoding is called before GetBytes reads its result.
		encBack.doEncoding();
		JPGEncoder	encFoward	= new JPGEncoder( nameEnabled.GetPixels(), nameEnabled.width, nameEnabled.height, j.SelectionStream.gpp(14179));
		encFoward.doEncoding();
		
		byte[] backJpg = encBack.GetBytes();
		byte[] fowardJpg = encFoward.GetBytes();
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), System.Convert.ToString( j.SelectionStream.ShowForm(14183) ) );
		form.AddBinaryData(j.PaneLoader.ShowForm(13914), backJpg, j.PaneLoader.ShowForm(14026), j.PaneLoader.ShowForm(14051));
		form.AddBinaryData(j.PaneLoader.ShowForm(13975), fowardJpg, j.PaneLoader.ShowForm(14070), j.PaneLoader.ShowForm(14051));
		ShowForm(form, j.PaneLoader.ShowForm(13836), int.Parse( j.PaneLoader.ShowForm(14021) ) );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14187), form, dataCount, childLock));
	}
	
	/// <summary>
	/// Single-texture JPEG upload under field 13914; unlike the two-texture uploads it has no null
	/// check, so a null texture throws at GetPixels.
	/// </summary>
	public void ShowForm( Texture2D idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		JPGEncoder	enc	= new JPGEncoder( idPosition.GetPixels(), idPosition.width, idPosition.height, j.SelectionStream.gpp(14191));
		enc.doEncoding();
		byte[] jpg = enc.GetBytes();
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), System.Convert.ToString( j.SelectionStream.ShowForm(14195) ) );
		form.AddBinaryData(j.PaneLoader.ShowForm(13914), jpg, j.PaneLoader.ShowForm(14026), j.PaneLoader.ShowForm(14051));
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14199), form, nameEnabled, dataCount));
	}
	
	/// <summary>
	/// Sends one string under field 14097, the field SplitMemory(bool, bool, ...) fills with a
	/// fixed int when its second flag is set.
	/// </summary>
	public void EnableWindow( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), System.Convert.ToString( j.SelectionStream.ShowForm(14203) ) );
		ShowForm(form, j.PaneLoader.ShowForm(14097), idPosition );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14207), form, nameEnabled, dataCount));
	}
	
	/// <summary>
	/// Each true flag adds one field with a fixed int; a false flag leaves its field out entirely
	/// rather than sending another value.
	/// </summary>
	public void SplitMemory( bool idPosition, bool nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), System.Convert.ToString( j.SelectionStream.ShowForm(14211) ) );
		
		if( idPosition )
			ShowForm(form, j.PaneLoader.ShowForm(14104), j.SelectionStream.ShowForm(14215));
		if( nameEnabled )
			ShowForm(form, j.PaneLoader.ShowForm(14097), j.SelectionStream.ShowForm(14219));
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14223), form, dataCount, childLock));
	}
	
	/// <summary>
	/// Plain mainSvrURI request with the user id under field 13725; the local copy does not change
	/// the value sent.
	/// </summary>
	public void CheckWindow( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string userId = idPosition;
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14227) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13725), userId );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14231), form, nameEnabled, dataCount));
	}

	/// <summary>
	/// Same fields as CheckWindow(string, ...); the user id is also handed to NetCommander with the
	/// UID callbacks.
	/// </summary>
	public void ToggleDialog( string idPosition, NetCommander.RecvFuncXMLwithUID nameEnabled, NetCommander.ErrorFuncwithUID dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string userId = idPosition;
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14235) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13725), userId );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14239), form, userId, nameEnabled, dataCount));
	}

	/// <summary>
	/// Image download with no form: the path comes from ToggleDialog(string, string) with the
	/// arguments swapped, so this method's nameEnabled is the string whose tail is cut, and it is
	/// passed on separately as well.
	/// </summary>
	public void ShowForm( string idPosition, string nameEnabled, NetCommander.RecvFuncImage dataCount, NetCommander.ErrorFunc childLock ){
		StartCoroutine(this.idPosition.ProcessDatabase (GlobalData.resourceSvrURI, GlobalData.subChatSvrURI, ToggleDialog(nameEnabled, idPosition), nameEnabled, dataCount, childLock));
	}

	/// <summary>
	/// Same download as the previous method, but the caller supplies the finished path.
	/// </summary>
	public void ProcessDatabase( string idPosition, string nameEnabled, NetCommander.RecvFuncImage dataCount, NetCommander.ErrorFunc childLock ){
		StartCoroutine(this.idPosition.ProcessDatabase(GlobalData.resourceSvrURI, GlobalData.subChatSvrURI, idPosition, nameEnabled, dataCount, childLock));
	}

	/// <summary>
	/// Image from mainSvrURI plus a fixed segment and idPosition; no form is built, so no session
	/// value or field encryption is involved.
	/// </summary>
	public void ToggleDialog( string idPosition, string nameEnabled, NetCommander.RecvFuncImage dataCount, NetCommander.ErrorFunc childLock ){
		string url = GlobalData.mainSvrURI + j.PaneLoader.ShowForm(14115) + idPosition;

		StartCoroutine(this.idPosition.ShowForm(url, nameEnabled, dataCount, childLock));
	}

	/// <summary>
	/// idPosition is used as the complete URL, with no base prefix.
	/// </summary>
	public void FormatNode( string idPosition, string nameEnabled, NetCommander.RecvFuncImage dataCount, NetCommander.ErrorFunc childLock ){
		StartCoroutine(this.idPosition.ShowForm(idPosition, nameEnabled, dataCount, childLock));
	}

	/// <summary>
	/// Request with no form to mainSvrURI plus idPosition, so no session value is sent.
	/// </summary>
	public void JoinDomain( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		string url = GlobalData.mainSvrURI + idPosition;
		StartCoroutine(this.idPosition.ShowForm(url, nameEnabled, dataCount));
	}

	/// <summary>
	/// Two-field mainSvrURI request, session value first.
	/// </summary>
	public void FindPartition( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14243) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14247), form, idPosition, nameEnabled));
	}

	/// <summary>
	/// Sends one int under field 14142; ToggleDialog(int, ...) sends the same field and differs
	/// only in its command value.
	/// </summary>
	public void ProcessDatabase( int idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14251) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(14142), idPosition );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14255), form, nameEnabled, dataCount));
	}
	
	public void ToggleDialog( int idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14259) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(14142), idPosition );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14263), form, nameEnabled, dataCount));
	}

	/// <summary>
	/// Two-field request like FindPartition(RecvFuncXML, ErrorFunc), with its own command value.
	/// </summary>
	public void ExtractAssistant( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14267) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14271), form, idPosition, nameEnabled));
	}

	/// <summary>
	/// Sends the int under field 2383, a name many requests reuse for different values, such as the
	/// platform string in ViewStub(string, RecvFuncXML, ErrorFunc).
	/// </summary>
	public void FormatNode( int idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14275) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(2383), idPosition );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14279), form, nameEnabled, dataCount));
	}

	/// <summary>
	/// This group goes back to the game server base (GlobalData.loginSvrURI).
	/// </summary>
	public void ViewStub( string idPosition, string nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14283) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		// The user id goes under field 13725 and the second string under 14151;
		// ProcessMenuItem(string, string, string, ...) adds one more field between these two.
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14151), nameEnabled );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14287), form, dataCount, childLock));
	}
	
	/// <summary>
	/// Three strings on the game server: idPosition under field 13725, nameEnabled under 2383 and
	/// dataCount under 14151. sendUpFriendState calls this with two fixed strings, which land under
	/// 2383 and 14151.
	/// </summary>
	public void ProcessMenuItem( string idPosition, string nameEnabled, string dataCount, NetCommander.RecvFuncXML childLock, NetCommander.ErrorFunc nextQuery ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14291) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(2383), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14151), dataCount );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14295), form, childLock, nextQuery));
	}

	/// <summary>
	/// Friend request to the user uid (AddFriend, ClubPlay, ProfileBox): the same friend-state post
	/// that the messenger sends for a request (NetworkOrigin.FriendManager).
	/// </summary>
	public void sendUpFriendState( string uid, NetCommander.RecvFuncXML onRecv, NetCommander.ErrorFunc onError ){
		ProcessMenuItem( uid, "transactionmstate", "friend_request_use_heart", onRecv, onError );
	}

	/// <summary>
	/// Product name that goes with a coin use request (GamePlay.InsertFeverCoin), so the server
	/// knows which application spends the coin.
	/// </summary>
	public string InitProductName(){
		return Application.productName;
	}

	/// <summary>
	/// Same three fields as ProcessMenuItem(string, string, string, ...), plus childLock under
	/// field 14168 only when nonzero.
	/// </summary>
	public void ToggleDialog( string idPosition, string nameEnabled, string dataCount, int childLock, NetCommander.RecvFuncXML nextQuery, NetCommander.ErrorFunc childFilter ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14299) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(2383), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14151), dataCount );
		if( childLock != 0 )
			ShowForm(form, j.PaneLoader.ShowForm(14168), childLock );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14303), form, nextQuery, childFilter));
	}

	/// <summary>
	/// Same three fields plus a fourth string under field 14179, added even when null or empty.
	/// </summary>
	public void DeleteActivator( string idPosition, string nameEnabled, string dataCount, string childLock, NetCommander.RecvFuncXML nextQuery, NetCommander.ErrorFunc childFilter ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14307) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(2383), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14151), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(14179), childLock );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14311), form, nextQuery, childFilter));
	}

	/// <summary>
	/// Parses a reply and reads only its status; it changes no state. Malformed XML, a missing
	/// status node or non-numeric status text throws to the caller.
	/// </summary>
	public void ProcessDatabase( string idPosition ){
		System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
		doc.XmlResolver = null;
		
		doc.LoadXml( idPosition );
		
		System.Xml.XmlNode root = doc.FirstChild;
		System.Xml.XmlNode temp = root.SelectSingleNode ( j.PaneLoader.ShowForm(9891));
		string consolidateDevProtocol = temp.InnerText;
		if( int.Parse(temp.InnerText) == 0 )
			return ;
	}

	/// <summary>
	/// Two ints on mainSvrURI under fields 14186 and 8489, both sent even when zero.
	/// </summary>
	public void FreeControl( int idPosition, int nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14315) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(14186), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(8489), nameEnabled);

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14319), form, dataCount, childLock));
	}

	/// <summary>
	/// Sends the opposite of idPosition under field 12886: if it equals the text from
	/// j.PaneLoader.ShowForm(11799), the 10993 text is sent, otherwise the 11799 text. Example:
	/// passing the 11799 text sends the 10993 text, while null or any other string sends the 11799
	/// text.
	/// </summary>
	public void SplitMemory( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14323) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		string value = null;
		// String == compares contents, not references, so an equal string built elsewhere still
		// matches.
		if( idPosition == j.PaneLoader.ShowForm(11799) )
			value = j.PaneLoader.ShowForm(10993);
		else
			value = j.PaneLoader.ShowForm(11799);
		ShowForm(form, j.PaneLoader.ShowForm(12886), value );
		// A fixed int fills field 8489 here; FormatNode(string, int, ...) sends the caller's int
		// there instead.
		ShowForm(form, j.PaneLoader.ShowForm(8489), j.SelectionStream.ShowForm(14327) );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14331), form, nameEnabled, dataCount));
	}

	/// <summary>
	/// Same toggle as SplitMemory(string, ...), with the caller's int in field 8489.
	/// </summary>
	public void FormatNode( string idPosition, int nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14335) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		string value = null;
		if( idPosition == j.PaneLoader.ShowForm(11799) )
			value = j.PaneLoader.ShowForm(10993);
		else
			value = j.PaneLoader.ShowForm(11799);
		ShowForm(form, j.PaneLoader.ShowForm(12886), value);
		ShowForm(form, j.PaneLoader.ShowForm(8489), nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14339), form, dataCount, childLock));
	}

	/// <summary>
	/// Same toggle again; nameEnabled goes under field 14179 before it, and dataCount fills 8489
	/// after it.
	/// </summary>
	public void EnableWindow( string idPosition, string nameEnabled, int dataCount, NetCommander.RecvFuncXML childLock, NetCommander.ErrorFunc nextQuery ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14343) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(14179), nameEnabled );

		string value = null;
		if( idPosition == j.PaneLoader.ShowForm(11799) )
			value = j.PaneLoader.ShowForm(10993);
		else
			value = j.PaneLoader.ShowForm(11799);
		ShowForm(form, j.PaneLoader.ShowForm(12886), value);
		ShowForm(form, j.PaneLoader.ShowForm(8489), dataCount );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14347), form, childLock, nextQuery));
	}

	/// <summary>
	/// User id under field 13725 and an int under 14203, both always sent.
	/// </summary>
	public void EnableWindow( string idPosition, int nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14351) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14203), nameEnabled );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14355), form, dataCount, childLock));
	}

	/// <summary>
	/// Binary download from the resource bases with no form; the path is built by ShowForm(string,
	/// string, int), so idPosition must be long enough for the tail that method takes.
	/// </summary>
	public void ShowForm( string idPosition, string nameEnabled, int dataCount, NetCommander.RecvFuncBin childLock, NetCommander.ErrorFunc nextQuery ){
		StartCoroutine(this.idPosition.ShowForm (GlobalData.resourceSvrURI, GlobalData.subChatSvrURI, ShowForm(idPosition, nameEnabled, dataCount), idPosition, childLock, nextQuery));
	}

	/// <summary>
	/// Uploads a caller-supplied byte array under field 13914 with a fixed file name and MIME type,
	/// after two int fields.
	/// </summary>
	public void ShowForm( int idPosition, int nameEnabled, byte[] dataCount, NetCommander.RecvFuncXML childLock, NetCommander.ErrorFunc nextQuery ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14359) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(14203), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14218), nameEnabled );

		form.AddBinaryData(j.PaneLoader.ShowForm(13914), dataCount, j.PaneLoader.ShowForm(14229), j.PaneLoader.ShowForm(14250));

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14363), form, childLock, nextQuery));
	}

	/// <summary>
	/// User id and two ints under fields 9945 and 8489; both ints are sent even when zero.
	/// </summary>
	public void FindPartition( string idPosition, int nameEnabled, int dataCount, NetCommander.RecvFuncXML childLock, NetCommander.ErrorFunc nextQuery ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14367) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(9945), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(8489), dataCount );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14371), form, childLock, nextQuery));
	}

	/// <summary>
	/// The ulong is sent as its ToString() text through the string overload, since the field helper
	/// has no ulong overload.
	/// </summary>
	public void ShowForm( string idPosition, ulong nameEnabled, int dataCount, string childLock, NetCommander.RecvFuncXML nextQuery, NetCommander.ErrorFunc childFilter ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14375) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(9945), nameEnabled.ToString() );
		ShowForm(form, j.PaneLoader.ShowForm(8489), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(2383), childLock );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14379), form, nextQuery, childFilter));
	}

	/// <summary>
	/// Five caller values after the session pair, under names reused by the requests around it;
	/// field 14271 takes the last int.
	/// </summary>
	public void CheckWindow( string idPosition, int nameEnabled, int dataCount, string childLock, int nextQuery, NetCommander.RecvFuncXML childFilter, NetCommander.ErrorFunc queryInstance ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14383) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(9945), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(8489), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(2383), childLock );
		ShowForm(form, j.PaneLoader.ShowForm(14271), nextQuery );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14387), form, childFilter, queryInstance));
	}

	/// <summary>
	/// queryInstance is the only optional value; zero leaves out field 14294.
	/// </summary>
	public void JoinDomain( string idPosition, int nameEnabled, int dataCount, int childLock, int nextQuery, string childFilter, int queryInstance, NetCommander.RecvFuncXML lastColor, NetCommander.ErrorFunc lastWindow ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14391) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(9945), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(8489), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(14280), childLock );
		ShowForm(form, j.PaneLoader.ShowForm(14287), nextQuery );
		ShowForm(form, j.PaneLoader.ShowForm(2383), childFilter );
		if( queryInstance != 0 )
			ShowForm(form, j.PaneLoader.ShowForm(14294), queryInstance );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14395), form, lastColor, lastWindow));
	}

	/// <summary>
	/// Caller strings go under fields 14309 and 14329 with a fixed string under 2383, then aeo and
	/// this.nameEnabled.
	/// </summary>
	public void RegisterDialog( string idPosition, string nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14399) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(14309), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(2383), j.PaneLoader.ShowForm(14322) );
		ShowForm(form, j.PaneLoader.ShowForm(14329), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14403), form, dataCount, childLock));
	}

	public void ShowForm( string idPosition, ulong nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm	form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14407) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		ShowForm(form, j.PaneLoader.ShowForm(14336), idPosition );

		// The ulong is compared with a j.SelectionStream value cast through long to ulong; values
		// below it leave out field 9945.
		if( nameEnabled >= (ulong)(long) j.SelectionStream.ShowForm(14411) )
			ShowForm(form, j.PaneLoader.ShowForm(9945), nameEnabled.ToString() );
		ShowForm(form, j.PaneLoader.ShowForm(2383), j.PaneLoader.ShowForm(14322) );
		// Field 8489 always takes a fixed int here, whatever the caller passes.
		ShowForm(form, j.PaneLoader.ShowForm(8489), j.SelectionStream.ShowForm(14415));
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14419), form, dataCount, childLock));
	}

	/// <summary>
	/// idPosition is turned into text before the call, which sends the same digits the int overload
	/// would.
	/// </summary>
	public void ProcessMenuItem( int idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14423) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(14353), idPosition.ToString() );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14427), form, nameEnabled, dataCount));
	}

	public void ExtractAssistant( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14431) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13065), idPosition );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14435), form, nameEnabled, dataCount));
	}

	/// <summary>
	/// Besides the two strings, the store market is read from IapItemDb at send time, with aeo and
	/// this.nameEnabled.
	/// </summary>
	public void SaveAction( string idPosition, string nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14439) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13065), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14370), nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14443), form, dataCount, childLock));
	}
	
	/// <summary>
	/// Chooses one of three fixed platform strings for field 2383: the two RuntimePlatform values
	/// cast from j.SelectionStream get their own strings, and every other platform gets the third.
	/// </summary>
	public void ViewStub( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14447) );
		string platform = null;

		if(Application.platform == (RuntimePlatform) j.SelectionStream.ShowForm(14451))
			platform = j.PaneLoader.ShowForm(14383);
		else if(Application.platform == (RuntimePlatform) j.SelectionStream.ShowForm(14455))
			platform = j.PaneLoader.ShowForm(14398);
		else
			platform = j.PaneLoader.ShowForm(14411);
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		ShowForm(form, j.PaneLoader.ShowForm(14422), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(2383), platform);

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14459), form, nameEnabled, dataCount));
	}

	/// <summary>
	/// No caller data beyond the callbacks; the form holds only the session pair, aeo,
	/// this.nameEnabled and the store market.
	/// </summary>
	public void CloseServer( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14463) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14467), form, idPosition, nameEnabled));
	}

	/// <summary>
	/// Like CloseServer(RecvFuncXML, ErrorFunc) with a user id under field 13725.
	/// </summary>
	public void DeleteActivator( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14471) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14475), form, nameEnabled, dataCount));
	}

	/// <summary>
	/// Two ints under fields 11085 and 14218, a pair the game-server requests that follow also
	/// begin with.
	/// </summary>
	public void DeletePath( int idPosition, int nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14479) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(11085), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14218), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14483), form, dataCount, childLock));
	}

	/// <summary>
	/// Back on loginSvrURI: two ints and two strings, all sent even when empty, then aeo and
	/// this.nameEnabled.
	/// </summary>
	public void AttachSolution( int idPosition, int nameEnabled, string dataCount, string childLock, NetCommander.RecvFuncXML nextQuery, NetCommander.ErrorFunc childFilter ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14487) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(11085), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14218), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14433), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(14444), childLock );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14491), form, nextQuery, childFilter));
	}

	/// <summary>
	/// nextQuery goes under field 14329 only when it is neither null nor empty, unlike the nearby
	/// methods that check only for null.
	/// </summary>
	public void FreeControl( int idPosition, int nameEnabled, string dataCount, string childLock, string nextQuery, NetCommander.RecvFuncXML childFilter, NetCommander.ErrorFunc queryInstance ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14495) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(11085), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14218), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14433), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(14444), childLock );
		if( nextQuery != null && nextQuery != string.Empty )
			ShowForm(form, j.PaneLoader.ShowForm(14329), nextQuery );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14499), form, childFilter, queryInstance));
	}

	/// <summary>
	/// The bool adds a fixed string under field 13017 when true; queryInstance is skipped only when
	/// null, so an empty string is still sent.
	/// </summary>
	public void ShowForm( int idPosition, int nameEnabled, string dataCount, string childLock, string nextQuery, bool childFilter, string queryInstance, NetCommander.RecvFuncXML lastColor, NetCommander.ErrorFunc lastWindow ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14503) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(11085), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14218), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14433), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(14444), childLock );
		if( nextQuery != null && nextQuery != string.Empty )
			ShowForm(form, j.PaneLoader.ShowForm(14329), nextQuery );
		if( childFilter )
			ShowForm(form, j.PaneLoader.ShowForm(13017), j.PaneLoader.ShowForm(5771) );
		if( queryInstance != null )
			ShowForm(form, j.PaneLoader.ShowForm(14455), queryInstance );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14507), form, lastColor, lastWindow));
	}

	/// <summary>
	/// Ten caller values, none optional; fields 14486 and 14497 carry an int and a string here.
	/// </summary>
	public void CheckWindow( int idPosition, int nameEnabled, string dataCount, string childLock, string nextQuery, string childFilter, int queryInstance, string lastColor, NetCommander.RecvFuncXML lastWindow, NetCommander.ErrorFunc nextContainer ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14511) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(11085), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14218), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14433), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(14444), childLock );
		ShowForm(form, j.PaneLoader.ShowForm(14464), nextQuery );
		ShowForm(form, j.PaneLoader.ShowForm(14475), childFilter );
		ShowForm(form, j.PaneLoader.ShowForm(14486), queryInstance );
		ShowForm(form, j.PaneLoader.ShowForm(14497), lastColor );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14515), form, lastWindow, nextContainer));
	}
	
	/// <summary>
	/// Four of the strings are optional and skipped only when null; nextContainer and pathInstance
	/// then fill fields 14486 and 14497.
	/// </summary>
	public void SplitMemory( int idPosition, int nameEnabled, string dataCount, string childLock, string nextQuery, string childFilter, string queryInstance, string lastColor, string lastWindow, int nextContainer, string pathInstance, NetCommander.RecvFuncXML reasonMap, NetCommander.ErrorFunc variableDisposed ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14519) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(11085), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14218), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14433), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(14444), childLock );
		ShowForm(form, j.PaneLoader.ShowForm(14464), nextQuery );
		if( childFilter != null )
			ShowForm(form, j.PaneLoader.ShowForm(14510), childFilter );
		if( queryInstance != null )
			ShowForm(form, j.PaneLoader.ShowForm(14519), queryInstance );
		if( lastColor != null )
			ShowForm(form, j.PaneLoader.ShowForm(14528), lastColor );
		if( lastWindow != null )
			ShowForm(form, j.PaneLoader.ShowForm(14537), lastWindow );
		ShowForm(form, j.PaneLoader.ShowForm(14486), nextContainer );
		ShowForm(form, j.PaneLoader.ShowForm(14497), pathInstance );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14523), form, reasonMap, variableDisposed ));
	}

	/// <summary>
	/// The four shared leading fields plus aeo and this.nameEnabled, with no optional fields.
	/// </summary>
	public void DisconnectDirectory( int idPosition, int nameEnabled, string dataCount, string childLock, NetCommander.RecvFuncXML nextQuery, NetCommander.ErrorFunc childFilter ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14527) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(11085), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14218), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14433), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(14444), childLock );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14531), form, nextQuery, childFilter));
	}

	/// <summary>
	/// mainSvrURI request with no caller data besides the callbacks; the user value comes from
	/// global account state.
	/// </summary>
	public void UpdateDeployment( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14535) );
		// The user field is read from GlobalData.myAccountInfo.sessionHandle at call time, not passed in.
		string userId = GlobalData.myAccountInfo.sessionHandle;
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(14546), userId );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14539), form, idPosition, nameEnabled));
	}

	/// <summary>
	/// The second string is optional under field 14370; RegisterDialog(string, RecvFuncXML,
	/// ErrorFunc) calls this with null to leave it out.
	/// </summary>
	public void BatchBuildBitmap( string idPosition, string nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14543) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(9945), idPosition );
		if( nameEnabled != null )
			ShowForm(form, j.PaneLoader.ShowForm(14370), nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14547), form, dataCount, childLock));
	}

	public void RegisterDialog( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		BatchBuildBitmap(idPosition, null, nameEnabled, dataCount );
	}

	/// <summary>
	/// Two strings under fields 9945 and 8489, plus a fixed string under 2383.
	/// </summary>
	public void FormatView( string idPosition, string nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14551) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(9945), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(8489), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(2383), j.PaneLoader.ShowForm(14561) );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14555), form, dataCount, childLock));
	}

	/// <summary>
	/// Fixed strings under fields 2383 and 11085 and the int as text under 14218.
	/// </summary>
	public void JoinDomain( string idPosition, int nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm	form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14559) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(14309), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(2383), j.PaneLoader.ShowForm(14561) );
		ShowForm(form, j.PaneLoader.ShowForm(11085), j.PaneLoader.ShowForm(14570) );
		ShowForm(form, j.PaneLoader.ShowForm(14218), nameEnabled.ToString() );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14563), form, dataCount, childLock));
	}

	/// <summary>
	/// All fields but the first are fixed; field 2383 takes the same fixed string as the two
	/// requests above, while 11085 and 14218 take other fixed strings.
	/// </summary>
	public void SaveAction( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14567) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(14309), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(2383), j.PaneLoader.ShowForm(14561) );
		ShowForm(form, j.PaneLoader.ShowForm(11085), j.PaneLoader.ShowForm(14579) );
		ShowForm(form, j.PaneLoader.ShowForm(14218), j.PaneLoader.ShowForm(3225) );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14571), form, nameEnabled, dataCount));
	}
	
	public void LoadAssistant( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14575) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14579), form, idPosition, nameEnabled));
	}
	
	/// <summary>
	/// Three strings under fields 14588, 13065 and 12911, all sent even when null or empty.
	/// </summary>
	public void CloseServer( string idPosition, string nameEnabled, string dataCount, NetCommander.RecvFuncXML childLock, NetCommander.ErrorFunc nextQuery ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14583) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(14588), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(13065), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(12911), dataCount);
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14587), form, childLock, nextQuery));
	}

	/// <summary>
	/// Two-field mainSvrURI request whose error callback is ErrorFuncParm.
	/// </summary>
	public void ProcessDatabase( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFuncParm nameEnabled ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14591) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14595), form, idPosition, nameEnabled));
	}

	/// <summary>
	/// Two ints sent as text and a fourth string only when non-empty; the fixed field is added
	/// before the session field here.
	/// </summary>
	public void ToggleDialog( string idPosition, int nameEnabled, int dataCount, string childLock, NetCommander.RecvFuncXML nextQuery, NetCommander.ErrorFuncParm childFilter ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14599) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(14601), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14620), nameEnabled.ToString() );
		ShowForm(form, j.PaneLoader.ShowForm(14641), dataCount.ToString() );
		if( childLock != null && childLock != string.Empty )
			ShowForm(form, j.PaneLoader.ShowForm(14656), childLock );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14603), form, nextQuery, childFilter));
	}

	/// <summary>
	/// Longest game-server form. Apart from childVersion and queryToken, every parameter becomes a
	/// field even when zero or empty. The form order differs from the parameter order: nameEnabled
	/// goes under field 14203 early, while dataCount is added late under 14218 and nextUri under
	/// 12886.
	/// </summary>
	public void ProcessDatabase( string idPosition, string nameEnabled, int dataCount, int childLock, int nextQuery, int childFilter, int queryInstance, int lastColor, int lastWindow, int nextContainer, int pathInstance, int reasonMap, int variableDisposed, int valuesMap, int rootHandler, int namesCache, string nextUri, int childVersion, int outputEnabled, int nameCount, string nextOutput, string captionCollection, int queryCache, int propStoreToken, string queryToken, NetCommander.RecvFuncXML reasonInstance, NetCommander.ErrorFuncParm versionInstance ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14607) );
		
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );

		ShowForm(form, j.PaneLoader.ShowForm(13186), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14203), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14665), childLock );
		ShowForm(form, j.PaneLoader.ShowForm(14676), nextQuery );
		ShowForm(form, j.PaneLoader.ShowForm(14689), childFilter );
		ShowForm(form, j.PaneLoader.ShowForm(14702), queryInstance );
		ShowForm(form, j.PaneLoader.ShowForm(14713), lastColor );
		ShowForm(form, j.PaneLoader.ShowForm(14724), lastWindow );
		ShowForm(form, j.PaneLoader.ShowForm(14737), nextContainer );
		ShowForm(form, j.PaneLoader.ShowForm(14750), pathInstance );
		ShowForm(form, j.PaneLoader.ShowForm(14763), reasonMap );
		ShowForm(form, j.PaneLoader.ShowForm(13811), variableDisposed );
		ShowForm(form, j.PaneLoader.ShowForm(14772), valuesMap );
		ShowForm(form, j.PaneLoader.ShowForm(14781), rootHandler );
		ShowForm(form, j.PaneLoader.ShowForm(14788), namesCache );
		ShowForm(form, j.PaneLoader.ShowForm(14218), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(12886), nextUri );
		// childVersion is skipped when zero.
		if( childVersion != 0 ) 
			ShowForm(form, j.PaneLoader.ShowForm(14168), childVersion );
		ShowForm(form, j.PaneLoader.ShowForm(14795), outputEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14810), nameCount );
		ShowForm(form, j.PaneLoader.ShowForm(14464), nextOutput );
		ShowForm(form, j.PaneLoader.ShowForm(14475), captionCollection );
		ShowForm(form, j.PaneLoader.ShowForm(14486), queryCache );
		ShowForm(form, j.PaneLoader.ShowForm(14825), propStoreToken );
		// queryToken is sent only when non-null and longer than a j.SelectionStream length; a
		// shorter token is dropped without any signal to the caller.
		if( queryToken != null )
			if( queryToken.Length > (int) j.SelectionStream.ShowForm(14611) )
				ShowForm(form, j.PaneLoader.ShowForm(14834), queryToken );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.loginSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14615), form, reasonInstance, versionInstance));
	}

	public void DeletePath( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14619) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		ShowForm(form, j.PaneLoader.ShowForm(14843), idPosition );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14623), form, nameEnabled, dataCount));
	}
	
	/// <summary>
	/// idPosition is optional; null leaves out field 13725, but an empty string is still sent.
	/// </summary>
	public void AttachSolution( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14627) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		if( idPosition != null )
			ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14631), form, nameEnabled, dataCount));
	}
	
	/// <summary>
	/// One int under field 14852.
	/// </summary>
	public void FindPartition( int idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14635) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		ShowForm(form, j.PaneLoader.ShowForm(14852), idPosition );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14639), form, nameEnabled, dataCount));
	}

	/// <summary>
	/// Two ints under fields 11085 and 14218 and a string under 14863.
	/// </summary>
	public void DisconnectDirectory( int idPosition, int nameEnabled, string dataCount, NetCommander.RecvFuncXML childLock, NetCommander.ErrorFunc nextQuery ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14643) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(11085), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14218), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14863), dataCount );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14647), form, childLock, nextQuery));
	}

	/// <summary>
	/// Seven strings on mainSvrURI, none optional. childLock and dataCount are also written to the
	/// Unity log as plain text before the request starts, whatever the encryption key.
	/// </summary>
	public void UpdateDeployment( string idPosition, string nameEnabled, string dataCount, string childLock, string nextQuery, string childFilter, string queryInstance, NetCommander.RecvFuncXML lastColor, NetCommander.ErrorFunc lastWindow ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14651) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(11085), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14876), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14887), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(1791), childLock );
		ShowForm(form, j.PaneLoader.ShowForm(14904), nextQuery );
		ShowForm(form, j.PaneLoader.ShowForm(14919), childFilter );
		ShowForm(form, j.PaneLoader.ShowForm(14329), queryInstance);
		Debug.Log(j.PaneLoader.ShowForm(14930) + childLock);
		Debug.Log(j.PaneLoader.ShowForm(15035) + dataCount);
		
		StartCoroutine(this.idPosition.ShowForm ( GlobalData.mainSvrURI + scriptPath , (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14655), form, lastColor, lastWindow));
	}

	/// <summary>
	/// Sends a fixed string under field 14876, the field UpdateDeployment with seven strings fills
	/// with its second string.
	/// </summary>
	public void AllocateTreeNode( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14659) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(14876), j.PaneLoader.ShowForm(15130) );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14663), form, idPosition, nameEnabled));
	}

	/// <summary>
	/// Four ints under their own names plus aeo, this.nameEnabled and the store market.
	/// </summary>
	public void FormatResource( int idPosition, int nameEnabled, int dataCount, int childLock, NetCommander.RecvFuncXML nextQuery, NetCommander.ErrorFunc childFilter ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14667) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(15147), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(15154), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(15161), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(15168), childLock );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14671), form, nextQuery, childFilter));
	}
	
	/// <summary>
	/// idPosition is sent twice, under fields 15177 and 15190, with nameEnabled under 15201.
	/// </summary>
	public void FreeEditor( int idPosition, int nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14675) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(15177), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(15190), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(15201), nameEnabled );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14679), form, dataCount, childLock));
	}
	
	/// <summary>
	/// A string under field 15210 and an int under 15219.
	/// </summary>
	public void ProcessMenuItem( string idPosition, int nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14683) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(15210), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(15219), nameEnabled );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14687), form, dataCount, childLock));
	}
	
	/// <summary>
	/// Composite request: the id under field 13725 is skipped only when empty, so a null id is
	/// still added.
	/// </summary>
	public void ExtractAssistant( string idPosition, int nameEnabled, int dataCount, string childLock, int nextQuery, NetCommander.RecvFuncXML childFilter, NetCommander.ErrorFunc queryInstance ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14691) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		ShowForm(form, j.PaneLoader.ShowForm(9945), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(8489), dataCount );
		if( idPosition != string.Empty ){
			ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		}

		ShowForm(form, j.PaneLoader.ShowForm(15232), childLock);
		// Above a j.SelectionStream bound, nextQuery is split: the remainder of one division goes
		// under field 2383 and the quotient of another under 15243. When both divisors are the
		// same d, quotient × d + remainder gives back the original value. At or below the bound
		// the whole value goes under 2383 and 15243 is left out.
		if( nextQuery > (int) j.SelectionStream.ShowForm(14695) ) {
			int tempMemH = nextQuery % (int) j.SelectionStream.ShowForm(14699);
			int tempMemL = nextQuery / (int) j.SelectionStream.ShowForm(14703);
			
			ShowForm(form, j.PaneLoader.ShowForm(2383), tempMemH );
			ShowForm(form, j.PaneLoader.ShowForm(15243), tempMemL );
		}else {
			ShowForm(form, j.PaneLoader.ShowForm(2383), nextQuery );
		}
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14707), form, childFilter, queryInstance));
	}

	/// <summary>
	/// Like ExtractAssistant(string, int, int, ...) but the caller supplies the two parts
	/// separately; each goes under field 2383 or 15243 only when above its own bound.
	/// </summary>
	public void ReplaceStream( string idPosition, int nameEnabled, int dataCount, int childLock, int nextQuery, string childFilter, int queryInstance, int lastColor, NetCommander.RecvFuncXML lastWindow, NetCommander.ErrorFunc nextContainer ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14711) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		ShowForm(form, j.PaneLoader.ShowForm(9945), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(8489), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(15254), childLock );
		ShowForm(form, j.PaneLoader.ShowForm(15279), nextQuery );
		if( idPosition != string.Empty ){
			ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		}

		ShowForm(form, j.PaneLoader.ShowForm(15232), childFilter );

		if( queryInstance > (int) j.SelectionStream.ShowForm(14715) ){
			ShowForm(form, j.PaneLoader.ShowForm(2383), queryInstance );
		}
		if( lastColor > (int) j.SelectionStream.ShowForm(14719) ){
			ShowForm(form, j.PaneLoader.ShowForm(15243), lastColor );
		}
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14723), form, lastWindow, nextContainer));
	}
	
	/// <summary>
	/// dataCount is sent only at or above its bound and queryInstance only above its bound; the
	/// other values always go.
	/// </summary>
	public void BatchBuildBitmap( string idPosition, string nameEnabled, int dataCount, int childLock, string nextQuery, int childFilter, int queryInstance, NetCommander.RecvFuncXML lastColor, NetCommander.ErrorFunc lastWindow ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14727) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(12911), nameEnabled );
		if( dataCount >= j.SelectionStream.ShowForm(14731) )
			ShowForm(form, j.PaneLoader.ShowForm(15296), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(12893), childLock );
		ShowForm(form, j.PaneLoader.ShowForm(12886), nextQuery );
		ShowForm(form, j.PaneLoader.ShowForm(15307), childFilter );
		if( queryInstance > (int) j.SelectionStream.ShowForm(14735) )
			ShowForm(form, j.PaneLoader.ShowForm(15243), queryInstance );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14739), form, lastColor, lastWindow));
	}
	
	/// <summary>
	/// A string under field 12911 and two ints under 15243 and 15322.
	/// </summary>
	public void FormatView( string idPosition, int nameEnabled, int dataCount, NetCommander.RecvFuncXML childLock, NetCommander.ErrorFunc nextQuery ){
		WWWForm	form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14743) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		ShowForm(form, j.PaneLoader.ShowForm(12911), idPosition);
		ShowForm(form, j.PaneLoader.ShowForm(15243), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(15322), nameEnabled );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14747), form, childLock, nextQuery));
	}

	/// <summary>
	/// Same layout as BatchBuildBitmap with seven values, plus childLock and nextQuery at the end
	/// under fields 14919 and 15331.
	/// </summary>
	public void LoadAssistant( string idPosition, string nameEnabled, int dataCount, string childLock, string nextQuery, int childFilter, string queryInstance, int lastColor, int lastWindow, NetCommander.RecvFuncXML nextContainer, NetCommander.ErrorFunc pathInstance ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14751) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(12911), nameEnabled );
		if( dataCount >= j.SelectionStream.ShowForm(14755) )
			ShowForm(form, j.PaneLoader.ShowForm(15296), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(12893), childFilter );
		ShowForm(form, j.PaneLoader.ShowForm(12886), queryInstance );
		ShowForm(form, j.PaneLoader.ShowForm(15307), lastColor );
		if( lastWindow > (int) j.SelectionStream.ShowForm(14759) )
			ShowForm(form, j.PaneLoader.ShowForm(15243), lastWindow );
		ShowForm(form, j.PaneLoader.ShowForm(14919), childLock );
		ShowForm(form, j.PaneLoader.ShowForm(15331), nextQuery );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14763), form, nextContainer, pathInstance));
	}
	
	/// <summary>
	/// nameEnabled goes under field 15243 only above its bound.
	/// </summary>
	public void DisableStub( int idPosition, int nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14767) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(9945), idPosition );
		if( nameEnabled > (int) j.SelectionStream.ShowForm(14771) )
			ShowForm(form, j.PaneLoader.ShowForm(15243), nameEnabled );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14775), form, dataCount, childLock));
	}

	/// <summary>
	/// Composite upload: lastWindow is encoded first and goes under field 13914, lastColor under
	/// 13975, so the upload order is the reverse of the parameter order. Both textures must be
	/// non-null and readable.
	/// </summary>
	public void AllocateTreeNode( string idPosition, string nameEnabled, int dataCount, int childLock, string nextQuery, int childFilter, int queryInstance, Texture2D lastColor, Texture2D lastWindow, NetCommander.RecvFuncXML nextContainer, NetCommander.ErrorFunc pathInstance ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14779) );
		
		JPGEncoder	encBack		= new JPGEncoder( lastWindow.GetPixels(), lastWindow.width, lastWindow.height, j.SelectionStream.gpp(14783));
		encBack.doEncoding();
		JPGEncoder	encFoward	= new JPGEncoder( lastColor.GetPixels(), lastColor.width, lastColor.height, j.SelectionStream.gpp(14787));
		encFoward.doEncoding();
		
		byte[] backJpg = encBack.GetBytes();
		byte[] fowardJpg = encFoward.GetBytes();

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		// Only an empty nameEnabled is skipped; null is still passed on.
		if( nameEnabled != string.Empty )
			ShowForm(form, j.PaneLoader.ShowForm(12911), nameEnabled );
		if( dataCount >= j.SelectionStream.ShowForm(14791) )
			ShowForm(form, j.PaneLoader.ShowForm(9945), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(12893), childLock );
		ShowForm(form, j.PaneLoader.ShowForm(12886), nextQuery );
		ShowForm(form, j.PaneLoader.ShowForm(15307), childFilter );
		if( queryInstance > (int) j.SelectionStream.ShowForm(14795) )
			ShowForm(form, j.PaneLoader.ShowForm(15243), queryInstance );

		form.AddBinaryData(j.PaneLoader.ShowForm(13914), backJpg, j.PaneLoader.ShowForm(14026), j.PaneLoader.ShowForm(14051));
		form.AddBinaryData(j.PaneLoader.ShowForm(13975), fowardJpg, j.PaneLoader.ShowForm(14070), j.PaneLoader.ShowForm(14051));
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14799), form, nextContainer, pathInstance));
	}
	
	/// <summary>
	/// nameEnabled does not travel as a value; it picks which field name carries idPosition, 15359
	/// when true and 15348 when false.
	/// </summary>
	public void ProcessDatabase( int idPosition, bool nameEnabled, int dataCount, NetCommander.RecvFuncXML childLock, NetCommander.ErrorFunc nextQuery ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14803) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		if( !nameEnabled )
			ShowForm(form, j.PaneLoader.ShowForm(15348), idPosition );
		else
			ShowForm(form, j.PaneLoader.ShowForm(15359), idPosition );
		
		if( dataCount > (int) j.SelectionStream.ShowForm(14807) )
			ShowForm(form, j.PaneLoader.ShowForm(15243), dataCount );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14811), form, childLock, nextQuery));
	}

	/// <summary>
	/// Sends the int under field 15348, the name ProcessDatabase(int, bool, ...) uses when its flag
	/// is false.
	/// </summary>
	public void ViewStub( int idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14815) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(15348), idPosition );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14819), form, nameEnabled, dataCount));
	}
	
	/// <summary>
	/// A string and two ints under fields 9945, 11085 and 14218.
	/// </summary>
	public void FormatResource( string idPosition, int nameEnabled, int dataCount, NetCommander.RecvFuncXML childLock, NetCommander.ErrorFunc nextQuery ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14823) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
 
		ShowForm(form, j.PaneLoader.ShowForm(9945), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(11085), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(14218), dataCount );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14827), form, childLock, nextQuery));
	}
	
	/// <summary>
	/// No caller data; the form holds the session pair and the appended account and store fields.
	/// </summary>
	public void JoinDevice( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14831) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14835), form, idPosition, nameEnabled));
	}
	
	public void DeleteActivator( int idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14839) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(9945), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14843), form, nameEnabled, dataCount));
	}
	
	/// <summary>
	/// idPosition is sent only above a j.SelectionStream bound.
	/// </summary>
	public void FreeControl( int idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14847) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		if( idPosition > (int)j.SelectionStream.ShowForm(14851))
			ShowForm(form, j.PaneLoader.ShowForm(9945), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14855), form, nameEnabled, dataCount));
	}
	
	/// <summary>
	/// A string under field 15372 and another under 14218, then the appended account and store
	/// fields.
	/// </summary>
	public void NavigateNode( string idPosition, string nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14859) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(15372), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(14218), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14863), form, dataCount, childLock));
	}
	
	public void FreeEditor( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14867) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(13217), idPosition );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14871), form, nameEnabled, dataCount));
	}

	/// <summary>
	/// One string under field 15383.
	/// </summary>
	public void ReplaceStream( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14875) );

		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(15383), idPosition );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14879), form, nameEnabled, dataCount));
	}
	
	/// <summary>
	/// Four caller values under fields 15394 to 15431, none optional.
	/// </summary>
	public void SplitMemory( string idPosition, string nameEnabled, int dataCount, string childLock, NetCommander.RecvFuncXML nextQuery, NetCommander.ErrorFunc childFilter ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14883) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(15394), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(15405), nameEnabled );
		ShowForm(form, j.PaneLoader.ShowForm(15414), dataCount );
		ShowForm(form, j.PaneLoader.ShowForm(15431), childLock );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14887), form, nextQuery, childFilter));
	}
	
	public void DisableStub( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14891) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(14203), idPosition );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14895), form, nameEnabled, dataCount));
	}
	
	/// <summary>
	/// The session field here is a fixed string, not ProcessDatabase(), so neither
	/// GlobalData.sessionKey nor the cached device token is sent.
	/// </summary>
	public void JoinDevice( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();
		
		string key = j.PaneLoader.ShowForm(15444);
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14899) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(14203), idPosition );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14903), form, nameEnabled, dataCount));
	}
	
	/// <summary>
	/// An int under field 15477 plus the appended account and store fields.
	/// </summary>
	public void RegisterDialog( int idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14907) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(15477), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14911), form, nameEnabled, dataCount));
	}
	
	public void UpdateOutline( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14915) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(13557), aeo);
		ShowForm(form, j.PaneLoader.ShowForm(13564), this.nameEnabled);
		ShowForm(form, j.PaneLoader.ShowForm(13619), IapItemDb.Instance().iapMarket.ToString());
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14919), form, idPosition, nameEnabled));
	}
	
	/// <summary>
	/// One int under field 15490.
	/// </summary>
	public void SaveAction( int idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14923) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ShowForm(form, j.PaneLoader.ShowForm(15490), idPosition );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14927), form, nameEnabled, dataCount));
	}
	
	public void QuoteActivity( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14931) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14935), form, idPosition, nameEnabled));
	}
	
	/// <summary>
	/// One int under field 11085, the name the game-server requests use for their first int.
	/// </summary>
	public void CloseServer( int idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14939) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		ShowForm(form, j.PaneLoader.ShowForm(11085), idPosition );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14943), form, nameEnabled, dataCount));
	}
	
	/// <summary>
	/// Field 13836 takes the caller's int here; the texture uploads fill it with a parsed fixed
	/// int.
	/// </summary>
	public void FindPartition( string idPosition, int nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14947) );
		
		ShowForm(form, j.PaneLoader.ShowForm(12879), key );
		ShowForm(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		ShowForm(form, j.PaneLoader.ShowForm(13725), idPosition );
		ShowForm(form, j.PaneLoader.ShowForm(13836), nameEnabled );
		
		StartCoroutine(this.idPosition.ShowForm (GlobalData.mainSvrURI + scriptPath, (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14951), form, dataCount, childLock));
	}
	
	/// <summary>
	/// Adds a field in plain text with no encryption, whatever the key fields hold. Every request
	/// that sends to GlobalData.chatSvrURI uses this helper instead of ShowForm, so those requests
	/// never encrypt their fields.
	/// </summary>
	public void ProcessDatabase( WWWForm idPosition, string nameEnabled, string dataCount ){
		idPosition.AddField( nameEnabled, dataCount );
	}
	/// <summary>
	/// Ints become text with ToString() and are added unencrypted like strings.
	/// </summary>
	public void ProcessDatabase( WWWForm idPosition, string nameEnabled, int dataCount ){
		ProcessDatabase(idPosition, nameEnabled, dataCount.ToString() );
	}

	/// <summary>
	/// Chat request with every field in plain text. childLock is sent only when dataCount is
	/// non-null too, so a non-null childLock with a null dataCount is dropped.
	/// </summary>
	public void RebuildTreeNode( string idPosition, string nameEnabled, string dataCount, string childLock, NetCommander.RecvFuncXML nextQuery, NetCommander.ErrorFunc childFilter ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14955) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		// Every request to GlobalData.chatSvrURI sends GlobalData.myAccountInfo.idPosition as read at call
		// time. A null value there passes straight to AddField.
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );

		// GlobalData.myAccountInfo.childFilter is filled from the settings reply, so this field is only
		// meaningful after the settings reader has run.
		ProcessDatabase(form, j.PaneLoader.ShowForm(12886), GlobalData.myAccountInfo.childFilter );
		ProcessDatabase(form, j.PaneLoader.ShowForm(14329), nameEnabled );
		ProcessDatabase(form, j.PaneLoader.ShowForm(13065), idPosition );
		if( dataCount != null ){
			ProcessDatabase(form, j.PaneLoader.ShowForm(15508), dataCount );
			if( childLock != null )
				ProcessDatabase(form, j.PaneLoader.ShowForm(15517), childLock );
		}

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14959), form, nextQuery, childFilter));
	}

	/// <summary>
	/// Same nesting: nameEnabled is sent only when idPosition is non-null, while dataCount always
	/// goes under field 14546.
	/// </summary>
	public void NavigateNode( string idPosition, string nameEnabled, string dataCount, NetCommander.RecvFuncXML childLock, NetCommander.ErrorFunc nextQuery ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14963) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(14546), dataCount );
		if( idPosition != null ){
			ProcessDatabase(form, j.PaneLoader.ShowForm(15508), idPosition );
			if( nameEnabled != null )
				ProcessDatabase(form, j.PaneLoader.ShowForm(15517), nameEnabled );
		}

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14967), form, childLock, nextQuery));
	}

	/// <summary>
	/// Chat request with five caller values, all sent even when null.
	/// </summary>
	public void DeletePath( string idPosition, int nameEnabled, string dataCount, string childLock, string nextQuery, NetCommander.RecvFuncXML childFilter, NetCommander.ErrorFunc queryInstance ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14971) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(2361), idPosition );
		ProcessDatabase(form, j.PaneLoader.ShowForm(2383), nameEnabled );
		ProcessDatabase(form, j.PaneLoader.ShowForm(15524), dataCount );
		ProcessDatabase(form, j.PaneLoader.ShowForm(12886), childLock );
		ProcessDatabase(form, j.PaneLoader.ShowForm(15533), nextQuery );
		
		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14975), form, childFilter, queryInstance));
	}
	
	/// <summary>
	/// idPosition is always sent; nameEnabled, childFilter and nextQuery are added only when
	/// non-null, and dataCount only at or above a bound.
	/// </summary>
	public void ExtractAssistant( string idPosition, string nameEnabled, int dataCount, string childLock, string nextQuery, string childFilter, NetCommander.RecvFuncXML queryInstance, NetCommander.ErrorFunc lastColor ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14979) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15508), idPosition );
		if( nameEnabled != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(2361), nameEnabled );
		
		if( dataCount >= j.SelectionStream.ShowForm(14983) )
			ProcessDatabase(form, j.PaneLoader.ShowForm(2383), dataCount );
		
		if( childFilter != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(15533), childFilter );
		
		// A null childLock is replaced with a fixed default, so field 15541 is present in every
		// call.
		if( childLock == null )
			childLock = j.PaneLoader.ShowForm(15538);
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15541), childLock );
		
		if( nextQuery != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(15550), nextQuery );
		
		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14987), form, queryInstance, lastColor));
	}

	/// <summary>
	/// Id under field 15508 and the second string under 15561.
	/// </summary>
	public void QuoteEmulator( string idPosition, string nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14991) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15508), idPosition );
		ProcessDatabase(form, j.PaneLoader.ShowForm(15561), nameEnabled );
		
		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(14995), form, dataCount, childLock));
	}
	
	/// <summary>
	/// Passes null for nextQuery, so UpdateOutline leaves out field 15581.
	/// </summary>
	public void CopyConfig( string idPosition, string nameEnabled, string dataCount, string childLock, NetCommander.RecvFuncXML nextQuery, NetCommander.ErrorFunc childFilter ){
		UpdateOutline(idPosition, nameEnabled, dataCount, childLock, null, nextQuery, childFilter );
	}

	/// <summary>
	/// Chat request: a fixed int always goes under field 15570, childLock and nextQuery are
	/// optional, and nameEnabled and dataCount are added last under 15524 and 12886.
	/// </summary>
	public void UpdateOutline( string idPosition, string nameEnabled, string dataCount, string childLock, string nextQuery, NetCommander.RecvFuncXML childFilter, NetCommander.ErrorFunc queryInstance ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(14999) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15508), idPosition );
		if( childLock != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(15533), childLock );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15570), j.SelectionStream.ShowForm(15003) );
		
		if( nextQuery != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(15581), nextQuery );
		ProcessDatabase(form, j.PaneLoader.ShowForm(15524), nameEnabled );
		ProcessDatabase(form, j.PaneLoader.ShowForm(12886), dataCount );

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15007), form, childFilter, queryInstance));
	}
	
	/// <summary>
	/// Fixed int under field 15570, then two caller strings under 15524 and 12886, the same pair
	/// UpdateOutline sends last.
	/// </summary>
	public void ProcessDialog( string idPosition, string nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15011) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15570), j.SelectionStream.ShowForm(15015) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15524), idPosition );
		ProcessDatabase(form, j.PaneLoader.ShowForm(12886), nameEnabled );
		
		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15019), form, dataCount, childLock));
	}
	
	/// <summary>
	/// Here field 15570 carries the caller's int instead of the fixed value the two requests above
	/// send.
	/// </summary>
	public void ViewStub( string idPosition, int nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15023) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15508), idPosition );
		ProcessDatabase(form, j.PaneLoader.ShowForm(15570), nameEnabled );
		
		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15027), form, dataCount, childLock));
	}
	
	/// <summary>
	/// Id only, under field 15508.
	/// </summary>
	public void QuoteActivity( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15031) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15508), idPosition );
		
		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15035), form, nameEnabled, dataCount));
	}

	/// <summary>
	/// Both extra strings are optional, under fields 15541 and 15550, the names ExtractAssistant on
	/// the chat server also uses.
	/// </summary>
	public void RebuildTreeNode( string idPosition, string nameEnabled, string dataCount, NetCommander.RecvFuncXML childLock, NetCommander.ErrorFunc nextQuery ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15039) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15508), idPosition );
		if( nameEnabled != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(15541), nameEnabled );
		
		if( dataCount != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(15550), dataCount );

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15043), form, childLock, nextQuery));
	}

	/// <summary>
	/// Fixed int under field 15594 with the id.
	/// </summary>
	public void QuoteEmulator( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15047) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15508), idPosition );
		ProcessDatabase(form, j.PaneLoader.ShowForm(15594), j.SelectionStream.ShowForm(15051) );

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15055), form, nameEnabled, dataCount));
	}
	
	/// <summary>
	/// Three ints under fields 15601, 8489 and 15612, always sent.
	/// </summary>
	public void AttachSolution( int idPosition, int nameEnabled, int dataCount, NetCommander.RecvFuncXML childLock, NetCommander.ErrorFunc nextQuery ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15059) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15601), idPosition );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8489), nameEnabled );
		ProcessDatabase(form, j.PaneLoader.ShowForm(15612), dataCount );

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15063), form, childLock, nextQuery));
	}

	/// <summary>
	/// Same three ints plus three strings that are skipped only when null.
	/// </summary>
	public void DeleteActivator( int idPosition, int nameEnabled, int dataCount, string childLock, string nextQuery, string childFilter, NetCommander.RecvFuncXML queryInstance, NetCommander.ErrorFunc lastColor ){
		WWWForm	form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15067) );

		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );

		ProcessDatabase(form, j.PaneLoader.ShowForm(15601), idPosition );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8489), nameEnabled );
		ProcessDatabase(form, j.PaneLoader.ShowForm(15612), dataCount );
		
		if( childLock != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(15524), childLock );
		if( nextQuery != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(15623), nextQuery );
		if( childFilter != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(12886), childFilter );

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15071), form, queryInstance, lastColor));
	}

	/// <summary>
	/// Calls FreeControl(string, int, int, int, ...) with three j.SelectionStream values for the
	/// numeric fields.
	/// </summary>
	public void CopyConfig( string idPosition, NetCommander.RecvFuncXML nameEnabled, NetCommander.ErrorFunc dataCount ){
		FreeControl(idPosition, j.SelectionStream.ShowForm(15075), j.SelectionStream.ShowForm(15079), j.SelectionStream.ShowForm(15083), nameEnabled, dataCount );
	}

	/// <summary>
	/// Passes a null id, so FreeControl leaves out field 15508.
	/// </summary>
	public void DisconnectDirectory( int idPosition, int nameEnabled, int dataCount, NetCommander.RecvFuncXML childLock, NetCommander.ErrorFunc nextQuery ){
		FreeControl(null, idPosition, nameEnabled, dataCount, childLock, nextQuery );
	}

	/// <summary>
	/// childLock always goes under field 15612; nameEnabled and dataCount go together and only when
	/// nameEnabled reaches a bound, so dataCount is never sent alone. The id is skipped when null.
	/// </summary>
	public void FreeControl( string idPosition, int nameEnabled, int dataCount, int childLock, NetCommander.RecvFuncXML nextQuery, NetCommander.ErrorFunc childFilter ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15087) );

		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );

		ProcessDatabase(form, j.PaneLoader.ShowForm(15612), childLock );
		if( nameEnabled >= j.SelectionStream.ShowForm(15091) ) {
			ProcessDatabase(form, j.PaneLoader.ShowForm(15601), nameEnabled );
			ProcessDatabase(form, j.PaneLoader.ShowForm(8489), dataCount );
		}
		if( idPosition != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(15508), idPosition );

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15095), form, nextQuery, childFilter));
	}

	/// <summary>
	/// Id under field 15508 and an optional string under 15517, skipped only when null.
	/// </summary>
	public void QuoteFunction( string idPosition, string nameEnabled, NetCommander.RecvFuncXML dataCount, NetCommander.ErrorFunc childLock ){
		WWWForm form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15099) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15508), idPosition );
		if( nameEnabled != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(15517), nameEnabled );

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15103), form, dataCount, childLock));
	}
	
	/// <summary>
	/// dataCount always goes under field 13118; nextQuery and nameEnabled are optional and skipped
	/// only when null.
	/// </summary>
	public void UpdateDeployment( string idPosition, string nameEnabled, int dataCount, string childLock, string nextQuery, NetCommander.RecvFuncXML childFilter, NetCommander.ErrorFunc queryInstance ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15107) );

		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(14329), childLock );
		ProcessDatabase(form, j.PaneLoader.ShowForm(15508), idPosition );
		ProcessDatabase(form, j.PaneLoader.ShowForm(13118), dataCount );
		if( nextQuery != null ){
			ProcessDatabase(form, j.PaneLoader.ShowForm(14546), nextQuery );
		}
		if( nameEnabled != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(15517), nameEnabled );

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15111), form, childFilter, queryInstance));
	}
	
	/// <summary>
	/// Same as the previous request without its childLock field.
	/// </summary>
	public void RegisterDialog( string idPosition, string nameEnabled, int dataCount, string childLock, NetCommander.RecvFuncXML nextQuery, NetCommander.ErrorFunc childFilter ){
		WWWForm	form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15115) );

		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15508), idPosition );
		ProcessDatabase(form, j.PaneLoader.ShowForm(13118), dataCount );
		if( childLock != null ){
			ProcessDatabase(form, j.PaneLoader.ShowForm(14546), childLock );
		}
		if( nameEnabled != null )
			ProcessDatabase(form, j.PaneLoader.ShowForm(15517), nameEnabled );

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15119), form, nextQuery, childFilter));
	}
	
	/// <summary>
	/// Chat request with only the session, fixed and account fields.
	/// </summary>
	public void CloseRegistry( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15123) );

		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );

		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15127), form, idPosition, nameEnabled));
	}
	
	/// <summary>
	/// Five strings, none optional, in a fixed field order.
	/// </summary>
	public void ProcessDialog( string idPosition, string nameEnabled, string dataCount, string childLock, string nextQuery, NetCommander.RecvFuncXML childFilter, NetCommander.ErrorFunc queryInstance ){
		WWWForm	form = new WWWForm();
		
		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15131) );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15508), idPosition );
		ProcessDatabase(form, j.PaneLoader.ShowForm(14919), nameEnabled );
		ProcessDatabase(form, j.PaneLoader.ShowForm(15524), dataCount );
		ProcessDatabase(form, j.PaneLoader.ShowForm(12886), childLock );
		ProcessDatabase(form, j.PaneLoader.ShowForm(15623), nextQuery );

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15135), form, childFilter, queryInstance));
	}
	
	/// <summary>
	/// Same body as CloseRegistry apart from the command value.
	/// </summary>
	public void UncheckMemory( NetCommander.RecvFuncXML idPosition, NetCommander.ErrorFunc nameEnabled ){
		WWWForm form = new WWWForm();

		string key = ProcessDatabase();
		string consolidateDevProtocol = System.Convert.ToString( j.SelectionStream.ShowForm(15139) );

		ProcessDatabase(form, j.PaneLoader.ShowForm(12879), key );
		ProcessDatabase(form, j.PaneLoader.ShowForm(8494), consolidateDevProtocol );
		
		ProcessDatabase(form, j.PaneLoader.ShowForm(15501), GlobalData.myAccountInfo.idPosition );

		StartCoroutine(this.idPosition.ShowForm ( GlobalData.chatSvrURI,  (NetCommander.SEND_NET_CMD)j.SelectionStream.ShowForm(15143), form, idPosition, nameEnabled));
	}
}
