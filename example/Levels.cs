// Example host: builds in code the levels that Unity would load, with blank placeholder textures
// and sounds. Prefabs are kept inactive.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Levels
{
	public static void Register()
	{
		Engine.Levels["Title"] = Title;
		Engine.Levels["GameOver"] = Title;
		Engine.Levels["Malcom"] = Malcom;
		Engine.Levels["Credits"] = Credits;
	}

	static void Title()
	{
		new GameObject("Camera").AddComponent<Camera>();
		new GameObject("GameStateManager").AddComponent<GameStateManager>();
		MenuScript menu = new GameObject("Menu").AddComponent<MenuScript>();
		menu.MenuEntries = new[] { Entry(menu.gameObject, "Start", "StartGame"), Entry(menu.gameObject, "Credits", "Credits") };
		Text("Title", "RUN").gameObject.AddComponent<TweenScale>();
	}

	static void Credits()
	{
		Text("Credits", "Credits").gameObject.AddComponent<SimpleController>();
	}

	/// <summary>
	/// The player looks down -y from z = -1 over street "s" (z = -2); street "r" runs at z = 2,
	/// where a flip takes it. Both streets' blocks rise from y = -150 towards the player at y = 0.
	/// </summary>
	static void Malcom()
	{
		GameObject player = new GameObject("Player");
		player.AddComponent<Camera>();
		player.transform.position = new Vector3(0, 0, -1);
		player.transform.rotation = Quaternion.Euler(90, 0, 0);
		player.AddComponent<Collider>();
		player.AddComponent<Rigidbody>();
		PlayerControl control = player.AddComponent<PlayerControl>();
		control.scivolata = Clip("scivolata");
		control.jump = Clip("jump");
		control.land = Clip("land");

		GameObject flash = new GameObject("Flash");
		flash.transform.parent = new GameObject("FlashCamera").AddComponent<Camera>().transform;
		flash.AddComponent<MeshRenderer>().enabled = false;
		flash.AddComponent<FlashTrigger>();

		MusicManager music = new GameObject("Music").AddComponent<MusicManager>();
		music.track1 = music.gameObject.AddComponent<AudioSource>();
		music.track2 = music.gameObject.AddComponent<AudioSource>();
		music.maxVol = 1;
		control.MusicManagerInstance = music;

		new GameObject("PlayerLife").AddComponent<PlayerLife>().TotalLife = 3;
		TextMesh lives = Text("Lives", "ooo");
		lives.gameObject.AddComponent<IconsManager>().text = lives;
		TextMesh meters = Text("Meters", "0 mt");
		meters.gameObject.AddComponent<Meters>().PointsGui = meters;
		new GameObject("SpeedIncrementer").AddComponent<SpeedIncrementer>();
		new GameObject("AmbientLight").AddComponent<AmbientLightVomit>().colors =
			new List<Color> { new Color(1, 0.4f, 0.7f), new Color(0.3f, 1, 0.5f), new Color(0.4f, 0.5f, 1) };
		GameObject particles = new GameObject("Particles");
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<Renderer>();
		particles.AddComponent<ParticleSort>();

		GameObject debris = Prefab("Debris");
		debris.AddComponent<Debris>().r = debris.AddComponent<Rigidbody>();
		debris.AddComponent<DieAfter>().timeToDeath = 1;
		BlockSpawner blocks = new GameObject("BlockSpawner").AddComponent<BlockSpawner>();
		blocks.low = Obstacle("Low", false, debris);
		blocks.big = Obstacle("Big", false, debris);
		blocks.destroyable = Obstacle("Destroyable", true, debris);

		List<GameObject> elements = new List<GameObject> { Composed(Prefab("House")), Composed(Prefab("Shop")) };
		GameObject sign = Prefab("Insegna");
		GameObject light = new GameObject("insegna");
		light.transform.parent = sign.transform;
		light.AddComponent<FlashingElem>().m = light.AddComponent<MeshRenderer>();

		StringCreator creator = new GameObject("StringCreator").AddComponent<StringCreator>();
		creator.blockLibrary = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "BlockLibrary.txt")));
		creator.spawner1 = Street("s", 90, -2, blocks, elements, sign);
		creator.spawner2 = Street("r", -90, 2, blocks, elements, sign);
	}

	static PalaceSpawner Street(string side, float rotation, float z, BlockSpawner blocks, List<GameObject> elements, GameObject sign)
	{
		PalaceSpawner street = new GameObject("Street " + side).AddComponent<PalaceSpawner>();
		street.Side = side;
		street.BlockRot = rotation;
		street.BlockZ = z;
		street.Spawner = blocks;
		street.ElementList = elements;
		street.InsegnaPrefab = sign;
		return street;
	}

	static GameObject Obstacle(string name, bool destroyable, GameObject debris)
	{
		GameObject obstacle = Prefab(name);
		Composed(new GameObject(name + " art")).transform.parent = obstacle.transform;
		obstacle.AddComponent<Collider>().size = new Vector3(10, 4, 2);
		DamageScript damage = obstacle.AddComponent<DamageScript>();
		damage.destroyable = destroyable;
		damage.DamageAmount = 1;
		damage.hitSound = Clip("hit");
		Exploder exploder = obstacle.AddComponent<Exploder>();
		exploder.pieces = debris;
		exploder.numberofBlocks = 6;
		exploder.damage = damage;
		return obstacle;
	}

	/// <summary>A MeshRenderer and a TextureComposer with four blank textures.</summary>
	static GameObject Composed(GameObject target)
	{
		target.AddComponent<MeshRenderer>();
		target.AddComponent<TextureComposer>().Textures = new List<Texture>
		{
			new Texture { name = target.name + " 0" }, new Texture { name = target.name + " 1" },
			new Texture { name = target.name + " 2" }, new Texture { name = target.name + " 3" }
		};
		return target;
	}

	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		prefab.SetActive(false);
		return prefab;
	}

	static MenuEntry Entry(GameObject menu, string name, string effect)
	{
		MouseTrigger trigger = Text(name, name).gameObject.AddComponent<MouseTrigger>();
		trigger.TargetObject = menu;
		trigger.Command = effect;
		return new MenuEntry { MenuGameObject = trigger.gameObject, MenuName = name, Effect = effect };
	}

	static TextMesh Text(string name, string text)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<MeshRenderer>();
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };
}
