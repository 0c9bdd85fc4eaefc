/*
 * Builds an obstacle plan record filled with distinct sample values and has ObstacleGroup make its
 * scene pieces from it. Each piece is then saved back to a record and compared with the original
 * field by field. Sample fills any record by reflection. SavedAgain pairs each component kind with
 * its record array in child order. Same walks the two records recursively and names the failing
 * field by its path. A shared counter makes every sampled value differ, so a value that lands in
 * the wrong field or record shows up.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ObstacleRecordTests : GameTest
{
    /// <summary>
    /// Counter shared by all Sample calls of one test; each call bumps it first, so no two sampled
    /// values are alike.
    /// </summary>
    int next;

    // A value of the type, each one different: records and arrays filled all through.
    object Sample(Type type)
    {
        // Example: if the record itself takes 1, an int field sampled next gets 2, a float after
        // it gets 3.5, and a bool after that gets true because 4 is even.
        next++;
        if (type == typeof(int)) return next;
        if (type == typeof(float)) return next + 0.5f;
        if (type == typeof(bool)) return next % 2 == 0;
        if (type == typeof(string)) return "s" + next;
        if (type == typeof(Vector3)) return new Vector3(next, 1, -2);
        if (type == typeof(Quaternion)) return Quaternion.Euler(10, next, 0);
        // Arrays always get two elements, each sampled on its own, so every record array in the
        // plan holds two records.
        if (type.IsArray)
        {
            Array array = Array.CreateInstance(type.GetElementType(), 2);
            for (int i = 0; i < array.Length; i++)
                array.SetValue(Sample(type.GetElementType()), i);
            return array;
        }
        // Any other type is treated as a record. It needs a parameterless constructor, and each
        // public field is sampled in turn, nested records and arrays included.
        object record = Activator.CreateInstance(type);
        foreach (FieldInfo field in type.GetFields())
            field.SetValue(record, Sample(field.FieldType));
        return record;
    }

    /// <summary>
    /// Compares by kind: vectors and floats within 1e-4, rotations within 0.01 degrees, arrays
    /// element by element over the expected length, and ints, bools, strings and null exactly.
    /// Anything else is compared by recursing into its public fields. The path grows as it goes
    /// (record name and index, then .field, then [i]), so a failure names the exact field.
    /// </summary>
    static void Same(object expected, object actual, string path)
    {
        if (expected is Vector3)
            Assert.True(((Vector3)expected - (Vector3)actual).magnitude < 1e-4f, path + ": " + expected + " but was " + actual);
        else if (expected is Quaternion)
            Assert.True(Quaternion.Angle((Quaternion)expected, (Quaternion)actual) < 0.01f, path + ": " + expected + " but was " + actual);
        else if (expected is float)
            Assert.True(Math.Abs((float)expected - (float)actual) < 1e-4f, path + ": " + expected + " but was " + actual);
        else if (expected is Array)
            for (int i = 0; i < ((Array)expected).Length; i++)
                Same(((Array)expected).GetValue(i), ((Array)actual).GetValue(i), path + "[" + i + "]");
        else if (expected == null || expected is int || expected is bool || expected is string)
            Assert.True(Equals(expected, actual), path + ": " + expected + " but was " + actual);
        else
            foreach (FieldInfo field in expected.GetType().GetFields())
                Same(field.GetValue(expected), field.GetValue(actual), path + "." + field.Name);
    }

    // Each record of the plan, saved again from the component the plan made of it, is the same.
    static void SavedAgain<C, R>(ObstacleGroup group, R[] records, Action<R, C> save) where C : Component where R : new()
    {
        // Components are paired with records by index in hierarchy order, so the plan must create
        // them in record order; a count mismatch fails before any pairing.
        C[] components = group.GetComponentsInChildren<C>();
        Assert.Equal(records.Length, components.Length);
        for (int i = 0; i < records.Length; i++)
        {
            // A fresh record is filled only by the save delegate, so a field it skips keeps its
            // default, which mostly differs from the sampled value and fails the comparison.
            R saved = new R();
            save(saved, components[i]);
            Same(records[i], saved, typeof(R).Name + "[" + i + "]");
        }
    }

    [Fact]
    public void AnObstaclePlanMadeFromItsRecordsSavesTheSameRecordsAgain()
    {
        ObstacleGroupData plan = (ObstacleGroupData)Sample(typeof(ObstacleGroupData));
        ObstacleGroup group = new GameObject("障碍方案1").AddComponent<ObstacleGroup>();
        group.CreateObstacleGroup(plan, true);

        // With two records per array, this child count and the counts of two for bosses and plebs
        // follow from Sample's array size.
        Assert.Equal(26, group.transform.childCount);
        SavedAgain<ObstacleComponentFieldInfo, ObstacleComponentFieldInfoData>(group, plan.obstacles, ObstacleGroupTransition.TransObstacleComponentFiledInfoData);
        SavedAgain<ObstacleContainerFieldInfo, ObstacleContainerFieldInfoData>(group, plan.containers, ObstacleGroupTransition.TransObstacleContainerFieldInfoData);
        SavedAgain<PropSpawnInfo, PropSpawnInfoData>(group, plan.props, ObstacleGroupTransition.TransPropSpawnInfoData);
        SavedAgain<BuffPropInfo, BuffPropInfoData>(group, plan.buffProps, ObstacleGroupTransition.TransBuffPropInfoData);
        SavedAgain<PickupSpawnGroup, PickupSpawnGroupData>(group, plan.pickupGroups, ObstacleGroupTransition.TransPickupGroupData);
        SavedAgain<CameraParameterRecorder, CameraParameterRecorderData>(group, plan.cameraParams, ObstacleGroupTransition.TransCameraParamRecordData);
        SavedAgain<EnemyControl, EnemyControlData>(group, plan.enemies, ObstacleGroupTransition.TransEnemyControlData);
        SavedAgain<EnemyContainer, EnemyContainerData>(group, plan.enemyContainers, ObstacleGroupTransition.TransEnemyContainerData);
        SavedAgain<SwitchRoadMode, SwitchRoadModeData>(group, plan.switchRoadModes, ObstacleGroupTransition.TransSwitchRoadModeData);
        SavedAgain<StoryControl, StoryControlData>(group, plan.stories, ObstacleGroupTransition.TransStoryControlData);
        SavedAgain<TutorialShow, TutorialShowData>(group, plan.tutorials, ObstacleGroupTransition.TransTutorialShowData);
        // Boss and pleb pieces are only counted, not saved back.
        Assert.Equal(2, group.GetComponentsInChildren<BossObstacle>().Length);
        Assert.Equal(2, group.GetComponentsInChildren<PlebObstacle>().Length);

        // The zones get their trigger colliders; a spawn point's child offset lands on a child of its own.
        Assert.True(group.GetComponentInChildren<SwitchRoadMode>().GetComponent<BoxCollider>().isTrigger);
        Assert.True(group.GetComponentInChildren<TutorialShow>().GetComponent<SphereCollider>().isTrigger);
        // Only the first spawn point is checked; its track-out index and container id must come
        // from the first enemy record.
        EnemyControl point = group.GetComponentInChildren<EnemyControl>();
        Assert.Equal("Child", point.transform.GetChild(0).name);
        Assert.Equal(plan.enemies[0].track2Index, point.trackPointOut.curIndex);
        Assert.Equal(plan.enemies[0].containerID, point.containerId);
    }
}
