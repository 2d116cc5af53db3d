// Stand-in for ImageEffectBase of Unity's Standard Assets (Image Effects), written for this project's stand-in
// engine: the shader field and the material made from it on first use. Nothing is drawn.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	/// Provides a shader property that is set in the inspector
	public Shader shader;

	private Material m_Material;

	protected virtual void Start()
	{
		// Disable the image effect if no shader is set.
		if (shader == null)
			enabled = false;
	}

	protected Material material
	{
		get
		{
			if (m_Material == null)
				m_Material = new Material(shader);
			return m_Material;
		}
	}
}
