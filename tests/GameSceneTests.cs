// The game-scene parts: the camera of the example's game scene, the height getter and the pop-up.
using DG.Tweening;
using UnityEngine;

public class GameSceneTests : SceneTest {
	/// <summary>
	/// Builds an animal whose renderer reports a height of 1.2 at a y scale of 0.5. A gravity scale
	/// of 0 marks an animal that the camera check should skip.
	/// </summary>
	static GameObject Animal(float y, float gravityScale) {
		GameObject animal = new GameObject("Animal");
		animal.transform.position = new Vector3(0, y, 0);
		animal.transform.localScale = new Vector3(1, 0.5f, 1);
		animal.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
		animal.AddComponent<Renderer>().bounds = new Bounds { size = new Vector3(1, 1.2f, 1) };
		return animal;
	}

	/// <summary>
	/// Creates a collider on an object that is both named and tagged with the given tag, so the
	/// height getter can react to the tag alone.
	/// </summary>
	static Collider2D Collider(string tag) {
		GameObject other = new GameObject(tag) { tag = tag };
		return other.AddComponent<Collider2D>();
	}

	[Fact]
	public void Camera_FollowsTheTower_EndMove_LoseColor() {
		Host.Load(Host.gameScene);
		GameObject camera = GameObject.Find("Main Camera");
		// The created-animal list is still empty here, so the check that follows must leave the
		// camera at 0.
		Host.Run("press Main Camera.CameraEndMove");
		Host.Run("press Main Camera.CheckCameraPos");
		Assert.Equal(0f, camera.transform.position.y);

		// Tops 4.1 (3.5 + 1.2 * 0.5) and 6.6: one move of 2.1 a call while a top passes 4 above.
		Get<AnimalGenerator>("AnimalGenerator").createdAnimals.AddRange(new[] { Animal(9f, 0f), Animal(3.5f, 1f), Animal(6f, 1f) });
		Host.Run("press Main Camera.CheckCameraPos");
		Assert.Equal(2.1f, camera.transform.position.y, 4);
		// Trace for the 6.6 top: 6.6 > 2.1 + 4, so the camera moves to 4.2. Then 6.6 < 4.2 + 4, so
		// the third check does not move it.
		Host.Run("press Main Camera.CheckCameraPos");
		Host.Run("press Main Camera.CheckCameraPos");
		Assert.Equal(4.2f, camera.transform.position.y, 4);

		Host.Run("press Main Camera.CameraEndMove");
		// The end move lands the camera at 0.5 even though the tower checks had raised it to 4.2.
		Assert.Equal(0.5f, camera.transform.position.y);
		Host.Run("press Main Camera.ChangeToLoseColor");
		// The lose colour is RGB 49, 155, 195 on the 0 to 255 scale, divided into Unity's 0 to 1
		// range.
		Assert.Equal(new Color(49f / 255f, 155f / 255f, 195f / 255f), Get<Camera>("Main Camera").backgroundColor);
	}

	[Fact]
	public void HeightGetter_ClimbsWhileOverlappingAnAnimalOrTheDai() {
		GameObject getter = new GameObject("HeightGetter");
		getter.AddComponent<HeightGetterController>();
		getter.SendMessage("OnTriggerStay2D", Collider("Animal"));
		getter.SendMessage("OnTriggerStay2D", Collider("Dai"));
		getter.SendMessage("OnTriggerStay2D", Collider("Untagged"));
		// There are three stays, but only the Animal and Dai tags count, so each matching stay
		// raises the getter by 0.1 from 0. The Untagged collider adds nothing.
		Assert.Equal(0.2f, getter.transform.position.y, 4);
	}

	[Fact]
	public void PopUp_ShowsAndGrows_CloseHidesAndShrinks() {
		YYPopUp popUp = new GameObject("PopUp").AddComponent<YYPopUp>();
		popUp.backgroundPanel = new GameObject("Backdrop");
		// Both objects start inactive, so the first assert shows that PopUp is what activates
		// them.
		popUp.backgroundPanel.AddComponent<DOTweenAnimation>();
		popUp.backgroundPanel.SetActive(false);
		popUp.contents = new GameObject("Contents");
		popUp.contents.SetActive(false);
		popUp.PopUp();
		Assert.True(popUp.backgroundPanel.activeSelf && popUp.contents.activeSelf);
		// The scales are checked right after each call, so the pop-up's tween must already have
		// reached its end value of 1 or 0.
		Assert.Equal(new Vector3(1, 1, 1), popUp.contents.transform.localScale);
		popUp.Close();
		Assert.False(popUp.backgroundPanel.activeSelf);
		Assert.Equal(new Vector3(0, 0, 0), popUp.contents.transform.localScale);
	}
}
