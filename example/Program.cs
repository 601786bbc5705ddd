// The start: Unity's part. It builds the roulette's scene, runs its frames and delivers the clicks typed on standard input.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    public static void Main(string[] args) {
        // The level comes first and the starting diamonds second, both set before the scene is
        // built. Fewer than two arguments, or one that is not a number, throws here.
        LevelManager.LevelInt    = int.Parse(args[0]);
        DataSaveManager.diamonds = int.Parse(args[1]);
        RouletteScript roulette = BuildScene();
        // This first frame calls Start on every active behaviour, and then Update once, before the
        // first state line is printed.
        Scene.Frame();
        Console.WriteLine(State(roulette));
        // Input is read until it ends. Each recognised command prints one state line after it.
        for (string line; (line = Console.ReadLine()) != null;) {
            string[] words = line.Split(' ');
            // Commands are compared with the whole line, so "press " with a trailing space falls
            // through to the usage line.
            if (line == "press") {
                roulette.StartGirar();
            } else if (line == "again") {
                roulette.SpinAgain();
            } else if (line == "video") {
                roulette.SpinAgainVideo();
            } else if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out int frames)) {
                for (int i = 0; i < frames; i++) Scene.Frame();
            } else {
                Console.WriteLine("commands: press, again, video, wait N");
                // This skips the state line, so unknown input prints only the usage.
                continue;
            }
            Console.WriteLine(State(roulette));
        }
    }

    // The roulette's scene, its fields wired as the game's scene wires them.
    public static RouletteScript BuildScene() {
        // This clears objects, timers and the started set, so each call builds on an empty scene.
        // The tests rely on this because they build once per case.
        Scene.New();
        TopBarControl topBar = Add<TopBarControl>(null);
        topBar.DiamondsText = Add<Text>(topBar.transform);
        topBar.DiamondsText.transform.position = new Vector3(0, 900, 0);
        ChestsScript chests = Add<ChestsScript>(null);
        // This object is the one State reports as the blocker.
        chests.bloqueador = Add<Image>(chests.transform).gameObject;

        RouletteScript roulette = Add<RouletteScript>(null);
        roulette.gameObject.AddComponent<Image>();
        roulette.gameObject.AddComponent<GAui>();
        roulette.bloqueador = chests;
        roulette.Girador = Add<Image>(roulette.transform);
        roulette.BigText = Add<Text>(Add<GAui>(roulette.transform).transform);
        roulette.SmallRewText = Add<Text>(roulette.transform);
        roulette.BigRewText = Add<Text>(roulette.transform);
        roulette.SmallDiamond = Add<Image>(roulette.transform);
        roulette.BigDiamond = Add<Image>(roulette.transform);
        // Hidden from the start: the frame loop skips an object whose own flag is off.
        roulette.SpinAgainForVideo = Add<Image>(roulette.transform, false).gameObject;
        // These are added in this order, so GetChild(0) is the Text and GetChild(1) is the Image.
        Add<Text>(roulette.SpinAgainForVideo.transform);
        Add<Image>(roulette.SpinAgainForVideo.transform);
        // The template stays inactive, so the frame loop never runs its DiamondMove; only copies
        // made from it fly.
        roulette.DiamondPrefab = Add<DiamondMove>(null, false).gameObject;
        // State and the tests read the top bar's Text through this transform.
        roulette.DiamondTarget = topBar.DiamondsText.transform;
        roulette.MyButtons = new[] { Add<GAui>(null, false).gameObject, Add<GAui>(null, false).gameObject };
        roulette.Shopp = Add<Image>(null, false).gameObject;
        roulette.ShoppDiamondsWindow = Add<Image>(roulette.Shopp.transform, false).gameObject;
        return roulette;
    }

    // A UI object under parent: a RectTransform and a T.
    static T Add<T>(Transform parent, bool shown = true) where T : Component, new() {
        GameObject g = new GameObject();
        // Adding the RectTransform replaces the default Transform at index 0, so transform returns
        // it. A null parent leaves the object at the root.
        g.AddComponent<RectTransform>().SetParent(parent);
        g.SetActive(shown);
        return g.AddComponent<T>();
    }

    static string State(RouletteScript r) {
        // The angle is printed to one decimal place. "saved" reads 0 until SaveData first stores
        // the key.
        return $"angle {r.Girador.transform.localEulerAngles.z:0.0} | {r.BigText.text} | rew {r.rew} | small {r.SmallRewText.text} big {r.BigRewText.text}"
             + $" | diamonds {DataSaveManager.diamonds} top bar {r.DiamondTarget.GetComponent<Text>().text} saved {PlayerPrefs.GetInt("diamonds")}"
             + $" | shown: roulette {r.gameObject.activeSelf} buttons {r.MyButtons[0].activeSelf} spin again {r.SpinAgainForVideo.activeSelf}"
             + $" shop {r.Shopp.activeSelf} window {r.ShoppDiamondsWindow.activeSelf} blocker {r.bloqueador.bloqueador.activeSelf}";
    }
}
