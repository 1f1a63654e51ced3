/*
 * Measures how long a body named Car, Carrier or Truck stays inside this trigger, and remembers
 * the last such body to enter. The timer grows by one fixed physics step per OnTriggerStay call
 * and returns to zero when any matching body leaves.
 */
using UnityEngine;

public class StopCube : MonoBehaviour {

    public float time = 0.0f;

    public GameObject hitObject = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (time > 0.0f && time <= 2.0f)
        {

        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.attachedRigidbody.gameObject.name == "Car"
            || other.attachedRigidbody.gameObject.name == "Carrier"
            || other.attachedRigidbody.gameObject.name == "Truck")
        {
            hitObject = other.attachedRigidbody.gameObject;
        }
        
    }

    void OnTriggerStay(Collider other)
    {


        if (other.attachedRigidbody.gameObject.name == "Car"
            || other.attachedRigidbody.gameObject.name == "Carrier"
            || other.attachedRigidbody.gameObject.name == "Truck")
        {

            // OnTriggerStay runs once per physics step, so adding fixedDeltaTime accumulates
            // seconds. With two matching bodies inside, both add to the same counter.
            time += Time.fixedDeltaTime;
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.attachedRigidbody.gameObject.name == "Car"
        || other.attachedRigidbody.gameObject.name == "Carrier"
        || other.attachedRigidbody.gameObject.name == "Truck")
        {
            // Only the timer is cleared; hitObject keeps the last body that entered.
            time = 0.0f;
        }
    }

}
