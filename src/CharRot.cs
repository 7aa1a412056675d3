/*
 * Rotates the GameObject it sits on about its local Y axis from horizontal drags. It uses the
 * first touch on any platform, and the mouse on the platforms LateUpdate checks. Awake caches the
 * transform, the AvataControl component, and the scale and offset that CheckBoxPosition needs, so
 * it must run before any hit test. Each frame LateUpdate sets a touch or mouse flag from
 * CheckBoxPosition's result and turns the model while that flag holds and avc.nextMotionTime has
 * passed. It resets the flag on a later touch phase, or once the mouse button is up.
 */
using UnityEngine;

/// <summary>
/// キャラクターを回転させるためのスクリプト
/// </summary>
public class CharRot : MonoBehaviour {
	private Camera uiCamera;
	private Touch touch;
	private bool isTouchRotating = false;
	
	private bool isMouseRotating = false;
	private Vector3 mousePosNow;
	private Vector3 mousePosPrev;
	
	AvataControl avc;
	Transform tr;
	
	// 増減倍率
	private float rateWidth;
	// 中心offset
	private Vector2 centerOffset;
	
	private void Awake(){
		// Walks three parents up, so the object must sit at least three levels deep in the
		// hierarchy or this line throws.
		uiCamera = transform.parent.parent.parent.camera;
		tr = transform;
		avc = gameObject.GetComponent<AvataControl>();
		// A single factor, divided by screen height, scales both axes in CheckBoxPosition, so the
		// hit region keeps its shape across resolutions.
		rateWidth = j.SelectionStream.ShowFloat(57360) / Screen.height;
		// Both divisions run on ints before any float conversion, so the offset is truncated, for
		// example 1081 / 2 gives 540.
		centerOffset = new Vector2(-Screen.width / j.SelectionStream.ShowForm(57364), (float)(-Screen.height / j.SelectionStream.ShowForm(57368)));
	}
	/// <summary>
	/// 部位にタッチしたかを確認します
	/// </summary>
	/// <param name='pos'>
	/// Position.
	/// </param>
	public bool CheckBoxPosition(Vector2 pos){
		Vector2 posTemp = pos + centerOffset;
		float posX = posTemp.x * rateWidth;
		// Y is negated because Unity screen Y grows upward; after the flip, a larger posY lies
		// lower on screen.
		float posY = -(posTemp.y * rateWidth);
		
		float date;
		// The reference X depends on which side of a threshold the model's local position lies.
		if(tr.localPosition.x < j.SelectionStream.ShowFloat(57372)){
			date = j.SelectionStream.ShowFloat(57376);
		}else{
			date = j.SelectionStream.ShowFloat(57380);
		}
		
		float diffPosX = posX - date;
		// Squaring stands in for an absolute value, so the threshold below is compared against a
		// squared distance.
		diffPosX *= diffPosX;
		
		if(diffPosX < j.SelectionStream.ShowFloat(57384)){
			if(posY > j.SelectionStream.ShowFloat(57388)){
				if(posY < j.SelectionStream.ShowFloat(57392)){
					return j.SelectionStream.ShowForm(57396) != 0;
				}
			}
		}
		return j.SelectionStream.ShowForm(57400) != 0;
	}
	private void LateUpdate(){
		if (enabled == false){
			return;
		}
		// タッチのステータスをチェックします
		if(Input.touchCount > j.SelectionStream.ShowForm(57404)){
			// 最初のタッチを取得します
			touch = Input.GetTouch(j.SelectionStream.ShowForm(57408));
			
			// タッチオブジェクトが部位に重なっているかを確認します
			if(CheckBoxPosition(touch.position)){
				// The hit test runs on every frame the touch exists, not only when it begins.
				isTouchRotating = j.SelectionStream.ShowForm(57412) != 0;
			}
			if(isTouchRotating){
				if((int)touch.phase == j.SelectionStream.ShowForm(57416)){
					// Rotation is skipped while avc.nextMotionTime is still ahead of Time.time, so a drag
					// during that window does not turn the model.
					if(avc.nextMotionTime < Time.time){
						Transform t = gameObject.transform;
						// The touch's pixel movement since the last frame is negated and added
						// unscaled as degrees to the Y angle.
						t.localEulerAngles += new Vector3(j.SelectionStream.ShowFloat(57420), -touch.deltaPosition.x, j.SelectionStream.ShowFloat(57424));
					}
				}
				if((int)touch.phase == j.SelectionStream.ShowForm(57428)){
					isTouchRotating = j.SelectionStream.ShowForm(57432) != 0;
				}
			}
		}
		
		// マウスのときはスワイプを採用する
		if((int)Application.platform == j.SelectionStream.ShowForm(57436) ||
			(int)Application.platform == j.SelectionStream.ShowForm(57440) ||
			Application.platform == RuntimePlatform.OSXEditor){
			// A mouse drag only starts if the cursor is over the region when the button goes down.
			if(CheckBoxPosition(Input.mousePosition)){
				if(Input.GetMouseButtonDown(j.SelectionStream.ShowForm(57444))){
					isMouseRotating = j.SelectionStream.ShowForm(57448) != 0;
					mousePosNow = Input.mousePosition;
					mousePosPrev = mousePosNow;
				}
			}
			// The previous position is updated every frame, so dif is the movement since the last
			// frame rather than since the button went down.
			if(isMouseRotating){
				mousePosNow = Input.mousePosition;
				Vector3 dif = mousePosNow - mousePosPrev;
				mousePosPrev = mousePosNow;
				if(dif.x != j.SelectionStream.ShowFloat(57452)){
					if(avc.nextMotionTime < Time.time){
						Transform t = gameObject.transform;
						// Unlike the touch path, the mouse delta is divided before it is applied.
						t.localEulerAngles += new Vector3(j.SelectionStream.ShowFloat(57456), -dif.x / j.SelectionStream.ShowFloat(57460), j.SelectionStream.ShowFloat(57464));
					}
				}
				if(!Input.GetMouseButton(j.SelectionStream.ShowForm(57468))){
					isMouseRotating = j.SelectionStream.ShowForm(57472) != 0;
				}
			}
		}
	}
}
