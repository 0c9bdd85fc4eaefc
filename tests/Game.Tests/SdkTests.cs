/*
 * Drives the SDK layer one service per test through its public calls. It checks what comes back,
 * the fields the calls leave set, or the request lines a LocalHttpServer recorded. Tests that need
 * the running game call PaymentTests.StartGame first and reach each service through a manager
 * singleton. The model and step log tests wrap their work in a using block, so the server is
 * disposed when they end. PanelLog is registered as the UI, so the store adapter's panel requests
 * can be read back.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// The SDK glue the start joins: platform services, the store adapter, the competition, models, the step log and the shop.
/// </summary>
public class SdkTests : GameTest
{
    [Fact]
    public void PlatformServicesAnswerThroughThePaymentSdk()
    {
        PaymentTests.StartGame();
        PaymentSDK sdk = PaymentManager.instance.paymentSdk;
        Assert.True(sdk.isHaveInternet);
        // The call's result is not used; its effect is read through the isCM field, as
        // getLimitPrice's is read through limitPrice below.
        sdk.getIsCMUser();
        Assert.False(sdk.isCM || sdk.isCTCard() || sdk.haveMoreGame());
        Assert.True(sdk.isMusic());
        Assert.Equal("Game 1.0", sdk.getAbout());
        sdk.getLimitPrice();
        Assert.Equal(30, sdk.limitPrice);
        sdk.InitPlayRec();
        sdk.StartPlayRec();
        sdk.SavePlayRec();
        Assert.Equal("saved", AndroidHost.PaymentJoy.playRec);
        sdk.exitGame();
        Assert.True(Application.isQuitting);
    }

    /// <summary>
    /// Only ShowPanel is implemented here, explicitly, and each panel name is kept in call order
    /// with the depth ignored.
    /// </summary>
    class PanelLog : EmptyGameDataInf, UIInf
    {
        public List<string> shown = new List<string>();
        void UIInf.ShowPanel(string panelName, int depth) { shown.Add(panelName); }
    }

    [Fact]
    public void TheStoreAdapterShowsRankThroughTheUiAndKeepsSubmittedScores()
    {
        PaymentTests.StartGame();
        PanelLog ui = new PanelLog();
        AldeniaManager.instance.RegisterUIInf(ui);
        SDKInstance store = AldeniaManager.instance.aldeniaSDK.sdkInstance;
        // ShowRank returns false while still asking the UI for the RankUI panel.
        Assert.False(store.ShowRank());
        Assert.Equal(new[] { "RankUI" }, ui.shown);
        store.SubmitScore(500);
        store.SubmitScore(900);
        // Submitted as 500 then 900, the kept scores read 900, 500: the reverse of submission,
        // which here is also highest first.
        Assert.Equal(new[] { 900, 500 }, AldeniaManager.instance.aldeniaSDK.rankData);
        Assert.False(store.ShowAD());
        store.ExitGame();
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void TheCompetitionAnswersFromTheUploadedScores()
    {
        PaymentTests.StartGame();
        GameDataManager.setVal(G_DataType.Dis, 1000);
        DynamicData.RunDistance = 1000;
        DynamicData.RunTime = 60.5f;
        List<CompetitionData> got = new List<CompetitionData>();
        // Both calls answer through the callback after a frame, and got holds the answers in
        // arrival order. So got[0] is the query made before any upload, and got[1] is the upload's
        // answer.
        CompetitionManager.Instance.getCompetitionData(got.Add);
        CompetitionManager.Instance.addCompetitionData(got.Add, 0.5f, 0.25f, 0f);
        Engine.Frame();
        Assert.Null(got[0].mRankInfo);
        Assert.Equal("1750", got[1].mRankInfo.score);
        CompetitionManager.Instance.getCompetitionData(got.Add);
        Engine.Frame();
        Assert.Equal("Weekly race", got[2].title);
        Assert.Equal(1, got[2].otherRankInfos[0].rank);
        Assert.Equal("1750", got[2].otherRankInfos[0].score);
    }

    [Fact]
    public void ModelsLoadFromResourcesFromADownloadOrAsTheDefaultFigure()
    {
        using (LocalHttpServer server = new LocalHttpServer("pet_33", "assets.example"))
        {
            ModelDownloadManager models = ModelDownloadManager.GetInstance("pet");
            Assert.Same(models, ModelDownloadManager.GetInstance("pet"));
            models.Init("http://assets.example/u3d", "Models", "Models/ModelShell", "Models/Default2D", "Models/Spine", 1, new List<int> { 31, 32, 33 });
            Assert.True(models.Has3DModel(31));
            Assert.False(models.Has3DModel(33));

            List<bool> downloaded = new List<bool>();
            // The bundle URL joins the base URL, the pet prefix, the id and version 1, giving
            // /u3d/pet_33_1.unity3d. The callback reports true once the bundle is fetched and
            // cached under that version.
            models.DownloadModel(33, downloaded.Add);
            LocalHttpServer.FramesUntil(() => downloaded.Count > 0);
            Assert.Equal(new[] { true }, downloaded);
            Assert.Equal(new[] { "GET /u3d/pet_33_1.unity3d " }, server.requests);
            Assert.True(Caching.IsVersionCached(models.GetDownloadUrl(33), 1));

            // The loading path is chosen per id: 33, now cached, loads as 3D; 32 loads as Spine
            // data into the given SkeletonAnimation; 34, outside the Init list, falls back to a
            // Default2D clone.
            ModelResult model = models.LoadModel(33);
            Assert.True(model.is3DModel);
            Assert.Equal("petModel", model.prefab.transform.GetChild(0).name);
            SkeletonAnimation anim = new GameObject("anim").AddComponent<SkeletonAnimation>();
            ModelResult spine = models.LoadModel(32, anim);
            Assert.True(spine.isSpineAni);
            Assert.Equal("pet_32_SkeletonData", anim.skeletonDataAsset.name);
            Assert.Equal("Default2D(Clone)", models.LoadModel(34).default2DModel.name);
        }
    }

    [Fact]
    public void TheStartPostsEachLoadingStepOnceAndItsLoaderGoes()
    {
        using (LocalHttpServer server = new LocalHttpServer("ok", "logs.example"))
        {
            PaymentTests.StartGame();
            // The NetLoader object is gone once posting ends, so waiting for it waits for both
            // posts.
            LocalHttpServer.FramesUntil(() => GameObject.Find("NetLoader") == null);
            Assert.Null(GameObject.Find("NetLoader"));
            string device = "imei=" + SystemInfo.deviceUniqueIdentifier + "&name=stand-in+device&app_id=YOUR_APP_ID";
            List<string> posts = new List<string>(server.requests);
            // The lines are sorted because the two posts may arrive in either order; each step
            // type, 1 and 2, appears exactly once.
            posts.Sort();
            Assert.Equal(new[] { "POST /game/addAppLog type=1&" + device, "POST /game/addAppLog type=2&" + device }, posts);
        }
    }

    [Fact]
    public void TheShopCatalogueAnswersLookupsAndReloadsWhenReplaced()
    {
        StoreManager shop = StoreManager.instance;
        Assert.Equal(3, shop.getCount());
        Assert.Equal(1, shop.getStoreItemByIndex(1).itemId);
        Assert.Equal(71, shop.getStoreItemByFish().itemId);
        Assert.Equal("icon_diamond", shop.getStoreItemByItemIDCount(1, 70).iconName);
        // A lookup by item and count needs both to match, so item 1 with count 10 gives null, and
        // item 1 has no confirm icon either.
        Assert.Null(shop.getStoreItemByItemIDCount(1, 10));
        Assert.Equal("icon_coin", shop.getStoreConfirmByItemID(2));
        Assert.Null(shop.getStoreConfirmByItemID(1));
        // Writing a new shopCfg is picked up without any reload call, and it drops the count to 1.
        FileUtil.writeConfigToFile("shopCfg", new List<StoreItemModel> { new StoreItemModel() });
        Assert.Equal(1, shop.getCount());
    }
}
