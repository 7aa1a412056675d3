/*
 * Picks which of three cameras renders by polling state flags every physics step. Start finds the
 * left, center and right anchor objects, takes each one's Camera and its state script (FixedCmr on
 * the left, KeynoteCmr on the center and right), and turns on the left camera. FixedUpdate then
 * switches by precedence: a setting right KeynoteCmr wins, then a setting center one, then an
 * active FixedCmr. SelectCamera turns one camera on and the other two off.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	private enum PRIORITY
	{
		ROULETTE,
		PARTY,
		FIELD
	};

	/// <summary>
	/// The state last passed to SelectCamera; FixedUpdate compares against it, so cameras are
	/// switched only on a change.
	/// </summary>
	private PRIORITY priority;
	public FixedCmr cmrRoulette;
	public KeynoteCmr cmrParty;
	public KeynoteCmr cmrField;

	private Camera cmrLeft;
	private Camera cmrCenter;
	private Camera cmrRight;

	void Awake () {
	}


	void Start () {
		// Add Camers
		cmrLeft = GameObject.Find("Left Camera Anchor").camera;
		cmrCenter = GameObject.Find("Center Camera Anchor").camera;
		cmrRight = GameObject.Find("Right Camera Anchor").camera;
		
		// Add Scripts
		cmrRoulette = GameObject.Find("Left Camera Anchor").GetComponent<FixedCmr>();
		cmrParty = GameObject.Find("Center Camera Anchor").GetComponent<KeynoteCmr>();
		cmrField = GameObject.Find ("Right Camera Anchor").GetComponent<KeynoteCmr>();

		// Select The Camera Enabled
		priority = PRIORITY.ROULETTE;
		SelectCamera(priority);
	}
	
	void FixedUpdate () {
		// Skips the step while any anchor has no Camera component.
		if (cmrCenter == null || cmrLeft == null || cmrRight == null)
			return;
		
		if (cmrField.isSetting == true && priority != PRIORITY.FIELD)
		{
			// Start Field Camera
			priority = PRIORITY.FIELD;
			SelectCamera(priority);
		}
		else if (cmrField.isSetting == false && cmrParty.isSetting == true 
		         && priority != PRIORITY.PARTY)
		{
			// Finish Field or Start Party
			priority = PRIORITY.PARTY;
			SelectCamera(priority);
		}
		else if (cmrField.isSetting == false && cmrRoulette.isActive == true 
		         && priority != PRIORITY.ROULETTE && cmrParty.isSetting == false)
		{
			// Start Roulette
			priority = PRIORITY.ROULETTE;
			SelectCamera(priority);
		}
	}
	
	void SelectCamera(PRIORITY priority)
	{
		if (priority == PRIORITY.FIELD)
		{
			cmrRight.enabled = true;
			cmrCenter.enabled = false;
			cmrLeft.enabled = false;
		}
		else if (priority == PRIORITY.PARTY)
		{
			cmrRight.enabled = false;
			cmrCenter.enabled = true;
			cmrLeft.enabled = false;
		}
		else if (priority == PRIORITY.ROULETTE)
		{
			cmrRight.enabled = false;
			cmrCenter.enabled = false;
			cmrLeft.enabled = true;
		}
	}
}
