/*
 * Sets the skybox material texture from the one-based scene ID on each GUI pass.
 */
using UnityEngine;

public class SkyBoxSet : MonoBehaviour
{
    public Material mat;
    public GroundManager groundsManager;
    public Texture2D[] skyBoxs = new Texture2D[4];

    void OnGUI()
    {
        mat.mainTexture = skyBoxs[groundsManager.SceneID - 1];
    }
}
