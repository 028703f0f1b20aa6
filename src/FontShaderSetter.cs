using UnityEngine;

public class FontShaderSetter : MonoBehaviour {

	public static string ShaderName = "tk2d/BlendVertexColorWeb" ;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Runs on every enable; Renderer.material gives this renderer its own material instance.
	/// </summary>
	void OnEnable()
	{
		GetComponent<Renderer>().material.shader = Shader.Find(ShaderName);
	}
}
