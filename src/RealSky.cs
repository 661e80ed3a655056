using UnityEngine;
using System.Collections;

public class RealSky : MonoBehaviour
{
	public float skySpeed;		//How fast the sky rotates
	public GameObject lightSource;	//To which object the light is attached to
	public Color cloudColour;	//Light colour for a cloudy sky
	public Color dayTimeColour;
	public Color sunSetColour;
	public Color nightTimeColour;
	private bool isPaused = false;	//is the time paused?
	private GameObject skyCamera;	//Camera to map the sky textures onto
	private bool isClaudy = false;  //is the sky presented claudy
	private Color defcol;
	Texture2D tex;
	
	//Default Texture names for the textures
	string sunriseTextureName = "SkyRise";
	string sunriseTextureNameCloud = "AsaK";
	
	string sunsetTextureName = "Yu";
	string sunsetTextureNameCloud = "YuK";
	
	string dayTextureName = "SkyDay01";
	string dayTextureNameCloud = "SkyDay02";
	
	string nightTextureName = "Night";
	string nightTextureNameCloud = "NightK";
	
	public TimeOfDay timeOfDay = TimeOfDay.Night;	//Sets the time of the day for the sky
	/// <summary>
	/// This becomes the culling mask 1 &lt;&lt; skyBoxLayer, so layer 8 gives mask 256.
	/// </summary>
	public int skyBoxLayer = 8;	//If the defined layer is used on other components it could lead to visibly errors.
	Vector3 WindOrientation =Vector3.down;

	public void SetWindowOrientation(Vector3 vec)
	{
		WindOrientation = vec;
	}
	//Intializing skybox
	void Awake ()
	{
		// Starting the coroutine by name lets StopCoroutine("SkyBlend") end it.
		StartCoroutine ("SkyBlend");
		skyCamera = new GameObject ("SkyboxCamera");
		skyCamera.AddComponent<Camera> ();
		// The sky camera renders before cameras with a higher depth.
		skyCamera.camera.depth = -10; //Render Camera first
		skyCamera.camera.clearFlags = CameraClearFlags.SolidColor;

		skyCamera.camera.cullingMask = 1 << skyBoxLayer; // Only show items on the defined layer

		skyCamera.transform.position = this.gameObject.transform.position;//Skycameras position is the same as this gameobject
	}
	public void SetNight(bool isOn)
	{
		// SetNight(false) restores the colour saved by the last SetNight(true). Calling
		// SetNight(true) twice saves the night colour itself.
		if(isOn)
		{
			defcol=lightSource.light.color;
			lightSource.light.color=nightTimeColour;
		}else
		{
			lightSource.light.color=defcol;
		}
	}
	/// <summary>
	/// Called to Change the texure
	/// </summary>
	/// <param name="time">Time of day</param>
	/// <param name="isCloud">Is semitransparent cloud texture present?</param>
	public void SetSky (TimeOfDay time, bool isCloud)
	{
	isClaudy=isCloud;
		// A time value not listed in the switch changes only isClaudy. Night ignores cloudColour,
		// and Dawn always uses sunSetColour.
		switch (time) {
		case TimeOfDay.Night:
			if(isCloud){
				// A missing resource gives a null texture, which is still passed to SetTexture.
				// Only the clear-night case logs it.
				tex= Resources.Load(nightTextureNameCloud) as Texture2D;
			renderer.material.SetTexture ("_Texture01", tex);
			}else{
				Debug.Log("SetSky"+time+"isCloud"+isCloud);
				tex= Resources.Load(nightTextureName) as Texture2D;
                if(tex==null)
                {
                    Debug.Log("TexError");
                }
			renderer.material.SetTexture ("_Texture01", tex);
			}

			// These mesh positions and rotations are set by hand for each time of day.
			this.gameObject.transform.localPosition = new Vector3 (0, -46.6f, 55.65002f);//Position of the skymesh
			this.gameObject.transform.localEulerAngles = new Vector3 (0, 188.48f, 89.99994f);//Rotation of the skymesh
			lightSource.light.color = nightTimeColour;
			break;
		case TimeOfDay.Day:
			if(isClaudy)
			{
				tex= Resources.Load(dayTextureNameCloud) as Texture2D;
				lightSource.light.color = cloudColour;
			}else
			{
				tex= Resources.Load(dayTextureName) as Texture2D;
				lightSource.light.color = dayTimeColour;
			}

			this.gameObject.transform.localPosition = new Vector3 (0, 10, 55.65002f);
			this.gameObject.transform.localEulerAngles = new Vector3 (0, 257.6f, 89.99994f);
			this.renderer.material.SetTexture ("_Texture01", tex);
			break;
		case TimeOfDay.Mornigng:
			if(isClaudy)
			{
				tex= Resources.Load(sunriseTextureNameCloud) as Texture2D;
				lightSource.light.color = cloudColour;
			}else
			{
				tex= Resources.Load(sunriseTextureName) as Texture2D;
				lightSource.light.color = dayTimeColour;
			}
			
			this.gameObject.transform.localPosition = new Vector3 (0, -31.3f, 55.65002f);
			this.gameObject.transform.localEulerAngles = new Vector3 (0, 67.3f, 89.99994f);
			this.renderer.material.SetTexture ("_Texture01", tex);
			Debug.Log("Morning");
			break;
		case TimeOfDay.Dawn:
			Debug.Log("Dawn");
			if(isClaudy)
			{
				tex= Resources.Load(sunsetTextureNameCloud) as Texture2D;
			}else
			{
				tex= Resources.Load(sunsetTextureName) as Texture2D;
			}
			
			this.gameObject.transform.localPosition = new Vector3 (0, -31.3f, 55.65002f);
			this.gameObject.transform.localEulerAngles = new Vector3 (0, 246.4f, 89.99994f);
			this.renderer.material.SetTexture ("_Texture01", tex);
			lightSource.light.color = sunSetColour;
			break;
		}
	}
	
	void Start ()
	{
	}
	
	IEnumerator SkyBlend ()
	{
		while (true) {
			// The sky turns at skySpeed per second around WindOrientation in world space. The
			// default, down, spins it about the negative Y axis.
			transform.Rotate (WindOrientation * Time.deltaTime * skySpeed, Space.World);//Rotation of the skymesh
			yield return null;
			}
	}

}
