/*
 * Builds the game's objects through the engine stand-in, as the game's scene would: the camera, the
 * light, the main-menu die, the game controller with its settings, the board's in-bounds zone, a
 * side of dice for each player and the menu panels. Clips are named blank placeholders.
 */
using UnityEngine;
using TMPro;
using cakeslice;

/// <summary>
/// Holds the objects that Program drives: the controller for button clicks, both players for their
/// dice and the menu die for hops.
/// </summary>
public class Scene
{
    public GameController gameController;
    public DicePlayer human;
    public DicePlayer ai;
    public GameObject mainMenuDie;
    public FlickeringLight flickeringLight;

    /// <summary>
    /// Only builds the scene; nothing gets Awake until Host.Play, which wakes components in the
    /// order they were added here, so the camera comes first and the controller before the dice.
    /// </summary>
    public Scene()
    {
        var cameraObject = new GameObject("camera");
        cameraObject.AddComponent<Camera>();
        var cameraController = cameraObject.AddComponent<CameraController>();
        // The camera starts at the main menu; NewGame later animates it to the GameBoard key, and
        // Quit sends it back here.
        cameraController.defaultPosition = PositionKey.MainMenu;
        cameraController.animationSpeed = 1f;
        cameraController.cameraPositions = new[] {
            new CameraPosition { key = PositionKey.MainMenu, position = new Vector3(0, 40, -60) },
            new CameraPosition { key = PositionKey.GameBoard, position = new Vector3(0, 40, 0) },
        };

        var lightObject = new GameObject("light");
        lightObject.transform.position = new Vector3(0, 20, 0);
        var light = lightObject.AddComponent<Light>();
        light.intensity = 2f;
        light.range = 40f;
        flickeringLight = lightObject.AddComponent<FlickeringLight>();
        flickeringLight.changesPerSecond = 4f;
        flickeringLight.intensityVariation = 1f;
        flickeringLight.rangeVariation = 4f;
        flickeringLight.positionVariation = 1f;

        var gameObject = new GameObject("game");
        // StartGame finds the opponent with GetComponent on this same object, so both AI
        // components must be added here: Risky takes DiceAIBasic, any other behaviour
        // DiceAIAlwaysPass.
        gameController = gameObject.AddComponent<GameController>();
        gameController.audioSource = gameObject.AddComponent<AudioSource>();
        gameObject.AddComponent<DiceAIBasic>();
        gameObject.AddComponent<DiceAIAlwaysPass>();
        gameObject.AddComponent<CustomEventHandler>();
        gameController.quickWinningScore = 5000;
        // This is only the default; Program overwrites it, and the AI behaviour, when a CustomGame
        // line carries a score and a behaviour.
        gameController.customWinningScore = 10000;
        // The Debug button switches Time.timeScale between 1 and this value.
        gameController.debugTimeScale = 4f;
        gameController.redditUrl = "https://www.reddit.com/r/dicegame";
        gameController.twitterUrl = "https://twitter.com/dicegame";

        mainMenuDie = new GameObject("menu die");
        mainMenuDie.transform.position = new Vector3(0, 0.5f, -40);
        mainMenuDie.AddComponent<Rigidbody>();
        // Each hop plays one of the two clips, hop1 or hop2, picked at random.
        mainMenuDie.AddComponent<MainMenuDie>().sounds = Clips("hop", 2);

        var board = new GameObject("board");
        board.layer = LayerMask.NameToLayer(Constants.LAYERS.IN_BOUNDS);
        var inBounds = board.AddComponent<BoxCollider>();
        inBounds.isTrigger = true;
        // The trigger box is centred on the origin, so it spans x from -12 to 12 and z from -10 to
        // 10.
        inBounds.size = new Vector3(24, 10, 20);

        var diePrefab = new GameObject("die");
        diePrefab.AddComponent<Rigidbody>();
        var die = diePrefab.AddComponent<DiePhysicsHandler>();
        die.outline = diePrefab.AddComponent<Outline>();
        die.selected = new AudioClip("select");
        die.unselected = new AudioClip("unselect");
        die.hits = Clips("hit", 3);
        // The prefab stays hidden, so it gets no Awake or Update and never counts among the active
        // bodies that RunUntilIdle waits on.
        diePrefab.SetActive(false);

        // The side sign puts the human at negative z and the computer at positive z.
        human = Side("you", PlayerType.Human, -1f, diePrefab);
        ai = Side("computer", PlayerType.AI, 1f, diePrefab);
        gameController.humanPlayer = human;
        gameController.aiPlayer = ai;

        gameController.mainMenuPanel = new GameObject("main menu");
        gameController.gameOverPanel = new GameObject("game over");
        gameController.gameOverText = gameController.gameOverPanel.AddComponent<TextMeshPro>();
        gameController.statsPanel = new GameObject("stats");
        gameController.statsText = gameController.statsPanel.AddComponent<TextMeshPro>();
        gameController.rulesPanel = new GameObject("rules");
        gameController.gameOverPanel.SetActive(false);
        gameController.statsPanel.SetActive(false);
        gameController.rulesPanel.SetActive(false);
    }

