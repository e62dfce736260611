// Does the engine's part that Unity's editor and player would: assembles the scene from the
// scripts (there is no scene file), runs the frames and delivers taps, clicks and keys. The console
// program and the tests drive this one class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class GameHost
{
	/// <summary>Scripts that live only inside the prefabs and structures built below.</summary>
	static readonly Type[] Parts = {
		typeof(Announcement), typeof(Change_Block_Events), typeof(GnomeMovement), typeof(Super_Gnome),
		typeof(Dirt_Drop), typeof(Seaweed_Script), typeof(Tutorial1), typeof(Tutorial3), typeof(Tutorial5)
	};

	/// <summary>Names that scripts look objects up by.</summary>
	static readonly Dictionary<Type, string> Names = new Dictionary<Type, string> {
		{ typeof(Game_Controller), "Game_Control" }, { typeof(Upgrades), "UpgradeTab" },
		{ typeof(Ground_Generator_Optimised), "Dirt_Container_Small" }
	};

	/// <summary>What the scripts' GetComponent calls on a wired object expect to find there.</summary>
	static readonly Dictionary<Type, Type[]> Made = new Dictionary<Type, Type[]> {
		{ typeof(GameObject), new[] { typeof(SpriteRenderer), typeof(Animator) } },
		{ typeof(Transform), new[] { typeof(SpriteRenderer), typeof(Animator) } },
		{ typeof(Renderer), new[] { typeof(SpriteRenderer) } },
		{ typeof(TextMesh), new[] { typeof(TextMesh), typeof(MeshRenderer) } },
		{ typeof(InputField), new[] { typeof(InputField), typeof(Text) } }
	};

	static readonly Type[] Assets = { typeof(Sprite), typeof(AudioClip), typeof(Texture2D), typeof(GUISkin) };

	readonly Dictionary<Type, MonoBehaviour> scripts = new Dictionary<Type, MonoBehaviour>();
	readonly List<MonoBehaviour> parts = new List<MonoBehaviour>();
	readonly List<GameObject> prefabs = new List<GameObject>();
	readonly int exceptionsBefore = Engine.exceptions;

	public GameHost(string dataDir)
	{
		Directory.CreateDirectory(dataDir);
		Application.persistentDataPath = Path.GetFullPath(dataDir);
		Engine.Clear();
		Engine.assemble = Assemble;
		Assemble();
		Engine.Load();
	}

	public bool Ended { get { return Engine.quitting; } }
	/// <summary>Exceptions the scripts threw since this host started.</summary>
	public int Exceptions { get { return Engine.exceptions - exceptionsBefore; } }

	/// <summary>The scene's instance of a script.</summary>
	public T Get<T>() where T : MonoBehaviour
	{
		return (T)scripts[typeof(T)];
	}

	void Assemble()
	{
		scripts.Clear();
		List<Type> types = typeof(Game_Controller).Assembly.GetTypes()
			.Where(t => t.IsSubclassOf(typeof(MonoBehaviour)) && t.Namespace == null && !Parts.Contains(t))
			.OrderBy(t => t == typeof(Save_Load) ? "" : t.Name, StringComparer.Ordinal).ToList();
		GameObject cam = null;
		foreach (Type t in types)
		{
			GameObject go;
			if (t == typeof(Sound) || t == typeof(Tutorial))
			{
				if (cam == null)
				{
					cam = new GameObject("Main Camera");
					cam.tag = "MainCamera";
					cam.AddComponent<Camera>();
					cam.AddComponent<AudioSource>();
				}
				go = cam;
			}
			else
			{
				go = new GameObject(Names.ContainsKey(t) ? Names[t] : t.Name);
				go.AddComponent<SpriteRenderer>();
				go.AddComponent<Animator>();
			}
			scripts[t] = (MonoBehaviour)go.AddComponent(t);
		}
		Get<Ten_Percent_Announce>().gameObject.AddComponent<TextMesh>();
		Get<Preload_Canvas>().gameObject.AddComponent<Canvas>();
		Get<Tutorial2>().gameObject.SetActive(false);

		parts.Clear();
		prefabs.Clear();
		Structures();
		Shared();
		foreach (MonoBehaviour script in scripts.Values.Concat(parts).ToList())
		{
			Wire(script);
		}
		prefabs.ForEach(Engine.Detach);
		Inactive();
	}

	/// <summary>The objects the code counts, prefabs and places that the Inspector would hold.</summary>
	void Structures()
	{
		Ground_Generator_Optimised generator = Get<Ground_Generator_Optimised>();
		generator.theGround = Child(generator.gameObject, "Ground_Generator_Optimised.theGround").transform;
		for (int i = 0; i < 322; i++)
		{
			GameObject block = Child(generator.theGround.gameObject, "Block " + i, typeof(SpriteRenderer), typeof(Change_Block_Events));
			block.transform.position = new Vector3(-1.5f + (i % 14) * 0.24f, -1f - (i / 14) * 0.24f, 0);
		}
		Start_Animation start = Get<Start_Animation>();
		start.startDirtObject = Child(start.gameObject, "Start_Animation.startDirtObject").transform;
		for (int i = 0; i < 48; i++)
		{
			Child(start.startDirtObject.gameObject, "Start block " + i, typeof(SpriteRenderer));
		}
		Day_Night dayNight = Get<Day_Night>();
		dayNight.stoneBorder = Row(dayNight, "stoneBorder");
		dayNight.backGroundDirt = Row(dayNight, "backGroundDirt");
		dayNight.grass = Row(dayNight, "grass");
		dayNight.underwaterSeaweed = Row(dayNight, "underwaterSeaweed", typeof(Seaweed_Script), typeof(Animator));

		Game_Controller gc = Get<Game_Controller>();
		gc.announceObject = Announcer("Game_Controller.announceObject");
		gc.gnomeObj1 = Prefab("Game_Controller.gnomeObj1", typeof(GnomeMovement));
		gc.gnomeObj2 = Prefab("Game_Controller.gnomeObj2", typeof(GnomeMovement));
		gc.gnomeObj3 = Prefab("Game_Controller.gnomeObj3", typeof(GnomeMovement));
		gc.gnomeSuper = Prefab("Game_Controller.gnomeSuper", typeof(GnomeMovement), typeof(Super_Gnome));
		Get<Dirt_Dropper>().dirt = Prefab("Dirt_Dropper.dirt", typeof(Dirt_Drop));
		Tutorial tutorial = Get<Tutorial>();
		tutorial.tutorial1Animation = Prefab("Tutorial.tutorial1Animation", typeof(Tutorial1));
		tutorial.tutorial3Animation = Prefab("Tutorial.tutorial3Animation", typeof(Tutorial3));
		tutorial.tutorial5Animation = Prefab("Tutorial.tutorial5Animation", typeof(Tutorial5));
		tutorial.currentTut2 = Get<Tutorial2>().gameObject;
		tutorial.tutorial1Animation.GetComponent<Tutorial1>().announceObject = Announcer("Tutorial1.announceObject");
		tutorial.tutorial3Animation.GetComponent<Tutorial3>().announceObject = Announcer("Tutorial3.announceObject");
		tutorial.tutorial5Animation.GetComponent<Tutorial5>().announceObject = Announcer("Tutorial5.announceObject");

		// A tap below gnomeConstraint digs; the boost buildings stand above it.
		gc.gnomeConstraint = Child(gc.gameObject, "Game_Controller.gnomeConstraint").transform;
		gc.gnomeSpawn = Child(gc.gameObject, "Game_Controller.gnomeSpawn").transform;
		gc.gnomeSpawn.position = new Vector3(2f, 1f, 0);
		GameObject gnomeEnd = new GameObject("GnomeEnd");
		gnomeEnd.tag = "GnomeEnd";
		gnomeEnd.transform.position = new Vector3(-1f, 1f, 0);
		Boost_Controller boosts = Get<Boost_Controller>();
		boosts.refineryCollider = Building(boosts, "refineryCollider", "Refinery", -2f);
		boosts.foremanCollider = Building(boosts, "foremanCollider", "Foreman", 0f);
		boosts.diggerCollider = Building(boosts, "diggerCollider", "Digger", 2f);

		// The three screens side by side: the lab left of main, the quarry right of it. The camera
		// starts on main, 10 in front of the scene.
		gc.camPos = Child(gc.gameObject, "Game_Controller.camPos").transform;
		gc.camPos.position = new Vector3(0, 0, -10f);
		Camera.main.transform.position = gc.camPos.position;
		Research_Lab_Manager lab = Get<Research_Lab_Manager>();
		lab.camPos = Child(lab.gameObject, "Research_Lab_Manager.camPos").transform;
		lab.camPos.position = new Vector3(-20f, 0, 0);
		Mine_Controller mine = Get<Mine_Controller>();
		mine.camPos = Child(mine.gameObject, "Mine_Controller.camPos").transform;
		mine.camPos.position = new Vector3(20f, 0, 0);

		// The upgrade tabs are buttons: activateTab and hideAllUI swap their Image's sprite.
		UI_Controller ui = Get<UI_Controller>();
		ui.upgradeTab1 = Child(ui.gameObject, "UI_Controller.upgradeTab1", typeof(Image)).transform;
		ui.upgradeTab2 = Child(ui.gameObject, "UI_Controller.upgradeTab2", typeof(Image)).transform;
		ui.upgradeTab3 = Child(ui.gameObject, "UI_Controller.upgradeTab3", typeof(Image)).transform;
		ui.upgradeTab4 = Child(ui.gameObject, "UI_Controller.upgradeTab4", typeof(Image)).transform;

		// The generator popup turns its OK button's collider on after the demo.
		Generator_Tutorial popup = Get<Generator_Tutorial>();
		popup.okBorder = Child(popup.gameObject, "Generator_Tutorial.okBorder", typeof(SpriteRenderer), typeof(Collider2D)).GetComponent<Renderer>();
	}

	Transform Row(Day_Night dayNight, string field, params Type[] parts)
	{
		GameObject row = Child(dayNight.gameObject, "Day_Night." + field, typeof(SpriteRenderer));
		for (int i = 0; i < 3; i++)
		{
			Child(row, "Day_Night." + field + " " + i, new[] { typeof(SpriteRenderer) }.Concat(parts).ToArray());
		}
		return row.transform;
	}

	Collider2D Building(Boost_Controller boosts, string field, string tag, float x)
	{
		GameObject building = Child(boosts.gameObject, "Boost_Controller." + field, typeof(Collider2D));
		building.tag = tag;
		building.layer = 8;
		// A building takes taps only while its boost is ready: Boost_Controller turns it on.
		building.GetComponent<Collider2D>().enabled = false;
		building.transform.position = new Vector3(x, 2f, 0);
		return building.GetComponent<Collider2D>();
	}

	GameObject Announcer(string name)
	{
		return Prefab(name, typeof(Announcement), typeof(TextMesh), typeof(MeshRenderer));
	}

	/// <summary>A template outside the scene, as a prefab asset is; only Instantiate brings copies in.</summary>
	GameObject Prefab(string name, params Type[] components)
	{
		GameObject prefab = new GameObject(name);
		prefab.AddComponent<SpriteRenderer>();
		foreach (Type t in components)
		{
			Add(prefab, t);
		}
		prefabs.Add(prefab);
		return prefab;
	}

	GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		foreach (Type t in components)
		{
			Add(child, t);
		}
		return child;
	}

	void Add(GameObject o, Type t)
	{
		MonoBehaviour part = o.AddComponent(t) as MonoBehaviour;
		if (part != null)
		{
			parts.Add(part);
		}
	}

	/// <summary>
	/// What the Inspector holds: each public field that is still null and not [HideInInspector]
	/// gets the scene's script of its type, a new child object, or a blank asset.
	/// </summary>
	void Wire(MonoBehaviour script)
	{
		for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (f.GetValue(script) == null && !f.IsDefined(typeof(HideInInspector)))
				{
					f.SetValue(script, Make(script, t.Name + "." + f.Name, f.FieldType));
				}
			}
		}
	}

	object Make(MonoBehaviour owner, string name, Type type)
	{
		if (scripts.ContainsKey(type))
		{
			return scripts[type];
		}
		if (Assets.Contains(type))
		{
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		if (!type.IsSubclassOf(typeof(Component)) && type != typeof(GameObject))
		{
			return null;
		}
		GameObject child = Child(owner.gameObject, name, Made.ContainsKey(type) ? Made[type] : new[] { type });
		if (type == typeof(InputField))
		{
			child.GetComponent<InputField>().textComponent = child.GetComponent<Text>();
		}
		return type == typeof(GameObject) ? (object)child : child.GetComponent(type);
	}

	/// <summary>References that several scripts share in the scene.</summary>
	void Shared()
	{
		Game_Controller gc = Get<Game_Controller>();
		// The multiplier text is shown and hidden through its own renderer.
		gc.multiplierText = (TextMesh)Make(gc, "Game_Controller.multiplierText", typeof(TextMesh));
		gc.multiplierRender = gc.multiplierText.GetComponent<Renderer>();
		Wire(gc);
		Get<Mine_Controller>().mainDirtText = gc.dirtCounter;
		Get<Research_Lab_Manager>().mainDirtText = gc.dirtCounter;
		Get<UI_Controller>().currentMainDirtText = gc.dirtCounter;
		Get<Day_Night>().dirtCounter = gc.dirtCounter;
		Settings_Manager settings = Get<Settings_Manager>();
		settings.currentIPF = (InputField)Make(settings, "Settings_Manager.currentIPF", typeof(InputField));
		settings.currentIFT = settings.currentIPF.textComponent;
	}

	/// <summary>Objects the code reads activeSelf of as state start hidden.</summary>
	void Inactive()
	{
		List<GameObject> hidden = new List<GameObject>();
		Research_Lab_Manager lab = Get<Research_Lab_Manager>();
		hidden.AddRange(new[] { lab.diggerActive, lab.specialActive, lab.generatorActive, lab.gnomeActive, lab.tapActive, lab.mineActive, lab.diamondActive, lab.priceActive, lab.tapFirstActive });
		hidden.Add(Get<Credits>().darkenPanel);
		Day_Night dn = Get<Day_Night>();
		hidden.AddRange(new[] { dn.moon, dn.nightSky, dn.stars, dn.moonSky, dn.underwaterSky, dn.sunSky, dn.dirtSky.gameObject, dn.dirtNightSky });
		Mine_Controller mc = Get<Mine_Controller>();
		hidden.AddRange(new[] { mc.dirtMineButton, mc.coalMineButton, mc.copperMineButton, mc.silverMineButton, mc.goldMineButton, mc.diamondMineButton });
		hidden.AddRange(new[] { mc.dirtBarBorder, mc.coalBarBorder, mc.copperBarBorder, mc.silverBarBorder, mc.goldBarBorder, mc.diamondBarBorder }.Select(i => i.gameObject));
		UI_Controller ui = Get<UI_Controller>();
		hidden.AddRange(new[] { ui.optionsObject, ui.skinsBase, ui.statsBase, ui.settingsBase, ui.autoSaveBase, ui.autoSaveConfirm, ui.creditsBase, ui.prestigeBase, ui.prestigeConfirm, ui.companyNameConfirm, ui.valueLegendBase, ui.adLoadingBase });
		foreach (GameObject h in hidden)
		{
			h.SetActive(false);
		}
		// Renderers the code turns on to show something: the multiplier, the skins and the sign.
		Extras_Manager extras = Get<Extras_Manager>();
		foreach (Renderer r in new[] { Get<Game_Controller>().multiplierRender, extras.demonForeman, extras.hotRodDigger, extras.newFactory, extras.companyNameBase, extras.currentCompanySign.GetComponent<Renderer>() })
		{
			r.enabled = false;
		}
	}

	/// <summary>Runs one command line and returns what it prints.</summary>
	public List<string> Execute(string line)
	{
		List<string> output = new List<string>();
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return output;
		}
		string arg = words.Length > 1 ? words[1] : null;
		string rest = words.Length > 2 ? words[2] : null;
		switch (words[0])
		{
			case "wait":
				Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "tap":
				Tap(arg);
				break;
			case "click":
				Click(arg, rest);
				break;
			case "set":
				Set(arg, rest);
				break;
			case "key":
				Key((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				break;
			case "focus":
				Focus(arg == "on");
				break;
			case "show":
				output.AddRange(Show(arg ?? ""));
				break;
			case "quit":
				Quit();
				break;
			default:
				output.Add("unknown command: " + line);
				break;
		}
		return output;
	}

	/// <summary>Advances game time a frame (1/30 s) at a time.</summary>
	public void Wait(float seconds)
	{
		int frames = (int)Math.Round(seconds / Engine.FrameTime);
		for (int i = 0; i < frames && !Ended; i++)
		{
			Engine.Frame();
		}
	}

	/// <summary>A touch below gnomeConstraint digs; a touch on the building tagged tag boosts.</summary>
	public void Tap(string tag = null)
	{
		Vector3 at = tag == null
			? Get<Game_Controller>().gnomeConstraint.position - new Vector3(0, 1f, 0)
			: GameObject.FindGameObjectWithTag(tag).transform.position;
		Input.touch = new Touch { phase = TouchPhase.Began, position = at };
		Engine.Frame();
	}

	/// <summary>Presses a button wired to script.method, with an int or true/false argument.</summary>
	public void Click(string target, string argument = null)
	{
		string[] parts = target.Split('.');
		MonoBehaviour script = Script(parts[0]);
		int count = argument == null ? 0 : 1;
		MethodInfo method = script.GetType().GetMethods().First(m => m.Name == parts[1] && m.GetParameters().Length == count);
		object[] args = new object[count];
		if (count == 1)
		{
			Type p = method.GetParameters()[0].ParameterType;
			args[0] = p.IsEnum ? Enum.ToObject(p, int.Parse(argument)) : Convert.ChangeType(argument, p, System.Globalization.CultureInfo.InvariantCulture);
		}
		Engine.Run(() => method.Invoke(script, args));
		Engine.Frame();
	}

	/// <summary>Types into an InputField, or switches a Toggle on or off.</summary>
	public void Set(string target, string value)
	{
		string[] parts = target.Split('.');
		object field = Script(parts[0]).GetType().GetField(parts[1]).GetValue(Script(parts[0]));
		if (field is Toggle)
		{
			((Toggle)field).isOn = value == "on" || value == "true";
		}
		else
		{
			((InputField)field).text = value ?? "";
		}
		Engine.Frame();
	}

	public void Key(KeyCode key)
	{
		Input.key = key;
		Engine.Frame();
	}

	/// <summary>The app loses (false) or regains (true) focus.</summary>
	public void Focus(bool focus)
	{
		Engine.Broadcast("OnApplicationFocus", focus);
		Engine.Frame();
	}

	/// <summary>NAME = TEXT for each active Text and shown TextMesh whose name contains filter.</summary>
	public List<string> Show(string filter = "")
	{
		List<string> lines = new List<string>();
		foreach (GameObject o in Engine.objects)
		{
			if (!o.activeInHierarchy || !o.name.Contains(filter))
			{
				continue;
			}
			Text text = o.GetComponent<Text>();
			TextMesh mesh = o.GetComponent<TextMesh>();
			if (text != null && text.enabled)
			{
				lines.Add(o.name + " = " + text.text);
			}
			else if (mesh != null && mesh.GetComponent<Renderer>().enabled)
			{
				lines.Add(o.name + " = " + mesh.text);
			}
		}
		return lines;
	}

	public void Quit()
	{
		Application.Quit();
	}

	MonoBehaviour Script(string typeName)
	{
		return scripts.Values.First(s => s.GetType().Name == typeName);
	}
}
