using UnityEngine;

/// <summary>
/// An obstacle plan of a road piece, made from its saved records: a child for each record, holding the component its
/// record turns into (ObstacleGroupTransition); an obstacle's record turns into an ObstacleComponent.
/// </summary>
public class ObstacleGroup : MonoBehaviour
{
    // How far behind the player a thrown object of the plan's road is put away.
    public static float HideDistance = 30f;

    public ObstacleGroupData data;

    public void CreateObstacleGroup(ObstacleGroupData data, bool isPlaying)
    {
        this.data = data;
        foreach (ObstacleComponentFieldInfoData record in data.obstacles)
        {
            // An obstacle stands where its record says, in its collider, tagged as what clears and hits.
            ObstacleComponent obstacle = Add<ObstacleComponent>();
            ObstacleGroupTransition.TransObstacleComponentFiledInfo(obstacle, record);
            obstacle.transform.localPosition = obstacle.localPosition;
            obstacle.transform.localRotation = obstacle.localRotation;
            obstacle.transform.localScale = obstacle.localScale;
            BoxCollider box = obstacle.gameObject.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.center = obstacle.colliderCenter;
            box.size = obstacle.colliderSize;
            obstacle.tag = "Obstacle";
        }
        foreach (ObstacleContainerFieldInfoData record in data.containers)
            ObstacleGroupTransition.TransObstacleContainerFieldInfo(Add<ObstacleContainerFieldInfo>(), record);
        foreach (PropSpawnInfoData record in data.props)
            ObstacleGroupTransition.TransPropSpawnInfo(Add<PropSpawnInfo>(), record);
        foreach (BuffPropInfoData record in data.buffProps)
            ObstacleGroupTransition.TransBuffPropInfo(Add<BuffPropInfo>(), record);
        foreach (PickupSpawnGroupData record in data.pickupGroups)
            ObstacleGroupTransition.TransPickupGroup(Add<PickupSpawnGroup>(), record, isPlaying);
        foreach (CameraParameterRecorderData record in data.cameraParams)
            ObstacleGroupTransition.TransCameraParamRecord(Add<CameraParameterRecorder>(), record);
        foreach (EnemyContainerData record in data.enemyContainers)
            ObstacleGroupTransition.TransEnemyContainer(Add<EnemyContainer>(), record);
        foreach (EnemyControlData record in data.enemies)
            ObstacleGroupTransition.TransEnemyControl(Add<EnemyControl>(), record);
        foreach (BossData record in data.bosses)
            ObstacleGroupTransition.TransBossObstacle(Add<BossObstacle>(), record);
        foreach (PlebData record in data.plebs)
            ObstacleGroupTransition.TransPlebObstacle(Add<PlebObstacle>(), record);
        foreach (SwitchRoadModeData record in data.switchRoadModes)
            ObstacleGroupTransition.TransSwitchRoadMode(Add<SwitchRoadMode>(), record);
        foreach (StoryControlData record in data.stories)
            ObstacleGroupTransition.TransStoryControl(Add<StoryControl>(), record);
        foreach (TutorialShowData record in data.tutorials)
            ObstacleGroupTransition.TransTutorialShow(Add<TutorialShow>(), record);
    }

    // A child of the plan, named after the component it holds.
    T Add<T>() where T : Component
    {
        GameObject child = new GameObject(typeof(T).Name);
        child.transform.SetParent(transform, false);
        return child.AddComponent<T>();
    }
}
