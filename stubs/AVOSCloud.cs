// Stand-in for the AVOSCloud SDK (a cloud data back end): a small local data store. A query on a class
// reads the rows of Resources/AVOSCloud/<class>.json, the data file that ships with the game; the
// result reaches its continuation on the game's main loop at the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace AVOSCloud
{
	public static class AVClient
	{
		public static void Initialize(string applicationId, string applicationKey) { Engine.Log("avoscloud Initialize " + applicationId); }
	}

	public class AVObject
	{
		internal Dictionary<string, JsonElement> data = new Dictionary<string, JsonElement>();
		public T Get<T>(string key) { return data[key].Deserialize<T>(); }
	}

	public sealed class AVTask<T>
	{
		readonly T result;
		internal AVTask(T result) { this.result = result; }
		public T Result { get { return result; } }
		public void ContinueWith(Action<AVTask<T>> continuation) { Engine.Post(() => continuation(this)); }
	}

	public class AVQuery<T> where T : AVObject, new()
	{
		readonly string className;
		public AVQuery(string className) { this.className = className; }

		public AVTask<IEnumerable<T>> FindAsync()
		{
			List<T> rows = new List<T>();
			string file = Path.Combine(Resources.Root, "AVOSCloud", className + ".json");
			if (File.Exists(file))
				foreach (Dictionary<string, JsonElement> row in JsonSerializer.Deserialize<List<Dictionary<string, JsonElement>>>(File.ReadAllText(file)))
					rows.Add(new T { data = row });
			Engine.Log("avoscloud find " + className + ": " + rows.Count + " rows");
			return new AVTask<IEnumerable<T>>(rows);
		}
	}
}
