/*
 * Draws an on-screen debug box for the selected type. One type shows the name, obstacle ID and
 * build ID of the previous, current and next grounds; the other shows the current run distance.
 */
using UnityEngine;

public class DebugMapInfo : MonoBehaviour {

	public enum DebugType
	{
		地图信息,
		奔跑距离
	}

	public DebugType type;

	void OnGUI(){
		GroundManager gm = GroundManager.instance;
		string text = "";
		int count = 0;
		if(gm != null){
			if(type == DebugType.地图信息){
				if(gm.curGround != null)
				{
					if(gm.curGround.preGround != null){
						count ++;
						text = text + "上张地图名称: " + gm.curGround.preGround.name + ", 障碍ID: " + gm.curGround.preGround.obstacleID + ", 建筑ID: " + gm.curGround.preGround.buildID + "\n";
					}
					count ++;
					text = text + "当前地图名称: " + gm.curGround.name + ", 障碍ID: " + gm.curGround.obstacleID + ", 建筑ID: " + gm.curGround.buildID + "\n";
					if(gm.curGround.nextGround != null)
					{
						count ++;
						text = text + "下张地图名称: " + gm.curGround.nextGround.name + ", 障碍ID: " + gm.curGround.nextGround.obstacleID + ", 建筑ID: " + gm.curGround.nextGround.buildID;
					}
				}
			} else if (type == DebugType.奔跑距离){
				count ++;
				text = "当前距离: " + DynamicData.RunDistance + "米";
			}

			// Nothing is drawn when there is no current ground and the map type is selected.
			if(!text.Equals(""))
			{
				// The box is 20 pixels tall for each counted line, so three grounds give a height
				// of 60.
				GUI.Box(new Rect(10,10,300,20*count), text);
			}
		}
	}
}
