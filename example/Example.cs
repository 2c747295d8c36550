// The start: does Unity's part for the scripts in src/. It builds the scene in code (no scene file; art is left
// out), runs frames, and hands the scripts the player's clicks, mouse and touches and the shooter's animation event.
// Commands, one a line, from standard input; the screen is printed after each.
using System.Globalization;
using System.Linq;
using UnityEngine;

// Builds a penalty-kick game scene entirely in code, prints its screen, then reads commands from
// standard input one per line and prints the screen after each. Scene wires the GameManager's
// labels, sprites, clips and tweens, the shooter, a ball template with its one active copy, the
// camera and the gloves. It then runs one frame so every active script is awake and started. Do
// turns a command into a button message, a mouse position, a collision or a wait; Screen reads
// panels, labels, lives, gloves, the camera flag and tween positions back into one line.
var scene = new Scene();
System.Console.WriteLine(scene.Screen());
// The loop ends when ReadLine returns null at the end of input.
for (string line; (line = System.Console.ReadLine()) != null;) System.Console.WriteLine(scene.Do(line));

public class Scene {
	/// <summary>
	/// A binary fraction, so repeated sums stay exact: a one-second tween moves 1/32 of its way per
	/// frame.
	/// </summary>
	public const float frameTime = 1f / 32;
	public GameManager gm;
	public Animator shooter;
	public Animator camera;

	public Scene () {
		// Must come first, since each GameObject constructor adds itself to the engine's static
		// scene list, which this clears.
		Engine.NewScene();
		var manager = new GameObject("GameManager") { tag = "GameManager" };
		manager.AddComponent<AudioSource>().clip = new AudioClip { name = "Kick" };
		gm = manager.AddComponent<GameManager>();
		gm.lv = Make<UILabel>("lv");
		gm.score = Make<UILabel>("score");
		gm.LabelMultiple = Make<UILabel>("LabelMultiple");
		gm.currentScore = Make<UILabel>("currentScore");
		gm.historyScore = Make<UILabel>("historyScore");
		gm.life_0 = Make<UISprite>("life_0");
		gm.life_1 = Make<UISprite>("life_1");
		gm.life_2 = Make<UISprite>("life_2");
		gm.life_3 = Make<UISprite>("life_3");
		gm.life_4 = Make<UISprite>("life_4");
		gm.lvUp = Make<UISprite>("lvUp");
		gm.PAUSE = Make<UISprite>("PAUSE");
		gm.GAMEOVER = Make<UISprite>("GAMEOVER");
		gm.START = Make<UISprite>("START");
		gm.PLAYING = Make<UISprite>("PLAYING");
		// Only START starts visible; Screen lists whichever of these panels are active.
		foreach (var hidden in new[] { gm.lvUp, gm.PAUSE, gm.GAMEOVER, gm.PLAYING }) hidden.gameObject.SetActive(false);
		gm.CatchBall = new AudioClip { name = "CatchBall" };
		gm.SaveBall = new AudioClip { name = "SaveBall" };
		gm.LoseBall = new AudioClip { name = "LoseBall" };
		gm.Whistle = new AudioClip { name = "Whistle" };
		gm.SAVED = Tween("SAVED");
		gm.CAUGHT = Tween("CAUGHT");
		gm.MISS = Tween("MISS");

		shooter = Make<Animator>("shooter", "Shooter");
		shooter.gameObject.AddComponent<shoot>();

		// The template stays inactive, so FindGameObjectWithTag("Ball") skips it and finds only
		// the copy made below.
		gm.ball = new GameObject("ball") { tag = "Ball" };
		gm.ball.AddComponent<Animator>();
		gm.ball.AddComponent<Rigidbody>();
		gm.ball.AddComponent<HitGoalkeeper>();
		gm.ball.SetActive(false);
		gm.startPos = new GameObject("startPos");
		gm.startPos.transform.position = new Vector3(0, 0.3f, 9);
		// Instantiate copies the template's components into an active object at startPos and runs
		// their Awake at once.
		Object.Instantiate(gm.ball, gm.startPos.transform.position, gm.startPos.transform.rotation);

		// Tagged MainCamera so Camera.main finds it.
		var main = Make<Camera>("camera", "MainCamera");
		main.pixelWidth = 800;
		main.pixelHeight = 480;
		camera = main.gameObject.AddComponent<Animator>();
		main.gameObject.AddComponent<Moving>();

		gm.gloves = Make<HandMoving>("gloves").gameObject;
		gm.catachBALL = new GameObject("caught ball");
		gm.catachBALL.SetActive(false);
		new GameObject("Broken") { tag = "Broken" }.transform.position = new Vector3(-23.81f, 2.36f, 22.56f);
		// Runs Awake and Start for every script on an active object; scripts on inactive objects
		// wait until a later frame.
		Frame();
	}

