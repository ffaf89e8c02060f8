// The game's scenes, built in code with the real scripts of src/ wired as the Unity inspector would.
// Art is a blank placeholder: an object with a name.
using System.Linq;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("MenuScene", Menu);
        for (int i = 1; i <= 7; i++)
            Engine.AddScene("level 0" + i, Level);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
            g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static GameObject[] Parts(string name, GameObject parent, int count, bool firstShown)
    {
        return Enumerable.Range(0, count).Select(i => Add<SkinnedMeshRenderer>(name + i, parent, firstShown && i == 0).gameObject).ToArray();
    }

    static Material[] Materials(string name)
    {
        return Enumerable.Range(0, 3).Select(i => new Material(name + i)).ToArray();
    }

    static void Menu()
    {
        Add<GameScript>("GameScript");
        GameObject camera = Make("MenuCamera");
        camera.transform.position = new Vector3(0, 2, -10);
        GameObject cameraPick = Make("PickDragonCamera", null, false);
        GameObject[] dragons = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            ItemsManager item = Add<ItemsManager>("Dragon" + i, null, i == 0);
            item.Locked = i == 1;
            item.gameObject.tag = "Dragon";
            dragons[i] = item.gameObject;
        }

        GameObject root = Make("Menu");
        MenuScript menu = root.AddComponent<MenuScript>();
        OptionsScript options = root.AddComponent<OptionsScript>();
        MissionChose chooser = root.AddComponent<MissionChose>();
        menu.dragons = dragons;
        menu.camera = camera;
        menu.cameraPickDragon = cameraPick;
        menu.tlacitka = new[] { "PlayButton", "OptionsButton", "DragonButton", "RiderButton", "ExitButton" }.Select(n => Make(n, root)).ToArray();

        options.options = menu.options = Make("OptionsPanel", root, false);
        options.label = Add<UILabel>("QualityLabel", options.options);
        options.slider = Add<UILabel>("VolumeLabel", options.options);
        options.sliderUI = Add<UISlider>("VolumeSlider", options.options).gameObject;
        options.list = Add<UIPopupList>("QualityList", options.options).gameObject;

        chooser.choser1 = menu.choose = Make("Page1", root, false);
        chooser.choser2 = Make("Page2", root, false);
        for (int i = 1; i <= 7; i++)
        {
            Mission mission = Add<Mission>("Mission" + i, i <= 4 ? chooser.choser1 : chooser.choser2);
            mission.numberOfLvl = i;
            mission.sceneName = i.ToString("00");
            mission.locked = Make("Mission" + i + "Lock", mission.gameObject);
            mission.stars = Enumerable.Range(1, 3).Select(s => Make("Mission" + i + "Star" + s, mission.gameObject, false)).ToArray();
        }

        PickDragonScript picker = Add<PickDragonScript>("PickDragon");
        picker.dragon = dragons[0];
        picker.menuRoot = root;
        picker.cameraPick = cameraPick;
        picker.pickDragonUI = Make("PickDragonPanel", picker.gameObject, false);
        picker.text = Add<UILabel>("PickDragonMessage", picker.pickDragonUI).gameObject;
        menu.dragonUI = picker.gameObject;

        PickDragonRiderScript rider = Add<PickDragonRiderScript>("RiderEditor", null, false);
        menu.riderUI = rider.gameObject;
        rider.menu = root;
        rider.camera = camera;
        rider.dragon = dragons[0];
        rider.characters = rider.gameObject;
        rider.male = Make("Male", rider.gameObject);
        rider.female = Make("Female", rider.gameObject);
        rider.maleBody = Add<SkinnedMeshRenderer>("MaleBody", rider.male).gameObject;
        rider.femaleBody = Add<SkinnedMeshRenderer>("FemaleBody", rider.female).gameObject;
        rider.hairsMale = Parts("MaleHair", rider.male, 3, false);
        rider.faceMale = Parts("MaleFace", rider.male, 3, false);
        rider.hairsFemale = Parts("FemaleHair", rider.female, 3, false);
        rider.faceFemale = Parts("FemaleFace", rider.female, 3, false);
        rider.skinColorMale = Materials("MaleSkin");
        rider.skinColorFemale = Materials("FemaleSkin");
        rider.hairColor = Materials("HairColor");
    }

    // Every level has the same layout: the dragon in range of Cannon1 and the bowman, out of range
    // of Cannon2.
    static void Level()
    {
        Add<GameScript>("GameScript");
        MainGame main = Add<MainGame>("Game");
        main.gameObject.tag = "Game";
        main.numberOfLevel = int.Parse(SceneManager.GetActiveScene().name.Substring(6));
        main.canonsHp = 30;
        main.bowMansHp = 1;
        main.houseHp = 20;
        main.force = 40;
        main.ballDamage = 10;

        Dragon dragon = Add<Dragon>("Dragon");
        dragon.gameObject.tag = "Dragon";
        dragon.id = GameScript.selectedDragon;
        dragon.damage = 10;
        dragon.hp = 100;
        dragon.transform.position = new Vector3(0, 10, 0);
        dragon.gameObject.AddComponent<Animator>();
        dragon.gameObject.AddComponent<DrakeAnimations>();

        GameObject world = Make("World");
        MainCanvas canvas = Add<MainCanvas>("MainCanvas");
        canvas.startTime = Add<UILabel>("Countdown", canvas.gameObject);
        canvas.time = Add<UILabel>("Timer", canvas.gameObject);
        canvas.hp = Add<UILabel>("Health", canvas.gameObject).gameObject;
        canvas.gameEngine = main.gameObject;
        canvas.game = world;
        canvas.joy = Make("Joystick", null, false);

        GameEnd end = Add<GameEnd>("GameEnd");
        end.mainCanvas = canvas.gameObject;
        end.gameEngine = main.gameObject;
        end.controller = canvas.joy;
        end.label = Add<UILabel>("EndLabel", end.gameObject);
        end.stars = Enumerable.Range(1, 3).Select(s => Make("Star" + s, end.gameObject, false)).ToArray();
        end.dragonXP = Make("DragonXP", end.gameObject);
        end.charXP = Make("RiderXP", end.gameObject);
        end.dragonLvl = Add<UILabel>("DragonLevel", end.gameObject).gameObject;
        end.charLvl = Add<UILabel>("RiderLevel", end.gameObject).gameObject;
        end.victory = Make("Victory", end.gameObject);
        end.lost = Make("Lost", end.gameObject);

        InitializingChar rider = Add<InitializingChar>("Rider");
        rider.maleBody = Add<SkinnedMeshRenderer>("MaleBody", rider.gameObject).gameObject;
        rider.femaleBody = Add<SkinnedMeshRenderer>("FemaleBody", rider.gameObject).gameObject;
        rider.hairsMale = Parts("MaleHair", rider.gameObject, 3, true);
        rider.faceMale = Parts("MaleFace", rider.gameObject, 3, true);
        rider.hairsFemale = Parts("FemaleHair", rider.gameObject, 3, true);
        rider.faceFemale = Parts("FemaleFace", rider.gameObject, 3, true);
        rider.skinColorMale = Materials("MaleSkin");
        rider.skinColorFemale = Materials("FemaleSkin");
        rider.hairColor = Materials("HairColor");
        main.mainCanvas = canvas;
        main.gameEnd = end;
        main.rider = rider;

        GameObject ball = Prefab("CannonBall");
        Cannon(world, "Cannon1", new Vector3(0, 0, 20), ball);
        Cannon(world, "Cannon2", new Vector3(60, 0, 0), ball);

        BowmansScript bowman = Add<BowmansScript>("Bowman", world);
        bowman.transform.position = new Vector3(10, 0, 10);
        bowman.gameObject.AddComponent<AudioSource>();
        bowman.gameObject.AddComponent<FollowSpline>();
        Animation animation = bowman.gameObject.AddComponent<Animation>();
        animation.AddClip("walk", 1);
        animation.AddClip("bow", 1);
        animation.AddClip("idle_break", 0.5f);
        animation.AddClip("death", 1.5f);
        bowman.spawnPoint = Make("BowmanSpawn", bowman.gameObject);
        bowman.spawnPoint.transform.position = new Vector3(10, 2, 10);
        bowman.ball = Prefab("Arrow");
        bowman.shootingDistance = 30;
        bowman.shootingTime = 4;
        bowman.burningTime = 5;

        for (int i = 1; i <= 2; i++)
        {
            HouseScript house = Add<HouseScript>("House" + i, world);
            house.transform.position = new Vector3(-20 * i, 0, 10);
            house.gameObject.AddComponent<AudioSource>();
            house.destroyedHouse = Make("House" + i + "Ruins", world, false);
        }
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = Make(name, null, false);
        prefab.tag = "Ball";
        prefab.AddComponent<Rigidbody>();
        return prefab;
    }

    static void Cannon(GameObject world, string name, Vector3 position, GameObject ball)
    {
        Canons cannon = Add<Canons>(name, world);
        cannon.transform.position = position;
        cannon.gameObject.AddComponent<AudioSource>();
        cannon.hps = Add<UISlider>(name + "Health", cannon.gameObject).gameObject;
        cannon.spawnPoint = Make(name + "Spawn", cannon.gameObject);
        cannon.spawnPoint.transform.position = position;
        Rigidbody barrel = Add<Rigidbody>(name + "Barrel", cannon.gameObject);
        barrel.isKinematic = true;
        barrel.transform.position = position;
        cannon.lookingTarget = barrel.gameObject;
        cannon.FireCannon = Make(name + "Fire", cannon.gameObject, false);
        cannon.ball = ball;
        cannon.shootingDistance = 40;
        cannon.shootingTime = 3;
    }
}
