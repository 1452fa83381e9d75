using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions {
	public static T RandomItem<T>(this List<T> list) where T : class {
		return list.Count == 0 ? null : list[Random.Range(0, list.Count)];
	}
}
