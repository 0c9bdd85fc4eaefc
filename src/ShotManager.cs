using UnityEngine;

/// <summary>
/// The player's taps in a run: a tap (a touch that ends about where it began; a swipe moves the player instead) on a
/// river fish tries to catch it, any other tap shoots there (BulletManager.EnemySelected); the bullets fly on each
/// frame of the run. While the fish chase's continue prompt waits for its answer (isWaitPay), taps do nothing.
/// </summary>
public class ShotManager : MonoBehaviour
{
    public static ShotManager instance;

    public bool isWaitPay;

    // How far along the tap's ray a fish is found.
    public float touchDistance = 300f;

    Vector2 touchStart;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (Master.GameState != GameState.Running)
            return;
        if (Input.touchCount > 0 && !isWaitPay)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
                touchStart = touch.position;
            else if (touch.phase == TouchPhase.Ended && (touch.position - touchStart).magnitude < PlayerControl.Instance.swipeDistance)
                Tap(touch.position);
        }
        BulletManager.instance.UpdateBullet();
    }

    void Tap(Vector3 screenPosition)
    {
        HowinLog.Log("ShotManager: tap at " + screenPosition);
        RaycastHit hit;
        if (Physics.Raycast(CameraFollow.Instance.cam.ScreenPointToRay(screenPosition), out hit, touchDistance))
        {
            FishTrigger fish = hit.collider.GetComponent<FishTrigger>();
            if (fish != null)
            {
                fish.OnTouch(hit.point);
                return;
            }
        }
        BulletManager.instance.EnemySelected(screenPosition);
    }
}
