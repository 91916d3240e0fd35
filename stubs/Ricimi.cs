// Stand-in for the Ricimi UI kit's SceneTransition: the scene to go to is set in the scene, and
// PerformTransition loads it (there is no fade to draw here).
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Ricimi {
	public class SceneTransition : MonoBehaviour {
		public string scene;

		public void PerformTransition() { SceneManager.LoadScene(scene); }
	}
}
