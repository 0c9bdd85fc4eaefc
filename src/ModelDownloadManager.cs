/*
 * Keeps one manager per tag, each on its own persistent GameObject, that supplies item models from
 * Resources, from cached asset bundles or by download. Init must be called first: it fixes the
 * paths and version, loads the shell prefab, and starts a coroutine that fills the model table
 * from Resources or from bundles already cached. DownloadModel adds further models to that table.
 * LoadModel then wraps a stored 3D model in the shell prefab, or falls back to a Spine skeleton or
 * a default 2D object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;

public class ModelDownloadManager : MonoBehaviour
{
    /// <summary>
    /// Managers by tag; an entry whose object was destroyed compares equal to null under Unity, so
    /// GetInstance removes it and creates a new one.
    /// </summary>
    private static Dictionary<string, ModelDownloadManager> managers = new Dictionary<string, ModelDownloadManager>();
    private string _SERVER_URL = "";
    private string _TAG = "";
    private string _LOCAL_MODEL_PATH = "";
    private string _PREFAB_PATH = "";
    private string _DEFAULT_MODEL_PATH = "";
    private string _SPINE_ASSET_PATH = "";
    private int _VERSION = 1;
	private List<int> modelIds = new List<int>();

    private GameObject prefabInstance = null;
    private Dictionary<int,GameObject> models = new Dictionary<int, GameObject>();
	private Dictionary<int,SkeletonDataAsset> spineAssets = new Dictionary<int, SkeletonDataAsset>();
	private CallBack_Void_B OnDownResult;
	private WWW downLink;

	public static ModelDownloadManager GetInstance(string tag){
		ModelDownloadManager instance = null;
		if (managers.ContainsKey(tag)) {
			instance = managers[tag];
			if(instance == null){
				managers.Remove(tag);
			}
		}
		if(instance != null){
			return instance;
		}
		GameObject managerObject = new GameObject();
		instance = managerObject.AddComponent<ModelDownloadManager>();
		managerObject.name = "ModelDownloadManager_" + tag;
		DontDestroyOnLoad(managerObject);
		instance._TAG = tag;
		managers[tag] = instance;
		return instance;
	}

	public void Init(string serverUrL,string localModelPath,string prefabPath,string defaultModelPath,string spineAssetPath,int version,List<int> modelIds){
		_SERVER_URL = serverUrL;
		_LOCAL_MODEL_PATH = localModelPath;
		_PREFAB_PATH = prefabPath;
		_DEFAULT_MODEL_PATH = defaultModelPath;
		_SPINE_ASSET_PATH = spineAssetPath;
		_VERSION = version;

		
		// These three paths are used as prefixes of built names, so each gets a trailing slash;
		// the prefab and default model paths are used as given.
		if(!_LOCAL_MODEL_PATH.EndsWith("/")){
			_LOCAL_MODEL_PATH += "/";
		}
		if(!_SERVER_URL.EndsWith("/")){
			_SERVER_URL += "/";
		}
		if(!_SPINE_ASSET_PATH.EndsWith("/")){
			_SPINE_ASSET_PATH += "/";
		}

		// 加载外壳预制体
		prefabInstance = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
		
		if (prefabInstance == null) {
			Debug.LogError(_TAG + " 下载管理的外壳预支体加载失败，请检查你的代码或者资源是否正常");
		}

		// The ids are copied rather than keeping the caller's list, so later changes to that list
		// do not affect loading.
		this.modelIds.Clear();
		this.modelIds.AddRange(modelIds);
		
		StartCoroutine(InitModel());
	}

	// 查找所有本地模型
	System.Collections.IEnumerator InitModel ()
	{
		// 加载本地模型
		foreach(int itemId in modelIds){
			// Resources takes priority over any cached bundle; with tag "pet" and id 7 the name
			// tried is the local path followed by "pet_7".
			GameObject prefab = (Resources.Load(_LOCAL_MODEL_PATH + _TAG + "_" + itemId, typeof(GameObject)) as GameObject);
			
			if (prefab == null) {
				string downloadUrl = GetDownloadUrl(itemId);
				int downVersion = GetModelVersion(itemId);
				
				// Only bundles already in the cache are loaded at startup; uncached items stay
				// absent until DownloadModel fetches them.
				if(Caching.IsVersionCached(downloadUrl,downVersion)){
					WWW link = WWW.LoadFromCacheOrDownload(downloadUrl,downVersion);
					
					while(link.progress < 1){
						yield return link.progress;
					}
					
					if(string.IsNullOrEmpty(link.error)){
						models[itemId] = link.assetBundle.LoadAsset(GetModelName(itemId), typeof(GameObject)) as GameObject;
						// Unload(false) frees the bundle but keeps the loaded model object usable.
						link.assetBundle.Unload(false);
					}
					link.Dispose();
				}
			}
			else {
				models[itemId] = prefab;
			}
		}
		
		yield return 1;
	}

	/// <summary>
	/// Each download keeps its own request and callback; downLink is the latest, which
	/// CancelDownload disposes (a cancel drops the result of every download still running).
	/// The returned WWW is set by the coroutine's first step, which runs
	/// synchronously inside StartCoroutine.
	/// </summary>
	public WWW DownloadModel(int itemId,CallBack_Void_B downResult){
		OnDownResult = downResult;
		StartCoroutine(Download(itemId));
		return downLink;
	}

	public void CancelDownload(){
		try{
			StopCoroutine("Download");
			if(downLink != null){
				downLink.Dispose();
			}
			downLink = null;
		}catch{}
	}

	// 下载资源
	System.Collections.IEnumerator Download(int itemId)
	{
		// The callback is captured at the start, so a later DownloadModel call that replaces
		// OnDownResult does not redirect this download's result.
		CallBack_Void_B downResult = OnDownResult;
		string downloadUrl = GetDownloadUrl(itemId);
		int downVersion = GetModelVersion(itemId);
		WWW link = WWW.LoadFromCacheOrDownload(downloadUrl,downVersion);
		downLink = link;

		yield return link;

		// 缓存资源
		try{
			// A null downLink means CancelDownload cleared it, and the bundle is then not stored.
			if(downLink != null && string.IsNullOrEmpty(link.error)){
				models[itemId] = link.assetBundle.LoadAsset(GetModelName(itemId), typeof(GameObject)) as GameObject;
				link.assetBundle.Unload(false);
				Resources.UnloadUnusedAssets();
			}
		}catch{
            // A failure while reading the bundle with internet available stores the next
            // version for this item, so the next download skips the broken cached copy.
            if (PaymentManager.instance.paymentSdk.isHaveInternet)
            {
                SetModelVersion(itemId, downVersion + 1);
            }
		}finally{
			// The callback runs whether or not loading succeeded, and reports whether a model is
			// now stored for the item.
			if(downResult != null){
				downResult(Has3DModel(itemId));
			}
			link.Dispose();
			// The field is cleared only if no newer download has replaced it.
			if(downLink == link){
				downLink = null;
			}
		}
	}
	
	/// <summary>
	/// 加载模型
	/// </summary>
	/// <param name="itemId">Item identifier.</param>
	public ModelResult LoadModel(int itemId){
		return LoadModel(itemId,null,null);
	}
	public ModelResult LoadModel(int itemId,Dictionary<string,object> messages){
		return LoadModel(itemId,null,messages);
	}
	public ModelResult LoadModel(int itemId,SkeletonAnimation anim){
		return LoadModel(itemId,anim,null);
	}
	public ModelResult LoadModel(int itemId,SkeletonAnimation anim,Dictionary<string,object> messages){
		ModelResult result = new ModelResult();
		// 有3D模型就用3D模型
		if(Has3DModel(itemId)){
			result.is3DModel = true;
			result.isSpineAni = false;
			// Both the shell and the stored model are instantiated, with the model copy parented
			// under the shell.
			GameObject prefabObj = GameObject.Instantiate(prefabInstance);
			GameObject model = GameObject.Instantiate(models[itemId]);
			model.transform.parent = prefabObj.transform;
			model.name = _TAG + "Model";
			model.transform.localPosition = Vector3.zero*0.8f;
			result.prefab = prefabObj;
			if(messages != null){
				foreach(KeyValuePair<string,object> pair in messages){
					if(pair.Value == null){
						// Each message key names a method on the shell; a null value calls it with
						// no argument, and a missing receiver is ignored.
						prefabObj.SendMessage(pair.Key,SendMessageOptions.DontRequireReceiver);
					}else{
						prefabObj.SendMessage(pair.Key,pair.Value,SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			return result;
		}

		result.is3DModel = false;
		GameObject animObject = null;
		// 当2D模型不为空的情况下
		if(anim != null){
			// 存储骨骼资源
			if(!spineAssets.ContainsKey(itemId)){
				// A failed load is stored as null too, so the Resources lookup is not repeated for
				// that item.
				spineAssets[itemId] = Resources.Load(_SPINE_ASSET_PATH + _TAG+"_"+itemId + "_SkeletonData") as SkeletonDataAsset;
			}
			if(spineAssets.ContainsKey(itemId) && spineAssets[itemId] != null){
				result.isSpineAni = true;
				anim.skeletonDataAsset = spineAssets[itemId];	
				anim.Reset();
				animObject = anim.gameObject;
			}
		}
		if(animObject == null){
			result.isSpineAni = false;
			// With no animation passed or no skeleton asset found, a new default object is
			// instantiated from Resources.
			animObject = GameObject.Instantiate(Resources.Load(_DEFAULT_MODEL_PATH, typeof(GameObject))) as GameObject;
		}
		result.default2DModel = animObject;
		return result;
	}
	// 是否存在3D模型
	public bool Has3DModel(int itemId){
		return models.ContainsKey(itemId) && models[itemId] != null;
	}

	// 获取下载的地址
	public string GetDownloadUrl(int itemId){
		// With tag "pet", id 7 and version 2 this gives the server path plus "pet_7_2.unity3d",
		// while the asset inside is named "pet_7" by GetModelName.
		return _SERVER_URL + GetDownloadModelName(itemId) + ".unity3d";
	}

	// 获取下载的资源名
	public string GetDownloadModelName(int itemId){
		return _TAG + "_" + itemId + "_" + _VERSION;
	}

	public string GetModelName(int itemId){
		return _TAG + "_" + itemId;
	}
	/// <summary>
	/// 获取本地皮肤资源版本号
	/// </summary>
	/// <param name="itemId">Item identifier.</param>
	private int GetModelVersion(int itemId)
	{
		// Read through PlayerUtils under a per-item key and defaults to 1; Download's catch raises
		// it, so the next download asks for a version not yet cached.
		return PlayerUtils.GetInt("model_version___" + itemId,1);
	}
	
	// 设置皮肤资源版本号
	private void SetModelVersion(int itemId,int version)
	{
		PlayerUtils.Save("model_version___" + itemId, version);
	}


}

/// <summary>
/// prefab is set only for 3D results, and default2DModel only for results that are not 3D.
/// </summary>
public class ModelResult{
	public bool is3DModel;
	public GameObject prefab;
	public bool isSpineAni;
	public GameObject default2DModel;
}
