/*
 * Coroutines on ProfileBox that move the player between views and show progress: opening a
 * position's profile, leaving for the farming or coach scene, returning from a scene, revealing
 * event icons and spinning a busy indicator. The two scene-leaving coroutines release loaded
 * assets, start an unused-asset unload, begin an async level load, raise a window UI event, then
 * wait on the load. Process_UpdateLine loops forever, so it runs until its coroutine is stopped or
 * its object is destroyed.
 */
using UnityEngine;
using System.Collections;

public partial class ProfileBox : MonoBehaviour
{
	// enumQuit, the quit target, is declared in ProfileBox_SelectAvata beside QuitProfile.

	// 포지션 열림 //
	IEnumerator Process_LoadingPositionWindow(string idPosition)
	{
		yield return new WaitForSeconds(0.0f);
		// The player's own position is filled from local account data instead of a request; if a
		// position window exists, this first polls every 0.05 s until its idPosition is set.
		if (idPosition == GlobalData.myAccount.idPosition)
		{
			if (positionWindow != null)
			{
				while (positionWindow.idPosition == null)
					yield return new WaitForSeconds(0.05f);
			}
			LoadMyAccountData();
			isCurrentData = true;
			yield break;
		}
		
		string idUser;
		// Another position is requested only when positionUserNames maps it to a user; otherwise
		// nothing happens.
		if (positionUserNames.TryGetValue(idPosition, out idUser))
			Recv_sendReqUserData(idUser, idPosition);		
	}
	
	IEnumerator Process_LoadingSelectionScene()
	{
		yield return new WaitForSeconds(0.3f);
		
		buildingChar.nextQuery = selectionData.queryName;
		
		#region[자원 해제]
		// When farmingCharacterAssetLoader exists, only it is released; otherwise this box, the
		// building character and the skill tree each release their own assets.
		if (farmingCharacterAssetLoader != null)
		{
			farmingCharacterAssetLoader.ReleaseAsset();
		}
		else
		{
			this.ReleaseAsset();
			buildingChar.ReleaseAsset();
			skillTreeAssetLoader.ReleaseAsset();
		}
		
		AsyncOperation async = Resources.UnloadUnusedAssets();
		#endregion
		
		// The handle is kept in loadingScene, and yielding it below resumes this coroutine once
		// the level has loaded.
		loadingScene = Application.LoadLevelAsync("FarmingLookup0000_Day");
		
		#region[Profile Scene Packet Binding Part]
		GlobalData.WindowUIEvent("PROFILESCENE");
		#endregion
		
		yield return loadingScene;
	}
	
	IEnumerator Process_ReturnScene()
	{
		PlayCloseAnimation(true);
		backgroundImage.mainTexture = backgroundTexture;
		backgroundImage.enabled = true;
		if (parentPropStore.active)
			dataViewer.FadePanelColor(parentPropStore, false);
		
		float r, g, b;
		b = g = r = 1.0f;
		// The background fades in from transparent white over 0.3 s, then fades out over the next
		// 0.3 s while the cameras are swapped behind it.
		backgroundImage.color = new Color(r, g, b, 0.0f);
		backgroundImage.GetComponent<UIColorChange>().SetChangeColor(r, g, b, 1.0f, 0.3f);
		yield return new WaitForSeconds(0.3f);
		
		backgroundImage.GetComponent<UIColorChange>().SetChangeColor(r, g, b, 0.0f, 0.3f);
		profileCamera.enabled = false;
		ReadyReturnScene();
		ActiveCamera2(true);
		yield return new WaitForSeconds(0.3f);
		
		PlayCloseAnimation(false);
		profilePanel.active = false;
		profileMenu.active = true;
		parentPropStore.SetActiveRecursively(false);
		dataViewer.InActiveObject();
	}
	
	IEnumerator Process_LoadingCoachScene()
	{
		yield return new WaitForSeconds(0.3f);
		
		if (farmingCharacterAssetLoader != null)
		{
			farmingCharacterAssetLoader.ReleaseAsset();
		}
		else
		{
			this.ReleaseAsset();
			buildingChar.ReleaseAsset();
			skillTreeAssetLoader.ReleaseAsset();
		}
		
		AsyncOperation async = Resources.UnloadUnusedAssets();
		
		loadingScene = Application.LoadLevelAsync("BaseballCoach");
		GlobalData.WindowUIEvent("COACHSCENE");
		
		yield return loadingScene;
	}
	
	IEnumerator Process_LoadingScene_EventIcon()
	{
		yield return new WaitForSeconds(0.2f);
		
		dataViewer.isRefreshed = true;
		
		if (backgroundImage.enabled)
			SetTextureBackground();
		
		yield return new WaitForSeconds(0.2f);
		
		// The line icons open only when they are not already active, the header is visible,
		// dataLevel is at least 1 and event icons are enabled; each child that has an Animation
		// then plays it.
		if (!childLine.active && windowHeader.active && dataViewer.dataLevel >= 1 && eventIconEnabled)
		{
			childLine.SetActiveRecursively(true);
			
			for (int i = 0; i < childLine.transform.GetChildCount(); i++)
			{
				Animation ani = childLine.transform.GetChild(i).GetComponent<Animation>();
				if (ani != null)
					ani.Play();
			}
		}
	}
	
	IEnumerator Process_UpdateLine()
	{
		int busyCount = 0;
		while (true)
		{
			#region[Line Update]
			// busyCount counts consecutive 0.1 s ticks with any load, save, download or
			// isCurrentData flag set, and any idle tick resets it to zero.
			if (dataViewer.isLoading || dataViewer.isSaving || isCurrentData || buildingChar.GetLoadingFileCount() > 0 || (webDownloader != null && webDownloader.isDownloading))
				busyCount += 1;
			else
				busyCount = 0;
			#endregion
			
			yield return new WaitForSeconds(0.1f);
			
			// The icon shows only after more than 5 busy ticks, which is about 0.6 s of continuous
			// work.
			if (busyCount > 5)
			{
				// Animation Update
				loadingIcon.enabled = true;
				// The angle is Time.time times 360, negated, so the icon makes one full turn per
				// second; at Time.time 1.25 it is -450.
				int angle = (int)(Time.time * 360.0f);
				angle *= -1;
				if (loadingIcon != null)
					loadingIcon.transform.localEulerAngles = new Vector3(0, 0, angle);
			}
			else
			{
				// animation Off
				loadingIcon.enabled = false;
			}
		}
	}
}
