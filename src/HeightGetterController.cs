using UnityEngine;

public class HeightGetterController : MonoBehaviour
{
  
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        

        if (other.tag == "Animal"||other.tag=="Dai")
        {
            // Runs every physics step while overlapping, so the object climbs 0.1 units per step
            // until it no longer touches any Animal or Dai collider.
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);

        }
         Debug.Log("aaastar");
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        


        Debug.Log("aasfsaaenter");
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        Debug.Log("aaaaaexit");
    }
}
