using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine;


public class GameData 
{
	static private string dbName = "GameData.db";
	static Sqlite db;
	public static string openError;
	static Dictionary<string, List<Dictionary<string, string>>> cache = new Dictionary<string, List<Dictionary<string, string>>>();

	#region 数据库相关API

	
	/// <summary>
	/// 初始化 游戏数据库连接
	/// </summary>
	/// <returns>空字符串表示 连接成功, 否则为报错信息</returns>
	public static string InitDBConnection() 
	{
		// Opens the connection only once. Repeat calls return the stored result of the first
		// attempt until CloseDBConnection clears db.
		if (db == null) 
		{
			string dbPath = "data source =" + GetDBPathByPlatform(dbName);
			db = new Sqlite();
			openError = db.OpenDB(dbPath);
		}
		return openError;
	}

	/// <summary>
	/// 关闭游戏数据库连接
	/// </summary>
	public static void CloseDBConnection()
	{
		// Throws if no connection is open, so it should only be called after a successful
		// InitDBConnection.
		db.Close();
		db = null;
	}
	/// <summary>
	/// 获得对应平台的数据库路径
	/// 不同平台表现不同, 未列出的平台返回空字符串
	/// </summary>
	/// <param name="dbName"></param>
	/// <returns></returns>
	private static string GetDBPathByPlatform(string dbName)
	{
		RuntimePlatform platform = Application.platform;
		
		string ret = string.Empty;
		switch (platform)
		{
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.OSXEditor:
				ret = Application.streamingAssetsPath + "/" + dbName;
				break;
			case RuntimePlatform.Android:
				string _dbPath = Application.persistentDataPath + "/" + dbName;
                    // A copy left by another app version is deleted so the bundled database
                    // replaces it after an update.
                    if (!PlayerPrefs.HasKey("Version") || PlayerPrefs.GetString("Version") != Application.version)
                    {
                        File.Delete(_dbPath);
                    }
                    if (!File.Exists(_dbPath))
                    {
                        // On Android the bundled file sits inside the compressed package and can
                        // only be read through WWW, so its bytes are copied into persistent
                        // storage where SQLite can open it.
                        WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + dbName);
                        // Busy-waits on the main thread until the read is finished, which blocks
                        // the frame for that time.
                        while (!loadDB.isDone) { }
                        // The version is saved only after a successful read and copy, so a failed
                        // one makes the next launch try again.
                        if (string.IsNullOrEmpty(loadDB.error))
                        {
                            File.WriteAllBytes(_dbPath, loadDB.bytes);
                            PlayerPrefs.SetString("Version", Application.version);
                        }
                    }
                    ret = _dbPath;
				break;
			case RuntimePlatform.IPhonePlayer:
				ret = Application.streamingAssetsPath + "/" + dbName;
				break;
			// Other platforms get an empty path, so OpenDB is passed only "data source =".
			default:
				break;
		}
		return ret;
	}

	#endregion

	#region 游戏数据库 环境 - API
	/// <summary>
	/// 查询游戏数据
	/// </summary>
	/// <param name="tableName">表名</param>
	/// <param name="conditions">在这个 数组里面 寻找 你要的键值对, 数组必须保证是 偶数, 每两个为一组 例如 string[] str = new string[]{"a", "A", "aa", "AA"}; 时会寻找 键a为A且键aa为AA的条件, 如果为null则返回整张表的数据</param>
	/// <returns>某一表的所有数据</returns>
	public static List<Dictionary<string, string>> getRecords(string tableName, string[] conditions=null)
	{
		// Each table is read from disk once and then always served from cache. An empty table is
		// never cached, so every call reads it again.
		if (!cache.ContainsKey(tableName))
		{
			string openDBError = InitDBConnection();
			if (!string.IsNullOrEmpty(openDBError))
			{
				return null;
			}

			List<Dictionary<string, string>> datas = db.readData(tableName);
			if (datas.Count <= 0)
			{
				return null;
			}
			cache[tableName] = datas;
			// Closed only once the table is cached. On an empty table the method returns before
			// this point and the connection stays open.
			CloseDBConnection();
		}
		List<Dictionary<string, string>> ret = new List<Dictionary<string, string>>();

		if (conditions != null)
		{
			for (int i = 0; i < cache[tableName].Count; i++)
			{
				Dictionary<string, string> record = cache[tableName][i];
				bool isMatch = true;
				// Conditions come in key and value pairs, so an odd length throws on conditions[j
				// + 1], and a key that is not a column throws on record[key].
				for (int j = 0; j < conditions.Length; j += 2)
				{
					string key = conditions[j];
					string value = conditions[j + 1];
					if (record[key] != value)
					{
						isMatch = false;
						break;
					}
				}
				if (isMatch) 
				{
					ret.Add(record);
				}
			}
		}
		else
		{
			// The cached list itself is returned, so a caller that changes it also changes what
			// later calls see.
			return cache[tableName];
		}
		return ret;
	}

	/// <summary>
	/// 根据 ID 查询唯一一个数据
	/// </summary>
	/// <param name="tableName"></param>
	/// <param name="id"></param>
	/// <returns></returns>
	public static Dictionary<string, string> getRecord(string tableName, string id)
	{
		List<Dictionary<string, string>> records = getRecords(tableName);
		if (records == null || records.Count < 1)
		{
			return null;
		}

		foreach (var record in records)
		{
			// Matching is by exact string. The first record whose ID matches is returned and any
			// later duplicates are ignored.
			string record_id = record["ID"];
			if (record_id == id)
			{
				return record;
			}
		}

		return null;
	}
	#endregion
	

	#region  Other Tools
	/// <summary>
	/// 检查字符串是否为空, string 的版本
	/// </summary>
	/// <param name="v">字符串</param>
	/// <returns>是否为空</returns>
	public static bool isNull(string v)
	{
		// "0" counts as empty here, because database values arrive as strings and 0 is used for
		// "not set".
		if (v == null || v == "0" || v == string.Empty)
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// 检查对象对应的字符串是否为空， general 的版本
	/// </summary>
	/// <param name="v">对象</param>
	/// <returns>是否为空</returns>
	public static bool isNull(object v)
	{
		if (v == null || v.ToString() == "0" || v.ToString() == string.Empty)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 检查字符串是否非空
	/// </summary>
	/// <param name="v">字符串</param>
	/// <returns>是否非空</returns>
	public static bool isValid(string v)
	{
		return !isNull(v);
	}
	#endregion
}
