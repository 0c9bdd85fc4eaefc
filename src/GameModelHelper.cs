using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The models of one kind of item (roles, pets), through 004's ModelDownloadManager for the kind's tag: a model under
/// Resources/Models, or one downloaded before, is present.
/// </summary>
public class GameModelHelper
{
    const string SERVER_URL = "http://assets.example/u3d";
    const string MODEL_FOLDER = "Models";
    private static Dictionary<ItemIDCustom, GameModelHelper> s_helpers = new Dictionary<ItemIDCustom, GameModelHelper>();
    private ModelDownloadManager m_manager;

    /// <summary>
    /// The helper of the kind whose items start at that id: ItemIDCustom.ROLE or Pet1; null for another kind.
    /// </summary>
    public static GameModelHelper getGameModelHelperByItemIDStart(ItemIDCustom start)
    {
        GameModelHelper helper;
        if (s_helpers.TryGetValue(start, out helper) && helper.m_manager != null)
        {
            return helper;
        }
        IManager manager = start == ItemIDCustom.ROLE ? RoleManager.instance : start == ItemIDCustom.Pet1 ? (IManager)PetManager.instance : null;
        if (manager == null)
        {
            return null;
        }
        List<int> ids = manager.IData.ConvertAll(data => data.Iitem.itemId);
        helper = new GameModelHelper();
        helper.m_manager = ModelDownloadManager.GetInstance(ItemManager.instance.GetItem((int)start).tag);
        helper.m_manager.Init(SERVER_URL, MODEL_FOLDER, MODEL_FOLDER + "/ModelShell", MODEL_FOLDER + "/Default2D", MODEL_FOLDER + "/Spine", 1, ids);
        s_helpers[start] = helper;
        return helper;
    }

    public bool HasModel(int itemId)
    {
        return m_manager.Has3DModel(itemId);
    }

    /// <summary>
    /// A new object showing the item: its model, or the default figure when the model is not present.
    /// </summary>
    public GameObject LoadModel(int itemId)
    {
        ModelResult result = m_manager.LoadModel(itemId);
        return result.is3DModel ? result.prefab : result.default2DModel;
    }
}
