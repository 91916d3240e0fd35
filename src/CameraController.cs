/*
 * Moves the camera with tweens: it steps upward as stacked animals near the top of the view,
 * drifts to a fixed height at game end, and tints the background on a loss. Start finds the animal
 * generator by object name, so CheckCameraPos needs that object in the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CameraController : MonoBehaviour
{
    private GameObject animalGenerator;

    // Use this for initialization
    void Start()
    {
        animalGenerator = GameObject.Find("AnimalGenerator");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CameraEndMove()
    {
        // A camera already at height 0 stays put; any other height tweens to 0.5 over 2 seconds.
        if (gameObject.transform.position.y == 0)
        {
            return;
        }
        gameObject.transform.DOMoveY(0.5f, 2f).SetEase(Ease.Linear);
    }

    //デッドゾーンに入ったので少しカメラ色変える
    public void ChangeToLoseColor()
    {
        gameObject.GetComponent<Camera>().DOColor(new Color(49f/255f, 155f/255f, 195f/255f), 1.5f);
    }

    public void CheckCameraPos()
    {
        List<GameObject> createdAnimal = animalGenerator.GetComponent<AnimalGenerator>().createdAnimals;
        if(createdAnimal.Count == 0)
        {
            return ;
        }
        foreach (GameObject _animal in createdAnimal)
        {
            // Animals with zero gravity are skipped, so only animals that have already been
            // dropped count toward the height test.
            if (_animal.GetComponent<Rigidbody2D>().gravityScale == 0)
            {
                continue;
            }
            float height = _animal.GetComponent<Renderer>().bounds.size.y * _animal.transform.localScale.y;
            // For example, with the camera at 0, an animal at 3 with height 1.5 gives 4.5 > 4, so
            // the camera rises by 2.1 relative to where it is, at most once per call.
            if (_animal.transform.position.y + height > transform.position.y + 4f)
            {
                Debug.Log("Move Camera");
                gameObject.transform.DOMoveY(2.1f, 0.4f).SetRelative();
                break;
            }
        }
    }
}
