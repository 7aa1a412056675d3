/*
 * Shows a window a fixed delay after the object wakes. Its camera is found by name and disabled,
 * and after showDelay seconds the camera is enabled and the window animation plays once. The
 * button handler hides the window and calls OpenServerInfo on the NetCostLogic of the main logic
 * object.
 */
using UnityEngine;

public class Data3gScript : MonoBehaviour 
{
    private float elapsedTime;
    private bool isPlayed;
    private Animation windowAnimation;
    private Camera	windowCamera;
    private float showDelay                                    = 1.0f;

	public Data3gScript()
	{
	}

	private void			Awake()
	{
		// Both objects are looked up by this object's name plus a suffix constant, so each window
		// instance finds its own camera and animation.
		windowCamera                 = GameObject.Find(base.gameObject.name + ClientConstString.Win2StHlCamera).camera;
		windowCamera.enabled         = false;
		windowAnimation              = GameObject.Find(base.gameObject.name + ClientConstString.Win2NdWinAni).GetComponent<Animation>();
	}
	
	
	private void			Update()
	{
		elapsedTime         += Time.deltaTime;
		
		if (elapsedTime >= showDelay)
		{
			// isPlayed makes the window show only once; elapsedTime keeps growing afterwards.
			if (isPlayed == false)
			{
				windowCamera.enabled         = true;
				windowAnimation.Play();
				isPlayed                     = true;
			}
		}
	}
	
	/// <summary>
	/// Both buttons hide the window by disabling its camera, and the exit button also calls
	/// SaveOption_DataWarnigOff before OpenServerInfo. Any other name is ignored.
	/// </summary>
	private void			ExitGameWnd_BtnProcess(GameObject obj)
	{
		GameObject logicObj         = GameObject.Find(ClientConstString.MainLogic);
		
		switch (obj.name) 
		{
			case ClientConstString.P31ErrorDefaultBtn:
			{
				windowCamera.enabled         = false;
				
				if(logicObj != null)
				{
					NetCostLogic netCostLogic   = logicObj.GetComponent<NetCostLogic>();
					netCostLogic.OpenServerInfo();
				}
				
				break;
			}
			case ClientConstString.ExitGame:
			{
				windowCamera.enabled         = false;

				if(logicObj != null)
				{
					NetCostLogic netCostLogic   = logicObj.GetComponent<NetCostLogic>();
					netCostLogic.SaveOption_DataWarnigOff();
					netCostLogic.OpenServerInfo();
				}
				
				break;
			}
		}
	}
}
