// Scene builders (host's part): bathroom, toilet, tooth brushing, bedroom, gym, playground, stage, grow-up cut-scene.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The bathroom: shower head, soap blobs on the pet, the sponge that soaps them, the wardrobe's body and the tutorial's bathroom part.</summary>
    static void BathRoom()
    {
        Hud();
        Clothes(Pet(Constants.IDLE));
        BathRoom bath = Make<BathRoom>("BathRoom");
        bath.bathroomFurniture = new[] { new GameObject("Cabinet") };
        bath.shower = Make<UnityEngine.UI.Image>("shower").gameObject;
        bath.btnCloseShower = new GameObject("btnCloseShower");
        // The sponge lies over the soap blobs, so it soaps them each time the shower opens.
        BoxCollider sponge = Make<BoxCollider>("Sponge");
        sponge.transform.position = new Vector3(360, 600, 2);
        sponge.size = new Vector3(200, 200, 10);
        bath.sponge = sponge.gameObject;
        bath.spongePlate = new GameObject("spongePlate");
        foreach (GameObject hidden in new[] { bath.shower, bath.btnCloseShower, bath.sponge, bath.spongePlate })
            hidden.SetActive(false);
        GameObject soap = Make<Soap>("Soap").gameObject;
        for (int i = 0; i < 3; i++)
        {
            BoxCollider blob = Make<BoxCollider>("SoapBlob" + i, soap);
            blob.isTrigger = true;
            blob.size = new Vector3(30, 30, 10);
            blob.transform.position = new Vector3(330 + 30 * i, 600, 1);
            blob.gameObject.AddComponent<Animator>();
            blob.gameObject.AddComponent<SpriteRenderer>();
            blob.gameObject.AddComponent<Paste>();
        }
        BoxCollider head = Make<BoxCollider>("ShowerHead");
        head.transform.position = new Vector3(560, 700, 0);
        head.size = new Vector3(80, 80, 10);
        head.gameObject.AddComponent<AudioSource>();
        head.gameObject.AddComponent<ShowerTouchFollower>();
        Make<Tutorial>("Tutorial");
    }

    static void ToiletRoom()
    {
        Hud();
        Clothes(Pet(Constants.IDLE));
        ToiletRoom toilet = Make<ToiletRoom>("ToiletRoom");
        toilet.gameObject.AddComponent<AudioSource>();
        // The furniture window is one object, shared by FurnitureUtils and the toilet door's check.
        toilet.furnitureUpradeWindow = new GameObject("furnitureWindow");
        Object.FindObjectOfType<FurnitureUtils>().furnitureWindow = toilet.furnitureUpradeWindow;
        // The door slides to world x = pointer x * 12; it goes in past x -7.5 (a drag off the screen's left edge).
        BoxCollider door = Make<BoxCollider>("ToiletDoor");
        door.transform.position = new Vector3(0, 640, 0);
        door.size = new Vector3(160, 400, 10);
        door.gameObject.AddComponent<ToiletDoor>();
    }

    static void BrushingTeethRoom()
    {
        CameraAndEvents();
        BrushingTeethRoom room = Make<BrushingTeethRoom>("BrushingTeethRoom");
        room.gameObject.AddComponent<AudioSource>();
        room.animatorCharacter = Clothes(Make<Animator>("Character"));
        room.animatorCharacter.Play("BrushingTeeth");
    }

    static void BedRoom()
    {
        Hud();
        Clothes(Pet(Constants.SLEEPING_IDLE));
        Make<BedRoom>("BedRoom").gameObject.AddComponent<AudioSource>();
    }

    static void Gym()
    {
        Hud();
        Clothes(Pet(Constants.IDLE));
        Make<GymRoom>("GymRoom");
    }

    static void Playground()
    {
        Hud();
        Clothes(Pet(Constants.IDLE));
        Make<PlaygroundRoom>("PlaygroundRoom");
    }

    static void Stage()
    {
        Hud();
        Clothes(Pet(Constants.IDLE));
        Make<StageRoom>("StageRoom");
    }

    static void GrownUp()
    {
        CameraAndEvents();
        GameObject scene = new GameObject("GrownUpTransformation");
        // The clip's events, within the 11 s before the fade: the stars burst, the pet grows up, the stars stop.
        Animator animator = scene.AddComponent<Animator>();
        animator.HostEvent("Start", 3, "AnimationEventSuperEmiter");
        animator.HostEvent("Start", 4, "ChangeCharacter");
        animator.HostEvent("Start", 8, "StopEmmiting");
        scene.AddComponent<ParticleSystem>();
        scene.AddComponent<AudioSource>();
        scene.AddComponent<GrownUpTransformation>().grownUp = Hidden("grownUp", scene);
    }
}
