using UnityEngine;

/// <summary>
/// An obstacle of a road piece's obstacle plan, with the settings of its record (ObstacleComponentFieldInfo; its
/// obstacleID is what a level's GetObstacle target names). A camera zone on an obstacle's object does not fire on a touch.
/// It hurts the player who runs into it (CharacterGetObstacleEvent) until it is cleared (a skill or the boat takes it
/// away) or knocked flying (it flies off along the knock and is gone after its time); shown again, it stands again.
/// </summary>
public class ObstacleComponent : ObstacleComponentFieldInfo
{
    public float hitFlySpeed = 30f;
    public float hitFlyTime = 1f;

    bool isCleared;
    bool isHitFly;
    Vector3 flyDirection;
    float flyTime;

    void OnEnable()
    {
        isCleared = isHitFly = false;
    }

    void Update()
    {
        if (!isHitFly)
            return;
        transform.position += flyDirection * hitFlySpeed * Time.deltaTime;
        flyTime += Time.deltaTime;
        if (flyTime >= hitFlyTime)
            gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.name == "Player" && collider.CompareTag("Player") && CheckPlayerHurt())
            GameEventDispatcher.dispatcherEvent(this, new CharacterGetObstacleEvent(this, PlayerControl.Instance, 0, PlayerControl.Instance.character.trackId));
    }

    public bool CheckPlayerHurt()
    {
        return !isCleared && !isHitFly;
    }

    public bool CheckHitFly()
    {
        return isHitFly;
    }

    /// <summary>
    /// Cleared: the obstacle is gone (called by the clearing skills; Unity also sends it when the object is destroyed).
    /// </summary>
    public void OnDestroy()
    {
        isCleared = true;
        if (gameObject.activeInHierarchy)
            HowinLog.Log("ObstacleComponent: " + name + " cleared");
        if (gameObject.activeSelf)
            gameObject.SetActive(false);
    }

    public void OnHitFly(Vector3 forward, Vector3 up)
    {
        isHitFly = true;
        HowinLog.Log("ObstacleComponent: " + name + " knocked flying");
        flyDirection = (forward + up).normalized;
        flyTime = 0;
    }
}
