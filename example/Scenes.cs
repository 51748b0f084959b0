// The game's scenes and prefabs, built in code as Unity would load them: the objects, names and
// inspector fields that the scripts look up and bind. Art and sounds are blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Example
{
    static class Scenes
    {
        internal static void Register()
        {
            // This builds four variants each of the player, enemy and ring, for k from 0 to 3, for
            // example PlayerWithWeapons/player2. AddPrefab takes each one out of the scene, so
            // none of them runs until a copy is made.
            for (int k = 0; k < 4; k++)
            {
                Engine.AddPrefab("PlayerWithWeapons/player" + k, Player(k));
                Engine.AddPrefab("EnmeyWithWeapon/EnemyAI" + k, Enemy(k));
                Engine.AddPrefab("SceneCollider/BG_0_" + k, Ring(k));
            }
            // Each entry is a builder that Engine.Load runs when that scene is loaded. A name that
            // is not listed here is logged as not loadable.
            Engine.scenes["MainMenu"] = MainMenuScene;
            Engine.scenes["LevelSelection"] = LevelSelectionScene;
            Engine.scenes["Level1"] = Level1Scene;
        }

        static GameObject Obj(string name, GameObject parent = null, params Type[] types)
        {
            var o = new GameObject(name, types);
            // With no parent, parent?.transform is null and the object stays at the root.
            o.transform.SetParent(parent?.transform);
            return o;
        }

        /// <summary>
        /// These objects start switched off, so Show leaves them out and the frame loop does not
        /// run their behaviours until a script activates them.
        /// </summary>
        static GameObject Hidden(string name, GameObject parent)
        {
            GameObject o = Obj(name, parent);
            o.SetActive(false);
            return o;
        }

        /// <summary>
        /// This creates a new child object that carries a single component and returns that
        /// component rather than the object.
        /// </summary>
        static T Add<T>(string name, GameObject parent) where T : Component, new()
        {
            return Obj(name, parent).AddComponent<T>();
        }

        /// <summary>
        /// This sets the world position and returns the same object, so it can be wrapped around
        /// Obj.
        /// </summary>
        static GameObject At(GameObject o, float x, float y, float z)
        {
            o.transform.position = new Vector3(x, y, z);
            return o;
        }

        /// <summary>
        /// Sets an inspector field, a private [SerializeField] one too, as Unity's serializer would.
        /// </summary>
        static void Set(object target, string field, object value)
        {
            // Only instance fields that are not public are searched. A misspelled name gives a
            // null FieldInfo and throws NullReferenceException while the scene is being built, and
            // public fields are assigned directly in the code.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        static Sprite[] Sprites(string name, int count)
        {
            // Numbering starts at 1, so Sprites("Ad", 3) gives sprites named Ad1, Ad2 and Ad3.
            return Enumerable.Range(1, count).Select(i => new Sprite { name = name + i }).ToArray();
        }

        static GameObject Panel(string name, GameObject parent)
        {
            GameObject panel = Obj(name, parent);
            // Every panel carries an Animator so that its integer "throw" can be set, as
            // AnimationControl does, and read back by Show.
            panel.AddComponent<Animator>();
            return panel;
        }

        static GameObject Camera()
        {
            GameObject camera = Obj("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            // The camera is tilted 20 degrees down about x and sits 3 units up and 10 units back.
            camera.transform.rotation = Quaternion.Euler(new Vector3(20, 0, 0));
            return At(camera, 0, 3, -10);
        }

        static void MainMenuScene()
        {
            Camera();
            Obj("SceneLoader").AddComponent<bl_SceneLoader>();
            GameObject menu = Obj("Menu");
            menu.AddComponent<MainMenu>();
            var select = menu.AddComponent<PlayerSelect>();
            GameObject fighters = Obj("Fighters", menu);
            // This makes four children, Fighter0 to Fighter3, under the object that is given to
            // playerList.
            for (int i = 0; i < 4; i++)
            {
                Obj("Fighter" + i, fighters);
            }
            Set(select, "playerList", fighters);
            Set(select, "TotalCoin", Add<Text>("Score", menu));
            Set(select, "CostText", Add<Text>("CostText", Obj("Cost", menu)));
            Set(select, "BuyText", Add<Text>("BuyText", Obj("BuyLabel", menu)));
            // The message object starts hidden.
            Set(select, "msg", Hidden("NoScoreMessage", menu));
            Set(select, "lockIcon", Add<Image>("Lock", menu));
            Set(select, "buy", Add<Button>("Buy", menu));
            Set(select, "selectBttn", Add<Button>("Select", menu));
            GameObject banner = Obj("AdBanner");
            banner.AddComponent<Image>();
            // The banner needs its own Image next to the RandomAd, which gets three sprites, Ad1
            // to Ad3.
            banner.AddComponent<RandomAd>().AdList = Sprites("Ad", 3);
        }

        static void LevelSelectionScene()
        {
            var flying = Camera().AddComponent<Flying_Camera>();
            // This makes three mount points at x 0, 10 and 20, at height 2 and z -6, and the
            // camera starts at the first one.
            flying.alltarget = Enumerable.Range(0, 3).Select(i => At(Obj("Mount" + i), i * 10, 2, -6).transform).ToArray();
            flying.currentMount = flying.alltarget[0];
            Obj("SceneLoader").AddComponent<bl_SceneLoader>();
            GameObject canvas = Obj("Canvas");
            var click = canvas.AddComponent<MainMenuBttn_Click>();
            click.bgSound = canvas.AddComponent<AudioSource>();
            click.flyingCamera = flying;
            // Each panel field is an array that holds just one panel.
            click.mainMenu = new[] { Panel("MainMenuPanel", canvas) };
            click.soundBttnTexture = Sprites("Sound", 2);
            // The sound button sits inside the main menu panel and has two sprites, Sound1 and
            // Sound2, to switch between.
            click.soudnBttn = Add<Image>("SoundButton", click.mainMenu[0]);
            click._warningScreen = new[] { Panel("WarningPanel", canvas) };
            click._loadingScreen = new[] { Panel("LoadingPanel", canvas) };
            click._vehicleSlection = new[] { VehiclePanel(canvas, click) };
            click._garage = new[] { GaragePanel(canvas) };
            GameObject setting = Panel("SettingPanel", canvas);
            var sliders = setting.AddComponent<Setting>();
            Set(sliders, "music", Add<Slider>("Music", setting));
            Set(sliders, "sfx", Add<Slider>("Sfx", setting));
            click._setting = new[] { setting };
            GameObject levels = Panel("LevelPanel", canvas);
            click.levelselection = levels.AddComponent<LevelSelection>();
            click.levelselection.btnContainer = Obj("Levels", levels);
            // This makes twelve buttons, named 1_Level to 12_Level, inside the Levels container.
            for (int i = 1; i <= 12; i++)
            {
                Add<Button>(i + "_Level", click.levelselection.btnContainer);
            }
            // The swipe command moves the touch by its argument in pixels along x, so for example
            // swipe 100 covers twice this distance.
            click.levelselection.minSwipeDistX = 50;
            Set(click.levelselection, "msg", Hidden("SavedLevelMessage", levels));
            click._levelSelection = new[] { levels };
        }

        static GameObject VehiclePanel(GameObject canvas, MainMenuBttn_Click click)
        {
            GameObject panel = Panel("VehiclePanel", canvas);
            CarSelection cars = click.carSelection = panel.AddComponent<CarSelection>();
            cars.TotalCoin = Add<Text>("Coins", panel);
            cars.lockIcon = new[] { Add<Image>("Lock", panel) };
            cars.buy = Add<Button>("Buy", panel);
            cars.garage = Add<Button>("Garage", panel);
            // The cost and buy texts are nested under their own Cost and BuyLabel objects, and
            // these arrays hold the GameObjects rather than the Text components.
            cars.CostText = new[] { Add<Text>("CostText", Obj("Cost", panel)).gameObject };
            cars.BuyText = new[] { Add<Text>("BuyText", Obj("BuyLabel", panel)).gameObject };
            // The three cars are root objects, not children of the panel, placed at x 10, 20 and
            // 30.
            cars.players = Enumerable.Range(1, 3).Select(i => At(Obj("Car" + i), i * 10, 0, 0)).ToArray();
            cars.car = Sprites("Car", 3);
            cars.car_ = Add<Image>("CarImage", panel);
            cars.storePanel = Hidden("StorePanel", panel);
            // The specs are created with a RectTransform from the start and each then gets an
            // Image.
            cars.specs = Enumerable.Range(1, 4).Select(i => Obj("Spec" + i, panel, typeof(RectTransform)).AddComponent<Image>()).ToArray();
            // Prev and Next have no handlers attached here; they exist as named buttons that the
            // call command can reach.
            Add<Button>("Prev", panel);
            Add<Button>("Next", panel);
            return panel;
        }

        static GameObject GaragePanel(GameObject canvas)
        {
            GameObject panel = Panel("GaragePanel", canvas);
            var store = panel.AddComponent<Store>();
            Set(store, "InsufficentMessage", Hidden("InsufficientMessage", panel));
            Set(store, "TotalCoin", Add<Text>("GarageCoins", panel));
            // This makes three level sliders, each running from 1 to 5 and starting at 1.
            Slider[] levels = Enumerable.Range(1, 3).Select(i => Add<Slider>("ShopLevel" + i, panel)).ToArray();
            foreach (Slider level in levels)
            {
                level.minValue = 1;
                level.maxValue = 5;
                level.value = 1;
            }
            Set(store, "currentItemLevel", levels);
            Set(store, "shopButton", Enumerable.Range(1, 3).Select(i => Add<Button>("shope_" + i, panel)).ToArray());
            Set(store, "updatePrice", Enumerable.Range(1, 3).Select(i => Add<Text>("Price" + i, panel)).ToArray());
            for (int i = 1; i <= 3; i++)
            {
                Add<Button>("shopeItem_" + i, panel);
            }
            Add<Button>("upgrade_1", panel);
            return panel;
        }

        static void Level1Scene()
        {
            Camera();
            Obj("SceneLoader").AddComponent<bl_SceneLoader>();
            GameObject manager = Obj("GameManager");
            manager.AddComponent<GamePlay>();
            var ui = manager.AddComponent<UI_Manager>();
            var data = manager.AddComponent<LevelData>();
            // GameManager carries all five managers on one object, and its level number is 1.
            manager.AddComponent<ButtonHandler>().currentlevel = 1;
            manager.AddComponent<AD>();
            // This makes 4 player spawn points and 11 enemy spawn points.
            data.playerPosition = Spawns("PlayerSpawn", 4);
            data.enemyPosition = Spawns("EnemySpawn", 11);
            AudioClip[] clips = { new AudioClip { name = "LevelMusic" }, new AudioClip { name = "FightMusic" } };
            var sound = manager.AddComponent<AudioSource>();
            // Both clips go to the UI manager, and the level music, clip 0, is loaded into the
            // source first.
            sound.clip = clips[0];
            Set(ui, "LevelSound", sound);
            Set(ui, "levelSoundClip", clips);
            GameObject canvas = Obj("Canvas");
            // The seven slots are 0 HUD, 1 Controls, 2 the level state panel, and 3 to 6 the
            // hidden enemy-down, fight, deals and time-over panels.
            ui.gameUI = new GameObject[7];
            ui.gameUI[0] = Obj("HUD", canvas);
            ui.gameUI[0].AddComponent<CanvasGroup>();
            ui.scoreTxt = Add<Text>("Score", ui.gameUI[0]);
            ui.EnemyTxt = Add<Text>("Enemies", ui.gameUI[0]);
            ui.HealthTxt = Add<Text>("Health", ui.gameUI[0]);
            ui.gameUI[1] = Obj("Controls", canvas);
            ui.gameUI[2] = LevelStatePanel(canvas);
            ui.gameUI[3] = Hidden("EnemyDownPanel", canvas);
            ui.gameUI[4] = Hidden("FightPanel", canvas);
            ui.gameUI[5] = Hidden("DealsPanel", canvas);
            ui.gameUI[6] = Hidden("TimeOverPanel", canvas);
            Add<Button>("btn_PAUSE", ui.gameUI[1]);
            Add<Button>("btn_GO", ui.gameUI[3]);
            Add<Button>("btn_FStart", ui.gameUI[4]);
            Add<Button>("btn_ACCEPT", ui.gameUI[5]);
            Add<Button>("btn_CONTINUE", ui.gameUI[5]);
            Add<Button>("btn_RESPAWN", ui.gameUI[6]);
            GameObject torch = Obj("Torch");
            var light = torch.AddComponent<Torchelight>();
            light.MaxLightIntensity = 2;
            light.IntensityLight = 1;
            var slider = torch.AddComponent<TorchSlider>();
            slider.TorcheObj = torch;
            slider.SkinSlider = new GUISkin();
            // Spell() also registers the spell as a prefab, so the spawner gets that same object.
            Obj("SpellSpawner").AddComponent<SC_SpawnSpellLocationGround>().spellPrefab = Spell();
        }

        static GameObject Spawns(string name, int count)
        {
            GameObject spawns = Obj(name + "s");
            for (int i = 0; i < count; i++)
            {
                // Points run along x in steps of 5, with z alternating between 10 and 15; for
                // example, spawn 3 sits at (15, 0, 15).
                At(Obj(name + i, spawns), i * 5, 0, 10 + i % 2 * 5);
            }
            return spawns;
        }

        static GameObject LevelStatePanel(GameObject canvas)
        {
            GameObject panel = Hidden("LevelStatePanel", canvas);
            var state = panel.AddComponent<LevelState>();
            panel.AddComponent<AnimationControl>();
            panel.AddComponent<Animator>();
            Set(state, "tittleText", Add<Text>("Title", panel));
            Set(state, "score", Add<Text>("score_txt", panel));
            // This makes two row parents, four button slots at x 0, 100, 200 and 300, and six
            // buttons named btn_MAINMENU to btn_RESUME.
            state.parents = new[] { Obj("TopRow", panel).transform, Obj("BottomRow", panel).transform };
            state.buttonPostion = Enumerable.Range(0, 4).Select(i => At(Obj("Slot" + i, panel), i * 100, 0, 0)).ToArray();
            string[] names = { "MAINMENU", "LEVEL", "NEXT", "RETRY", "TWITTER", "RESUME" };
            state.buttonList = names.Select(n => Add<Button>("btn_" + n, panel).gameObject).ToArray();
            return panel;
        }

        static GameObject Spell()
        {
            GameObject spell = At(Obj("Spell"), 0, 0.5f, 0);
            spell.AddComponent<SC_SpellDuration>().spellDuration = 3;
            spell.AddComponent<SC_Projectile>();
            GameObject core = Obj("Core", spell);
            core.AddComponent<SC_Rotation>();
            var siny = core.AddComponent<SC_Siny>();
            siny.rate = 2;
            siny.midScale = 1;
            siny.ratio = 2;
            Obj("Sparks", spell).AddComponent<SC_RandomDirection>();
            Obj("Glow", spell).AddComponent<BillBoard>();
            // Registering the spell removes it and its children from the scene, so only copies of
            // it run.
            Engine.AddPrefab("Spell", spell);
            return spell;
        }

        static GameObject Player(int k)
        {
            GameObject player = Obj("player" + k);
            player.AddComponent<PlayerC>();
            // Each of the four sword children carries a trail; weaponL.enableCurrectWeapon shows
            // one of them and hides the rest.
            player.AddComponent<weaponL>().weapons = Enumerable.Range(0, 4).Select(i => Add<MeleeWeaponTrail>("Sword" + i, player).gameObject).ToArray();
            player.AddComponent<SwordFX>();
            player.AddComponent<vThirdPersonController>();
            return player;
        }

        static GameObject Enemy(int k)
        {
            GameObject enemy = Obj("EnemyAI" + k);
            var ai = enemy.AddComponent<v_AIController>();
            ai.currentHealth = 100;
            // Engine starts and updates only enabled behaviours, so the AI, the health check and
            // the health bar do nothing until something enables them.
            ai.enabled = false;
            var check = enemy.AddComponent<AiHealthCheck>();
            check.enabled = false;
            var bar = Add<v_SpriteHealth>("HealthBar", enemy);
            bar.enabled = false;
            // The health check's private field is pointed at the bar created just above.
            Set(check, "_spriteHealth", bar);
            enemy.AddComponent<NavMeshAgent>();
            return enemy;
        }

        static GameObject Ring(int k)
        {
            GameObject set = Obj("BG_0_" + k);
            // Each ring area is 10 units further along z; for example, BG_0_2 sits at z 20, and
            // its mesh collider starts disabled.
            GameObject area = At(Obj("Area", set), 0, 0, k * 10);
            area.AddComponent<MeshCollider>().enabled = false;
            GameObject ring = Obj("Ring", area);
            // The tagged Ring child carries a plain Collider of its own.
            ring.tag = "Ring";
            ring.AddComponent<Collider>();
            return set;
        }
    }
}
