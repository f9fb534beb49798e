/*
 * Renders cam into tex every 0.1 seconds through InvokeRepeating, instead of every frame.
 */
#pragma warning disable

using UnityEngine;
using UnityEngine.UI;

public class UpdateFake_RenderTexture : MonoBehaviour 
{
	public Camera cam;
	public RenderTexture tex;
	void Start () 
	{
		cam.targetTexture = tex;
		InvokeRepeating ("fakeupdate", 0.1f,.1f);
	}


	public void fakeupdate()
	{
		cam.Render ();
	}

	void Update () 
	{
        
	}
}
