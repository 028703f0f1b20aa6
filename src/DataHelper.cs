using System;
using System.Collections.Generic;
using syviTia;

/// <summary>
/// Keeps one value per type (the signed-in user, the table to join, the server lists...). Overwrite
/// replaces the value of that type; Find gives it back, or null when none was stored.
/// </summary>
public class DataHelper : Singleton<DataHelper>
{
	private Dictionary<Type, object> _datas;

	protected override void Init()
	{
		_datas = new Dictionary<Type, object>();
	}

	public void Overwrite<T>(T data) where T : class
	{
		_datas[typeof(T)] = data;
	}

	public T Find<T>() where T : class
	{
		object data;
		if (_datas.TryGetValue(typeof(T), out data))
		{
			return data as T;
		}
		return null;
	}

	public void Remove<T>() where T : class
	{
		_datas.Remove(typeof(T));
	}

	public override void Destroy()
	{
		_datas.Clear();
	}
}
