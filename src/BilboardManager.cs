/*
 * Scrolls message-board text right to left across a label and requests fresh data from the server
 * on a timer. Awake caches scene objects, sends the first request and parks the empty label to the
 * right; Update polls through GetMsgList and moves the label, and once it passes minX,
 * SetNextMsgText loads the next string from GlobalData.fileQueue. Failed requests are resent until
 * retryCount reaches maxRetryCount, then a network error is shown.
 */
using UnityEngine;
using LitJson;

public partial class BilboardManager : MonoBehaviour
{
	public int						maxRetryCount = 9999;

	public NetLoadScript			netLoad;
	public Item						shopInventory;
	public int						retryCount;
	public static	UILabel			msgLabel;
	private Vector2					textSize;
	private static int				textLength;
	public	float					scrollSpeed	= 1.0f;//ﾃｷｽﾄをずらしていく速度
	private float					textWidth;
	private static	float			leftEdge = -50f;
	private static	float			rightEdge = 50f;
	private float					minX;
	private float					startX;
	private float					elapsedTime;

	private void Awake()
	{
		shopInventory = GameObject.Find( "LobbyScripts" ).GetComponent<Item>();
		netLoad = GameObject.Find( "NetLoading" ).GetComponent<NetLoadScript>();
		msgLabel = GameObject.Find( "MsgBoardWindowLabel" ).GetComponent<UILabel>();
		// The length comes from the label's starting text, before it is cleared, and scales the
		// scroll extents here and in SetNextMsgText.
		textLength = msgLabel.text.Length;
		SendGetMsgList();
		msgLabel.text = string.Empty;
		textSize = msgLabel.relativeSize;
		textWidth = textSize.x * textLength;
		// Text starts half its width past the right edge and wraps once 1/2.5 of its width is past
		// the left; with textWidth 100, startX is 100 and minX is -90.
		minX = leftEdge - textWidth / 2.5f;
		startX = rightEdge + textWidth / 2f;
		msgLabel.transform.localPosition = new Vector3( startX, -75.0f, 0f );	//ﾃｷｽﾄ初期位置
	}
	void Start()
	{
	}
	void Update()
	{
		GetMsgList();	//呼出ｶｳﾝﾄ
		UpdateMsgFrame();
		elapsedTime += Time.deltaTime;
	}
public void GetMsgList()
{
	if ( elapsedTime >= GlobalData.activeAddress ) {	//GDも呼出ｶｳﾝﾄ
		// While a message box exists the request is skipped without resetting the timer, so it is
		// tried again next frame.
		if ( GameObject.Find( "Msgbox(Clone)" ) != null ) {
			return;
		}
		elapsedTime = 0.0f;
		SendGetMsgList();
	}
}
public void SendGetMsgList()
{
	GlobalData.dataProtocol.UpdateDeployment( new NetCommander.RecvFuncXML( Recv_sendReqInventory5 ), new NetCommander.ErrorFunc( Error_sendReqInventory5 ) );
}
public void RefreshMsgBoardText()
{
	if ( elapsedTime < GlobalData.currentContainer ) {
		return;
	}
	elapsedTime = 0.0f;
	SendGetMsgList();
}
	public void Error_sendReqInventory5()
	{
		// Each failure resends with the same handlers, so retries chain until the limit.
		if ( retryCount < maxRetryCount ) {
			retryCount++;
			netLoad.Net_LoadingON_White();
			GlobalData.dataProtocol.UpdateDeployment( new NetCommander.RecvFuncXML( Recv_sendReqInventory5 ), new NetCommander.ErrorFunc( Error_sendReqInventory5 ) );
		}
		else {
			NetworkError( GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.STR_NETWORK_CONNECTFAILED_05 ) );
		}
	}
	private void NetworkError( string desc )
	{
		netLoad.Net_LoadingOFF();
		GameObject messageObject = GameObject.Find( "ShortTimeMessage" );
		if ( messageObject ) {
			messageObject.GetComponent<ShortTimeMessage>().OpenNetworkError( desc );
		}
	}
	private void UpdateMsgFrame()
	{
		// An empty label neither moves nor pulls the next message, so scrolling resumes only when
		// something else sets its text or calls SetNextMsgText.
		if ( msgLabel.text.Length > 0 ) {
			msgLabel.transform.Translate( -scrollSpeed * Time.deltaTime, 0.0f, 0.0f );
			if ( msgLabel.transform.localPosition.x < minX ) {
				SetNextMsgText();
			}
		}
	}
	public void SetNextMsgText()
	{
		msgLabel.transform.localPosition = new Vector3( startX, -75.0f, 0.0f );
		msgLabel.text = string.Empty;
		if ( GlobalData.fileQueue.Count > 0 ) {
			msgLabel.text = GlobalData.fileQueue.First.Value;
			GlobalData.fileQueue.RemoveFirst();
			textSize = msgLabel.relativeSize;
			textWidth = textSize.x * textLength;
			minX = leftEdge - textWidth / 2.5f;
			startX = rightEdge + textWidth / 2f;
		}
	}
}
