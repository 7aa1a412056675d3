/*
 * Turns a mouse press and release into a notice swipe. The press counts only when a ray from the
 * notice camera hits one named collider, and on release the drag's angle chooses RightSwipeAction
 * or LeftSwipeAction on Notice. All of this runs only when isEditor was set for the current
 * platform in Awake.
 */
using UnityEngine;
using LitJson;

public class NoticeSwipeCtrl : MonoBehaviour
{
	private Camera noticeCamera;

	private Touch beginTouch;

	private bool beginCheck;

	public BoxCollider overCollider;

	private bool isEditor;

	private Vector3 rayHitPosition;

	private Vector3 upPosition;

	private bool isPossibleScroll;

	private Notice noticeScript;

	/// <summary>
	/// Default value that Awake replaces on the platforms it checks.
	/// </summary>
	public NoticeSwipeCtrl()
	{
		isEditor = (j.SelectionStream.ShowForm(78488) != 0);
	}

	private void Awake()
	{
		noticeScript = (GameObject.Find(j.PaneLoader.ShowForm(120531)).GetComponent<Notice>());
		if ((int)Application.platform == j.SelectionStream.ShowForm(78396) || (int)Application.platform == j.SelectionStream.ShowForm(78400) || (int)Application.platform == j.SelectionStream.ShowForm(78404) || Application.platform == RuntimePlatform.OSXEditor)
		{
			isEditor = (j.SelectionStream.ShowForm(78408) != 0);
		}
		else if ((int)Application.platform == j.SelectionStream.ShowForm(78412) || (int)Application.platform == j.SelectionStream.ShowForm(78416))
		{
			isEditor = (j.SelectionStream.ShowForm(78420) != 0);
		}
		noticeCamera = GameObject.Find(j.PaneLoader.ShowForm(120343)).camera;
		overCollider = GameObject.Find(j.PaneLoader.ShowForm(120544)).GetComponent<BoxCollider>();
	}

	private void Update()
	{
		Ray ray = noticeCamera.ScreenPointToRay(Input.mousePosition);
		if (isEditor)
		{
			if (Input.GetMouseButtonDown(j.SelectionStream.ShowForm(78424)))
			{
				RaycastHit hitInfo;
				// Records the start point only when the press hits the named collider within a
				// fixed ray length.
				if (Physics.Raycast(ray, out hitInfo, j.SelectionStream.gpp(78428)) && hitInfo.collider.name == j.PaneLoader.ShowForm(120653))
				{
					rayHitPosition = Input.mousePosition;
					isPossibleScroll = (j.SelectionStream.ShowForm(78432) != 0);
				}
			}
			if (Input.GetMouseButtonUp(j.SelectionStream.ShowForm(78436)))
			{
				upPosition = Input.mousePosition;
				if (isPossibleScroll)
				{
					float num = upPosition.y - rayHitPosition.y;
					float num2 = upPosition.x - rayHitPosition.x;
					// Drags whose horizontal distance is at or under the threshold clear the
					// pending swipe without moving any image.
					if (Mathf.Abs(num2) > j.SelectionStream.gpp(78440))
					{
						// The Atan2 result is scaled by two fixed factors. Results not above a
						// fixed threshold get a fixed offset added, so the range test below works
						// on one continuous span.
						float f = Mathf.Atan2(num, num2) * j.SelectionStream.gpp(78444) / j.SelectionStream.gpp(78448);
						float num3 = j.SelectionStream.gpp(78452);
						if (f > j.SelectionStream.gpp(78456))
						{
							num3 = f;
						}
						else
						{
							num3 = j.SelectionStream.gpp(78460) + f;
						}
						Debug.Log(num3);
						if (num3 > j.SelectionStream.gpp(78464) && num3 < j.SelectionStream.gpp(78468))
						{
							ScrollNoticeImage(j.SelectionStream.ShowForm(78472) != 0);
						}
						else
						{
							ScrollNoticeImage(j.SelectionStream.ShowForm(78476) != 0);
						}
						isPossibleScroll = (j.SelectionStream.ShowForm(78480) != 0);
					}
					else
					{
						isPossibleScroll = (j.SelectionStream.ShowForm(78484) != 0);
					}
				}
			}
		}
	}

	/// <summary>
	/// true goes to RightSwipeAction and false to LeftSwipeAction.
	/// </summary>
	private void ScrollNoticeImage(bool dir)
	{
		if (dir)
		{
			noticeScript.RightSwipeAction();
		}
		else
		{
			noticeScript.LeftSwipeAction();
		}
	}
}