	static T Make<T> (string name, string tag = "Untagged") where T : Component, new() {
		return new GameObject(name) { tag = tag }.AddComponent<T>();
	}

	/// <summary>
	/// For example, after one forward frame the position is 500 - 500 * 0.03125 = 484.38 up.
	/// </summary>
	static TweenPosition Tween (string name) {
		var tween = Make<TweenPosition>(name);
		tween.from = Vector3.up * 500;
		return tween;
	}

	// One frame; while the shooter's run-up plays, its clip's event ShootBall.
	void Frame () {
		Engine.Frame(frameTime);
		// ShootBall is sent on every frame this bool stays true.
		if (shooter.GetBool("shoot")) shooter.gameObject.SendMessage("ShootBall");
	}

	static float Number (string word) {
		// Invariant culture makes "0.5" parse with a dot in any locale; other text throws
		// FormatException.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// A command: a button's handler, "mouse X Y", "wait S" or "hit TAG"; then the screen.
	public string Do (string command) {
		// A command without its argument throws IndexOutOfRangeException.
		string[] words = command.Split(' ');
		switch (words[0]) {
		case "wait":
			float seconds = Number(words[1]);
			// For example, "wait 1.4" runs 45 frames (1.40625 s), and "wait 0" runs none.
			for (float t = 0; t < seconds; t += frameTime) Frame();
			return Screen();
		case "mouse":
			Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
			break;
		case "hit":
			var ball = GameObject.FindGameObjectWithTag("Ball");
			// The collider's object is named and tagged with the word; only "Wall" arrives as a
			// collision, every other tag as a trigger.
			var collider = Make<Collider>(words[1], words[1]);
			if (words[1] == "Wall") {
				ball.SendMessage("OnCollisionEnter", new Collision { collider = collider });
			} else {
				ball.SendMessage("OnTriggerEnter", collider);
			}
			// Destroy only marks the object; the frame below removes it from the scene.
			Object.Destroy(collider.gameObject);
			break;
		default:
			// Any other word is a method name on the GameManager's scripts; an unknown one just
			// logs that it has no receiver.
			gm.gameObject.SendMessage(words[0]);
			break;
		}
		// One frame lets the handler's effects and any new objects' Awake and Start run before the
		// screen is read.
		Frame();
		return Screen();
	}

	public string Screen () {
		// The order is fixed, so a level-up during play reads "PLAYING lvUp".
		var panels = new[] { gm.START, gm.PLAYING, gm.PAUSE, gm.GAMEOVER, gm.lvUp }.Where(p => p.gameObject.activeSelf);
		int lives = new[] { gm.life_0, gm.life_1, gm.life_2, gm.life_3, gm.life_4 }.Count(l => l.gameObject.activeSelf);
		return string.Join(" ", panels.Select(p => p.gameObject.name))
			+ " | lv " + gm.lv.text + " score " + gm.score.text + " x" + gm.LabelMultiple.text
			+ " current " + gm.currentScore.text + " best " + gm.historyScore.text + " | lives " + lives
			+ (gm.gloves.activeSelf ? " | gloves at " : " | caught ball, gloves at ") + gm.gloves.transform.position
			+ " | moving " + camera.GetBool("moving")
			+ " | SAVED " + gm.SAVED.transform.localPosition + " CAUGHT " + gm.CAUGHT.transform.localPosition
			+ " MISS " + gm.MISS.transform.localPosition;
	}
}
