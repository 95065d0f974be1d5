/*
 * Copies one camera frame onto this object's material as its texture. Start hooks
 * OnTrackablesUpdated into Vuforia's update callback, and the first callback requests the RGB888
 * frame format. After StartChange sets the flag, the next callback that finds an image sets the
 * material's aspect scale values and the model-view-projection matrix of mPlane, copies the image
 * into a new texture, and clears the flag, so each StartChange yields one capture.
 */
using UnityEngine;
using Vuforia;

public class CameraImageAccess : MonoBehaviour
{  
	private bool m_RegisteredFormat = false;
	private bool m_CanCapture = false;
	public GameObject mPlane;

	private Image.PIXEL_FORMAT m_PixelFormat =Image.PIXEL_FORMAT.RGB888;
	private bool isget;

	private Texture2D mCameraTexture;

	private Texture2D tex;

	Renderer mr;
	Camera m_cam;

	//开始获取到摄像头的纹理
	void Start ()
	{
		VuforiaBehaviour vuforia = (VuforiaBehaviour)FindObjectOfType(typeof(VuforiaBehaviour));
		if (vuforia)
		{
			vuforia.RegisterTrackablesUpdatedCallback(OnTrackablesUpdated);
		}

		mr = this.GetComponent<MeshRenderer> ();
		if (mr == null) {
			// Falls back to a skinned renderer; if neither renderer exists, mr stays null and the
			// capture body is skipped.
			mr = this.GetComponent<SkinnedMeshRenderer> ();
		} else {
			ValnoniaDebug.Log ("*******************************************************获取到了纹理");
		}

		GameObject tempcamera = GameObject.Find("Camera");
		if (tempcamera != null)
		{
			m_cam = tempcamera.GetComponent<Camera> ();
		}
	}
	//设置需要替换的纹理的物体
	public void SetPlaneObject(GameObject obj){
		mPlane = obj;
	}

	//开始替换
	public void StartChange(){
		ValnoniaDebug.Log("开始替换纹理");
		m_CanCapture = true;
	}

	public void OnTrackablesUpdated()
	{
		if (!m_RegisteredFormat)
		{
			// The format is requested before any GetCameraImage call for it, and only once.
			CameraDevice.Instance.SetFrameFormat(m_PixelFormat, true);
			m_RegisteredFormat = true;
		}
		if(m_CanCapture){
			ValnoniaDebug.Log("start替换纹理");
			CameraDevice cam = CameraDevice.Instance;
			Image image = cam.GetCameraImage(m_PixelFormat);
			if(image == null)
			{
				// The flag stays set, so the next callback tries again.
				ValnoniaDebug.Log(m_PixelFormat + " image is not available yet");
			}
			else
			{
				Matrix4x4 p = GL.GetGPUProjectionMatrix(m_cam.projectionMatrix, false);
				ValnoniaDebug.Log("p: " + p.ToString());
				Matrix4x4 V = m_cam.worldToCameraMatrix;
				ValnoniaDebug.Log("V: " + V.ToString());
				Matrix4x4 M = mPlane.GetComponent<Renderer>().localToWorldMatrix;
				ValnoniaDebug.Log("M: " + M.ToString());
				// In the order p * V * M, mPlane's local points are mapped to clip space.
				Matrix4x4 MVP = p * V * M;
				ValnoniaDebug.Log("MVP: " + MVP.ToString());

				// For a 640x480 image on a 1080x1920 screen, r1 is 0.75 and r2 is 0.5625, so r1 >
				// r2 and _yScale becomes 0.75.
				float r1 = (float)image.Height * 1.0f / (float)image.Width;
				float r2 = (float)Screen.width * 1.0f / (float)Screen.height;
				ValnoniaDebug.Log("image.Height: " + image.Height);
				ValnoniaDebug.Log("image.Width: " + image.Width);
				ValnoniaDebug.Log("r1: " + r1);
				ValnoniaDebug.Log("r2: " + r2);
				if(mr != null)
				{
					if(r1 > r2)
					{
						mr.material.SetFloat("_xScale", 1.0f);
						mr.material.SetFloat("_yScale", r2 / r1);
					}
					else
					{
						mr.material.SetFloat("_xScale", r1 / r2 * 1.0f);
						mr.material.SetFloat("_yScale", 1.0f);
					}
					mr.material.SetMatrix("_MATRIX_MVP", MVP);
					// A new texture is created on every capture.
					if (mCameraTexture != null)
					{
						Destroy(mCameraTexture);
					}
					mCameraTexture = new Texture2D(128, 128, TextureFormat.RGB24, false);
					image.CopyToTexture(mCameraTexture);
					mCameraTexture.Apply();
					mr.material.mainTexture = mCameraTexture;
					isget = true;

					ValnoniaDebug.Log("替换完成");
					// Cleared only after a texture has been applied.
					m_CanCapture = false;
				}
			}
		}

	}
	void OnGUI()
	{
	}
}
