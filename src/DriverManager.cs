/*
 * Keeps a single DriverManager that survives scene loads and holds a list of driver settings.
 * Awake destroys any later copy, keeps the first as instance, then passes driverConfigList by ref
 * to FileUtil.loadConfig under the name DriverConfig.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DriverConfigInfo
{
    public DriverConfigInfo()
    {
        // Runs after the field initializers, so skill use starts enabled despite the false default
        // below.
        isCanUseSkill = true;
    }
	public int driverId = 0; //role id
	public int driverSkillType = 0;
	public int skillCDTime = 10;
	public int skillDuration = 10;
	public string driverName = "-";
	public string driverDescrption = "-"; //description of the driver
	public bool isCanUseSkill = false;
}

public class DriverManager : MonoBehaviour
{
    public List<DriverConfigInfo> driverConfigList = null;
    public static DriverManager instance;

    void init()
    {
        FileUtil.loadConfig<List<DriverConfigInfo>>("DriverConfig", ref driverConfigList, null, false);
    }

    void Awake()
    {
        if (instance != null)
        {
            if (instance != this)
            {
                Destroy(gameObject);

                return;
            }
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
        init();
    }
}
