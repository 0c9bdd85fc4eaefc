/*
 * Sets face decals on a material every frame: eye frames go to _DecalTex1 and mouth frames to
 * _DecalTex2, each cycled by time. The eyes blink to Eye_Close only while HumanFaceAnim's PlayID
 * is 1.
 */
using UnityEngine;
public class HumanFace : MonoBehaviour
{
    [System.Serializable]
    public class faceTex
    {
        public Texture2D[] texs2D;
        public int ID;
        public float PingPong = 0.5f;
    }

    public Material Mat;

    public float CloseTimes = 3;

    public float CloseTime = 0.15f;

    public int EyeID;

    public faceTex[] Eye;

    public Texture2D Eye_Close;

    public int MouthID;

    public faceTex[] Mouth;

    public Animations Anim;

    HumanFaceAnim faceAnim;

    public int TexID;

    void Start()
    {
        faceAnim = GetComponent<HumanFaceAnim>();
    }

    void Update()
    {
        EyeMotor();
        MouthMotor();
    }

    void EyeMotor()
    {
        // With CloseTimes 3 and CloseTime 0.15, the eye is closed for the first 0.15 seconds of
        // every 3.
        if (faceAnim.PlayID == 1 && Time.time % CloseTimes <= CloseTime)
            CloseEye();
        else
            OpenEye();
    }
    void OpenEye()
    {
        // Shows the frame stored on the last update before advancing it.
        TexID = Eye[EyeID].ID;
        Mat.SetTexture("_DecalTex1", Eye[EyeID].texs2D[TexID]);
        if (Eye[EyeID].texs2D.Length > 1)
            Eye[EyeID].ID = PlayTex(Eye[EyeID].ID, Eye[EyeID].PingPong, Eye[EyeID].texs2D.Length);
    }
    void CloseEye()
    {
        Mat.SetTexture("_DecalTex1", Eye_Close);
    }

    void MouthMotor()
    {
        if (MouthID < Mouth.Length)
            Mat.SetTexture("_DecalTex2", Mouth[MouthID].texs2D[Mouth[MouthID].ID]);
        if (MouthID < Mouth.Length && Mouth[MouthID].texs2D.Length > 1)
            Mouth[MouthID].ID = PlayTex(Mouth[MouthID].ID, Mouth[MouthID].PingPong, Mouth[MouthID].texs2D.Length);
        if (Anim)
        {
            // A mouth change from AnimID takes effect on the next update.
            if (Anim.AnimID == 1) MouthID = 1;
            if (Anim.AnimID == 2) MouthID = 0;
        }
    }

    int PlayTex(int i = 0, float time = 0, int len = 1)
    {
        // The incoming index is ignored and the frame is recomputed from time; for example,
        // Time.time 2.3, time 0.5 and len 3 give 4 % 3 = 1.
        i = (int)(Time.time / time);
        i %= len;
        return i;
    }
}
