using UnityEngine;

/// <summary>
/// Once PlanetClick sets planet, flies the ship toward it, facing it, and on reaching its surface
/// fades out to the scene named by the planet's SceneSelect.
/// </summary>
public class ShipApproach : MonoBehaviour
{
    public Rigidbody planet;
    public float speed = 10f;

    private FadeInOut fader;

    void Start()
    {
        // Looked up now: the Fader turns itself off once the scene has faded in, and Find sees
        // only active objects.
        fader = GameObject.Find("Fader").GetComponent<FadeInOut>();
    }

    void Update()
    {
        if (planet == null)
        {
            return;
        }

        Vector3 toPlanet = planet.transform.position - transform.position;
        float step = speed * Time.deltaTime;
        transform.LookAt(planet.transform.position);

        RaycastHit hit;
        if (Physics.Raycast(transform.position, toPlanet, out hit, step) && hit.rigidbody == planet)
        {
            // Landed: the fade loads the scene, so it is started only once.
            transform.position = hit.point;
            fader.EndScene(planet.GetComponent<SceneSelect>().Scene);
            planet = null;
        }
        else
        {
            transform.position += toPlanet.normalized * step;
        }
    }
}
