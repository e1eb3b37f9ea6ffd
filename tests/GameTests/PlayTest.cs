using System;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide scene: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine, fresh prefs and fresh plugin stand-ins, then builds its scene.
public abstract class PlayTest
{
	protected PlayTest()
	{
		Host.Reset();
		ExternalInterfaceHandler.Instance.Requests.Clear();
		Bonjour.Reset();
	}

	// An object under parent (a scene root when parent is null) with the components given. Components of an
	// inactive object or of a prefab wake only when the object becomes active in the scene.
	protected static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent.transform;
		foreach(Type type in components)
			go.AddComponent(type);
		return go;
	}

	// A button press and release at a screen point, one frame each.
	protected static void Click(Vector3 at)
	{
		Host.MousePosition = at;
		Host.MouseButton = true;
		Host.Frame();
		Host.MouseButton = false;
		Host.Frame();
	}

	// Clicks the middle of the GUITexture of the active object of that name.
	protected static void ClickItem(string name)
	{
		Rect r = GameObject.Find(name).guiTexture.GetScreenRect();
		Click(new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0));
	}

	protected static void Press(KeyCode key)
	{
		Host.KeysPressed.Add(key);
		Host.Frame();
	}
}
