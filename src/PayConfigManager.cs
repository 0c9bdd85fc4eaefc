/*
 * Holds price entries in a static table keyed by id, filled from a versioned config file.
 * Initialize switches to the versioned file name when FileUtil finds that file, loads the list and
 * fills the table. It hands OnConfigUpdateResult to FileUtil as a callback, which reloads the same
 * file and refills the table. getPayConfig reads only this table, so Initialize must run before
 * any lookup can return an entry. CreateDefaultPayConfig writes a sample list under the current
 * file name.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class PayConfigManager
 {
	/// <summary>
	/// Reassigned by Initialize: version 3 turns it into pay_config-v3 when that config exists, and
	/// every later load or write uses the new name.
	/// </summary>
	public static string Pay_Config_File_Name = @"pay_config";

	static Dictionary<int, PayConfigItem> configs = new Dictionary<int, PayConfigItem>(); 
	public static void Initialize()
	{
		//1.检查V/DN中的pay_config版本，获取版本号
		string cur_pay_config_version = GameDataManager.getValstr(G_DataType.pay_config_version, false);
		//2.找到curV对应的配置文件名
		string _path = PayConfigManager.Pay_Config_File_Name + "-v" + cur_pay_config_version;
		//3.判断在DN目录下是否存在
		if (FileUtil.HasCfg(_path))
		{
			//4.存在则更新文件名称
			PayConfigManager.Pay_Config_File_Name = _path;
		}
		
		List<PayConfigItem> item = new List<PayConfigItem>();
		FileUtil.loadConfig(PayConfigManager.Pay_Config_File_Name,ref item,OnConfigUpdateResult);
		if(item!= null && item.Count > 0)
		{
			int count = item.Count;
			// Cleared only after a non-empty load, so a failed load leaves the previous entries in
			// place.
			configs.Clear();
			for (int i = 0; i < count; i++)
			{
				PayConfigItem wItem = item[i];
				// Dictionary.Add throws on a repeated id, which stops the fill partway through the
				// list.
				configs.Add(wItem.id,wItem);
			}
		}
		else
		{
			Debug.LogError("加载价格配置文件出错");
		}
	}

	public static void OnConfigUpdateResult(string param)
	{
		List<PayConfigItem> item = new List<PayConfigItem>();
		//监听改配置表
		FileUtil.loadConfig(PayConfigManager.Pay_Config_File_Name,ref item,OnConfigUpdateResult);
		Debug.LogError("计费配置文件更新");
		if (item != null && item.Count > 0)
		{
			int count = item.Count;
			configs.Clear();
			for (int i = 0; i < count; i++)
			{
				PayConfigItem wItem = item[i];
				configs.Add(wItem.id,wItem);
			}
		}
		else
		{
			Debug.LogError("加载价格配置文件出错");
		}
	}


	public static PayConfigItem getPayConfig(int configId)
	{
		if(configs.ContainsKey(configId))
		{
			return configs[configId];
		}
		// Unknown ids give null, so callers must check before reading prices.
		return null;
	}

	[ContextMenu("生成默认价格配置文件")]
	public static  void  CreateDefaultPayConfig() 
	{
		// Builds eight sample entries; entries 6 to 8 each set two prices, matching their
		// either-or descriptions.
		List<PayConfigItem> items = new List<PayConfigItem>();
		
		PayConfigItem ppItem = new PayConfigItem();
		ppItem.id = 1;
		ppItem.desc = "免费";
		ppItem.priceInCoin = 0;
		ppItem.priceInDiamond = 0;
		ppItem.buyInFragmentId = 0;
		ppItem.priceInFragment = 0;
		ppItem.priceInMoney = 0; 
		ppItem.priceInLess = 0; 
		items.Add(ppItem);
		
		ppItem = new PayConfigItem();
		ppItem.id = 2;
		ppItem.desc = "1000金币";
		ppItem.priceInCoin = 1000;
		ppItem.priceInDiamond = 0;
		ppItem.buyInFragmentId = 0;
		ppItem.priceInFragment = 0;
		ppItem.priceInMoney = 0; 
		ppItem.priceInLess = 10000; 
		items.Add(ppItem);


		ppItem = new PayConfigItem();
		ppItem.id = 3;
		ppItem.desc = "20钻石";
		ppItem.priceInCoin = 0;
		ppItem.priceInDiamond = 20;
		ppItem.buyInFragmentId = 0;
		ppItem.priceInFragment = 0;
		ppItem.priceInMoney = 0; 
		ppItem.priceInLess = 70; 
		items.Add(ppItem);
		
		ppItem = new PayConfigItem();
		ppItem.id = 4;
		ppItem.desc = "6元";
		ppItem.priceInCoin = 0;
		ppItem.priceInDiamond = 0;
		ppItem.buyInFragmentId = 0;
		ppItem.priceInFragment = 0;
		ppItem.priceInMoney = 6; 
		ppItem.priceInLess = 0; 
		items.Add(ppItem);
		
		ppItem = new PayConfigItem();
		ppItem.id = 5;
		ppItem.desc = "1040碎片";
		ppItem.priceInCoin = 0;
		ppItem.priceInDiamond = 0;
		ppItem.buyInFragmentId = 1040;
		ppItem.priceInFragment = 10;
		ppItem.priceInMoney = 0; 
		ppItem.priceInLess = 0; 
		items.Add(ppItem);
		
		ppItem = new PayConfigItem();
		ppItem.id = 6;
		ppItem.desc = "50钻石 或者 8元";
		ppItem.priceInCoin = 0;
		ppItem.priceInDiamond = 50;
		ppItem.buyInFragmentId = 0;
		ppItem.priceInFragment = 0;
		ppItem.priceInMoney = 8; 
		ppItem.priceInLess = 70; 
		items.Add(ppItem);
		
		
		ppItem = new PayConfigItem();
		ppItem.id = 7;
		ppItem.desc = "50000 或者 8元";
		ppItem.priceInCoin = 50000;
		ppItem.priceInDiamond = 0;
		ppItem.buyInFragmentId = 0;
		ppItem.priceInFragment = 0;
		ppItem.priceInMoney = 8; 
		ppItem.priceInLess = 60000; 
		items.Add(ppItem);
		
		ppItem = new PayConfigItem();
		ppItem.id = 8;
		ppItem.desc = "50钻石 或者 碎片";
		ppItem.priceInCoin = 0;
		ppItem.priceInDiamond = 50;
		ppItem.buyInFragmentId = 1040;
		ppItem.priceInFragment = 10;
		ppItem.priceInMoney = 0; 
		ppItem.priceInLess = 70; 
		items.Add(ppItem);

		// Writes under the current name, which is the versioned one if Initialize has already
		// switched it.
		FileUtil.writeConfigToFile(Pay_Config_File_Name,items);
	}
}
