// Scene builders (host's part): living room and the debug scene.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static partial class Scenes
{
    /// <summary>The wheel's slots in order; prizes[6] and [8] are the coins shown for a repeated potion.</summary>
    static readonly Prize.Reward[] wheel =
    {
        Prize.Reward.coin50, Prize.Reward.coin1000, Prize.Reward.coin1, Prize.Reward.potionHungry, Prize.Reward.potionMax,
        Prize.Reward.coin100, Prize.Reward.coin250, Prize.Reward.potionSleep, Prize.Reward.coin500, Prize.Reward.lunchbox
    };

    /// <summary>The living room: HUD, pet, the animation drawers and props, the gift and the wheel of fortune with its ten prizes.</summary>
    static void LivingRoom()
    {
        Hud();
        Character pet = Clothes(Pet(Constants.IDLE));
        LivingRoom room = Make<LivingRoom>("LivingRoom");
        room.mouse = Hidden("mouse");
        room.spider = Hidden("spider");
        room.fluffy = Hidden("fluffy");
        room.wheelOfFortune = Hidden("wheelOfFortune");
        // Prizes are parented under wheelToRotate, so rotating it carries all ten prizes round the
        // wheel.
        room.wheelToRotate = new GameObject("wheelToRotate");
        room.wheelToRotate.transform.SetParent(room.wheelOfFortune.transform, false);
        room.buttonSpin = Hidden("buttonSpin");
        room.panelPrizeReceived = new GameObject("panelPrizeReceived");
        // The prize panel starts at zero scale, so it is invisible until it is scaled up.
        room.panelPrizeReceived.transform.localScale = Vector3.zero;
        room.imagePrize = Make<Image>("imagePrize", room.panelPrizeReceived);
        room.textPrize = Make<Text>("textPrize", room.panelPrizeReceived);
        room.gift = Make<GiftAnimation>("Gift");
        room.characterToHide = pet.gameObject;
        GameObject buttons = new GameObject("RoomButtons");
        // The same buttons object is in both lists, so it is hidden in either case.
        room.objectsToHide = new[] { buttons };
        room.hideObjectsOnAnimation = new[] { buttons };
        room.prizes = new Prize[wheel.Length];
        for (int i = 0; i < wheel.Length; i++)
        {
            // Prizes keep the wheel's slot order, so prizes[i] holds wheel[i].
            room.prizes[i] = Make<Prize>("Prize" + i, room.wheelToRotate);
            room.prizes[i].reward = wheel[i];
            // Each prize sprite is named after its reward, such as coin50.
            room.prizes[i].gameObject.AddComponent<SpriteRenderer>().sprite = Blank(100, wheel[i].ToString());
        }
        Make<Animator>("AdvertisementPanel").gameObject.AddComponent<AdvertisementPanel>();
        Make<VoiceRecording>("VoiceRecording");
    }

    /// <summary>The debug scene: Test (which moves on to the living room) and Screenshot; the helpers and decorations
    /// sit under Test's object, which Test keeps across loads, so they can be tried in the living room.</summary>
    static void DebugScene()
    {
        CameraAndEvents();
        GameObject helpers = new GameObject("Helpers");
        // The helpers are parented under Test's object, so they follow it across scene loads.
        helpers.transform.SetParent(Make<Test>("Test").transform, false);
        Make<Screenshot>("Screenshot");
        Make<NotificationManager>("NotificationManager", helpers);
        Make<InternetChecker>("InternetChecker", helpers);
        foreach (string state in new[] { "ParrotIdleRight", "MonkeyIdle" })
        {
            // The object name is the state name up to "Idle": ParrotIdleRight gives Parrot, and
            // MonkeyIdle gives Monkey.
            Animator animal = Make<Animator>(state.Substring(0, state.IndexOf("Idle")), helpers);
            animal.Play(state);
            animal.gameObject.AddComponent<AudioSource>();
            animal.gameObject.AddComponent<AnimationTrigger>();
        }
        Make<ObjectRotate>("ObjectRotate", helpers).speed = 1;
        Make<ParticleSystem>("Bursts", helpers).gameObject.AddComponent<ParticleSystemRandomBursts>();
        // FlashImage sits on an Image whose parent is the Hint object.
        Make<Image>("FlashImage", Make<Transform>("Hint", helpers).gameObject).gameObject.AddComponent<FlashImage>();
        Text label = Make<Text>("TextColor", helpers);
        // The label starts with the text "50%".
        label.text = "50%";
        label.gameObject.AddComponent<TextColor>();
        SpriteRenderer background = Make<SpriteRenderer>("StretchImage", helpers);
        background.sprite = Blank(100);
        background.gameObject.AddComponent<StretchImage>();
        // LayoutFixer sits next to a HorizontalLayoutGroup on an object with a RectTransform.
        GameObject fixer = Make<RectTransform>("LayoutFixer", helpers).gameObject;
        fixer.AddComponent<HorizontalLayoutGroup>();
        fixer.AddComponent<LayoutFixer>();
        Make<FingerMove>("FingerMove", helpers);
        // FingerTarget starts locked, as a non-interactable button.
        Make<Button>("FingerTarget", helpers).interactable = false;
        // The ball's brokenGlass object starts hidden under the helpers.
        Make<Ball>("Ball", helpers).brokenGlass = Hidden("brokenGlass", helpers);
        SimpleActivatorMenu menu = Make<SimpleActivatorMenu>("SimpleActivatorMenu", helpers);
        // View1 starts active and View2 hidden; both are then moved under the menu's object.
        menu.objects = new[] { new GameObject("View1"), Hidden("View2") };
        foreach (GameObject view in menu.objects)
            view.transform.SetParent(menu.transform, false);
        Transform target = Make<Transform>("FollowTarget", helpers);
        target.position = new Vector3(100, 200, 0);
        // SmoothFollow keeps target in a private field, so it is set by reflection, to the object
        // placed at (100, 200).
        typeof(SmoothFollow).GetField("target", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Make<SmoothFollow>("SmoothFollow", helpers), target);
        TimedObjectActivator timed = Make<TimedObjectActivator>("TimedObjectActivator", helpers);
        // A single entry activates the hidden TimedTarget after a delay of 2.
        timed.entries.entries = new[] { new TimedObjectActivator.Entry { target = Hidden("TimedTarget", helpers), action = TimedObjectActivator.Action.Activate, delay = 2 } };
        Make<TimedObjectDestructor>("TimedObjectDestructor", helpers);
    }
}
