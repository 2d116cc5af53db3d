using UnityEngine;

/**
 * Simulates Atmospheric Scattering
 * 
 * This is not perfect but looks ok
 */

[ExecuteInEditMode]
public class Atmosphere : MonoBehaviour {

    /// Sun Power. Modifies the amount of scattering caused by sun rays
    public float SunPower = 20.0f;

    /// How much light is scattered by air
    public float Kr = 0.0025f;
    /// How much light is scattered by particles in air
    public float Km = 0.0010f;
    
    public float G = -0.99f;

    public float groundRadius = 10f;
    /// <summary>
    /// Must exceed groundRadius, since Start divides by their gap. With 10 and 10.25, scale is
    /// 1/0.25 = 4 and scaleOverScaleDepth is 4/0.25 = 16.
    /// </summary>
    public float atmosphereRadius = 10.25f;

    /// The wavelenght of the sun rays. Change it to make the sky have a different color
    /// Default value aprox. simulates earht's atmosphere
    public Color waveLength = new Color(0.65f, 0.57f, 0.475f, 1.0f);

    /// Rayleigh scaling. Modifies the distance at which the atmosphere is more dense.
    public float rayleighScale = 0.25f;

    public Transform sun;

    private Material mat;

    private Shader shdFromPlanet;
    private Shader shdFromSpace;

    private Vector3 invWaveLength;

    private float groundRadius2;
    private float atmosphereRadius2;
    private float Kr4PI;
    private float Km4PI;
    private float scale;
    private float scaleOverScaleDepth;
    private float G2;

    void Awake() {
        shdFromPlanet = Shader.Find("Aubergine/Object/Scattering/SkyFromPlanet");
        shdFromSpace = Shader.Find("Aubergine/Object/Scattering/SkyFromSpace");
    }

    /// <summary>
    /// Derived values are computed only here, so later edits to G, Kr, Km, the radii, rayleighScale
    /// or waveLength do not reach them until Start runs again.
    /// </summary>
    void Start()
    {
        // This is the shared material, so the shader swap and the values set below affect every
        // renderer that uses it.
        mat = renderer.sharedMaterial;
		
		// These are the inverse fourth powers of each channel's wavelength. Red 0.65 gives about
		// 5.6 and blue 0.475 about 19.6, so blue scatters most.
		invWaveLength.x = 1 / Mathf.Pow(waveLength.r, 4);
		invWaveLength.y = 1 / Mathf.Pow(waveLength.g, 4);
		invWaveLength.z = 1 / Mathf.Pow(waveLength.b, 4);
		
		groundRadius2 = groundRadius * groundRadius;
		atmosphereRadius2 = atmosphereRadius * atmosphereRadius;
		Kr4PI = Kr * 4.0f * Mathf.PI;
		Km4PI = Km * 4.0f * Mathf.PI;
		scale = 1 / (atmosphereRadius - groundRadius);
		scaleOverScaleDepth = scale / rayleighScale;
		G2 = G * G;
    }

    void Update()
    {
        Vector3 deltaPosition = Galrazo.EventSystem.GameManager.Instance.ObjectManager.Get("Camera").transform.position - gameObject.transform.position;

        // The view switches at the atmosphere's edge. Distance is measured in world units from
        // this object's centre.
        if (deltaPosition.magnitude >= atmosphereRadius) {
            mat.shader = shdFromSpace;
        } else {
            mat.shader = shdFromPlanet;
        }

        mat.SetVector("objPos", transform.position);
        mat.SetVector("lightDir",-sun.forward.normalized);
        // The camera position is sent relative to the object centre, matching camHeight and
        // camHeight2.
        mat.SetVector("camPos", deltaPosition);
        mat.SetFloat("camHeight", deltaPosition.magnitude);
        mat.SetFloat("camHeight2", deltaPosition.sqrMagnitude);
        mat.SetVector("invWaveLength", invWaveLength);
        mat.SetFloat("atmosphereRadius", atmosphereRadius);
        mat.SetFloat("atmosphereRadius2", atmosphereRadius2);
        mat.SetFloat("groundRadius", groundRadius);
        mat.SetFloat("groundRadius2", groundRadius2);
        mat.SetFloat("KrSun", Kr * SunPower);
        mat.SetFloat("KmSun", Km * SunPower);
        mat.SetFloat("Kr4PI", Kr4PI);
        mat.SetFloat("Km4PI", Km4PI);
        mat.SetFloat("scale", scale);
        mat.SetFloat("scaleDepth", rayleighScale);
        mat.SetFloat("scaleOverScaleDepth", scaleOverScaleDepth);
        mat.SetFloat("g", G);
        mat.SetFloat("g2", G2);
    }
}
