using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Makes objects from prefabs under Resources.
	/// </summary>
	public static class TallenorLoad
	{
		/// <summary>
		/// How a new object sits under its parent: Local keeps the prefab's local position,
		/// rotation and scale; Non resets them (at the parent's origin, unrotated, scale one);
		/// World keeps the prefab's place in the world.
		/// </summary>
		public enum TransStayOption
		{
			Local,
			Non,
			World,
		}

		public static GameObject Instantiate(string path, Transform parent, TransStayOption option = TransStayOption.Local)
		{
			GameObject prefab = Resources.Load<GameObject>(path);
			if (prefab == null)
				return null;
			GameObject go = Object.Instantiate(prefab);
			go.name = prefab.name;
			go.SetParent(parent, option);
			return go;
		}

		public static T Instantiate<T>(string path, Transform parent, TransStayOption option = TransStayOption.Local) where T : Component
		{
			GameObject go = Instantiate(path, parent, option);
			return go != null ? go.GetComponent<T>() : null;
		}

		/// <summary>
		/// The prefab at path, or a new empty object when the path is empty.
		/// </summary>
		public static GameObject InstantiateOrCreate(string path, Transform parent = null, TransStayOption option = TransStayOption.Local)
		{
			GameObject go = string.IsNullOrEmpty(path) ? null : Instantiate(path, parent, option);
			if (go == null)
			{
				go = new GameObject(string.IsNullOrEmpty(path) ? "GameObject" : path);
				go.SetParent(parent, option);
			}
			return go;
		}

		/// <summary>
		/// A copy of the template (a new empty object when there is none).
		/// </summary>
		public static GameObject InstantiateOrCreate(GameObject template, Transform parent, TransStayOption option = TransStayOption.Local)
		{
			GameObject go = template != null ? Object.Instantiate(template) : new GameObject("GameObject");
			go.SetParent(parent, option);
			return go;
		}

		public static T InstantiateOrCreate<T>(string path, Transform parent, TransStayOption option = TransStayOption.Local) where T : Component
		{
			return GetOrAddComponent<T>(InstantiateOrCreate(path, parent, option));
		}

		public static T InstantiateOrCreateInChildren<T>(string path, Transform parent, TransStayOption option = TransStayOption.Local, bool includeInactive = true) where T : Component
		{
			GameObject go = InstantiateOrCreate(path, parent, option);
			T component = go.GetComponentInChildren<T>(includeInactive);
			return component != null ? component : go.AddComponent<T>();
		}

		public static T GetOrAddComponent<T>(GameObject go) where T : Component
		{
			T component = go.GetComponent<T>();
			return component != null ? component : go.AddComponent<T>();
		}

		public static void RemoveComponent<T>(GameObject go) where T : Component
		{
			T component = go.GetComponent<T>();
			if (component != null)
				Object.Destroy(component);
		}

		/// <summary>
		/// Puts go under parent as option says.
		/// </summary>
		public static void SetParent(this GameObject go, Transform parent, TransStayOption option)
		{
			go.transform.SetParent(parent, option == TransStayOption.World);
			if (option == TransStayOption.Non)
			{
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localScale = Vector3.one;
			}
		}
	}
}
