/*
 * Fetches competition details and uploads scores through static calls on the SDK's Java class,
 * then turns the JSON replies into CompetitionData for a callback the caller supplies. The
 * component attaches itself to the AldeniaManager object the first time Instance is read, so
 * AldeniaManager.instance must already be set. Each request stores its callback in a field and
 * passes the Java side the name of a private method here that receives the reply string. Both
 * reply handlers share one parser, and the upload reply fills only rank data.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MiniJSON;

public class CompetitionManager : MonoBehaviour
{
	/// <summary>
	/// Lazily adds itself to the AldeniaManager object, so that manager must exist first.
	/// </summary>
	public static CompetitionManager Instance{
		get{
			if(instance == null){
				GameObject mgr = AldeniaManager.instance.gameObject;
				instance = mgr.AddComponent<CompetitionManager>();
			}
			return instance;
		}
	}

	private static CompetitionManager instance;

	/// <summary>
	/// Kept apart from onCallbackForUpload so a fetch reply and an upload reply each reach their
	/// own caller; a newer request of the same kind replaces the stored one.
	/// </summary>
	private GetCompetitionDataCallback competitionCallback;
	private GetCompetitionDataCallback onCallbackForUpload;

	private void Awake(){
		instance = this;
	}
	
	/// <summary>
	/// Looked up on each use; when it is null the request is skipped and no callback is ever
	/// called.
	/// </summary>
	private AndroidJavaClass mJavaClass{
		get{
			return AldeniaManager.instance.aldeniaSDK.GetSDKJavaClass();
		}
	}

	/*
	 * Action 
	 */ 

	// 获取赛事详细
	public void getCompetitionData(GetCompetitionDataCallback _competitionCallback){
		Debug.Log("getCompetitionData");
		// A null callback returns before anything is stored or requested.
		if(_competitionCallback == null)return;

		competitionCallback = _competitionCallback;

		if(mJavaClass != null)
		{
			mJavaClass.CallStatic("getZhengBaiSaiT", "Zhengbasai","onGotCompetitionData");
		}
	}

	#region Action Result

	private void onGotCompetitionData(string data)
	{
		Debug.Log("onGotCompetitionData");
		// An empty reply gives the callback null; a non-empty reply is parsed.
		if (data.Length == 0) {
			if (competitionCallback != null) {
				competitionCallback (null);
			}
			return;
		}
		System.GC.Collect();
		parseCompetitionData(data,competitionCallback);
	}

	private void parseCompetitionData(string data,GetCompetitionDataCallback callback,bool isOnlyRank = false){
		CompetitionData comptData = new CompetitionData ();
		
		var dict = Json.Deserialize (data) as Dictionary<string, object>;
		// Any status but "1", or an empty data object, gives the callback null.
		string status = string.Concat(dict ["status"]);
		if (status == "1") {
			if (comptData == null)
				comptData = new CompetitionData ();
			dict = dict ["data"] as Dictionary<string, object>;
			if (dict.Count == 0) {
				if(callback != null)
					callback(null);
				return;
			}
			if(!isOnlyRank){
				// A missing key or a non-numeric time throws here, outside any try, so the
				// callback is not reached.
				comptData.overTime = int.Parse(string.Concat(dict["time"]));
				comptData.id = string.Concat(dict["id"]);
				comptData.imgURL = dict.ContainsKey("images")?string.Concat(dict["images"]):"";
				comptData.bannerURL = dict.ContainsKey("banner")?string.Concat(dict["banner"]):"";
				comptData.title = string.Concat(dict["title"]);
			}

			Dictionary<string,object> myRankJson = dict["myrank"] as Dictionary<string,object>;
			List<object> allRankJson = dict ["rank"] as List<object>;
			// A player rank is built only when myrank is a non-empty object; otherwise mRankInfo
			// stays null.
			if(myRankJson != null && myRankJson.Count > 0 && string.Concat(dict["myrank"]) != "False" && string.Concat(dict["myrank"]) != "false") {
				Debug.Log("myrank is not false.");
				comptData.mRankInfo = new AldeniaUserInfo();
				comptData.mRankInfo.mySelf = true;
				comptData.mRankInfo.score = string.Concat(myRankJson["score"]);
				comptData.mRankInfo.rank = int.Parse(string.Concat(myRankJson ["rank"]));
			}
				
			if(allRankJson != null && allRankJson.Count > 0){
				comptData.otherRankInfos = new AldeniaUserInfo[allRankJson.Count];
				// A malformed entry ends the loop: earlier slots stay filled, later slots stay
				// null, and the callback still runs.
				try{
					AldeniaUserInfo rankInfo;
					int i = 0;
					foreach(Dictionary<string,object> rankJson in allRankJson){
						rankInfo = new AldeniaUserInfo();
						rankInfo.userId = string.Concat(rankJson["uid"]);
						rankInfo.nickName = string.Concat(rankJson["nickname"]);
						rankInfo.score = string.Concat(rankJson["score"] );
						rankInfo.rank = int.Parse(string.Concat(rankJson["rank"]));
						comptData.otherRankInfos[i] = rankInfo;
						i++;
					}
				}catch{
					Debug.Log("allRankJson error.");
				}
			}
			
			
			if(callback != null){
				if(comptData == null)
				{
					Debug.Log("competitionData null");
				}
				else if(comptData.otherRankInfos == null)
				{
					Debug.Log("competitionData.otherRankInfos null");
				}
				else
				{
					Debug.Log("competitionData.otherRankInfos : " +  comptData.otherRankInfos.Length);
				}

				callback(comptData);
			}
		}
		else if(callback != null){
			callback(null);
		}
	}

	// 提交积分数据
	public void addCompetitionData(GetCompetitionDataCallback _competitionCallback,float expAdd,float petAdd,float vipAdd){
		onCallbackForUpload = _competitionCallback;

		float distance = DynamicData.RunDistance;
		float baseScore = GameDataManager.getVali(G_DataType.Dis,false);
		// The bonuses are fractions added to 1 and the product is floored, e.g. base 1000 with
		// bonuses 0.5, 0.25 and 0 gives floor(1000 × 1.75) = 1750.
		int totalScore = Mathf.FloorToInt(baseScore * (1 + expAdd + petAdd + vipAdd));
		var dataUpload = new Dictionary<string,object>();
		dataUpload.Add("baseScore",baseScore);
		dataUpload.Add("expAdd",expAdd);
		dataUpload.Add("petAdd",petAdd);
		dataUpload.Add("vipAdd",vipAdd);
		dataUpload.Add("distance",distance);
		dataUpload.Add("totalScore",totalScore);
		dataUpload.Add("totalTime",Mathf.FloorToInt(DynamicData.RunTime));
		string dataString = Json.Serialize(dataUpload);
		Debug.Log("addCompetitionData");
		if(mJavaClass != null)
		{
			mJavaClass.CallStatic("addScoreT", dataString, "Zhengbasai","onGotRankDataAfterUpload");
		}
	}


	private void onGotRankDataAfterUpload(string data)
	{
		Debug.Log("onGotRankDataAfterUpload ： " + onCallbackForUpload);
		// With isOnlyRank set, id, title, time and images are skipped, so those keep their
		// defaults in the result.
		parseCompetitionData (data, onCallbackForUpload,true);
	}


	#endregion
}

/// <summary>
/// Any field the parser leaves unset keeps its default: empty text, overTime 0 and null rank
/// fields.
/// </summary>
public class CompetitionData
{
	public AldeniaUserInfo[] otherRankInfos;
	public AldeniaUserInfo mRankInfo;
	public string id = "";
	public string title = "";
	public int overTime = 0;
	public string imgURL = "";
	public string bannerURL = "";
}
