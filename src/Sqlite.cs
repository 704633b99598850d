using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sqlite
{
	private SqliteConnection _connection;
	private SqliteCommand _command;
	private SqliteDataReader _reader;

	public Sqlite() { }


	public Sqlite(string path)
	{
		OpenDB(path);
	}

	public string OpenDB(string path)
	{
		string error = string.Empty;
		try
		{
			_connection = new SqliteConnection(path);
			_connection.Open();
		}
		catch (Exception e)
		{
			// Failures are turned into text instead of being thrown. An empty string means the
			// open worked.
			error = e.ToString();
		}
		
		return error;
	}

	public void Close()
	{
		if (_command != null)
			_command.Dispose();
		_command = null;

		if (_reader != null)
			_reader.Close();
		_reader = null;

		if (_connection != null)
			_connection.Close();
		_connection = null;
	}
	/// <summary>
	/// 执行 SQL, 主要是拿到 _reader, reader 需要在 Close 时关闭
	/// </summary>
	/// <param name="query">执行 sql 语句</param>
	/// <returns>对应的reader, 用于读取查询结果</returns>
	public SqliteDataReader ExecuteQuery(string query)
	{
		// Only the latest command and reader are kept, so the previous ones are closed first.
		if (_reader != null)
			_reader.Close();
		if (_command != null)
			_command.Dispose();
		_command = _connection.CreateCommand();
		_command.CommandText = query;
		_reader = _command.ExecuteReader();
		return _reader;
	}
	/// <summary>
	/// 插入数据
	/// </summary>
	/// <param name="tableName"></param>
	/// <param name="values"></param>
	/// <returns></returns>
	public SqliteDataReader InsertInto(string tableName, string[] values)
	{
		// Values are joined straight into the SQL, so string values must already carry their own
		// quotes.
		string query = "INSERT INTO " + tableName + " VALUES(" + values[0];
		for (int i = 1; i < values.Length; ++i)
		{
			query += ", " + values[i];
		}
		query += ")";
		Debug.Log("insert query:" + query);
		return ExecuteQuery(query);
	}
	/// <summary>
	/// 更新数据
	/// </summary>
	/// <param name="tableName"></param>
	/// <param name="values"></param>
	/// <param name="conditions"></param>
	/// <returns></returns>
	public SqliteDataReader Update(string tableName, string[] values, string[] conditions)
	{
		string query = "UPDATE " + tableName + " SET " + values[0];
		for (int i = 1; i < values.Length; ++i) 
		{
			query += ", " + values[i];
		}
		query += " WHERE " + conditions[0];
		for (int i = 1; i < conditions.Length; ++i)
		{
			query += " and " + conditions[i];
		}
		Debug.Log("update query:" + query);
		return ExecuteQuery(query);
	}
	/// <summary>
	/// 删除数据
	/// </summary>
	/// <param name="tableName"></param>
	/// <param name="conditions"></param>
	/// <returns></returns>
	public SqliteDataReader Delete(string tableName, string[] conditions)
	{
		string query = "DELETE FROM " + tableName + " WHERE " + conditions[0];
		for (int i = 1; i < conditions.Length; ++i)
		{
			// Conditions are joined with OR, so a row matching any one of them is deleted.
			query += " or " + conditions[i];
		}
		Debug.Log("delete query:" + query);
		return ExecuteQuery(query);
	}


	/// <summary>
	/// 执行 读数据的 SQL
	/// </summary>
	/// <param name="tableName">数据库表名</param>
	/// <param name="condition">筛选语句, 不传则直接返回整个表的数据, 传了为筛选语句比如 " 英雄ID = 9 and 英雄等级 < 25 " 则返回英雄 id为9,小于25级的记录</param>
	/// <returns>字典列表, 每条记录为 列名 -> 字符串值, 不做数值的强转</returns>
	public List<Dictionary<string, string>> readData(string tableName, string condition="")
	{
		string query = "SELECT * FROM " + tableName;
		if (condition != string.Empty)
		{
			query += " where " + condition;
		}
		if (_command != null)
			_command.Dispose();
		_command = _connection.CreateCommand();
		_command.CommandText = query;
		SqliteDataReader reader = _command.ExecuteReader();

		List<Dictionary<string, string>> val = new List<Dictionary<string, string>>();
		while (reader.Read())
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();
			for (int i = 0; i < reader.FieldCount; ++i)
			{
				// Every column is read as text: NULL turns into an empty string and numbers must
				// be parsed by the caller.
				string value = reader.GetValue(i).ToString();
				// An escaped \n stored in the database is turned into a real line break.
				dict.Add(reader.GetName(i), value.Replace("\\n","\n"));
			}
			val.Add(dict);
		}
		reader.Close();
		return val;
	}
}
