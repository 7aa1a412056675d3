using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

public partial class SelectMusic : MonoBehaviour
{
	private sealed partial class MusicSortEvent : IComparer<MusicLoadManager.MusicInfo> {
		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y) {
			// Any x placed before the NORMAL set sorts after y, whatever y holds.
			if(x.idPosition < (int)MusicLoadManager.eMUSIC_SET.NORMAL) return 3;
			int score_a = x.queryInstance;
			int score_b = y.queryInstance;
			// When exactly one song is unrated (RATE_NONE), it goes after the rated one. Two songs
			// with equal ratings fall through to position order.
			if(score_a != score_b) {
				if(score_a == SelectMusic.RATE_NONE) return 1;
				if(score_b == SelectMusic.RATE_NONE) return -1;
			}
			// Otherwise songs keep ascending idPosition order.
			if(x.idPosition < y.idPosition) return -1;
			else if(x.idPosition > y.idPosition) return 1;
			else return 0;
		}
	}

	//プレイヤー情報。GlobalDataで保持するには大きすぎるのでここで持つ
	private struct Lately_PLAYER {

		public string name;
		public string id;
		public string url_img;
		public string code;
		public string strIntroduction;

		public int rating;
		public DateTime dateTime;
	};

	//リプレイ通信用の情報を持つ
	private struct ReplayInfo {

		public string pass;
		public string login_id;
	};
}
