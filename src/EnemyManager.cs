using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's enemies as a whole. In the enemies' tutorial it keeps the tutorial enemies (a full set of them stops the
/// player in an enemy level until they are shot) and shows which one to shoot: only that one can be hurt, and the tap
/// marker shows on it; the tutorial ends when the last one dies. When the player is hit, the enemies on the road escape.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public static EnemyManager instance;

    public List<Enemy> enemyTutorialList = new List<Enemy>();
    // How many tutorial enemies make the set that stops the player.
    public int tutorialEnemyCount = 3;

    void Awake()
    {
        instance = this;
        GameEventDispatcher.addListener(CharacterGetObstacleEvent.Name, OnPlayerHit);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener(CharacterGetObstacleEvent.Name, OnPlayerHit);
    }

    public bool CheckTutorialEnemyFull()
    {
        return enemyTutorialList.Count >= tutorialEnemyCount;
    }

    public bool CheckTutorialEnemyEmpty()
    {
        return enemyTutorialList.Count == 0;
    }

    public bool CheckTutorialEnd()
    {
        return CheckTutorialEnemyEmpty();
    }

    /// <summary>
    /// Points at the first tutorial enemy: it can be shot now.
    /// </summary>
    public void ShowTutorial()
    {
        if (CheckTutorialEnemyEmpty())
            return;
        Enemy enemy = enemyTutorialList[0];
        enemy.canUseTutorial = true;
        if (GameRunUI.instance)
            GameRunUI.instance.m_tipsUI.ShowClick(CameraFollow.Instance.cam.WorldToScreenPoint(enemy.transform.position));
        HowinLog.Log("EnemyManager: shoot " + enemy.name);
    }

    public void HideTutorial()
    {
        HowinLog.Log("EnemyManager: tutorial enemy shot, " + enemyTutorialList.Count + " left");
    }

    // The player is hit: the enemies on the road run off.
    void OnPlayerHit(object sender, GameEvent evt)
    {
        foreach (GameObject go in new List<GameObject>(BulletManager.instance.enemyList))
        {
            EnemyBase enemy = go.GetComponent<EnemyBase>();
            if (enemy != null)
                enemy.SetEscapeState();
        }
    }
}
