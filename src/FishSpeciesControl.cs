using UnityEngine;

/// <summary>
/// A place of river fish (of a road's fish group or of a bonus round's layout): shown, it takes one of its fishes
/// from the pool (an entry by its probability, a share of 100 counted in turn; a fish of the entry's ids at random),
/// puts it here and sets it swimming with the entry's settings, open to bullets and touches.
/// </summary>
public class FishSpeciesControl : MonoBehaviour
{
    public FishSpeciesData[] fishSpeciesData;

    public void Show(FishCreatType creatType)
    {
        if (fishSpeciesData == null || fishSpeciesData.Length == 0)
            return;
        FishSpeciesData data = Pick();
        int fishId = data.fishIds != null && data.fishIds.Length > 0 ? data.fishIds[Random.Range(0, data.fishIds.Length)] : data.fishId;
        GameObject fish = SpawnManager.Instance.GetSpawnObject(SpawnType.Fish, fishId);
        fish.transform.position = transform.position;
        fish.transform.rotation = transform.rotation;
        fish.SetActive(true);
        Collider collider = fish.GetComponentInChildren<Collider>();
        FishSplineControl control = fish.GetComponentInChildren<FishSplineControl>();
        control.posGap = data.posGap;
        control.timeGap = data.timeGap;
        control.delayTimeMin = data.delayTimeMin;
        control.delayTimeMax = data.delayTimeMax;
        control.curveSpeed = data.curveSpeed;
        control.leaveMin = data.leaveMin;
        control.leaveMax = data.leaveMax;
        control.splineInd = data.splineInd;
        control.runDistanc = data.runDistanc;
        control.leaveDistanc = data.leaveDistanc;
        control.leaveRotTimeMin = data.leaveRotTimeMin;
        control.leaveRotTimeMax = data.leaveRotTimeMax;
        control.leaveDisTimeMin = data.leaveDisTimeMin;
        control.leaveDisTimeMax = data.leaveDisTimeMax;
        control.leaveDir = data.leaveDir;
        control.fishId = fishId;
        control.creatType = creatType;
        control.Show();
        FishTrigger trigger = collider.GetComponent<FishTrigger>();
        if (trigger == null)
            trigger = collider.gameObject.AddComponent<FishTrigger>();
        trigger.SetFishSpineControl(control, false);
        FishGameManager.instance.AddFish(control);
        HowinLog.Log("FishSpeciesControl: fish " + fishId + " swims from " + transform.position);
    }

    FishSpeciesData Pick()
    {
        int roll = Random.Range(0, 100);
        foreach (FishSpeciesData data in fishSpeciesData)
        {
            if (roll < data.probability)
                return data;
            roll -= data.probability;
        }
        return fishSpeciesData[fishSpeciesData.Length - 1];
    }
}
