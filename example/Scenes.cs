/*
 * The game's two scenes, built in code from its classes as a designer would set them in the
 * editor: 0 the main menu, 1 the tutorial level. Register hands them to the engine stand-in.
 */
using System;
using UnityEngine;

public static class Scenes {
	public static void Register() {
		Engine.scenes = new Action[] { Menu, Level };
	}

	public static void Menu() {
		Make("Menu", 0, 0, 1, 1).AddComponent<Menu>();
	}

	public static void Level() {
		// The platforms come first, so their Start runs before ManagePlayer hides the other sets.
		Platform mover = Platform("Mover", "Player1", 7, 0, 4);
		mover.moves = true;
		mover.amountToMove = 6;
		mover.speed = 2;
		Platform lift = Platform("Lift", "Player1", 17, 0, 4);
		lift.moves = lift.vert = true;
		lift.amountToMove = 3;
		lift.speed = 2;
		Platform faller = Platform("Faller", "Player1", 21, 3, 4);
		faller.falls = true;
		faller.fallTime = 1;
		Platform("Step2", "Player2", 10, 2, 2);
		Platform("Step3", "Player3", 10, -2, 2);

		// Ground right of the spawn, a steep slope left of it, and the end; the gaps fall away.
		Box("Ground", 0, 0, 10, 1);
		Box("Slope", -8, 0, 6, 1).transform.rotation = Quaternion.AngleAxis(60, new Vector3(0, 0, 1));
		Box("End", 26, 3, 6, 1);
		GameObject spawn = Make("Spawn", 0, 1, 1, 1);
		BoxCollider checkpoint = Box("Checkpoint", 3, 1.5f, 1, 2);
		checkpoint.isTrigger = true;
		checkpoint.gameObject.AddComponent<Checkpoint>().spawn = spawn;
		BoxCollider finish = Box("Finish", 28, 4.5f, 1, 2);
		finish.isTrigger = true;
		finish.gameObject.AddComponent<finishGame>();

		GameObject[] players = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			players[i] = Make("Hero" + (i + 1), 0, 1, 1, 1, "Player");
			players[i].AddComponent<Renderer>().material = new Material { name = "Sheet" + (i + 1) };
			players[i].AddComponent<FpsInputController>();
			players[i].AddComponent<FacingFlipper>();
			players[i].AddComponent<AnimateTexture>();
			players[i].AddComponent<PlayerAnimate>();
			players[i].SetActive(i == 0);
		}

		GameObject controller = Make("GameController", 0, 0, 1, 1, "GameController");
		ManagePlayer manager = controller.AddComponent<ManagePlayer>();
		manager.players = players;
		manager.spawn = spawn;
		manager.playerLifesGUI = Make("Lives", 0, 0, 1, 1);
		manager.playerLifesGUI.AddComponent<GUIText>();
		controller.AddComponent<Pause>();

		GameObject camera = Make("Camera", 0, 0, 1, 1);
		camera.AddComponent<Skybox>();
		CameraFollow follow = camera.AddComponent<CameraFollow>();
		follow.target = players[0].transform;
		follow.xMinDif = follow.yMinDif = 0.5f;
		follow.camUpdateSpeed = 0.15f;
		for (int i = 0; i < 3; i++) {
			follow.huds[i] = Make("HUD" + (i + 1), 0, 0, 1, 1);
			follow.backgrounds[i] = new Material { name = "Sky" + (i + 1) };
		}
	}

	private static GameObject Make(string name, float x, float y, float width, float height, string tag = "Untagged") {
		GameObject made = new GameObject(name);
		made.tag = tag;
		made.transform.position = new Vector3(x, y, 0);
		made.transform.localScale = new Vector3(width, height, 1);
		return made;
	}

	private static BoxCollider Box(string name, float x, float y, float width, float height, string tag = "Untagged") {
		return Make(name, x, y, width, height, tag).AddComponent<BoxCollider>();
	}

	private static Platform Platform(string name, string tag, float x, float y, float width) {
		GameObject made = Box(name, x, y, width, 1, tag).gameObject;
		made.AddComponent<Rigidbody>();
		return made.AddComponent<Platform>();
	}
}
