using System.Collections.Generic;
using UnityEngine;

public class AnimalGenerator : MonoBehaviour
{
    // The animals dropped so far, read by CameraController.CheckCameraPos.
    public List<GameObject> createdAnimals = new List<GameObject>();
}
