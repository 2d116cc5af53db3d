/*
 * On a click, once the tower configuration is ready, casts a ray from the mouse; if it hits a
 * rigidbody, the small ship is detached from its parent and its approach component gets that body
 * as planet.
 */
using UnityEngine;
using Galrazo.EventSystem.Towers;

public class PlanetClick : MonoBehaviour
{
    public GameObject smallShip;
    private ShipApproach approach;

    public TowerConfiguration config;
    
    // Use this for initialization
    void Start()
    {   
        approach = smallShip.GetComponent<ShipApproach>();
        // Sets time scale back to normal speed when this starts.
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1") && config.isReady())
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                Rigidbody b = hit.rigidbody;
                if (b != null)
                {
                    smallShip.transform.parent = null;
                    approach.planet = b;
                }
            }
        }
    }
}