    // One player's dice, thrown from just outside the near edge of the in-bounds zone on its side
    // (z below 0 for the human), with its bust plank, board text and top rail.
    DicePlayer Side(string name, PlayerType playerType, float side, GameObject diePrefab)
    {
        var startPositions = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            startPositions[i] = new GameObject(name + " start " + (i + 1)).transform;
            // For i from 0 to 5 the dice sit 2.5 apart at x = -6.25, -3.75, … 6.25; z = 11 * side
            // is just past the zone's edge at 10.
            startPositions[i].position = new Vector3(2.5f * i - 6.25f, 0.5f, 11f * side);
        }
        var group = new GameObject(name + " dice").AddComponent<DiceGroup>();
        group.playerType = playerType;
        group.diePrefab = diePrefab;
        // The z part points against the side sign, so each player throws toward the middle: (0, 4,
        // 8) for the human, (0, 4, -8) for the computer.
        group.throwVector = new Vector3(0, 4, -8 * side);
        group.startPositions = startPositions;
        group.audioClips = Clips("roll", 3);

        var plank = new GameObject(name + " bust plank");
        // At x = 14 the plank lies past the zone's x edge of 12.
        plank.transform.position = new Vector3(14, 1, 6 * side);
        plank.AddComponent<Rigidbody>().isKinematic = true;
        var bustPlank = plank.AddComponent<BustController>();
        // ReportPlayerAction calls Throw on this plank when its player busts.
        bustPlank.throwForce = new Vector3(-3, 5, 0);
        bustPlank.throwClip = new AudioClip("bust");

        // The object takes the player's name, which Program prints before that player's dice.
        var boardText = new GameObject(name).AddComponent<BoardText>();
        boardText.text = boardText.gameObject.AddComponent<TextMeshPro>();

        var player = new GameObject(name + " player").AddComponent<DicePlayer>();
        player.playerType = playerType;
        player.aiPlayer = playerType == PlayerType.AI;
        player.diceGroup = group;
        player.boardText = boardText;
        player.bustPlank = bustPlank;
        player.topRailPlacementTransform = new GameObject(name + " top rail").transform;
        // At z = 15 * side the rail lies beyond the zone's z edge of 10.
        player.topRailPlacementTransform.position = new Vector3(-7, 0.5f, 15f * side);
        player.pickupClips = Clips("pickup", 2);
        return player;
    }

    /// <summary>
    /// Numbers the clips from 1, so Clips("hit", 3) gives hit1, hit2 and hit3.
    /// </summary>
    static AudioClip[] Clips(string name, int count)
    {
        var clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = new AudioClip(name + (i + 1));
        return clips;
    }
}
