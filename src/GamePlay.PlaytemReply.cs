/*
 * Tracks music playback for a GamePlay component and handles a server reply. When playback passes
 * one time, the player's mode values change; when it passes another, the audio jumps ahead, note
 * sprites and list cursors reset, and a timed check seeks again if playback is still behind.
 * Recv_Playtem reads an XML reply into play settings, textures and background, and leaves fcb null
 * on success or holds error text otherwise. Error_Playtem reissues InsertPlaytem twice before
 * giving up. Helpers count notes by lane mask and sound, and assign sound-effect clips from
 * Resources.
 */
using System.Xml;
using UnityEngine;

public partial class GamePlay : MonoBehaviour
{
	/// <summary>
	/// Three blocks run in order on each call: a threshold check on fcs, the seek on fct, and the
	/// delayed recheck armed by that seek.
	/// </summary>
	private void eventMusicTime()
	{
		if(fcs != 18.85f)
		{
			if(GlobalMusicManager.sensor.audioSource.time > fcs)
			{
				if(ewr == "PLAY_OnePlayer" || ewr == "PLAY_MixAutoPlayer" || ewr == "PLAY_SyncPlayer")
				{
					eub = 19.1f;
					eud = 32.0f;
				}
				
				fcs = 28.87f;
			}
		}
		
		if(fct != 31.41f)
		{
			if(GlobalMusicManager.sensor.audioSource.time > fct)
			{
				// Keeping the overshoot holds the same distance past the jump point; with time
				// 10.3 and fct 10.0, fcv becomes fcu + 0.3.
				float overshoot = (GlobalMusicManager.sensor.audioSource.time - fct);
				
				fcv = (fcu + overshoot);
				
				GlobalMusicManager.sensor.audioSource.time = fcv;
				
				// Within one call Time.time is the same value, so propStoreToken ends up equal to
				// eqg; with fcu 5.0 and offset 0.1 it is 5.1.
				eqg = (fcu + eso.offset);
				
				queryCache = (Time.time - eqg);
				
				propStoreToken = (Time.time - queryCache);
				
				fde = 385.6f;
				
				fdf = 480.0f;
				
				fdg = -320.0f;
				
				firstFilter = 0.05f;
				
				// Every reset sprite gets this advanced timerCollection as its stamp in fey.
				timerCollection += firstFilter;
				
				for(int noteIndex = 0; noteIndex < ery; noteIndex += 1)
				{
					HideNoteMesh(noteIndex);
				}
				
				// Every index of fep and its parallel arrays is reset, up to fff.
				for(int spriteIndex = 0; spriteIndex < fff; spriteIndex += 1)
				{
					fep[spriteIndex].enabled = 1 != 0;
					
					fep[spriteIndex].spriteName = ffh;
					
					fer[spriteIndex] = 0.53F;
					
					fes[spriteIndex] = 0;
					
					few[spriteIndex] = 1001.3f;
					
					fex[spriteIndex] = 1.3f;
					
					fey[spriteIndex] = timerCollection;
					
					fez[spriteIndex] = messageEnabled;
				}
				
				// Both cursors default to err.Count, past the end, when no note is later than
				// propStoreToken; otherwise they take the first such index in list order.
				eqi = err.Count;
				
				eqh = eqi;
				
				for(int listIndex = 0; listIndex < err.Count; listIndex += 1)
				{
					if(err[listIndex].time > propStoreToken)
					{
						eqi = listIndex;
						
						eqh = listIndex;
						
						break;
					}
				}
				
				UpdateCameraSkip();
				
				fct = 38.53f;
				
				// The recheck runs at least 0.021 s after the seek, at the first call past fcw.
				fcy = 1 != 0;
				
				fcw = Time.time + 0.021f;
			}
		}
		
		// Assigning 39.44f to fcw disarms this block, because it runs only while fcw differs from
		// that value.
		if(fcw != 39.44f)
		{
			if(fcw < Time.time)
			{
				// Playback still short of fcv triggers another seek. Once fcx reaches 1, the
				// center message is shown and the check stops.
				if(GlobalMusicManager.sensor.audioSource.time < fcv)
				{
					if(fcx >= 1)
					{
						string message;
						
						message = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)1);
						
						SetCenterMessage(message, Color.white, 1.52f);
						
						fcw = 39.44f;
					}
					else
					{
						fcx += 1;
						
						GlobalMusicManager.sensor.audioSource.time = fcv;
						
						fcw += Time.time + 0.024f;
					}
				}
				else
				{
					fcw = 39.44f;
				}
			}
		}
	}
	
	/// <summary>
	/// Example: a 100 by 50 note sprite with fScale 2 gives epn (200, 100, 0.04). The multiply
	/// scales z as well as x and y.
	/// </summary>
	private void SetNoteScaleVector(float fScale)
	{
		float width;
		float height;
		
		width = eqt.GetSprite("note").inner.width;
		
		height = eqt.GetSprite("note").inner.height;
		
		epn.Set(width, height, 0.02f);
		
		epo.Set(width * 0.11f, height * 0.1f, -355.57f);
		
		epp.Set(width * 0.16f, height * 0.2f, -308.76f);
		
		epn *= fScale;
		
		epo *= fScale;
		
		epp *= fScale;
	}
	
	/// <summary>
	/// Failures put a text into fcb and return early: null input gives text 9, malformed XML gives
	/// 10, and a nonzero error_code gives 17.
	/// </summary>
	private void Recv_Playtem(string xmlData)
	{
		if(xmlData == null)
		{
			fcb = "PLAYTEM\n" + GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)9);
			
			return;
		}
		
		XmlDocument document = new XmlDocument();
		
		try
		{
			document.LoadXml(xmlData);
		}
		catch(XmlException)
		{
			fcb = "PLAYTEM\n" + GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)10);
			
			return;
		}
		
		XmlNode root;
		
		// Every lookup below is relative to the document's first child node.
		root = document.FirstChild;
		
		XmlNode errorNode;
		string errorText;
		
		// error_code and failure_code must exist and hold integers. A missing node makes InnerText
		// throw NullReferenceException, and bad text makes int.Parse throw FormatException.
		errorNode = root.SelectSingleNode("error_code");
		
		errorText = errorNode.InnerText;
		
		XmlNode failureNode;
		string failureText;
		
		failureNode = root.SelectSingleNode("failure_code");
		
		failureText = failureNode.InnerText;
		
		int errorCode;
		int failureCode;
		
		errorCode = int.Parse(errorText);
		
		failureCode = int.Parse(failureText);
		
		if(errorCode == 0)
		{
			exs = 0.64f;
			
			XmlNode versionNode;
			
			versionNode = root.SelectSingleNode("version");
			
			if(versionNode != null)
			{
				fbd = int.Parse(versionNode.InnerText);
				
				// Bit 4096 of version clears fbh and its absence sets it. For example, 4097 gives
				// false and 1 gives true.
				if((fbd & 4096) != 0)
				{
					fbh = 0 != 0;
				}
				else
				{
					fbh = 1 != 0;
				}
			}
			
			XmlNode timeNode;
			
			timeNode = root.SelectSingleNode("time");
			
			if(timeNode != null)
			{
				fbf = int.Parse(timeNode.InnerText);
			}
			
			XmlNode musicNode;
			
			musicNode = root.SelectSingleNode("music_index");
			
			if(musicNode != null)
			{
				ezc = int.Parse(musicNode.InnerText);
			}
			
			XmlNode musicSubNode;
			
			musicSubNode = root.SelectSingleNode("music_index_sub");
			
			if(musicSubNode != null)
			{
				ezd = int.Parse(musicSubNode.InnerText);
			}
			
			XmlNode countNode;
			
			countNode = root.SelectSingleNode("count");
			
			if(countNode != null)
			{
				// Only count falls back to 0 when absent. Other optional fields keep whatever
				// value they already had.
				fbe = int.Parse(countNode.InnerText);
			}
			else
			{
				fbe = 0;
			}
			
			XmlNode numNode;
			
			numNode = root.SelectSingleNode("num");
			
			if(numNode != null)
			{
				fbo = int.Parse(numNode.InnerText);
			}
			
			XmlNode courseNode;
			
			courseNode = root.SelectSingleNode("course");
			
			if(courseNode != null)
			{
				fbn = int.Parse(courseNode.InnerText);
			}
			
			XmlNode nameNode;
			
			nameNode = root.SelectSingleNode("name");
			
			if(nameNode != null)
			{
				fbr = nameNode.InnerText;
			}
			
			XmlNode textureNode;
			
			textureNode = root.SelectSingleNode("file_texture");
			
			if(textureNode != null)
			{
				fbs = textureNode.InnerText;
				
				StartCoroutine(SaveDetails(fbs));
			}
			
			XmlNode coupleNode;
			
			coupleNode = root.SelectSingleNode("file_texture_couple");
			
			string coupleFile;
			
			if(coupleNode != null)
			{
				coupleFile = coupleNode.InnerText;
				
				StartCoroutine(LoadWiiBackgroundTexture(coupleFile));
			}
			
			XmlNode boardNode;
			
			boardNode = root.SelectSingleNode("board");
			
			if(boardNode != null)
			{
				ffz = int.Parse(boardNode.InnerText);
			}
			
			XmlNode coinNode;
			
			coinNode = root.SelectSingleNode("coin");
			
			if(coinNode != null)
			{
				fbg = coinNode.InnerText;
			}
			
			XmlNode gradeNode;
			
			gradeNode = root.SelectSingleNode("autoplay_grade");
			
			if(gradeNode != null)
			{
				// float.Parse uses the current culture, so the decimal separator in the reply must
				// match it.
				activeLine = float.Parse(gradeNode.InnerText);
			}
			
			XmlNode backgroundNode;
			
			backgroundNode = root.SelectSingleNode("file_texture_background");
			
			// A background texture named in the reply wins. Otherwise eww picks board2_bg at 4 by
			// 3, or mode_background_bg3 at 16 by 12.
			if(backgroundNode != null)
			{
				StartCoroutine(_ReleaseResultRunnable(backgroundNode.InnerText, fgr));
			}
			else if(eww)
			{
				fgr.material = Resources.Load("ResBonus/board2_bg") as Material;
				
				fgr.transform.localScale = new Vector3(4.0f, 3.0f, -1.0f);
			}
			else
			{
				fgr.material = Resources.Load("UiBonus/mode_background_bg3") as Material;
				
				fgr.transform.localScale = new Vector3(16.0f, 12.0f, -1.0f);
			}
			
			XmlNode motionNode;
			
			motionNode = root.SelectSingleNode("motion");
			
			if(motionNode != null)
			{
				generatorCount = float.Parse(motionNode.InnerText);
			}
			
			XmlNode scaleNode;
			
			scaleNode = root.SelectSingleNode("scale_y");
			
			if(scaleNode != null)
			{
				// Keeps the current x scale, takes y from the reply, and sets z to -1.
				fgs.transform.localScale = new Vector3(fgs.transform.localScale.x, float.Parse(scaleNode.InnerText), -1.0f);
			}
			
			// A null fcb marks a successful reply.
			fcb = null;
		}
		else
		{
			GlobalData.Log("ERROR: Recv_Playtem");
			
			fcb = "PLAYTEM\n" + GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)17);
		}
	}
	
	/// <summary>
	/// fdb counts retries. The first two calls reissue InsertPlaytem and set exs 4.02 s ahead;
	/// later calls only set the error text 18.
	/// </summary>
	private void Error_Playtem()
	{
		if(fdb < 2)
		{
			fdb += 1;
			
			InsertPlaytem();
			
			exs = Time.time + 4.02f;
		}
		else
		{
			fcb = "PLAYTEM Error\n" + GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)18);
		}
	}
	
	private int GetListNote_DoubleCount()
	{
		int count;
		
		count = 0;
		
		for(int index = 0; index < err.Count; index += 1)
		{
			// A note counts when its lane shares any bit with the ewz mask.
			if((err[index].lane & ewz) != 0)
			{
				count += 1;
			}
		}
		
		return count;
	}
	
	private int GetListNote_BubblePopBigCount()
	{
		int count;
		
		count = 0;
		
		for(int index = 0; index < err.Count; index += 1)
		{
			// Only notes outside the ewz mask qualify, so none counted by GetListNote_DoubleCount
			// are counted here; key note type 33 is also excluded.
			if((err[index].lane & ewz) == 0)
			{
				if((int)err[index].keyNoteType != 33)
				{
					if(GameEffectFileUtil.isSoundBubblePopBig(err[index].soundIndex))
					{
						count += 1;
					}
				}
			}
		}
		
		return count;
	}
	
	private void SetSoundEffectClips()
	{
		// Resources.Load returns null for a missing asset, so a wrong path leaves that clip null
		// instead of throwing.
		esq.audio.clip = Resources.Load("Sound/bubble_loop", typeof(AudioClip)) as AudioClip;
		
		esr.audio.clip = Resources.Load("Sound/bubblepop_b", typeof(AudioClip)) as AudioClip;
		
		ess.audio.clip = Resources.Load("Sound/bubblepop_b_multi_loop", typeof(AudioClip)) as AudioClip;
		
		est.audio.clip = Resources.Load("Sound/bubblepop_b_nor", typeof(AudioClip)) as AudioClip;
		
		esu.audio.clip = Resources.Load("Sound/bubblepop_s", typeof(AudioClip)) as AudioClip;
		
		esw.audio.clip = Resources.Load("Sound/bubbletouch", typeof(AudioClip)) as AudioClip;
		
		eta.audio.clip = Resources.Load("Sound/hile_bubble_ready", typeof(AudioClip)) as AudioClip;
		
		etb.audio.clip = Resources.Load("Sound/hile_bubblepop", typeof(AudioClip)) as AudioClip;
		
		ete.audio.clip = Resources.Load("Sound/hile_gr_bubble_end2", typeof(AudioClip)) as AudioClip;
		
		etf.audio.clip = Resources.Load("Sound/hile_gr_ready_loop", typeof(AudioClip)) as AudioClip;
		
		etg.audio.clip = Resources.Load("Sound/hile_gr_result_fever", typeof(AudioClip)) as AudioClip;
		
		eth.audio.clip = Resources.Load("Sound/hile_gr_result_go_or_stop", typeof(AudioClip)) as AudioClip;
		
		eti.audio.clip = Resources.Load("Sound/hile_gr_result_play", typeof(AudioClip)) as AudioClip;
		
		etj.audio.clip = Resources.Load("Sound/missed_bubbleshot", typeof(AudioClip)) as AudioClip;
		
		etd.audio.clip = Resources.Load("Sound/hile_gr_result_score", typeof(AudioClip)) as AudioClip;
		
		etk.audio.clip = Resources.Load("Sound/notecount_count", typeof(AudioClip)) as AudioClip;
		
		if(eto != null)
		{
			for(int index = 0; index < eto.Length; index += 1)
			{
				// Names are built from GlobalData.idHandle and a one-based index, so index 0 loads
				// "Sound/bubblepop_b" + idHandle + "1".
				eto[index].clip = Resources.Load("Sound/bubblepop_b" + GlobalData.idHandle + (index + 1), typeof(AudioClip)) as AudioClip;
			}
		}
		
		// esv is optional and gets its clip only when assigned.
		if(esv != null)
		{
			esv.audio.clip = Resources.Load("Sound/bubble_thump", typeof(AudioClip)) as AudioClip;
		}
	}
}
