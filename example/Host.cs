// The start program's engine part: it builds the play scene, builds each room as a blank grid holding the
// scripts named for it, registers the character prefabs, steps frames and reads typed commands.
// Scenes and prefabs are not written; every reference a scene would fill is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public class Host
{
	public const float Frame = 0.05f;
	const int ListLength = 11; // the longest list src indexes: mFirstLabelLsit, 0..10
	static readonly Vector2 Entry = new Vector2(5f, 5f);

	// The scene's own wiring that a blank placeholder can't guess: a field whose object carries a script.
	static readonly Dictionary<string, Type> FieldScripts = new Dictionary<string, Type>
	{
		{ "mEffectObj", typeof(csEvent_Effect) },
		{ "mPr_Ending_1_Sue_SitObj", typeof(csEvent_5_3_SueSit) },
		{ "mCharSpeedObj", typeof(csEvent_2_6_CharMoveSpeed) },
		{ "mAxeObj", typeof(csAxeController) },
	};
	// Fields a room fills with the character it spawns; the scene leaves them empty.
	static readonly string[] SpawnFields = { "mDollMonsterObj", "mFireMonsterObject" };
	static readonly string[] Prefabs = { "DemianSmallDollBase", "DemianRatDollBase", "DemianSueBase", "DemianDadBase", "DemianBase", "DemianDorothyBase", "DemianPriscillaBase", "DemianPriestBase", "DemianAiBase" };
	static readonly Type[] TileTypes = { typeof(csTileInfo), typeof(csItemHaveEvent), typeof(csEventInfoMessage), typeof(csThornController) };

	public csPlayGameController mPlay;
	public csCharacterController mHero;
	public bool mEnded;
	TextWriter mOut;

	public Host(TextWriter _out)
	{
		mOut = _out;
	}

	/// <summary>Builds the play scene for a new game of _hero, or for the saved game when _hero is "Continue".</summary>
	public void Start(string _hero, string _savePath)
	{
		Engine.Reset();
		Engine.Out = mOut;
		Engine.SceneBuilder = BuildRoom;
		PlayerPrefs.Path = _savePath;
		if (_hero != "Continue")
			PlayerPrefs.SetString("NEW_GAME_CHAR_TYPE", _hero);

		GameObject hero = new GameObject("Hero");
		mHero = hero.AddComponent<csCharacterController>();
		hero.AddComponent<csCharacterNav>().mPlayerController = mHero;
		hero.AddComponent<Animator>();

		GameObject camera = new GameObject("TrackingCameraBase");
		camera.AddComponent<csCameraTracking>().mTarget = hero;
		camera.AddComponent<Animator>();
		GameObject lens = new GameObject("Camera");
		lens.transform.parent = camera.transform;
		lens.AddComponent<Camera>();

		// The chess board's cells lie between x -1..1 and y 9..11 in world units; the UI camera shows them.
		GameObject uiCamera = new GameObject("UICamera");
		uiCamera.transform.position = new Vector3(0f, 10f, 0f);

		GameObject play = new GameObject("PlayGameController");
		mPlay = play.AddComponent<csPlayGameController>();
		play.AddComponent<csGameInfoController>();
		mPlay.mEndingController = play.AddComponent<csEndingController>();
		mPlay.mPlayerObject = hero;
		mPlay.mPlayerCamera = camera;
		mPlay.mUiCamera = uiCamera.AddComponent<Camera>();
		mPlay.mMapContainer = new GameObject("MapContainer");

		foreach (string name in Prefabs)
		{
			GameObject prefab = new GameObject(name);
			csCharacterController controller = prefab.AddComponent<csCharacterController>();
			prefab.AddComponent<csCharacterNav>().mPlayerController = controller;
			prefab.AddComponent<csMonsterNav>();
			prefab.AddComponent<csMonsterDirection>();
			prefab.AddComponent<Animator>();
			Engine.RegisterPrefab(name, prefab);
		}
		Step(0.1f);
	}

	public void Step(float _seconds)
	{
		for (float t = 0f; t < _seconds - 0.001f && !mEnded; t += Frame)
		{
			Engine.Step(Frame);
			if (Engine.LoadedLevel == 0)
			{
				mEnded = true;
				mOut.WriteLine("back at the title: the run ends");
			}
		}
	}

	//==================================================================================
	// Rooms
	static string RoomOf(Type _type)
	{
		Match m = Regex.Match(_type.Name, @"^cs[A-Za-z]+_(\d+)_(\d+)_");
		if (m.Success)
			return m.Groups[1].Value + "_" + m.Groups[2].Value;
		// The stair room's script bears the room's name in place of a number: csEventTileMapStair is room Stair.
		return _type.Name.StartsWith("csEventTileMap") && _type != typeof(csEventTileMapBase) ? _type.Name.Substring("csEventTileMap".Length) : null;
	}

	void BuildRoom(string _scene)
	{
		string room = _scene.Substring("Map_".Length);
		GameObject map = new GameObject(_scene);
		csTileController tiles = map.AddComponent<csTileController>();
		List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		Dictionary<Vector2, GameObject> tileObjects = new Dictionary<Vector2, GameObject>();
		Dictionary<(Type, string), UnityEngine.Object> listed = new Dictionary<(Type, string), UnityEngine.Object>();
		int examinable = 0;
		int other = 0;

		Func<Vector2> nextExaminable = () =>
		{
			Vector2 at;
			do { at = new Vector2(1 + (examinable % 15) * 2, 2 + (examinable / 15) * 2); examinable++; } while (tileObjects.ContainsKey(at));
			return at;
		};
		Func<Vector2> nextOther = () =>
		{
			Vector2 at;
			do { at = new Vector2(other % tiles.mSize, tiles.mSize - 1 - other / tiles.mSize); other++; } while (tileObjects.ContainsKey(at));
			return at;
		};
		Func<string, GameObject> tileObject = name =>
		{
			Match m = Regex.Match(name, @"^mTile_(\d+)_(\d+)");
			Vector2 at = m.Success ? new Vector2(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)) : new Vector2(-1f, -1f);
			if (m.Success && tileObjects.ContainsKey(at))
				return tileObjects[at];
			GameObject obj = new GameObject(name);
			obj.transform.parent = map.transform;
			obj.AddComponent<Animator>();
			if (!m.Success)
				at = nextOther();
			tileObjects[at] = obj;
			tiles.SetTile(at, obj);
			return obj;
		};

		// The scripts named for the room: room scripts on the room, each tile event on a tile of its own.
		foreach (Type type in typeof(csEventReceiver).Assembly.GetTypes().Where(t => RoomOf(t) == room && typeof(MonoBehaviour).IsAssignableFrom(t)).OrderBy(t => t.Name))
		{
			if (typeof(csEventObjectBase).IsAssignableFrom(type))
			{
				GameObject obj = new GameObject(type.Name);
				obj.transform.parent = map.transform;
				obj.AddComponent<Animator>();
				obj.AddComponent<csTileInfo>().mEnableMove = false;
				obj.GetComponent<csTileInfo>().mHaveEvent = true;
				obj.AddComponent<csItemHaveEvent>().mEventType = "EVENT";
				scripts.Add((MonoBehaviour)Add(obj, type));
				Vector2 at = nextExaminable();
				tileObjects[at] = obj;
				tiles.SetTile(at, obj);
			}
			else if (typeof(csEventTileMapBase).IsAssignableFrom(type))
				scripts.Add((MonoBehaviour)Add(map, type));
			else
			{
				GameObject obj = new GameObject(type.Name);
				obj.transform.parent = map.transform;
				obj.AddComponent<Animator>();
				scripts.Add((MonoBehaviour)Add(obj, type));
				// The ending label starts its animation when it is shown.
				obj.SetActiveQuiet(type != typeof(csEvent_5_3_LabelAnim));
			}
		}

		// What the scene would fill: placeholders, the room's own scripts, and tiles on the grid.
		for (int i = 0; i < scripts.Count; i++)
		{
			MonoBehaviour script = scripts[i];
			foreach (FieldInfo field in SceneFields(script.GetType()))
			{
				object value = field.GetValue(script);
				Type type = field.FieldType;
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && typeof(UnityEngine.Object).IsAssignableFrom(type.GetGenericArguments()[0]))
				{
					IList list = (IList)(value ?? Activator.CreateInstance(type));
					// Two scripts of a room with a list of one name share its objects (2_5 mStoneMsg, 2_2 mUpDollObj).
					for (int n = list.Count; n < ListLength; n++)
					{
						var key = (type, field.Name + "_" + n);
						if (!listed.ContainsKey(key))
							listed[key] = Placeholder(map, key.Item2, type.GetGenericArguments()[0], scripts, tileObject, nextExaminable, tiles, tileObjects);
						list.Add(listed[key]);
					}
					field.SetValue(script, list);
				}
				else if (value == null && typeof(UnityEngine.Object).IsAssignableFrom(type) && !SpawnFields.Contains(field.Name))
				{
					if (typeof(csEventReceiver).IsAssignableFrom(type) && (type == typeof(csEventReceiver) || scripts.Any(s => s.GetType() == type)))
						field.SetValue(script, Receiver(field.Name, type, scripts));
					else
						field.SetValue(script, Placeholder(map, field.Name, type, scripts, tileObject, nextExaminable, tiles, tileObjects));
				}
			}
		}
		map.SetActiveQuiet(true);
	}

	static Component Add(GameObject _obj, Type _type)
	{
		MethodInfo add = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(_type);
		return (Component)add.Invoke(_obj, null);
	}

	/// <summary>The public fields a scene fills: those the script's own classes declare, not its bases'.</summary>
	static IEnumerable<FieldInfo> SceneFields(Type _type)
	{
		for (Type t = _type; t != typeof(csEventObjectBase) && t != typeof(csEventTileMapBase) && t != typeof(csEventReceiver) && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				yield return f;
		}
	}

	/// <summary>The room's script whose name ends with the field's name without its "m" (or its first word);
	/// else the room's controller; else the room's script of the field's own type.</summary>
	static csEventReceiver Receiver(string _field, Type _type, List<MonoBehaviour> _scripts)
	{
		List<csEventReceiver> receivers = _scripts.OfType<csEventReceiver>().Where(s => _type.IsAssignableFrom(s.GetType())).ToList();
		string name = _field.Substring(1);
		string firstWord = Regex.Match(name, @"^[A-Z][a-z]+").Value;
		return receivers.FirstOrDefault(s => s.GetType().Name.EndsWith(name))
			?? receivers.FirstOrDefault(s => firstWord != string.Empty && s.GetType().Name.EndsWith(firstWord))
			?? receivers.FirstOrDefault(s => s.GetType().Name.EndsWith("_Controller"))
			?? receivers.FirstOrDefault(s => s.GetType() == _type);
	}

	UnityEngine.Object Placeholder(GameObject _map, string _name, Type _type, List<MonoBehaviour> _scripts, Func<string, GameObject> _tileObject, Func<Vector2> _nextExaminable, csTileController _tiles, Dictionary<Vector2, GameObject> _tileObjects)
	{
		string field = Regex.Replace(_name, @"_\d+$", string.Empty);
		Type script;
		if (FieldScripts.TryGetValue(field, out script))
		{
			MonoBehaviour own = _scripts.FirstOrDefault(s => s.GetType() == script);
			GameObject obj = own != null ? own.gameObject : null;
			if (obj == null)
			{
				obj = new GameObject(_name);
				obj.transform.parent = _map.transform;
				obj.AddComponent<Animator>().mEndEventOnEnable = script == typeof(csEvent_Effect);
				Add(obj, script);
				obj.SetActiveQuiet(false);
			}
			return obj;
		}
		if (TileTypes.Contains(_type))
		{
			GameObject tile;
			if (_type == typeof(csEventInfoMessage))
			{
				tile = new GameObject(_name);
				tile.transform.parent = _map.transform;
				tile.AddComponent<Animator>();
				tile.AddComponent<csTileInfo>().mHaveEvent = true;
				tile.GetComponent<csTileInfo>().mEnableMove = false;
				Vector2 at = _nextExaminable();
				_tileObjects[at] = tile;
				_tiles.SetTile(at, tile);
			}
			else
			{
				tile = _tileObject(_name);
				// An event tile (a door) of the grid, as the tile events, so that the hero finds it and acts on it.
				if (_type == typeof(csItemHaveEvent) && field.StartsWith("mTile_") && tile.GetComponent<csTileInfo>() == null)
				{
					tile.AddComponent<csTileInfo>().mEnableMove = false;
					tile.GetComponent<csTileInfo>().mHaveEvent = true;
				}
			}
			UnityEngine.Object own = (UnityEngine.Object)typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(_type).Invoke(tile, null);
			return own ?? Add(tile, _type);
		}
		GameObject placeholder = new GameObject(_name);
		placeholder.transform.parent = _map.transform;
		if (_type == typeof(GameObject))
		{
			placeholder.AddComponent<Animator>();
			placeholder.SetActiveQuiet(false);
			// An object a scene puts on or near tile X, Y; csTileMap_1_12_Controller reads the tile's parts from one.
			if (field.StartsWith("mTile_"))
			{
				placeholder.AddComponent<csTileInfo>();
				placeholder.AddComponent<csItemHaveEvent>();
			}
			return placeholder;
		}
		if (_type != typeof(Animator))
			placeholder.AddComponent<Animator>();
		return Add(placeholder, _type);
	}

	//==================================================================================
	// Commands
	GameObject Room()
	{
		return GameObject.Find("Map_" + mPlay.mMapName);
	}

	List<GameObject> GridObjects()
	{
		GameObject room = Room();
		csTileController tiles = room.GetComponent<csTileController>();
		return room.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject)
			.Where(g => g != room && !g.name.StartsWith("Tile_") && tiles.HasTile(tiles.GetIndex(g.transform.position)) && tiles.GetTile(tiles.GetIndex(g.transform.position)) == g).ToList();
	}

	GameObject FindObject(string _name)
	{
		string room = "_" + mPlay.mMapName + "_";
		return GridObjects().FirstOrDefault(g => string.Equals(g.name, _name, StringComparison.OrdinalIgnoreCase)
			|| (g.name.Contains(room) && string.Equals(g.name.Substring(g.name.IndexOf(room) + room.Length), _name, StringComparison.OrdinalIgnoreCase)));
	}

	string Refusal()
	{
		if (mHero.mIsDie)
			return "the hero is dead";
		if (mPlay.IsPopupOpen())
			return mPlay.IsActionPopupOpen() ? "a choice is open: pick N" : "a popup is open: tap";
		if (!mPlay.mKeyPadShown || !mPlay.mKeyPadEnabled)
			return "the keypad is off";
		if (!mHero.enabled || !mHero.gameObject.activeInHierarchy)
			return "the hero is not on stage";
		return "the hero is busy";
	}

	bool Walk(string _direction, int _steps)
	{
		if (!mHero.KeyPad(_direction, _steps))
		{
			mOut.WriteLine(Refusal());
			return false;
		}
		while (mHero.IsMoving() && !mEnded)
			Step(Frame);
		Step(2 * Frame);
		return true;
	}

	/// <summary>Walks up to _target by a shortest way over open tiles, stopping on each, and faces it.</summary>
	bool WalkUpTo(GameObject _target)
	{
		csTileController tiles = mHero.mTileController;
		Vector2 goal = tiles.GetIndex(_target.transform.position);
		Dictionary<Vector2, Vector2> from = new Dictionary<Vector2, Vector2>();
		Queue<Vector2> open = new Queue<Vector2>();
		open.Enqueue(mHero.mCurrentIndex);
		from[mHero.mCurrentIndex] = mHero.mCurrentIndex;
		string[] directions = { "UP", "DOWN", "LEFT", "RIGHT" };
		Vector2 end = new Vector2(-1f, -1f);
		while (open.Count > 0)
		{
			Vector2 at = open.Dequeue();
			if (directions.Any(d => at + csTileController.Offset(d) == goal))
			{
				end = at;
				break;
			}
			foreach (string d in directions)
			{
				Vector2 next = at + csTileController.Offset(d);
				if (!from.ContainsKey(next) && tiles.CanMove(next))
				{
					from[next] = at;
					open.Enqueue(next);
				}
			}
		}
		if (end.x < 0)
		{
			mOut.WriteLine("no way to " + _target.name);
			return false;
		}
		List<Vector2> path = new List<Vector2>();
		for (Vector2 at = end; at != mHero.mCurrentIndex; at = from[at])
			path.Insert(0, at);
		Vector2 prev = mHero.mCurrentIndex;
		foreach (Vector2 at in path)
		{
			if (!Walk(directions.First(d => prev + csTileController.Offset(d) == at), 1) || mHero.mCurrentIndex != at)
				return false;
			prev = at;
		}
		// The last press only turns the hero to the object, even where its tile is open.
		string toward = directions.First(d => prev + csTileController.Offset(d) == goal);
		if (!tiles.CanMove(goal))
			return Walk(toward, 1);
		if (!mHero.CanControl())
		{
			mOut.WriteLine(Refusal());
			return false;
		}
		mHero.Face(toward);
		return true;
	}

	/// <summary>Runs one command line; false once the run has ended.</summary>
	public bool Execute(string _line)
	{
		string[] words = _line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || mEnded)
			return !mEnded;
		string verb = words[0].ToLower();
		int number;
		float seconds;
		switch (verb)
		{
			case "tap":
				if (!mPlay.Tap())
					mOut.WriteLine(mPlay.IsActionPopupOpen() ? "a choice is open: pick N" : "no popup is open");
				Step(2 * Frame);
				break;
			case "pick":
				if (words.Length < 2 || !int.TryParse(words[1], out number) || !mPlay.Pick(number))
					mOut.WriteLine(mPlay.IsPopupOpen() ? "no such choice" : "no choice is open");
				Step(2 * Frame);
				break;
			case "up":
			case "down":
			case "left":
			case "right":
				Walk(verb.ToUpper(), words.Length > 1 && int.TryParse(words[1], out number) ? number : 1);
				break;
			case "act":
			case "use":
				GameObject target = words.Length > 1 ? FindObject(words[1]) : null;
				if (target == null)
					mOut.WriteLine("no object " + (words.Length > 1 ? words[1] : string.Empty) + " here; look lists them");
				else if (verb == "use" && (words.Length < 3 || mPlay.gameObject.GetComponent<csGameInfoController>().GetItemCount(words[2]) <= 0))
					mOut.WriteLine((words.Length < 3 ? "use NAME ITEM" : words[2] + " is not in the inventory"));
				else if (WalkUpTo(target) && !(verb == "act" ? mHero.Action() : mHero.UseItem(words[2])))
					mOut.WriteLine(Refusal());
				Step(2 * Frame);
				break;
			case "touch":
				if (words.Length < 3 || !float.TryParse(words[1], out seconds) || !float.TryParse(words[2], out float y))
					mOut.WriteLine("touch X Y");
				else
				{
					Input.mousePosition = new Vector3(seconds, y, 0f);
					// The board's button lies over its cells: not over its edges, nor a line between two rows, where no cell holds the touch.
					Vector3 at = mPlay.mUiCamera.ScreenToWorldPoint(Input.mousePosition);
					if (Math.Abs(at.x) >= 1f || Math.Abs(at.y - 10f) >= 1f || at.y * 4f == (float)Math.Floor(at.y * 4f) || !mPlay.PressChess())
						mOut.WriteLine("nothing to touch there");
				}
				Step(2 * Frame);
				break;
			case "wait":
				if (words.Length < 2 || !float.TryParse(words[1], out seconds))
					mOut.WriteLine("wait S");
				else
					Step(seconds);
				break;
			case "items":
				csGameInfoController info = mPlay.gameObject.GetComponent<csGameInfoController>();
				List<string> items = info.GetItemList();
				mOut.WriteLine(items.Count == 0 ? "no items" : string.Join(", ", items.Select(i => i + " x" + info.GetItemCount(i))));
				break;
			case "look":
				mOut.WriteLine("room " + mPlay.mMapName + ", hero at " + mHero.mCurrentIndex + ": " + string.Join(", ", GridObjects().Select(g => g.name + " " + mHero.mTileController.GetIndex(g.transform.position))));
				break;
			case "room":
				if (words.Length < 2 || !Regex.IsMatch(words[1], @"^(\d+_\d+|Stair)$"))
					mOut.WriteLine("room F_R, or room Stair");
				else if (!mHero.CanControl())
					mOut.WriteLine(Refusal());
				else
				{
					mPlay.MoveMap(words[1], Entry, "DOWN");
					Step(2 * Frame);
				}
				break;
			case "trigger":
				if (words.Length < 2)
					mOut.WriteLine("trigger TAG");
				else
				{
					foreach (csEventTileMapBase script in Room().GetComponents<csEventTileMapBase>())
					{
						script.Listener(words[1]);
						// An animation event calls its script's method by name (csEvent_2_9_Rock.CharDie).
						MethodInfo method = script.GetType().GetMethod(words[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
						if (method != null && !method.IsVirtual)
							method.Invoke(script, null);
					}
					Step(2 * Frame);
				}
				break;
			case "save":
				mOut.WriteLine(mPlay.Save() ? "saved" : "saving is off now");
				break;
			case "quit":
				mEnded = true;
				break;
			default:
				mOut.WriteLine("commands: tap, pick N, up/down/left/right [N], act NAME, use NAME ITEM, touch X Y, wait S, items, look, room F_R|Stair, trigger TAG, save, quit");
				break;
		}
		return !mEnded;
	}
}
