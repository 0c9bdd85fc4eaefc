using System;

/// <summary>
/// A saved obstacle plan of a road piece: the records of its obstacles, containers, props, pickup groups, camera zones,
/// enemy spawn points and containers, boss and minion obstacles, road-mode, story and tutorial zones.
/// </summary>
[Serializable]
public class ObstacleGroupData
{
    public ObstacleComponentFieldInfoData[] obstacles = new ObstacleComponentFieldInfoData[0];
    public ObstacleContainerFieldInfoData[] containers = new ObstacleContainerFieldInfoData[0];
    public PropSpawnInfoData[] props = new PropSpawnInfoData[0];
    public BuffPropInfoData[] buffProps = new BuffPropInfoData[0];
    public PickupSpawnGroupData[] pickupGroups = new PickupSpawnGroupData[0];
    public CameraParameterRecorderData[] cameraParams = new CameraParameterRecorderData[0];
    public EnemyControlData[] enemies = new EnemyControlData[0];
    public EnemyContainerData[] enemyContainers = new EnemyContainerData[0];
    public BossData[] bosses = new BossData[0];
    public PlebData[] plebs = new PlebData[0];
    public SwitchRoadModeData[] switchRoadModes = new SwitchRoadModeData[0];
    public StoryControlData[] stories = new StoryControlData[0];
    public TutorialShowData[] tutorials = new TutorialShowData[0];
}
