using UnityEngine;

/// <summary>
/// The collider of a river fish: a player's bullet that reaches it, or a touch on it, tries to catch the fish (a
/// bonus round's shark only gives coins for it, and swims on).
/// </summary>
public class FishTrigger : MonoBehaviour
{
    FishSplineControl fish;
    bool isBoss;

    public void SetFishSpineControl(FishSplineControl fish, bool isBoss)
    {
        this.fish = fish;
        this.isBoss = isBoss;
    }

    /// <summary>
    /// A touch on the fish, at that world point.
    /// </summary>
    public void OnTouch(Vector3 worldPosition)
    {
        bool caught = isBoss ? fish.CatchBossTouch(worldPosition) : fish.CatchTouch(worldPosition);
        HowinLog.Log("FishTrigger: fish " + fish.fishId + " touched, " + (caught ? "caught, coins " + GameDataManager.getVali(G_DataType.角色金币) : "got away"));
    }

    /// <summary>
    /// A player's bullet reached the fish: its flight ends here.
    /// </summary>
    public void Shot(Bullet bullet)
    {
        bullet.Hit();
        bool caught = isBoss ? fish.CatchBossTouch(bullet.transform.position) : fish.Catch();
        HowinLog.Log("FishTrigger: fish " + fish.fishId + " shot, " + (caught ? "caught, coins " + GameDataManager.getVali(G_DataType.角色金币) : "got away"));
    }
}
