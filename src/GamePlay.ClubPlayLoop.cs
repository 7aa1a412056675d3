using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;	// xml 저장.
using Ionic.Zlib;

public partial class GamePlay : MonoBehaviour
{
	private enum GAMESTATE
	{
		READY,
		PLAY,
		SONG_END,
		// The states the play loop of GamePlay.9 (ChangeState) also walks through.
		INIT,
		STAGEVIEW,
		COUNT,
		CLEAR,
		END,
	}
	enum GAMEMODE
	{
		Normal,
		Replay,
	}
	public enum EResultSoundLoadState
	{
		NONE,
		LOADING,
		LOADED,
	}
	// Play and result phases of the FixedUpdate loop (GamePlay.6).
	private enum EPlayData_State
	{
		PLAY,
		RESULT,
	}
	private enum EResultStage
	{
		START,
		NULL,
	}
	private enum EXIT_TARGET
	{
		NONE,
		RETRY,
		SONG_SELECT,
		LOBBY,
		TITLE,
		// Where the fade of GamePlay.7 goes: "EndingScene", "ResultScene", "ModeScene".
		EXIT_TO_MAIN,
		EXIT_TO_RESULT,
		EXIT_TO_MODE,
	}

	/// <summary>
	/// Club play coroutine: wait for peers, sync the start, stream live scores, wait for final
	/// scores, then build the ranking.
	/// </summary>
	IEnumerator CoProcClubPlay()
	{
		fhh = GetTakeny(GlobalData.myAccountInfo.idPosition);

		int idx = 0;
		ClubPlayInfo[] clubPlayInfos = fbt;
		for (int i = 0; i < clubPlayInfos.Length; ++i)
		{
			ClubPlayInfo info = clubPlayInfos[i];

			// idx runs alongside i, so fgx needs at least as many slots as fbt has players.
			info.fij.transform.localPosition = fgx[idx++];

			Color color;
			if (info == fbu)
				color = new Color32(255, 204, 0, 255);		// 노란색.
			else
				color = Color.white;

			AttachUserInfo(info.fij.transform, info.idPosition.nameEnabled, color);
		}
		ClubSendGameDataHigh(0);

		// 다른 유저 대기 중. /////////////////////////////////////////////////////////////
		while (!((GlobalMusicManager.sensor.clipReady) &&
				 (epc) &&
				 (fcf) &&
				 (epd)))
		{
			yield return new WaitForSeconds(0.04f);
		}
		ClubSendGameDataHigh(2);
		int dataCount = 0;

		// Start handshake runs in 0.1 second ticks and leaves once every player has reported 10 or
		// more.
		while (true)
		{
			int nccount = 0;
			int userDetailCount = 0;

			string message = string.Concat("", GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)158), ". ", (dataCount / 10), "");

			ClubPlayInfo[] clubPlayInfos3 = fbt;
			for (int i = 0; i < clubPlayInfos3.Length; ++i)
			{
				ClubPlayInfo info = clubPlayInfos3[i];
				if (info.dataCount >= 10)
				{
					++nccount;
				}
				else
				{
					if (info.idPosition.idPosition != GlobalData.myAccountInfo.idPosition)
					{
						message = string.Concat(message, "\n", info.idPosition.nameEnabled);
					}
				}

				// A peer between 2 and 9 is already past the handshake, so the wait ends at once.
				if ((info.dataCount >= 2) && (info.dataCount < 10))
				{
					// 99999 pushes nccount past fbt.Length so the length check below treats
					// everyone as ready.
					nccount = 99999;
					break;
				}

				if (info.dataCount == -1)
				{	// 유저 정보가 받아지지 않음.
					++userDetailCount;
				}
			}

			// 유저 정보가 받아지지 않으면 데이터 전송을 중지 합니다. /////////////////////
			if (userDetailCount >= (fbt.Length - 1))
			{
				// Every player but the local one still shows -1, meaning no user info arrived, so
				// play starts alone and sending goes back to state 0.
				ClubSendGameDataHigh(0);
				ChangeState(GAMESTATE.PLAY);
				fao = Time.time;
				yield break;
			}

			if (nccount >= fbt.Length)
				break;

			// 다른 유저의 응답이 필요합니다. 기다립니다. /////////////////////////
			SetCenterMessage(message, Color.white, 2f, true, Color.black);
			fam.transform.localScale = new Vector3(0.4f, 1f, 0.4f);

			// 방장의 데이터만 나타나고 있음.
			if ((dataCount % 10) == 0)
			{
				// On ticks 0, 10, 20 and so on the local state is resent; on the other ticks peer
				// data is requested.
				ClubSendGameDataHigh(1);
			}
			else
			{
				// coProcが0.1secでとるからここはとらないように。
				ClubReqGameData();
			}

			yield return new WaitForSeconds(0.1f);
			++dataCount;

			// 종료조건 1. 방장이 모두 레디상태가 되면.
			if (fbt[0].idPosition.idPosition == GlobalData.myAccountInfo.idPosition)
			{
				// The player in slot 0 leaves after one tick and does not wait for the others.
				if (dataCount == 1)
					break;
			}
			else
			{
				// Other players give up after 50 ticks of 0.1 seconds, about 5 seconds, and start
				// anyway.
				if (dataCount > 50)		// 5 second
				{
					ClubSendGameDataHigh(3);
					ChangeState(GAMESTATE.PLAY);
					fao = Time.time;
					yield break;
				}
			}
		}

		// 게임 시작. //////////////////////////////////////////////////////////////////
		if (urlCount > 0x7fff)
		{
			windowID = urlCount;
		}

		if (fbg != null)
		{
			SetCenterMessage(fbg, Color.white, 1.2f, true, Color.black);
			fam.transform.localScale = new Vector3(0.4f, 1f, 0.4f);
			fbg = null;
		}
		else
		{
			fao = Time.time;
		}

		// Live score phase; each 0.04 second tick updates play and sends state 2.
		fby = 2;

		while (true)
		{
			Update_CoProcClubPlay();

			ClubSendGameData(2);
			yield return new WaitForSeconds(0.04f);

			// 캐릭터 animation 이 짜여진 곡의 길이에 도달하면 다음 스텝으로 넘어감.
			if (eqg >= eso.duration)
				break;

			// fhj ends the coroutine early, so the ranking below is never built.
			if (fhj)
				yield break;
		}

		// 다른 유저 종료 대기 중. /////////////////////////////////////////////////////////
		SetCharacters_AnimationState(EAniState.SUCCESS);
		// The final score wait is capped at 5 ticks, about 0.2 seconds, even if some players never
		// report 3.
		dataCount = 0;

		// 스코어 받기 대기
		while (true)
		{
			ClubSendGameData(3);
			yield return new WaitForSeconds(0.04f);

			// 종료 조건. ////////////////////////////////////////////////////
			int nccount2 = 0;
			for (int i = 0; i < fbt.Length; ++i)
			{
				ClubPlayInfo info = fbt[i];
				if (info.dataCount >= 3) ++nccount2;
			}
			if (nccount2 >= fbt.Length) break;

			++dataCount;

			if (dataCount == 5)
				break;
		}

		fby = 3;
		// Ranking is built from whatever scores arrived, including any that came late or not at
		// all.
		fhv = GetClubRankList();
		ChangeState(GAMESTATE.READY);
	}
}
