// The menu on the engine stand-in. The one optional argument names the screen that the scene opens (MainScreen
// when none is given). Each line of standard input names a button of the current screen to click, or is "escape",
// or "wait" (one second of game time); after each line: the current screen and its texts, the new log lines and
// requests, the menu prefs that changed, and a level loaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

Host.Reset();
int level = -1, logSeen = 0, requestsSeen = 0;
string[] intPrefs = { "myChar", "aiChar", "Difficult", "LevelToLoad", "GuideLines", "SelectedTable", "Room_Selected", "Network", "RemoveAds" };
string[] floatPrefs = { "MusicVolume", "gameSound", "StickPower" };
Dictionary<string, string> prefsSeen = new Dictionary<string, string>();
Host.LoadLevelHook = loaded => level = loaded;
ScreenManager screens = MenuScene.Build();
if(args.Length > 0)
	GameObject.Find("StickUIManager").GetComponent<StickUIManager>()._screenToLoad = args[0];
TextWriter output = Console.Out;
Console.SetOut(TextWriter.Null); // the log is printed with each line's report
Host.Frame();
Settle();
Report();
for(string line; (line = Console.ReadLine()) != null; )
{
	output.WriteLine("> " + line);
	if(line == "wait")
	{
		Host.Seconds(1);
		Report();
		continue;
	}
	GameObject button = Current() == null ? null : GameObject.Find(Current().name + "/" + line);
	if(line == "escape")
		Host.KeysPressed.Add(KeyCode.Escape);
	else if(button == null || button.GetComponent<GUIItems>() == null)
	{
		output.WriteLine("no such button: " + line);
		continue;
	}
	else
	{
		Rect r = button.guiTexture.GetScreenRect();
		Host.MousePosition = new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
		Host.MouseButton = true;
		Host.Frame();
		Host.MouseButton = false;
	}
	Host.Frame();
	Settle();
	Report();
}

// The root of the screen shown, if any.
GameObject Current() => screens._screenPrefabs.Select(p => GameObject.Find("/" + p.name + "(Clone)")).FirstOrDefault(s => s != null);

// Frames until the screen shown has settled, at most about two seconds.
void Settle()
{
	for(int i = 0; i < 60 && Current() != null && Current().GetComponent<GUIItemsManager>().meState != eGUI_ITEMS_MANAGER_STATE.Settled; i++)
		Host.Frame();
}

void Report()
{
	output.WriteLine("screen: " + (Current() == null ? "none" : Current().name));
	foreach(GUIText text in Current() == null ? new GUIText[0] : Current().GetComponentsInChildren<GUIText>(false))
		if(text.text != "")
			output.WriteLine("  text: " + text.name + " = " + text.text);
	foreach(string entry in Host.Log.Skip(logSeen))
		output.WriteLine("  log: " + entry);
	foreach(ExternalInterfaceHandler.Request request in ExternalInterfaceHandler.Instance.Requests.Skip(requestsSeen))
		output.WriteLine("  request: " + request.type + " " + request.data);
	foreach(string key in intPrefs.Concat(floatPrefs))
	{
		string value = intPrefs.Contains(key) ? PlayerPrefs.GetInt(key).ToString() : PlayerPrefs.GetFloat(key).ToString();
		if(prefsSeen.TryGetValue(key, out string seen) ? seen != value : value != "0")
			output.WriteLine("  pref: " + key + " = " + value);
		prefsSeen[key] = value;
	}
	if(level >= 0)
		output.WriteLine("  level loaded: " + level);
	logSeen = Host.Log.Count;
	requestsSeen = ExternalInterfaceHandler.Instance.Requests.Count;
	level = -1;
}
