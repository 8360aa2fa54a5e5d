// The host's part that Unity plays: builds the scenes as Unity would load them, runs frames, and turns
// typed commands into the clicks, swipes and physics outcomes that Unity would deliver.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
  //The length of one frame, in seconds
  const float FrameTime = 0.02f;
  //The green arrows' nudge
  const float Nudge = 0.1f;
  //Where the ball meets the gutter's trigger, the pin setter's box and the head pin, down the lane
  const float GutterZ = 4f, BoxStartZ = 16f, DeckZ = 16.5f, BoxEndZ = 19.5f;
  /// <summary>
  /// Swipes start at this point, and Swipe adds dx and dy to it for the release point: "swipe 0 300
  /// …" releases at (400, 600, 0).
  /// </summary>
  static readonly Vector3 ScreenCentre = new Vector3(400, 300, 0);
  //How many standing pins the rolling ball knocks over; 0 sends it into the gutter
  static int pinsToKnock;
  /// <summary>
  /// Game sets both fields each time the bowling scene is built, and Show reads pausePanel to
  /// report the pause.
  /// </summary>
  public static GameObject pausePanel, buttons;

  static void Main()
  {
    // Commands come one per line from standard input.
    Play(Console.In);
  }

  //Starts the game, then runs a command a line and shows the screen after each, until the input or the game ends
  public static void Play(TextReader input)
  {
    Start();
    Console.WriteLine(Show());
    string line;
    // hasQuit is checked before the next read, so no further line is taken once a quit request has
    // ended the game.
    while (!Application.hasQuit && (line = input.ReadLine()) != null)
    {
      Console.WriteLine("> " + line);
      try
      {
        Run(line);
      }
      catch (Exception e)
      {
        //Unity logs a script's exception and goes on
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
      }
      Console.WriteLine(Show());
    }
  }

  public static void Start()
  {
    // Registration order sets the build indices: 00_Splash is 0, 01a_Start 1, 01b_Options 2,
    // 01c_Instructions 3, 02_SpaceBowl3D 4 and 03a_GameOver 5.
    Engine.Reset();
    SceneManager.Register("00_Splash", () =>
    {
      Level(3f);
      new GameObject("GoogleAds").AddComponent<GoogleAds>();
    });
    SceneManager.Register("01a_Start", () =>
    {
      Level();
      FadeIn();
    });
    SceneManager.Register("01b_Options", () =>
    {
      Level();
      OptionsController options = new GameObject("OptionsController").AddComponent<OptionsController>();
      options.volumeSlider = new GameObject("VolumeSlider").AddComponent<Slider>();
      options.difficultySlider = new GameObject("DifficultySlider").AddComponent<Slider>();
      options.musicSlider = new GameObject("MusicSlider").AddComponent<Slider>();
    });
    SceneManager.Register("01c_Instructions", () =>
    {
      Level();
      Label("Instructions").gameObject.AddComponent<Instructions>();
    });
    SceneManager.Register("02_SpaceBowl3D", Game);
    SceneManager.Register("03a_GameOver", () =>
    {
      Level();
      Label("FinalScore").gameObject.AddComponent<FinalScore>();
    });
    // Index 0 is the splash, so play begins there; LoadScene first destroys every object not kept
    // with DontDestroyOnLoad.
    SceneManager.LoadScene(0);
  }

  /// <summary>
  /// Every scene gets its own LevelManager and MusicManager, and only the splash passes a non-zero
  /// auto-load delay.
  /// </summary>
  static void Level(float autoLoadNextLevelAfter = 0)
  {
    LevelManager level = new GameObject("LevelManager").AddComponent<LevelManager>();
    level.autoLoadNextLevelAfter = autoLoadNextLevelAfter;
    //The MusicManager prefab, with placeholder clips
    GameObject music = new GameObject("MusicManager");
    music.AddComponent<AudioSource>();
    level.musicManager = music.AddComponent<MusicManager>();
    level.musicManager.levelMusic = new[] { new AudioClip("Space Theme"), new AudioClip("Orbit"), new AudioClip("Launch") };
    Engine.MakePrefab(music);
  }

  static Text Label(string name)
  {
    return new GameObject(name).AddComponent<Text>();
  }

  static void FadeIn()
  {
    GameObject panel = new GameObject("FadeInPanel");
    panel.AddComponent<Image>();
    panel.AddComponent<FadeInPanel>();
  }

  static void Game()
  {
    Level();
    GameObject ball = new GameObject("BowlingBall");
    ball.AddComponent<Rigidbody>();
    ball.AddComponent<AudioSource>();
    ball.AddComponent<Collider>();
    BowlingBall bowlingBall = ball.AddComponent<BowlingBall>();
    ball.AddComponent<DragLaunch>();
    GameObject camera = new GameObject("Main Camera");
    camera.transform.position = new Vector3(0, 1.5f, -3f);
    camera.AddComponent<CameraControl>().ball = bowlingBall;
    new GameObject("PinSpot");

    buttons = new GameObject("Buttons");
    Text standing = Label("StandingPins");
    GameObject setter = new GameObject("PinSetter");
    setter.AddComponent<Collider>();
    Animator animator = setter.AddComponent<Animator>();
    PinSetter pinSetter = setter.AddComponent<PinSetter>();
    pinSetter.standingPinDisplay = standing;
    pinSetter.arrowLeft = new GameObject("ArrowLeft").AddComponent<Image>();
    pinSetter.arrowRight = new GameObject("ArrowRight").AddComponent<Image>();
    // The chained assignment puts both arrows under the Buttons object.
    pinSetter.arrowLeft.transform.parent = pinSetter.arrowRight.transform.parent = buttons.transform;
    pinSetter.pinLayout = PinLayout();
    GameObject swiper = new GameObject("Swiper");
    swiper.tag = "Swiper";
    swiper.AddComponent<PinSweeper>();
    //The swiper's bar passes under the raised pins and takes every pin on the deck
    Action sweep = () =>
    {
      foreach (Pin pin in Object.FindObjectsOfType<Pin>().Where(p => p.transform.position.y < 0.25f))
        swiper.SendMessage("OnTriggerEnter", pin.GetComponent<Collider>());
    };
    // Tidying switches the setter off at 0 s, raises the pins at 0.5 s, sweeps at 1 s, lowers at 2
    // s and is ready again at 2.5 s; the pins raised before the sweep come back down.
    animator.events["tidyTrigger"] = new (float, Action)[]
    {
      (0f, pinSetter.SetPinSetterNotReady), (0.5f, pinSetter.RaisePins), (1f, sweep),
      (2f, pinSetter.LowerPins), (2.5f, pinSetter.SetPinSetterReady)
    };
    // Resetting raises nothing, so the sweep clears every pin on the deck before RenewPins sets a
    // fresh layout at 1.5 s.
    animator.events["resetTrigger"] = new (float, Action)[]
    {
      (0f, pinSetter.SetPinSetterNotReady), (1f, sweep), (1.5f, pinSetter.RenewPins), (2.5f, pinSetter.SetPinSetterReady)
    };

    new GameObject("PinCounter").AddComponent<PinCounter>().standingPinDisplay = standing;
    ScoreDisplay card = new GameObject("ScoreDisplay").AddComponent<ScoreDisplay>();
    // There are 21 roll boxes: two for each of the first nine frames and three for the tenth. All
    // are named "Card" so that Show leaves them out of its text list and prints them as a card.
    card.rollTexts = Enumerable.Range(0, 21).Select(i => Label("Card")).ToArray();
    card.frameTexts = Enumerable.Range(0, 10).Select(i => Label("Card")).ToArray();
    GameObject gutter = new GameObject("Gutter");
    gutter.AddComponent<Collider>();
    gutter.AddComponent<GutterBall>();
    new GameObject("PauseButton").AddComponent<PauseLevel>();
    pausePanel = new GameObject("pausePanel");
    FadeIn();
    new GameObject("BowlMaster").AddComponent<BowlMaster>();
  }

  //The pin layout prefab: ten pins in a triangle, the head pin nearest the ball
  static GameObject PinLayout()
  {
    GameObject layout = new GameObject("PinLayout");
    for (int row = 0; row < 4; row++)
    {
      for (int i = 0; i <= row; i++)
      {
        GameObject pin = new GameObject("Pin");
        // Row r holds r+1 pins centred on x = 0 and 0.3 apart, with rows 0.26 further down the
        // lane. The head pin (row 0) sits at x 0, z DeckZ; row 3 runs from x -0.45 to 0.45 at z
        // 17.28, which gives 1+2+3+4 = 10 pins.
        pin.transform.position = new Vector3((i - row / 2f) * 0.3f, 0, DeckZ + row * 0.26f);
        pin.transform.parent = layout.transform;
        pin.AddComponent<Rigidbody>();
        pin.AddComponent<AudioSource>();
        pin.AddComponent<Collider>();
        pin.AddComponent<Pin>();
      }
    }
    Engine.MakePrefab(layout);
    return layout;
  }

  public static void Run(string line)
  {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
      return;
    // numbers[i] is the word after the command at position i+1, and a word that isn't a number
    // becomes 0. For "slider volume 0.5", numbers is [0, 0.5]; for "swipe 0 300 0.5 7", the values
    // are dx 0, dy 300, 0.5 seconds and 7 pins.
    float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
    switch (words[0])
    {
      // wait, mouse and swipe run their own frames and return. click and slider break to the
      // single Frame at the end, which lets the scripts react to the change.
      case "wait":
        Wait(numbers[0]);
        return;
      case "click":
        Click(words[1]);
        break;
      case "slider":
        OptionsController options = Object.FindObjectOfType<OptionsController>();
        // Any word other than "volume" or "difficulty" picks the music slider.
        Slider slider = words[1] == "volume" ? options.volumeSlider : words[1] == "difficulty" ? options.difficultySlider : options.musicSlider;
        slider.value = numbers[1];
        break;
      case "mouse":
        // The button counts as pressed for exactly one frame, and -1 then releases it.
        Input.buttonDown = (int)numbers[0];
        Frame();
        Input.buttonDown = -1;
        return;
      case "swipe":
        // The pin count is truncated, so 2.7 knocks 2.
        Roll(numbers[0], numbers[1], numbers[2], (int)numbers[3]);
        return;
      default:
        Console.WriteLine("unknown command: " + line);
        return;
    }
    Frame();
  }

  static void Click(string button)
  {
    LevelManager level = Object.FindObjectOfType<LevelManager>();
    OptionsController options = Object.FindObjectOfType<OptionsController>();
    switch (button)
    {
      case "start": level.StartGame(); break;
      case "options": level.LoadLevel("01b_Options"); break;
      case "instructions": level.LoadLevel("01c_Instructions"); break;
      case "menu":
        // The OptionsController exists only on the options scene, where "menu" goes through
        // GotoMainMenu; on other scenes it loads 01a_Start directly.
        if (options)
          options.GotoMainMenu();
        else
          level.LoadLevel("01a_Start");
        break;
      case "website": level.GotoWebSite(); break;
      case "quit": level.QuitRequest(); break;
      // These two use the options scene's controller and need that scene to be loaded.
      case "save": options.SaveOptions(); break;
      case "default": options.SetDefault(); break;
      case "left": Object.FindObjectOfType<DragLaunch>().MoveStart(-Nudge); break;
      case "right": Object.FindObjectOfType<DragLaunch>().MoveStart(Nudge); break;
      // This delivers the message Unity sends when the pause button is clicked.
      case "pause": Object.FindObjectOfType<PauseLevel>().gameObject.SendMessage("OnMouseDown", null); break;
      default: Console.WriteLine("no such button: " + button); break;
    }
  }

  static void Wait(float seconds)
  {
    // The frame count is seconds / 0.02, rounded half to even: 0.5 s gives 25 frames, 0.03 s gives
    // 2 and 0.01 s gives 0.
    for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
      Frame();
  }

  //Drags on the ball from the screen's centre: DragStart, the drag's frames, DragEnd. True if the ball was launched.
  public static bool Swipe(float dx, float dy, float seconds, int pins)
  {
    DragLaunch drag = Object.FindObjectOfType<DragLaunch>();
    BowlingBall ball = drag.GetComponent<BowlingBall>();
    // Capturing wasInPlay first means a drag on a ball that is already rolling does not count as a
    // launch.
    bool wasInPlay = ball.InPlay();
    // This is set before the drag so that every Frame of this roll reads the new count.
    pinsToKnock = pins;
    Input.mousePosition = ScreenCentre;
    drag.DragStart();
    // The frames between DragStart and DragEnd set how long the drag lasted.
    Wait(seconds);
    Input.mousePosition = ScreenCentre + new Vector3(dx, dy, 0);
    drag.DragEnd();
    return !wasInPlay && ball.InPlay();
  }

  //A swipe, then frames until the pins are bowled and the pin setter is ready again, or the game is over
  static void Roll(float dx, float dy, float seconds, int pins)
  {
    if (!Swipe(dx, dy, seconds, pins))
    {
      Console.WriteLine("No launch: swipe upwards on the ball while the pin setter is ready.");
      return;
    }
    BowlingBall ball = Object.FindObjectOfType<BowlingBall>();
    BowlMaster bowlMaster = Object.FindObjectOfType<BowlMaster>();
    PinSetter pinSetter = Object.FindObjectOfType<PinSetter>();
    // Each loop is capped at 5000 frames (100 s of game time) so that a roll that never settles
    // cannot hang the host. The first loop waits for the ball to leave play and the second for the
    // setter to be ready, and either stops early once the game is over.
    for (int i = 0; i < 5000 && ball.InPlay() && !bowlMaster.GameOver(); i++)
      Frame();
    for (int i = 0; i < 5000 && !pinSetter.IsPinSetterReady() && !bowlMaster.GameOver(); i++)
      Frame();
  }

  //One frame of Unity's, then what the lane makes of the ball's move: the triggers it passes and the pins it hits
  static void Frame()
  {
    BowlingBall ball = Object.FindObjectOfType<BowlingBall>();
    // The z position is read before the engine's frame, so [from, to) spans this frame's move:
    // going from 3.9 to 4.1 crosses GutterZ at 4.
    float from = ball ? ball.transform.position.z : 0;
    Engine.Frame(FrameTime);
    if (!ball || !ball.InPlay())
      return;
    float to = ball.transform.position.z;
    Collider collider = ball.GetComponent<Collider>();
    GameObject setter = Object.FindObjectOfType<PinSetter>().gameObject;
    // Crossings are tested in lane order (gutter, box entry, pins, box exit), so a ball that
    // passes several marks in one frame still raises them in that order.
    if (pinsToKnock == 0 && from < GutterZ && GutterZ <= to)
      Object.FindObjectOfType<GutterBall>().gameObject.SendMessage("OnTriggerEnter", collider);
    if (from < BoxStartZ && BoxStartZ <= to)
      setter.SendMessage("OnTriggerEnter", collider);
    if (from < DeckZ && DeckZ <= to)
    {
      // Take tips the first pinsToKnock pins that are standing, or all of them if fewer are left.
      // A 90° turn about x lays each pin on its side before it hears of the ball's hit.
      foreach (Pin pin in Object.FindObjectsOfType<Pin>().Where(p => p.IsStanding()).Take(pinsToKnock))
      {
        pin.transform.rotation = Quaternion.Euler(90, 0, 0);
        pin.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = ball.gameObject });
      }
    }
    if (from < BoxEndZ && BoxEndZ <= to)
      setter.SendMessage("OnTriggerExit", collider);
  }

  //What the screen shows
  public static string Show()
  {
    // The first line is the active scene's name in brackets.
    List<string> lines = new List<string> { "[" + SceneManager.GetActiveScene().name + "]" };
    MusicManager music = Object.FindObjectOfType<MusicManager>();
    AudioSource audio = music ? music.GetComponent<AudioSource>() : null;
    lines.Add(audio && audio.isPlaying ? $"music: {audio.clip.name}, volume {audio.volume:0.00}" : "music: none");
    OptionsController options = Object.FindObjectOfType<OptionsController>();
    if (options)
      lines.Add($"sliders: volume {options.volumeSlider.value:0.00}, difficulty {options.difficultySlider.value:0.00}, music {options.musicSlider.value:0}");
    // Roll and frame boxes are skipped here and printed as the card below.
    foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => t.gameObject.name != "Card"))
    {
      // Only pure green or pure red text is noted; any other colour shows nothing.
      string colour = text.color == Color.green ? " (green)" : text.color == Color.red ? " (red)" : "";
      lines.Add(text.gameObject.name + ": " + text.text.Replace("\n", " ") + colour);
    }
    ScoreDisplay card = Object.FindObjectOfType<ScoreDisplay>();
    if (card)
    {
      // Frame f takes rollTexts from 2f, two boxes each, but three for the tenth frame (boxes 18
      // to 20). An empty box prints as a space so the columns stay aligned.
      IEnumerable<string> frames = Enumerable.Range(0, 10).Select(f => string.Concat(card.rollTexts.Skip(2 * f).Take(f < 9 ? 2 : 3).Select(t => t.text == "" ? " " : t.text)));
      // Each frame is padded to three characters and separated by "|".
      lines.Add("rolls:  " + string.Join("|", frames.Select(f => f.PadRight(3))));
      lines.Add("totals: " + string.Join("|", card.frameTexts.Select(t => t.text.PadRight(3))));
    }
    BowlingBall ball = Object.FindObjectOfType<BowlingBall>();
    if (ball)
      lines.Add($"ball: x {ball.transform.position.x:0.00}, z {ball.transform.position.z:0.00}");
    if (pausePanel && pausePanel.activeSelf)
      lines.Add("paused");
    return string.Join("\n", lines);
  }
}
