/*
 * Freezes a draggable camera object at a given position, disabling its spring and drag, then
 * restores dragging once no touch or left mouse button is held. KillSpring pins the position and
 * sets m_killSpring to a deadline three seconds ahead; Update keeps reapplying the position until
 * that deadline, then checks input. m_killSpring also acts as the active flag, zero meaning idle,
 * which SetDragScale uses to decide whether to apply a scale now or only when dragging is
 * restored.
 */
using UnityEngine;

public class UISpringKiller : MonoBehaviour {
	
	SpringPosition sp;
	UIDraggableCamera camScript;
	public float m_killSpring;
	Vector3 kill_pos ;
	Vector2 kill_dragscale;
	public UIDragCamera m_CameraDrag;
	
	int touch_release_count = 0;
	
	public UILabel m_log;

	void Awake() {
		m_killSpring = 0.0f ;
	}
	
	// Use this for initialization
	void Start () {
		
	}

	public void KillSpring(Vector3 v3, Vector2 v2)
	{
		
		sp = this.GetComponent<SpringPosition>();
		if(sp != null){
			sp.target = Vector3.zero;
			sp.enabled = false;
		}
		camScript = this.GetComponent<UIDraggableCamera>();
		camScript.enabled = false;
		camScript.scale = Vector2.zero; 
		camScript.dragEffect = UIDragObject.DragEffect.None;
		
		
		
		kill_dragscale = v2;
		kill_pos = v3;
		transform.localPosition = kill_pos;
		
		m_killSpring = Time.time +3.0f;
		touch_release_count = 0;
		
		if(m_CameraDrag != null){
			m_CameraDrag.enabled= false;
		}
		
	}
	public void KillSpring(Vector3 v3)
	{	

		KillSpring( v3, Vector2.zero);
	}

	public void KillSpringPos(Vector3 v3)
	{
		
		KillSpring(v3, kill_dragscale);
	}
	public void SetDragScale(Vector2 v2)
	{
		kill_dragscale = v2;
		if(m_killSpring == 0)
		{
			if(camScript != null){
				camScript.scale = v2;
			}
			
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	
		if (m_killSpring != 0)
		{
			
			if (m_killSpring < Time.time)
			{
				// While input is still held the check is retried every 0.3 s; after the fourth
				// retry touch_release_count exceeds 3 and the camera is restored anyway, about 1.2
				// s past the deadline.
				if (GetTouchCount() == 0 || touch_release_count > 3)
				{
					m_killSpring = 0;
					touch_release_count = 0;
					
					camScript.enabled =true;
					camScript.scale = kill_dragscale;
					camScript.dragEffect = UIDragObject.DragEffect.MomentumAndSpring;
					
					if(m_CameraDrag != null){
						m_CameraDrag.enabled = true;	
					}
				
					if(m_log != null){
						if(m_log.enabled && touch_release_count <= 3){
							m_log.text = "";
						}
					}

				}else{
					m_killSpring = Time.time + 0.3f;
					touch_release_count += 1;
				}
			}else
			{
				
				// Before the deadline the position and disabled state are reapplied every frame,
				// overriding anything else that moves the object or re-enables the camera.
				transform.localPosition = kill_pos;
				if(sp != null){
					sp.target = Vector3.zero;
					sp.enabled = false;
				}
				
				camScript.enabled = false;
				camScript.scale = Vector2.zero; 
				
			} 
			
		}
	}
	
	
	
	int GetTouchCount() 
	{	
		
		int count = 0;
		
		// Only the first touch is counted, so touch adds at most 1; on editor and desktop players
		// the left mouse button can add 1 more.
		if (Input.touchCount > 0)
		{
			Touch t = Input.GetTouch(0);
			if (t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved || t.phase == TouchPhase.Began)
				count += 1;
			
			if(m_log != null){
				if(m_log.enabled){
					
					string logmsg = "child" + this.name+"\n";
					for(int i=0; i<Input.touchCount; i++){
						Touch t1 = Input.GetTouch(i);
						logmsg = logmsg + "[" +i+ "]" + t1.phase.ToString()+" ";
					}
					m_log.text = logmsg;
				}
			}
		}
		
		if (Application.platform == RuntimePlatform.OSXEditor || 
			Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.WindowsPlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			if (Input.GetMouseButton(0))
				count += 1;
			
			if(m_log != null){
				if(m_log.enabled){

					string logmsg = "child" + this.name+"\n";
					logmsg = logmsg + "mouse " + Input.GetMouseButton(0).ToString() + " ";
					
					m_log.text = logmsg;
					
				}
			}
		}
		
		

		
		return count;
		
	}
}
